/*
 * Represents one save-game entry as a card: a square team logo beside a panel showing the team's
 * city and name plus the save time. Tapping the card swaps that panel for a strip with LOAD and
 * DELETE actions, tracked by Touched. The constructor builds every view, Build attaches the card
 * to a layout, SetAlert supplies the activity and view the delete dialog needs, and SetLink stores
 * the save path and wires all click handlers, so SetAlert and SetLink must both run before the
 * user can delete.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using Object = Java.Lang.Object;

namespace DesignLibrary_Tutorial.Material
{
    class SaveItem
    {
        public Context Context { get; set; }
        public CardView Content { get; set; }
        public string SaveLink { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// True while the action strip is shown in place of the text panel; flipped on every tap of
        /// the card.
        /// </summary>
        public bool Touched { get; set; }
        private LinearLayout ButtonLayout { get; set; }
        private LinearLayout TextLayout { get; set; }
        private TextView DeleteButton { get; set; }
        private MaterialButton LoadButton { get; set; }
        private Activity Activity { get; set; }
        private View View { get; set; }

        public SaveItem(Context context, Team team, string saved, bool auto)
        {
            Context = context;
            // Screen density used to turn dp sizes into pixels, e.g. 75 dp becomes 150 px at
            // density 2.
            var DP = Context.Resources.DisplayMetrics.Density;

            Content = new CardView(context, null, 2131361806);
            var linLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            Content.LayoutParameters = linLayoutParam;

            // Fixed 75 dp high row holding the logo square and then whichever of TextLayout or
            // ButtonLayout is currently visible.
            var infoLayout = new LinearLayout(context, null, Resource.Attribute.flatCard);
            linLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(75 * DP));
            infoLayout.LayoutParameters = linLayoutParam;
            infoLayout.SetGravity(GravityFlags.CenterVertical);

            var imageLayout = new SquareLayout(context);
            linLayoutParam = new LinearLayout.LayoutParams(Convert.ToInt32(75 * DP), Convert.ToInt32(DP * 75));
            imageLayout.LayoutParameters = linLayoutParam;
            imageLayout.SetPadding(10, 0, 10, 0);
            imageLayout.SetGravity(GravityFlags.Center);
            var imageView = LayoutFactory.ImageViewBuilder(context, team.ID, false);
            // The 50 dp logo sits centred inside the 75 dp square, leaving a margin around it.
            imageView.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(DP * 50), Convert.ToInt32(DP * 50));
            imageLayout.AddView(imageView);

            // Team
            TextLayout = new LinearLayout(context);
            linLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            TextLayout.Orientation = Orientation.Vertical;
            TextLayout.LayoutParameters = linLayoutParam;
            TextLayout.SetGravity(GravityFlags.CenterVertical);
            TextLayout.SetPadding(15, 10, 0, 10);
            TextLayout.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
            var teamNameView = new TextView(context);
            // auto picks the label: City "Alpha" with Name "Wolves" shows "Alpha Wolves", or
            // "Alpha - Auto" when auto is true.
            teamNameView.Text = team.City + (auto ? " - Auto" : " " + team.Name);
            teamNameView.SetTypeface(teamNameView.Typeface, TypefaceStyle.BoldItalic);
            teamNameView.SetTextColor(Color.White);
            teamNameView.SetTextSize(ComplexUnitType.Sp, 25);
            teamNameView.SetPadding(0, 0, 0, 5);

            var saveView = new TextView(context);
            saveView.Text = "Last saved on : " + saved;
            saveView.SetTextColor(Color.White);
            saveView.SetTextSize(ComplexUnitType.Sp, 10);

            TextLayout.AddView(teamNameView);
            TextLayout.AddView(saveView);

            // Button on Team Click
            ButtonLayout = new LinearLayout(context);
            // Fills the same space as TextLayout in the same team colour; it starts Gone, so only
            // one of the two panels shows at a time.
            linLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            ButtonLayout.Orientation = Orientation.Horizontal;
            ButtonLayout.LayoutParameters = linLayoutParam;
            ButtonLayout.SetGravity(GravityFlags.CenterVertical);
            ButtonLayout.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
            ButtonLayout.SetPadding(15, 0, 0, 0);

            LoadButton = new MaterialButton("saveLoad", context);
            LoadButton.SetText("LOAD");
            LoadButton.SetBackgroundColor(Color.White);
            LoadButton.SetTextColor(Link.GetTeamColor(team.ID)[1]);
            LoadButton.Build(ButtonLayout);
            // Fixed 50 px spacer between the LOAD button and the DELETE text.
            var tempL = new LinearLayout(context);
            linLayoutParam = new LinearLayout.LayoutParams(50, LinearLayout.LayoutParams.MatchParent);
            tempL.LayoutParameters = linLayoutParam;
            ButtonLayout.AddView(tempL);

            DeleteButton = new TextView(context);
            DeleteButton.Text = "DELETE";
            DeleteButton.SetTypeface(DeleteButton.Typeface, TypefaceStyle.Bold);
            DeleteButton.SetTextColor(Color.White);
            ButtonLayout.AddView(DeleteButton);
            ButtonLayout.Visibility = ViewStates.Gone;

            infoLayout.AddView(imageLayout);
            infoLayout.AddView(TextLayout);
            infoLayout.AddView(ButtonLayout);

            Content.AddView(infoLayout);
        }

        //Adds da button
        public void Build(LinearLayout layout)
        {
            // Content is already fully built by the constructor, so this only attaches it; a view
            // that already has a parent cannot be added to a second layout.
            layout.AddView(Content);
        }

        // Sets the button's save link for loading and deleting
        // Also sets up the animation and button links
        public void SetLink(string l)
        {
            // SaveLink is read when the handlers fire, not now, so a later assignment changes what
            // LOAD and DELETE act on. Each call adds another subscription to each of the three
            // events.
            SaveLink = l;
            Content.Click += delegate
            {
                if (!Touched)
                {
                    TextLayout.Visibility = ViewStates.Gone;
                    ButtonLayout.Visibility = ViewStates.Visible;
                    Touched = true;
                }
                else
                {
                    TextLayout.Visibility = ViewStates.Visible;
                    ButtonLayout.Visibility = ViewStates.Gone;
                    Touched = false;
                }
            };

            // The button is disabled while loading, so a second tap cannot start another load
            // before this one returns.
            LoadButton.Button.Click += async delegate
            {
                LoadButton.Disable();
                LayoutFactory.ProgressDialogShow("Loading in Progress...");

                // Awaiting the 100 ms delay returns control to the UI message loop, so the
                // progress dialog can appear before LoadSave runs.
                await Task.Delay(Convert.ToInt32(100));

                Link.LoadSave(SaveLink);

                LayoutFactory.ProgressDialogHide();
                LoadButton.Enable();
            };

            DeleteButton.Click += delegate
            {
                // The dialog and its buttons are created fresh on every DELETE tap, DELETE first
                // and CANCEL second in the list; View and Activity used here come from SetAlert.
                var buttons = new List<Button>();
                var buttonNo = new Button(View.Context);
                buttonNo.Text = "CANCEL";
                buttonNo.SetTextColor(Link.PrimaryColor);
                buttonNo.SetBackgroundColor(Color.White);

                var bg = new GradientDrawable();
                bg.SetShape(ShapeType.Rectangle);
                bg.SetColor((int)Link.PrimaryColor);
                // Corner radius is in pixels, giving the confirm button rounded corners on the
                // primary colour.
                bg.SetCornerRadius(45);

                var buttonPlayLater = new Button(View.Context);
                buttonPlayLater.Text = "DELETE";
                buttonPlayLater.SetTextColor(Color.White);
                buttonPlayLater.Background = bg;
                buttons.Add(buttonPlayLater);
                buttons.Add(buttonNo);
                var alert = new FlatDialog(Activity, View, buttons, "Are you sure?", "Deleting a file is permanent");
                alert.NoTeam = true;
                alert.Show();

                buttonNo.Click += delegate
                {
                    alert.Dismiss();
                };

                // Confirming removes the file at SaveLink, then calls GetLoadSave with the stored
                // view, and only after that closes the dialog.
                buttonPlayLater.Click += delegate
                {
                    Link.FileSystem.Delete(SaveLink);
                    LayoutFactory.GetLoadSave(View);
                    alert.Dismiss();
                };
            };
        }

        public void SetAlert(Activity a, View v)
        {
            Activity = a;
            View = v;
        }
    }
}
