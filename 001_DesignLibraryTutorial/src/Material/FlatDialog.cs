/*
 * Builds a custom Android dialog whose content is assembled entirely in code, with the layout
 * chosen by the constructor used. Each constructor stores its inputs and a LayoutType, and nothing
 * is drawn until OnCreate runs. OnCreate then dispatches on LayoutType to a builder (notification,
 * trade, contract, progression, select or ads) and sets the returned view tree as the content
 * view. The notification and trade builders stack a title, an optional description, an optional
 * caller-supplied Body and the buttons inside a ScrollView, while the contract and progression
 * builders put a table or player rows in the middle instead. Constructors that take buttons hook
 * each one so a click records its label for analytics and crash reporting. The contract variant
 * also pushes itself onto a shared notification stack, and the select variant exposes
 * SelectedIndex and Positive so callers can react to the chosen radio row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial.Material
{
    public class FlatDialog : Android.App.AlertDialog
    {
        /// <summary>
        /// Screen density factor used by ToDP. Only the notification, dialog and select
        /// constructors assign it; the trade, contract and progression builders read density into a
        /// local variable instead.
        /// </summary>
        float DP { get; set; }
        Android.App.Activity Activity { get; set; }
        /// <summary>
        /// Host view whose Context the notification, trade, contract and progression builders use
        /// to create child views and read density; every constructor stores it.
        /// </summary>
        Android.Views.View View { get; set; }
        public string Title { get; set; }
        string Description { get; set; }
        /// <summary>
        /// The caller's button objects are added directly as child views of the built layout,
        /// stacked vertically with spacers between them.
        /// </summary>
        public List<Android.Widget.Button> ButtonList { get; set; }
        /// <summary>
        /// Decides which builder OnCreate calls; it is set by the constructor and not changed
        /// afterwards.
        /// </summary>
        LayoutType LayoutType { get; set; }  
        /// <summary>
        /// Row data. The contract layout hands it unchanged to a data table, while the progression
        /// layout reads index 0 as the row label, 1 as the change text and 2 as a numeric player
        /// ID.
        /// </summary>
        List<string[]> Items { get; set; }

        /// <summary>
        /// Extra content placed above the buttons in the notification and trade layouts, and the
        /// entire content of the ads layout.
        /// </summary>
        Android.Widget.LinearLayout Body { get; set; }
        /// <summary>
        /// When left null, the notification layout falls back to the user's team for the logo and
        /// uses the primary colour for the logo circle.
        /// </summary>
        public Hockey_Legacy_2.Model.Team Team { get; set; }

        /// <summary>
        /// When true, the notification layout passes -1 instead of a team ID to the logo builder,
        /// even if a team was resolved.
        /// </summary>
        public bool NoTeam { get; set; }

        /// <summary>
        /// Radio group rebuilt by SetRadioButton from Values; GetSelectLayout and UpdateSelectView
        /// place it inside RadioSrollLayout.
        /// </summary>
        Android.Widget.RadioGroup RadioButtonLayout { get; set; }

        /// <summary>
        /// Scrollable container of the select layout. It exists only after GetSelectLayout has run,
        /// and its child at index 0 is always the current radio group.
        /// </summary>
        Android.Widget.LinearLayout RadioSrollLayout { get; set; }

        /// <summary>
        /// Notification dialog with no description. The user cannot dismiss it by back press or
        /// outside touch, so one of the supplied buttons must close it.
        /// </summary>
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<Android.Widget.Button> buttonList, string title) : base(activity)
        {
            this.DP = this.Context.Resources.DisplayMetrics.Density;
            this.View = view;
            this.ButtonList = buttonList;
            this.Title = title;
            this.Description = "";
            this.LayoutType = LayoutType.Notification;
            this.SetCancelable(false);
            this.SetCanceledOnTouchOutside(false);

            // Each handler reads this.Title when clicked, not when attached, so the label reflects
            // the title at click time. For example, title "Trade" and button text "ACCEPT" record
            // "Trade - ACCEPT", while a button with empty text records "FlatDialogButton".
            foreach (var item in buttonList)
            {
                item.Click += delegate
                {
                    Link.FirebaseHelper.SetLastTouchedButton(string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text);
                    MainActivity.CrashHelper.LastClickedButton = string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text;
                };
            }
        }

        /// <summary>
        /// Index of the checked radio row. It is read when the radios are built to preselect one,
        /// and it is overwritten whenever the user checks a different row.
        /// </summary>
        public int SelectedIndex { get; set; }
        /// <summary>
        /// Labels for the radio rows, in display order; the row index is the position in this list.
        /// </summary>
        public List<string> Values { get; set; }

        /// <summary>
        /// The SELECT action of the select layout. It is created in the constructor so callers can
        /// attach click handlers before the dialog is shown; its own handler only dismisses.
        /// </summary>
        public Android.Widget.TextView Positive { get; set; }

        //Select layout
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<string> value, int selectedIndex, string title) : base(activity)
        {
            // Select dialog: a titled list of radio rows with CANCEL and SELECT actions. It takes
            // no button list, so no click logging is attached here.
            this.DP = this.Context.Resources.DisplayMetrics.Density;
            this.View = view;
            this.SelectedIndex = selectedIndex;
            this.Values = value;
            this.Title = title;
            this.LayoutType = LayoutType.Select;
            this.Positive = new Android.Widget.TextView(Context);
            SetCancelable(false);
            SetCanceledOnTouchOutside(false);
        }

        //Dialog
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<Android.Widget.Button> buttonList, string title, string desc) : base(activity)
        {
            // Notification dialog with a description line; an empty desc hides that line in
            // GetLayout.
            this.DP = this.Context.Resources.DisplayMetrics.Density;
            this.View = view;
            this.ButtonList = buttonList;
            this.Title = title;
            this.Description = desc;
            this.SetCancelable(false);
            this.SetCanceledOnTouchOutside(false);

            foreach (var item in buttonList)
            {
                item.Click += delegate
                {
                    Link.FirebaseHelper.SetLastTouchedButton(string.IsNullOrEmpty(item.Text) ? "FlatDialogButton": this.Title + " - " + item.Text);
                    MainActivity.CrashHelper.LastClickedButton = string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text;
                };
            }
            // Assigned after the handlers are attached; the handlers do not read LayoutType, so
            // this order has no effect on them.
            this.LayoutType = LayoutType.Notification;


        }

        //Trade Dialog
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<Android.Widget.Button> buttonList, string title, string desc, Android.Widget.LinearLayout body) : base(activity)
        {
            // Trade dialog: like the dialog variant but with a Body inserted above the buttons.
            // This constructor does not set DP, so GetTradeLayout reads density itself.
            this.View = view;
            this.ButtonList = buttonList;
            this.Title = title;
            this.Description = desc;
            this.Body = body;
            this.SetCancelable(false);
            this.SetCanceledOnTouchOutside(false);

            foreach (var item in buttonList)
            {
                item.Click += delegate
                {
                    Link.FirebaseHelper.SetLastTouchedButton(string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text);
                    MainActivity.CrashHelper.LastClickedButton = string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text;
                };
            }
            // Routes OnCreate to GetTradeLayout, which has no team logo, unlike the notification
            // layout.
            this.LayoutType = LayoutType.Trade;


        }

        /// <summary>
        /// Ads dialog whose content is only the given body. It leaves cancelable at its default and
        /// OnCreate skips the rounded white background, so the body's own styling shows.
        /// </summary>
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, Android.Widget.LinearLayout body) : base(activity)
        {
            this.View = view;
            this.Body = body;
            this.LayoutType = LayoutType.Ads;
        }

        /// <summary>
        /// Only takes effect if called before OnCreate builds the layout, because the builders read
        /// Body at that moment.
        /// </summary>
        public void SetBody(Android.Widget.LinearLayout body)
        {
            Body = body;
        }

        //Contract dialog
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<Android.Widget.Button> buttonList, List<string[]> items) : base(activity)
        {
            // Pushed at construction, not when shown. The only matching Pop in this class is the
            // DISMISS handler, so the stack entry stays until that button is pressed.
            LayoutFactory.NotificationStack.Push(this);
            this.View = view;

            //hack to add dismiss button for stack to work
            var DissmissButton = new Android.Widget.Button(view.Context) {Text = "DISMISS" };
            DissmissButton.SetTextColor(Android.Graphics.Color.White);
            Android.Graphics.Drawables.GradientDrawable drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(Link.PrimaryColor);
            drawable.SetCornerRadius(45);
            DissmissButton.Background = drawable;
            // This adds the button to the caller's own list object, so the caller sees one more
            // entry afterwards.
            buttonList.Add(DissmissButton);
            foreach (var item in buttonList)
            {
                // Title is still null when these handlers are attached, but it is set to "Contract
                // offer result" below before any click can happen, so clicks record that title.
                item.Click += delegate
                {
                    Link.FirebaseHelper.SetLastTouchedButton(string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text);
                    MainActivity.CrashHelper.LastClickedButton = string.IsNullOrEmpty(item.Text) ? "FlatDialogButton" : this.Title + " - " + item.Text;
                };
            }

            // The DISMISS button now carries two handlers: the logging one from the loop above and
            // this one, which pops the shared stack before closing the dialog.
            DissmissButton.Click += delegate 
            {
                LayoutFactory.NotificationStack.Pop();
                this.Dismiss();
            };

            this.ButtonList = buttonList;
            this.Title = "Contract offer result";
            this.Description = "";
            this.Items = items;
            this.LayoutType = LayoutType.Contract;
        }

        //Progression Dialog
        public FlatDialog(Android.App.Activity activity, Android.Views.View view, List<Android.Widget.Button> buttonList, List<string[]> items, LayoutType type) : base(activity)
        {
            this.View = view;

            // Unlike the other button constructors, this one attaches no click logging and does
            // not make the dialog non-cancelable. The caller-chosen type decides the builder, and
            // a value other than Progression routes to whichever OnCreate branch matches it.
            this.ButtonList = buttonList;
            this.Title = "Progression Report";
            this.Description = "";
            this.Items = items;
            this.LayoutType = type;
        }


        /// <summary>
        /// Builds the content when the dialog is first created. Every layout except ads gets a
        /// white rectangle background with 45px corners; the matching builder's result then becomes
        /// the content view.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Android.Graphics.Drawables.GradientDrawable gradient = new Android.Graphics.Drawables.GradientDrawable();
            if (this.LayoutType != LayoutType.Ads)
            {
                gradient.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                gradient.SetColor(Android.Graphics.Color.White);
                gradient.SetCornerRadius(45);
                Window.SetBackgroundDrawable(gradient);
            }


            Android.Widget.LinearLayout layout = null;

            // Exactly one branch runs. Notification and any type not listed here fall through to
            // GetLayout.
            if (this.LayoutType == LayoutType.Ads)
            {
                layout = GetAds();
            }
            else if (this.LayoutType == LayoutType.Contract)
            {
                layout = GetContractLayout();
            }
            else if (this.LayoutType == LayoutType.Progression)
            {
                layout = GetProgressionLayout();
            }
            else if (this.LayoutType == LayoutType.Select)
            {
                //Will not set this dialog as Notificationstack
                gradient.SetCornerRadius(ToDP(4));

                // The same drawable was already given to the window above, so changing its radius
                // here to 4dp gives the select dialog tighter corners than the 45px used by the
                // other layouts.
                layout = GetSelectLayout();
            }
            else if(this.LayoutType == LayoutType.Trade)
            {
                layout = GetTradeLayout();
            }
            else
            {
                layout = GetLayout();
            }

            try
            {
                // The ads layout returns Body directly, so a dialog built without a body skips
                // SetContentView and keeps an empty window.
                if(layout != null)
                    SetContentView(layout);
            }
            catch (System.Exception e)
            {
                // Failures while setting the content are logged with message and stack trace
                // instead of propagating, so the dialog may still open without content.
                Link.FirebaseHelper.LogException("Flat Dialog cannot be shown : " + e.Message + " : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Hands back the caller's Body unchanged as the whole content.
        /// </summary>
        Android.Widget.LinearLayout GetAds()
        {
            
            return Body;

        }


        /// <summary>
        /// Trade layout: title, 10dp spacer, optional description with a 35dp spacer after it,
        /// optional Body, then the buttons. All of this sits in a padded vertical column inside a
        /// ScrollView, which is itself wrapped in layoutTop.
        /// </summary>
        Android.Widget.LinearLayout GetTradeLayout()
        {
            Hockey_Legacy_2.Model.Team team = null;
            try
            {
                // If resolving the user team throws, the free agent team is used instead.
                team = this.Team == null ? Link.UserTeam : this.Team;

            }
            catch (System.Exception e)
            {
                team = Link.FreeAgentTeam;
            }

            var color = this.Team == null ? Link.PrimaryColor : Link.GetTeamColor(team.ID)[1];
            // Density is read locally because the trade constructor never sets the DP property.
            var DP = this.View.Context.Resources.DisplayMetrics.Density;

            var mainLayout = new Android.Widget.LinearLayout(this.View.Context);
            mainLayout.Orientation = Android.Widget.Orientation.Vertical;
            mainLayout.SetGravity(Android.Views.GravityFlags.Center);
            mainLayout.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));

            var layoutTop = new Android.Widget.LinearLayout(this.View.Context);

            
            var scrollView = new Android.Widget.ScrollView(this.View.Context);
            scrollView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);

            var title = new Android.Widget.TextView(this.View.Context);
            title.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            title.Text = Title;
            title.SetTextColor(new Android.Graphics.Color(72, 85, 94));
            title.Gravity = Android.Views.GravityFlags.Center;
            title.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
            title.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);

            //Description
            var desciption = new Android.Widget.TextView(this.View.Context);
            desciption.Text = Description;
            desciption.SetTextColor(new Android.Graphics.Color(120, 136, 147));
            desciption.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
            desciption.Gravity = Android.Views.GravityFlags.Center;
            // Only an exact empty string hides the description; a null Description is not equal to
            // "", so it stays visible with no text.
            desciption.Visibility = Description == "" ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            //Buttons
            var linearButtons = new Android.Widget.LinearLayout(this.View.Context);
            linearButtons.Orientation = Android.Widget.Orientation.Vertical;
            linearButtons.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));
            
            // Spacers go only between buttons. For example, 3 buttons give button, spacer, button,
            // spacer, button, which is 5 children.
            for (int i = 0; i < this.ButtonList.Count; i++)
            {
                linearButtons.AddView(this.ButtonList[i]);
                if(i != this.ButtonList.Count -1)
                {
                    //Add divider
                    Android.Widget.LinearLayout divider = new Android.Widget.LinearLayout(this.View.Context);
                    divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(5 * DP));
                    linearButtons.AddView(divider);

                }
            }

            mainLayout.AddView(title);
            Android.Widget.LinearLayout mDivider = new Android.Widget.LinearLayout(this.View.Context);

            mDivider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(10 * DP));
            mainLayout.AddView(mDivider);
            mainLayout.AddView(desciption);
            // The 35dp gap before the Body or buttons exists only when a description is shown, so
            // a dialog without one keeps a compact gap under the title.
            if (desciption.Visibility == Android.Views.ViewStates.Visible)
            {
                Android.Widget.LinearLayout sdDivider = new Android.Widget.LinearLayout(this.View.Context);

                sdDivider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(35 * DP));

                mainLayout.AddView(sdDivider);
            }
            if (Body != null)
            {
                mainLayout.AddView(Body);
            }
                // Buttons are always the last item, so they follow the Body when one is given.
                mainLayout.AddView(linearButtons);
            

            scrollView.AddView(mainLayout);
            layoutTop.AddView(scrollView);

            return layoutTop;
        }

        /// <summary>
        /// Notification layout: a team logo in two nested rounded squares, then the title, optional
        /// description, optional Body and buttons. All are separated by fixed spacers inside a
        /// white rounded column, which sits in a ScrollView.
        /// </summary>
        Android.Widget.LinearLayout GetLayout()
        {
            //Icon

            Hockey_Legacy_2.Model.Team team = null;
            try
            {
                team = this.Team == null ? Link.UserTeam : this.Team;

            }
            catch (System.Exception e)
            {
                team = Link.FreeAgentTeam;
            }

            // An explicit Team uses the second entry of that team's colour pair for the logo
            // circle; otherwise the primary colour is used, even though the user's team still
            // supplies the logo.
            var color = this.Team == null ?  Link.PrimaryColor : Link.GetTeamColor(team.ID)[1];
            var DP = this.View.Context.Resources.DisplayMetrics.Density;

            var mainLayout = new Android.Widget.LinearLayout(this.View.Context);

            var scrollView = new Android.Widget.ScrollView(this.View.Context);
            scrollView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);

            var layoutTop = new Android.Widget.LinearLayout(this.View.Context);
            layoutTop.Orientation = Android.Widget.Orientation.Vertical;
            layoutTop.SetGravity(Android.Views.GravityFlags.Center);
            layoutTop.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));
            Android.Graphics.Drawables.GradientDrawable drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(Android.Graphics.Color.White);
            drawable.SetCornerRadius(60);
            layoutTop.Background = drawable;


            //Image background border
            var logoBackground = new Android.Widget.LinearLayout(this.View.Context);
            // Outer 130dp light grey square with a 150px corner radius; it holds a 100dp square in
            // the team colour, which holds the 70dp logo.
            logoBackground.Orientation = Android.Widget.Orientation.Vertical;
            logoBackground.SetGravity(Android.Views.GravityFlags.Center);
            logoBackground.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Convert.ToInt32(DP * 130), Convert.ToInt32(DP * 130));
            drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(new Android.Graphics.Color(246, 249, 249));
            drawable.SetCornerRadius(150);
            logoBackground.Background = drawable;

            //Image background
            Android.Widget.LinearLayout imageBackground = new Android.Widget.LinearLayout(this.View.Context);
            imageBackground.Orientation = Android.Widget.Orientation.Vertical;
            imageBackground.SetGravity(Android.Views.GravityFlags.Center);
            imageBackground.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Convert.ToInt32(DP * 100), Convert.ToInt32(DP * 100));
            drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(color);
            drawable.SetCornerRadius(150);
            imageBackground.Background = drawable;
            //Icon


            var logo = LayoutFactory.ImageViewBuilder(this.View.Context, team == null || NoTeam ? -1 : team.ID, new Android.Widget.LinearLayout.LayoutParams(Convert.ToInt32(DP * 70), Convert.ToInt32(DP * 70)), false);
            imageBackground.AddView(logo);

            logoBackground.AddView(imageBackground);
            //Title
            var title = new Android.Widget.TextView(this.View.Context);
            title.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            title.Text = Title;
            title.SetTextColor(new Android.Graphics.Color(72, 85, 94));
            title.Gravity = Android.Views.GravityFlags.Center;
            title.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);

            //Description
            var desciption = new Android.Widget.TextView(this.View.Context);
            desciption.Text = Description;
            desciption.SetTextColor(new Android.Graphics.Color(120, 136, 147));
            desciption.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
            desciption.Gravity = Android.Views.GravityFlags.Center;
            desciption.Visibility = Description == "" ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            //Buttons
            Android.Widget.LinearLayout divider;
            var linearButtons = new Android.Widget.LinearLayout(this.View.Context);
            linearButtons.Orientation = Android.Widget.Orientation.Vertical;
            linearButtons.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));

            // Same rule as the other layouts: one 5dp spacer between consecutive buttons and none
            // after the last.
            for (int i = 0; i < this.ButtonList.Count; i++)
            {
                linearButtons.AddView(this.ButtonList[i]);
                if (i != this.ButtonList.Count - 1)
                {
                    //Add divider
                    divider = new Android.Widget.LinearLayout(this.View.Context);
                    divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(5 * DP));
                    linearButtons.AddView(divider);

                }
            }

            // Vertical order: logo, 20dp, title, 10dp, description, 35dp only if the description
            // is visible, Body if any, then buttons.
            layoutTop.AddView(logoBackground);
            divider = new Android.Widget.LinearLayout(this.View.Context);

            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(20 * DP));
            layoutTop.AddView(divider);
            layoutTop.AddView(title);
            divider = new Android.Widget.LinearLayout(this.View.Context);

            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(10 * DP));
            layoutTop.AddView(divider);
            layoutTop.AddView(desciption);
            if (desciption.Visibility == Android.Views.ViewStates.Visible)
            {
                divider = new Android.Widget.LinearLayout(this.View.Context);

                divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(35 * DP));

                layoutTop.AddView(divider);
            }
            if (Body != null)
            {
                layoutTop.AddView(Body);
            }
                layoutTop.AddView(linearButtons);



            scrollView.AddView(layoutTop);

            // The ScrollView is wrapped in an outer LinearLayout, and that outer layout is what
            // OnCreate sets as the content view.
            mainLayout.AddView(scrollView);

            return mainLayout;
        }

        /// <summary>
        /// Select layout: a bold title, a 1px grey line, a ScrollView of radio rows, another line,
        /// then right-aligned CANCEL and SELECT text actions. Sizes go through ToDP, which relies
        /// on the DP set by the select constructor.
        /// </summary>
        Android.Widget.LinearLayout GetSelectLayout()
        {
            Android.Widget.LinearLayout linear = new Android.Widget.LinearLayout(this.Context);
            linear.Orientation = Android.Widget.Orientation.Vertical;

            //Background
            Android.Graphics.Drawables.GradientDrawable drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(Android.Graphics.Color.White);

            linear.SetBackgroundDrawable(drawable);

            //Title
            var tile = new Android.Widget.TextView(this.Context);

            
            tile.SetPadding(ToDP(24), ToDP(24), ToDP(24), ToDP(24));
            
            tile.Text = Title;
            tile.SetTypeface(tile.Typeface, Android.Graphics.TypefaceStyle.Bold);
            tile.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
            // The fourth argument is alpha, so the title is black at 222 of 255 opacity.
            tile.SetTextColor(new Android.Graphics.Color(0, 0, 0, 222));

            //Add Tile
            linear.AddView(tile);

            //Divider
            Android.Widget.LinearLayout divider = new Android.Widget.LinearLayout(Context);
            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, 1);
            divider.SetBackgroundColor(Android.Graphics.Color.LightGray);

            //Add Divider
            linear.AddView(divider);

            //RadioButtons

            Android.Widget.ScrollView scrollView = new Android.Widget.ScrollView(Context);
            // The list area is fixed at three quarters of MainActivity.FullHeight, whatever the
            // number of rows.
            scrollView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.FullHeight*0.75f));
            scrollView.SetPadding(ToDP(24), ToDP(8), ToDP(8), ToDP(8));
            linear.AddView(scrollView);
            // Kept in a field so UpdateSelectView can later swap the radio group in place without
            // rebuilding the whole dialog.
            RadioSrollLayout = new Android.Widget.LinearLayout(Context);
            RadioSrollLayout.Orientation = Android.Widget.Orientation.Vertical;
            scrollView.AddView(RadioSrollLayout);
            // SetRadioButton must run before the following AddView, because it creates the
            // RadioButtonLayout that is then added as child 0 of the scroll container.
            SetRadioButton();

            //Add buttons
            RadioSrollLayout.AddView(RadioButtonLayout);

            //Divider
            divider = new Android.Widget.LinearLayout(Context);
            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, 1);
            divider.SetBackgroundColor(Android.Graphics.Color.LightGray);

            linear.AddView(divider);

            //Positive and negative buttons
            Android.Widget.LinearLayout buttons = new Android.Widget.LinearLayout(Context);
            buttons.Orientation = Android.Widget.Orientation.Horizontal;
            buttons.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);

            buttons.SetPadding(ToDP(8), ToDP(8), ToDP(8), ToDP(8));
            // Right gravity packs CANCEL and SELECT at the end of the row, with CANCEL first.
            buttons.SetGravity(Android.Views.GravityFlags.Right);

            var negative = new Android.Widget.TextView(Context);
            negative.Text = "CANCEL";
            negative.SetTextColor(Link.PrimaryColor);
            negative.SetTypeface(negative.Typeface, Android.Graphics.TypefaceStyle.Bold);
            negative.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            negative.Gravity = Android.Views.GravityFlags.Right;
            negative.SetPadding(ToDP(16), ToDP(12), ToDP(16), ToDP(12));

            // Positive already exists from the constructor, so only its look is set here; handlers
            // the caller added earlier are kept.
            Positive.Text = "SELECT";
            Positive.SetTextColor(Link.PrimaryColor);
            Positive.SetTypeface(Positive.Typeface, Android.Graphics.TypefaceStyle.Bold);
            Positive.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            Positive.Gravity = Android.Views.GravityFlags.Right;
            Positive.SetPadding(ToDP(16), ToDP(12), ToDP(16), ToDP(12));


            // Both actions only dismiss. SelectedIndex already holds the current choice from the
            // CheckedChange handler, so cancelling does not restore the earlier value.
            negative.Click += delegate
            {
                
                this.Dismiss();
            };
            Positive.Click += delegate
            {
                
                this.Dismiss();
            };


            buttons.AddView(negative);
            buttons.AddView(Positive);
            linear.AddView(buttons);
            return linear;
        }

        /// <summary>
        /// Rebuilds RadioButtonLayout from Values and preselects SelectedIndex. It then listens for
        /// changes so SelectedIndex always tracks the checked row.
        /// </summary>
        void SetRadioButton()
        {
            RadioButtonLayout = new Android.Widget.RadioGroup(Context);

            // The first state set means "not checked" (a negated attribute) and maps to dark grey,
            // and the second, checked, maps to the primary colour.
            Android.Content.Res.ColorStateList colorStateList1 = new Android.Content.Res.ColorStateList(
                new int[][]
                {
                    new int[]{-Android.Resource.Attribute.StateChecked},
                    new int[]{Android.Resource.Attribute.StateChecked},
                }, new int[]
                {
                    Android.Graphics.Color.DarkGray, Link.PrimaryColor
                });

            // One radio per value, added in list order, so the child index equals the index in
            // Values.
            foreach (var item in Values)
            {
                Android.Widget.RadioButton radio = new Android.Widget.RadioButton(Context);
                radio.Text = item;
                radio.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                radio.ButtonTintList = colorStateList1;
                radio.SetPadding(ToDP(24), ToDP(12), radio.PaddingRight, ToDP(12));
                radio.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
                RadioButtonLayout.AddView(radio);
            }

            // Preselection needs SelectedIndex to be below the number of rows; a negative index
            // leaves every row unchecked. It happens before the listener is attached, so the
            // initial check does not run the handler.
            if (SelectedIndex >= 0 && RadioButtonLayout.ChildCount > 0)
            {
                ((Android.Widget.RadioButton)RadioButtonLayout.GetChildAt(SelectedIndex)).Checked = true;
            }

            // The group allows one checked radio, so the scan stores the index of that radio. For
            // example, checking the third row sets SelectedIndex to 2.
            RadioButtonLayout.CheckedChange += (sender, e) =>
            {
                for (int i = 0; i < RadioButtonLayout.ChildCount; i++)
                {
                    if (((Android.Widget.RadioButton)RadioButtonLayout.GetChildAt(i)).Checked)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            };

        }

        /// <summary>
        /// Progression layout: a title fixed at the top, a scrolling list of player rows, and the
        /// buttons fixed below the list.
        /// </summary>
        Android.Widget.LinearLayout GetProgressionLayout()
        {
            var DP = this.View.Context.Resources.DisplayMetrics.Density;

            var mainLayout = new Android.Widget.LinearLayout(this.View.Context);
            mainLayout.Orientation = Android.Widget.Orientation.Vertical;
            var scrollView = new Android.Widget.ScrollView(this.View.Context);
            // The list area is fixed at half of MainActivity.FullHeight.
            scrollView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.FullHeight*0.5f));
            
            var layoutTop = new Android.Widget.LinearLayout(this.View.Context);
            layoutTop.Orientation = Android.Widget.Orientation.Vertical;
            layoutTop.SetGravity(Android.Views.GravityFlags.Center);
            layoutTop.SetPadding(Convert.ToInt32(DP * 10), 0, Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));
            //Title
            var title = new Android.Widget.TextView(this.View.Context);
            title.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            title.Text = Title;
            title.SetPadding(0, 10, 0, 10);
            title.SetTextColor(new Android.Graphics.Color(72, 85, 94));
            title.Gravity = Android.Views.GravityFlags.Center;
            title.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);
            
            //Buttons
            var linearButtons = new Android.Widget.LinearLayout(this.View.Context);
            linearButtons.Orientation = Android.Widget.Orientation.Vertical;
            linearButtons.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));

            int i;
            for (i = 0; i < ButtonList.Count; i++)
            {
                linearButtons.AddView(ButtonList[i]);
                if (i != ButtonList.Count - 1)
                {
                    //Add divider
                    Android.Widget.LinearLayout divider = new Android.Widget.LinearLayout(this.View.Context);
                    divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(5 * DP));
                    linearButtons.AddView(divider);

                }
            }
            
            // The two spacers (20dp and 10dp) go inside the scrolling column, while the title is
            // added to the outer layout so it does not scroll.
            var divider1 = new Android.Widget.LinearLayout(this.View.Context);

            divider1.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(20 * DP));
            layoutTop.AddView(divider1);
            mainLayout.AddView(title);
            var divider2 = new Android.Widget.LinearLayout(this.View.Context);

            divider2.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(10 * DP));
            layoutTop.AddView(divider2);

            // For each item, the player is looked up by the ID in Items[i][2], first among skaters
            // and then among goalies. An ID that is not numeric throws during conversion.
            for (i = 0; i < Items.Count; i++)
            {
                Hockey_Legacy_2.Model.Player p = Hockey_Legacy_2.Model.League.SkaterList.FirstOrDefault(x => x.ID == Convert.ToInt32(Items[i][2]));
                if (p == null)
                {
                    p = Hockey_Legacy_2.Model.League.GoalieList.FirstOrDefault(x => x.ID == Convert.ToInt32(Items[i][2]));
                }
                     
                // Items whose ID matches no player add no row, so fewer rows can appear than Items
                // has entries.
                if (p != null)
                {
                    var divider = new Android.Widget.LinearLayout(this.View.Context);
                    divider.Orientation = Android.Widget.Orientation.Horizontal;
                    divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                    // Weight sum 3 with three weight-1 children of width 0 gives the label, the
                    // badge and the change text equal thirds of the row.
                    divider.WeightSum = 3;
                    divider.SetPadding(5, 5, 5, 5);
                    // Shading follows the item index, not the number of rows shown, so skipping an
                    // unmatched item can leave two adjacent rows in the same shade.
                    divider.SetBackgroundColor(i % 2 == 0 ? new Android.Graphics.Color(239, 239, 231) : new Android.Graphics.Color(246, 247, 239));

                    var text = new Android.Widget.TextView(this.View.Context);
                    
                    text.Text = Items[i][0];
                    text.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Left;
                    text.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Views.ViewGroup.LayoutParams.WrapContent, 1);

                    var imageDivider = new Android.Widget.LinearLayout(this.View.Context);
                    imageDivider.Orientation = Android.Widget.Orientation.Horizontal;
                    imageDivider.SetGravity(Android.Views.GravityFlags.Center);
                    imageDivider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Views.ViewGroup.LayoutParams.WrapContent, 1);

                    // The Badge is built inside imageDivider; it shows the player's potential text
                    // on the player's motivation colour.
                    new Badge(this.Context, imageDivider, p.GetPotentialString(), Link.GetMotivationColor(p.Motivation), Android.Graphics.Color.White);

                    var text2 = new Android.Widget.TextView(this.View.Context);
                    text2.Text = Items[i][1];
                    text2.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                    // Any change text containing "+" is shown in green and everything else in dark
                    // red, so "+2" is green and "-1" or "0" is red.
                    if (Items[i][1].Contains("+"))
                    {
                        text2.SetTextColor(Android.Graphics.Color.ForestGreen);
                    }
                    else
                    {
                        text2.SetTextColor(Android.Graphics.Color.DarkRed);
                    }
                    text2.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Right;
                    text2.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Views.ViewGroup.LayoutParams.WrapContent, 1);


                    divider.AddView(text);
                    divider.AddView(imageDivider);
                    divider.AddView(text2);
                    layoutTop.AddView(divider);

                    // Tapping a row opens the player card, passing the player ID as a string under
                    // the extra key "0".
                    divider.Click += (sender, e) =>
                    {
                        
                        Android.Content.Intent intent = new Android.Content.Intent(this.View.Context, typeof(PlayerCardActivity));
                        intent.PutExtra("0", p.ID.ToString());
                        this.View.Context.StartActivity(intent);
                    };
                }
            }

            scrollView.AddView(layoutTop);

            mainLayout.AddView(scrollView);
            // Buttons are added after the ScrollView in the outer layout, so they stay visible
            // below the list.
            mainLayout.AddView(linearButtons);
            return mainLayout;
        }

        /// <summary>
        /// Contract layout: a title over a data table of offer results, followed by the buttons,
        /// which include the added DISMISS button. All of it sits in a padded column inside a
        /// ScrollView.
        /// </summary>
        Android.Widget.LinearLayout GetContractLayout()
        {
            var DP = this.View.Context.Resources.DisplayMetrics.Density;

            var mainLayout = new Android.Widget.LinearLayout(this.View.Context);
            var scrollView = new Android.Widget.ScrollView(this.View.Context);
            scrollView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            
            var layoutTop = new Android.Widget.LinearLayout(this.View.Context);
            layoutTop.Orientation = Android.Widget.Orientation.Vertical;
            layoutTop.SetGravity(Android.Views.GravityFlags.Center);
            layoutTop.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));
            
            //Title
            var title = new Android.Widget.TextView(this.View.Context);
            title.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            title.Text = Title;
            title.SetTextColor(new Android.Graphics.Color(72, 85, 94));
            title.Gravity = Android.Views.GravityFlags.Center;
            title.SetTextSize(Android.Util.ComplexUnitType.Dip, 20);

            //Description
            var desciption = new Android.Widget.TextView(this.View.Context);
            desciption.Text = Description;
            desciption.SetTextColor(new Android.Graphics.Color(120, 136, 147));
            desciption.SetTextSize(Android.Util.ComplexUnitType.Dip, 15);
            desciption.Gravity = Android.Views.GravityFlags.Center;
            // The contract constructor always sets Description to "", so in this layout the
            // description and its 35dp spacer never show.
            desciption.Visibility = Description == "" ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;

            //Buttons
            Android.Widget.LinearLayout divider;
            var linearButtons = new Android.Widget.LinearLayout(this.View.Context);
            linearButtons.Orientation = Android.Widget.Orientation.Vertical;
            linearButtons.SetPadding(Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10), Convert.ToInt32(DP * 10));

            for (int i = 0; i < this.ButtonList.Count; i++)
            {
                linearButtons.AddView(this.ButtonList[i]);
                if (i != this.ButtonList.Count - 1)
                {
                    //Add divider
                    divider = new Android.Widget.LinearLayout(this.View.Context);
                    divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(5 * DP));
                    linearButtons.AddView(divider);

                }
            }
            
            divider = new Android.Widget.LinearLayout(this.View.Context);

            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(20 * DP));
            layoutTop.AddView(divider);
            layoutTop.AddView(title);
            divider = new Android.Widget.LinearLayout(this.View.Context);

            divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(10 * DP));
            layoutTop.AddView(divider);
            layoutTop.AddView(desciption);
            if (desciption.Visibility == Android.Views.ViewStates.Visible)
            {
                divider = new Android.Widget.LinearLayout(this.View.Context);

                divider.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(35 * DP));

                layoutTop.AddView(divider);
            }

            // Columns Name, Offer and Answer with widths 34, 30 and 30, and a fixed height of 300.
            // layoutTop is given to the table as its container before the buttons are appended, so
            // anything Build places there comes before them.
            MaterialDataTable dataTable = new MaterialDataTable(
                    this.View,
                    layoutTop,
                    Items,
                    new string[] { "Name", "Offer", "Answer" },
                    new int[] { 34, 30, 30 },
                    Enum.DataTableType.ContractResult) { FixedHeight = 300 };

            dataTable.Build();


            
            layoutTop.AddView(linearButtons);

            scrollView.AddView(layoutTop);
            mainLayout.AddView(scrollView);
            
            return mainLayout;
        }
        
        /// <summary>
        /// Converts a dp value to pixels using the stored density, with Convert.ToInt32 rounding
        /// half to even. At density 2.625, 24 gives exactly 63, while 4 gives 10.5, which rounds to
        /// 10.
        /// </summary>
        public int ToDP(int dp)
        {
            return Convert.ToInt32(dp * DP);
        }

        /// <summary>
        /// Refreshes the radio list after Values or SelectedIndex change. It does nothing until
        /// GetSelectLayout has created the scroll container.
        /// </summary>
        public void UpdateSelectView()
        {
            if(RadioSrollLayout != null)
            {
                SetRadioButton();
                // Child 0 is the previous radio group, placed there by GetSelectLayout or an
                // earlier refresh. It is replaced by the group SetRadioButton just built, which
                // keeps the group as the only child.
                RadioSrollLayout.RemoveViewAt(0);
                RadioSrollLayout.AddView(RadioButtonLayout);
            }
        }
    }



}
