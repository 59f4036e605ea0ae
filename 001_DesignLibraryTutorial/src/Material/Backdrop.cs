/*
 * Builds a Material-style backdrop: a full-height back layer with optional back content, and a
 * front sheet stacked over it in one FrameLayout. The front sheet has a rounded header that can be
 * tapped to slide the sheet down and show the back, and tapped again to slide it up. A constructor
 * calls Instance, which creates every view. Callers then set Title, BackTitle, the icon and color
 * properties, and call Build to attach the optional info strip and the container to a host
 * LinearLayout, so these settings must come before Build. Scroll uses IsFrontTop to choose the
 * direction, animates the front's y position, and swaps the title and arrow icon.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace DesignLibrary_Tutorial.Material
{
    public class Backdrop
    {
        #region Variable List

        float DP { get; set; }
        /// <summary>
        /// Static, so every Backdrop instance shares it and each Instance call replaces it.
        /// </summary>
        public static Context Context { get; set; }
        LinearLayout Back { get; set; }
        LinearLayout BackInfo { get; set; }
        LinearLayout Front { get; set; }
        FrameLayout Container { get; set; }
        public TextView FrontTitle { get; set; }
        TextView FrontTitleIcon { get; set; }
        public string Title { get; set; }
        public string BackTitle { get; set; }
        public bool IsFrontTop { get; set; }
        public bool IsBackInfoShown { get; set; }
        View BackInfoContent { get; set; }
        public int FrontHeight { get; set; }
        Color? HeaderTextColor { get; set; }
        LinearLayout FrontContainer { get; set; }
        public LinearLayout HeaderContainer { get; set; }
        public string CustomFrontIcon { get; set; }
        public bool IsCustomIcon { get; set; }
        public bool ScrollActivated { get; set; }
        public LinearLayout CustomHeaderLayout { get; set; }
        LinearLayout RoundedHeader { get; set; }
        LinearLayout HeaderLayout { get; set; }
        #endregion

        /// <summary>
        /// IsBackInfoShown is set before Instance runs because Instance reads it to size Back and
        /// FrontContainer.
        /// </summary>
        public Backdrop(Context context, View content, View backInfoContent, View backContent, bool showBackFromStart)
        {
            this.IsBackInfoShown = showBackFromStart;

            Instance(context, content, backInfoContent, backContent);
        }

        /// <summary>
        /// IsBackInfoShown stays false here, so Instance sizes the views without the 64dp info
        /// strip.
        /// </summary>
        public Backdrop(Context context, View content, View backInfoContent, View backContent)
        {
            Instance(context, content, backInfoContent, backContent);
        }

        public void Instance(Context context, View content, View backInfoContent, View backContent)
        {
            IsFrontTop = true;
            Context = context;
            BackInfoContent = backInfoContent;
            DP = Context.Resources.DisplayMetrics.Density;
            // Header taps only scroll when back content exists, so a backdrop with no back content
            // keeps its front sheet fixed.
            ScrollActivated = backContent != null;

            #region Back
            BackInfo = new LinearLayout(Context);
            BackInfo.SetBackgroundColor(Link.PrimaryColor);
            // The strip is 64dp tall, scaled by the density in DP; at a density of 2.0 that is 128
            // pixels.
            BackInfo.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)(DP * 64)));
            BackInfo.Orientation = Orientation.Vertical;
            BackInfo.SetGravity(GravityFlags.CenterVertical);
            BackInfo.SetPadding(ToDP(16), ToDP(4), ToDP(16), ToDP(4));
            #endregion

            #region Container
            Container = new FrameLayout(Context);
            Container.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            #region Back
            Back = new LinearLayout(Context);
            Back.SetBackgroundColor(Link.PrimaryColor);
            // Back fills FullHeight minus the info strip when the strip is shown, so the two
            // together span FullHeight; with FullHeight 1920 and density 3, that is 1920 - 192 =
            // 1728 pixels.
            Back.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)MainActivity.FullHeight) - (IsBackInfoShown ? System.Convert.ToInt32((float)(DP * 64)) : 0));
            Back.Orientation = Orientation.Vertical;
            // This padding is in raw pixels and is not scaled through ToDP.
            Back.SetPadding(50, 50, 50, 50);

            if (backContent != null)
            {
                Back.AddView(backContent);
            }

            Container.AddView(Back);
            #endregion

            #region Front
            Front = new LinearLayout(Context);
            Front.SetBackgroundColor(Link.PrimaryColor);
            Front.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            Front.Orientation = Orientation.Vertical;
            // This holds the same value as Back's height, but it is only stored and not applied to
            // Front's layout here.
            FrontHeight = System.Convert.ToInt32((float)MainActivity.FullHeight - (IsBackInfoShown ? System.Convert.ToInt32((float)(DP * 64)) : 0));

            // Front is added after Back, so the FrameLayout draws it on top of the back layer.
            Container.AddView(Front);

            // The drawable is a white rectangle with 16dp corners. It sits in the 24dp
            // RoundedHeader behind HeaderContainer, whose 12dp transparent spacer lets the rounded
            // top corners show. The white 44dp HeaderLayout below the spacer covers the lower
            // corners.
            var headerDrawable = new GradientDrawable();
            headerDrawable.SetShape(ShapeType.Rectangle);
            headerDrawable.SetColor(Android.Graphics.Color.White);
            headerDrawable.SetCornerRadius(16 * DP);

            FrameLayout Header = new FrameLayout(Context);
            Header.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            #region RoundedHeader
            RoundedHeader = new LinearLayout(Context);
            RoundedHeader.SetBackgroundColor(Android.Graphics.Color.White);
            RoundedHeader.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)(DP * 24)));
            RoundedHeader.Orientation = Orientation.Vertical;
            RoundedHeader.SetBackgroundDrawable(headerDrawable);
            #endregion

            #region HeaderContainer
            HeaderContainer = new LinearLayout(Context);
            HeaderContainer.Orientation = Orientation.Vertical;

            LinearLayout SpacingLayout = new LinearLayout(Context);
            SpacingLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)(DP * 12)));
            SpacingLayout.Orientation = Orientation.Vertical;
            SpacingLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);

            HeaderLayout = new LinearLayout(Context);
            HeaderLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)(DP * 44)));
            HeaderLayout.Orientation = Orientation.Horizontal;
            HeaderLayout.SetPadding(ToDP(16), 0, ToDP(16), ToDP(16));
            HeaderLayout.SetGravity(GravityFlags.Bottom);
            HeaderLayout.SetBackgroundColor(Android.Graphics.Color.White);
            // With WeightSum 1, the title and icon each take 0.5 of the row's width; Build changes
            // these weights when a custom header layout is used.
            HeaderLayout.WeightSum = 1;

            HeaderContainer.AddView(SpacingLayout);
            HeaderContainer.AddView(HeaderLayout);
            #endregion

            #region FrontContent
            FrontTitle = new TextView(Context);
            FrontTitle.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f);
            FrontTitle.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
            
            FrontTitleIcon = new TextView(Context);
            // The icon is set as text and drawn in MainActivity.IconFont; ScrollDown and ScrollUp
            // swap it between the down and up names.
            FrontTitleIcon.Text = "keyboard_arrow_down";
            FrontTitleIcon.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
            FrontTitleIcon.Gravity = GravityFlags.Right | GravityFlags.Center;
            FrontTitleIcon.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.5f);
            FrontTitleIcon.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
            #endregion

            Header.AddView(RoundedHeader);
            Header.AddView(HeaderContainer);

            FrontContainer = new LinearLayout(Context);
            // The header is 56dp tall (a 12dp spacer plus 44dp). The content area subtracts that,
            // plus the 64dp strip when it is shown, giving 120dp in that case.
            if (IsBackInfoShown)
            {
                FrontContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)MainActivity.FullHeight) - System.Convert.ToInt32((float)(DP * 120)));
            }
            else
            {
                FrontContainer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, System.Convert.ToInt32((float)MainActivity.FullHeight) - System.Convert.ToInt32((float)(DP * 56)));
            }

            FrontContainer.Orientation = Orientation.Vertical;
            FrontContainer.SetBackgroundColor(Android.Graphics.Color.White);
            FrontContainer.AddView(content);

            Front.AddView(Header);
            Front.AddView(FrontContainer);

            // The whole header is the tap target; without back content, taps are ignored.
            Header.Click += delegate
            {
                if (ScrollActivated)
                    Scroll();
            };
            #endregion
            #endregion
        }

        /// <summary>
        /// Replaces the rounded drawable and the header row's color together so they match. The
        /// spacer stays transparent.
        /// </summary>
        public void SetHeaderColor(Android.Graphics.Color color)
        {
            var headerDrawable = new GradientDrawable();
            headerDrawable.SetShape(ShapeType.Rectangle);
            headerDrawable.SetColor((int)color);
            headerDrawable.SetCornerRadius(16 * DP);

            RoundedHeader.SetBackgroundDrawable(headerDrawable);
            HeaderLayout.SetBackgroundColor(color);
        }

        /// <summary>
        /// The color is only stored here; Build applies it, so this call has no visible effect
        /// after Build.
        /// </summary>
        public void SetHeaderTextColor(Color? color)
        {
            HeaderTextColor = color;
        }

        /// <summary>
        /// Lowering the front shows BackTitle only if it is non-empty, otherwise the current title
        /// stays. Raising the front always restores Title.
        /// </summary>
        public void Scroll()
        {
            if (IsFrontTop)
            {
                if (!string.IsNullOrEmpty(BackTitle))
                    FrontTitle.Text = BackTitle;
                ScrollDown(300);
            }
            else
            {
                FrontTitle.Text = Title;               
                ScrollUp(300);
            }
        }

        public void ScrollDown(int speed = 300)
        {
            IsFrontTop = false;

            // The animation runs from 0 to FullHeight minus the 56dp header, minus 64dp when the
            // info strip is shown, minus (ToolbarHeight - 20) when the tabs are visible. With
            // FullHeight 1920, density 3, no strip and hidden tabs, the target is 1920 - 168 =
            // 1752, which leaves only the header visible at the bottom.
            ObjectAnimator anim = ObjectAnimator.OfFloat(Front, "y", 0, MainActivity.FullHeight - System.Convert.ToInt32((float)(DP * 56)) - (IsBackInfoShown ? System.Convert.ToInt32((float)(DP * 64)) : 0) - (MainActivity.Tabs.Visibility == ViewStates.Visible ? MainActivity.ToolbarHeight - 20 : 0));
            anim.SetDuration(speed);
            anim.Start();
            // The arrow changes only when Build left the arrow in place, that is when there is no
            // custom icon and either no CustomFrontIcon or a custom header layout. A
            // CustomFrontIcon shown as plain text is kept.
            if (!IsCustomIcon && (string.IsNullOrEmpty(CustomFrontIcon) || CustomHeaderLayout != null))
                FrontTitleIcon.Text = "keyboard_arrow_up";

        }

        public void ScrollUp(int speed)
        {
            IsFrontTop = true;

            // The animation returns the front from the lowered position, with no tabs term, to y
            // 0.
            ObjectAnimator anim = ObjectAnimator.OfFloat(Front, "y", MainActivity.FullHeight - System.Convert.ToInt32((float)(DP * 56)) - (IsBackInfoShown ? System.Convert.ToInt32((float)(DP * 64)) : 0), 0);
            anim.SetDuration(speed);
            anim.Start();
            if (!IsCustomIcon && (string.IsNullOrEmpty(CustomFrontIcon) || CustomHeaderLayout != null))
                FrontTitleIcon.Text = "keyboard_arrow_down";

        }

        /// <summary>
        /// Attaches the optional info strip and then the container to the host layout. Views added
        /// here gain parents, so Build is meant to run once per instance.
        /// </summary>
        public void Build(LinearLayout layout)
        {
            if (IsBackInfoShown)
            {
                layout.AddView(BackInfo);
                // The info content is attached only here, and only when the strip is shown.
                BackInfo.AddView(BackInfoContent);
            }

            // Without a custom header layout, the row holds the title and icon. CustomFrontIcon
            // without IsCustomIcon becomes bold plain text in the primary color. IsCustomIcon
            // keeps the icon font and uses the header text color, or white by default.
            if (CustomHeaderLayout == null)
            {
                if (!string.IsNullOrEmpty(CustomFrontIcon) && !IsCustomIcon)
                {
                    // This TextView is never shown. It only supplies the default typeface, which
                    // replaces the icon font so the custom text is drawn as ordinary letters.
                    TextView text = new TextView(Context);
                    FrontTitleIcon.Text = CustomFrontIcon;
                    FrontTitleIcon.SetTypeface(text.Typeface, TypefaceStyle.Bold);
                    FrontTitleIcon.SetTextColor(Link.PrimaryColor);
                }
                else if (IsCustomIcon)
                {
                    FrontTitleIcon.Text = CustomFrontIcon;
                    FrontTitleIcon.SetTextColor(HeaderTextColor == null ? Android.Graphics.Color.White : (Color)HeaderTextColor);
                }
                else if (HeaderTextColor != null)
                {
                    FrontTitle.SetTextColor((Color)HeaderTextColor);
                    FrontTitleIcon.SetTextColor((Color)HeaderTextColor);
                }

                HeaderLayout.AddView(FrontTitle);
                HeaderLayout.AddView(FrontTitleIcon);
            }
            else
            {
                if (IsCustomIcon)
                {
                    FrontTitleIcon.Text = CustomFrontIcon;
                    FrontTitleIcon.SetTextColor(HeaderTextColor == null ? Android.Graphics.Color.White : (Color)HeaderTextColor);
                }
                else if (HeaderTextColor != null)
                {
                    FrontTitle.SetTextColor((Color)HeaderTextColor);
                    FrontTitleIcon.SetTextColor((Color)HeaderTextColor);
                }

                // In this branch the custom layout takes the place of FrontTitle in the row. The
                // weights change to 0.8 for the layout and 0.2 for the icon, overriding the 0.5
                // split set in Instance.
                LinearLayout CustomLinear = new LinearLayout(Context);
                CustomLinear.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.8f);

                FrontTitleIcon.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.2f);
                CustomLinear.AddView(CustomHeaderLayout);

                HeaderLayout.AddView(CustomLinear);
                HeaderLayout.AddView(FrontTitleIcon);
            }

            // The title is applied here even when FrontTitle is not in the row, so later Scroll
            // calls still have text to swap.
            FrontTitle.Text = Title;

            layout.AddView(Container);
        }

        /// <summary>
        /// Multiplies by the screen density and rounds to the nearest integer with Convert.ToInt32,
        /// which rounds halves to even. At density 2.625, 16 gives 42 and 4 gives 10.5, which
        /// rounds to 10.
        /// </summary>
        public int ToDP(int dp)
        {
            return System.Convert.ToInt32((float)(dp * DP));
        }

        /// <summary>
        /// Replaces the child at index 0, which is the content view that Instance placed, so the
        /// container is expected to hold that single child.
        /// </summary>
        public void UpdateFront(View content)
        {
            FrontContainer.RemoveViewAt(0);
            FrontContainer.AddView(content);
        }

        /// <summary>
        /// Scroll later overwrites this text with BackTitle or Title.
        /// </summary>
        public void SetFrontTitleText(string text)
        {
            FrontTitle.Text = text;
        }
    }
}
