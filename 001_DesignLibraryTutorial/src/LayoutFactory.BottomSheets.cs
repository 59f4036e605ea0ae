/*
 * Builds the contents of two filter bottom sheets, one for the draft list and one for the news
 * list, inside a container the caller supplies. Each builder adds a row with CLEAR and APPLY
 * FILTERS buttons, a divider, and one or two popup menus. Menu picks go into static members of the
 * partial class (DraftActivePosition, DraftActiveRound, NewActive), so a choice outlives the sheet
 * and is shown again the next time it is built. APPLY turns those values into a row predicate for
 * DraftView or a type string for NewsFilterBy, then closes the sheet through MainActivity; CLEAR
 * only resets the stored values and the menu labels.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Material;
using DesignLibrary_Tutorial.Views;
using Firebase.Analytics;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        private static Android.Widget.TextView NoEvent { get; set; }

        /// <summary>
        /// Fills layout with the draft filter controls and wires their handlers. Nothing is
        /// filtered until APPLY is pressed, and DraftView.TheDraft must already be set because its
        /// Round sizes the round menu.
        /// </summary>
        public static void DraftBottomSheet(Android.Views.View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);
          
            LinearLayout actionLayout = new LinearLayout(view.Context);
            actionLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            actionLayout.SetPadding(20, 20, 20, 20);
            actionLayout.Orientation = Android.Widget.Orientation.Horizontal;
            actionLayout.WeightSum = 1;
            // This replaces the padding set three lines up, so the button row keeps only a
            // 20-pixel gap below it.
            actionLayout.SetPadding(0, 0,0, 20);

            LinearLayout clearLayout = new LinearLayout(view.Context);
            // Zero width with weight 0.5 against the parent's WeightSum of 1 gives each button
            // cell exactly half of the row.
            clearLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.5f);
            MaterialButton simButton = new MaterialButton("draftSheetClear", view.Context);
            simButton.SetText("CLEAR");
            simButton.Build(clearLayout);

            LinearLayout applyLayout = new LinearLayout(view.Context);
            applyLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.5f);
            applyLayout.SetGravity(Android.Views.GravityFlags.Right);
            MaterialButton previewButton = new MaterialButton("draftSheetApply", view.Context);
            previewButton.SetText("APPLY FILTERS");
            previewButton.Build(applyLayout);

            actionLayout.AddView(clearLayout);
            actionLayout.AddView(applyLayout);


          
            LinearLayout filterLayout = new LinearLayout(view.Context);
            filterLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            filterLayout.Orientation = Android.Widget.Orientation.Vertical;
            TextView label = new TextView(view.Context);
            label.Text = "Position";
            label.SetPadding(0, 20, 0, 20);
            label.Gravity = Android.Views.GravityFlags.Center;

            // menuLayout never gets children; it is added after the position menu, so it only adds
            // its 20-pixel top and bottom padding as spacing.
            LinearLayout menuLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams mParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            mParams.SetMargins(0, 0, 5, 0);
            menuLayout.LayoutParameters = mParams;
            menuLayout.SetGravity(Android.Views.GravityFlags.Center);
            menuLayout.Orientation = Android.Widget.Orientation.Horizontal;
            menuLayout.SetPadding(0, 20, 0, 20);
            filterLayout.AddView(label);
           

          
            TextView teamLabel = new TextView(view.Context);
            teamLabel.Text = "Round";
            teamLabel.SetPadding(0,20,0,20);
            teamLabel.Gravity = Android.Views.GravityFlags.Center;

            List<string> positions = new List<string>() { "ALL", "LW", "C", "RW", "D", "G" };
            Material.Menu positionMenu = new Material.Menu(view.Context);
            positionMenu.SetText(DraftActivePosition);
            positionMenu.SetItemList(positions);
            // The clicked item's title is stored as-is, so DraftActivePosition always holds one of
            // the strings in positions, such as "LW" or "ALL".
            positionMenu.Items.MenuItemClick += (object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e) =>
            {
                DraftActivePosition = e.Item.TitleFormatted.ToString();
                positionMenu.SetText(DraftActivePosition);
            };
            positionMenu.Build(filterLayout);

            filterLayout.AddView(menuLayout);
            filterLayout.AddView(GetDivider(view, false));
            filterLayout.AddView(teamLabel);

            List<string> teams = new List<string>() { "ALL" };
            // Lists only the current round and the later ones, up to round 7. For example, with
            // Round 3, i runs from 2 to 6 and adds entries for rounds 3 to 7, each with a suffix
            // from Lang.GetNumberSuffix. With Round 8 or more, the menu holds only "ALL".
            for (int i = DraftView.TheDraft.Round - 1; i<7; i++)
            {
                teams.Add($"{i+1}" + Lang.GetNumberSuffix(i+1) + " Round");
            }

           

            Material.Menu teamMenu = new Material.Menu(view.Context);
            teamMenu.SetText(DraftActiveRound);
            teamMenu.SetItemList(teams);
            teamMenu.Items.MenuItemClick += (object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e) =>
            {
                DraftActiveRound = e.Item.TitleFormatted.ToString();
                teamMenu.SetText(DraftActiveRound);
            };
            teamMenu.Build(filterLayout);

            layout.AddView(actionLayout);
            layout.AddView(GetDivider(view, false));
            layout.AddView(filterLayout);
        
            // Resets both stored filters and their menu labels but leaves the current DraftView
            // filter alone until APPLY is pressed again.
            simButton.Button.Click += (object sender, EventArgs e) =>
            {
                DraftActivePosition = "ALL";
                DraftActiveRound = "ALL";
                teamMenu.SetText(DraftActiveRound);
                positionMenu.SetText(DraftActivePosition);
            };

            // Picks one of four filters from the two stored values. Draft rows are string arrays:
            // index 2 is matched against the position code and index 4 against a round tag of the
            // form "R" plus a number.
            previewButton.Button.Click += (object sender, EventArgs e) =>
            {
                if (DraftActivePosition == "ALL" && DraftActiveRound == "ALL")
                { 

                    // Neither filter is set, so FilterByData is called without a predicate.
                    DraftView.FilterByData();
                }
                else if (DraftActivePosition != "ALL" && DraftActiveRound == "ALL")
                {
                    DraftView.FilterBy((x) => x[2] == DraftActivePosition);
                }
                else if (DraftActivePosition != "ALL")
                {
                    // Reads the round number from the first character of the menu text. For
                    // example, "3rd Round" gives 3. Reading one character is enough because the
                    // menu stops at round 7.
                    int activeRound = Convert.ToInt16(DraftActiveRound[0].ToString());
                    if (activeRound == 1)
                    {
                        // Round 1 also accepts rows whose index 4 does not start with 'R'. So "R1"
                        // and any non-R tag pass, while "R2" is excluded, and the row's position
                        // must still match.
                        DraftView.FilterBy((x) => (x[4] == "R1" || x[4][0] != 'R') && x[2] == DraftActivePosition);
                    }
                    else
                        DraftView.FilterBy((x) => x[4] == "R" + activeRound && x[2] == DraftActivePosition);
                }
                else
                {
                    // Round only, with the position left at "ALL". This branch uses the same
                    // first-digit parse as the branch above.
                    int activeRound = Convert.ToInt16(DraftActiveRound[0].ToString());
                    if (activeRound == 1)
                    {
                        // The same round-1 rule as above, without the position test. For example,
                        // for round 4 only rows tagged "R4" remain.
                        DraftView.FilterBy((x) => x[4] == "R1" || !(x[4][0] == 'R'));
                    }
                    else
                        DraftView.FilterBy((x) => x[4] == "R" + activeRound);
                }
                            
                // Runs after every branch, so the sheet closes once whichever filter applies has
                // been handed to DraftView.
                MainActivity.DismissBottomSheet();
            };


          

        }


        /// <summary>
        /// Fills layout with a single news-type menu and the CLEAR and APPLY buttons. It follows
        /// the same construction steps as the draft sheet, but its state lives in NewActive.
        /// </summary>
        public static void NewsBottomSheet(Android.Views.View view, LinearLayout layout)
        {
            layout.SetPadding(20, 20, 20, 20);

            LinearLayout actionLayout = new LinearLayout(view.Context);
            actionLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            actionLayout.SetPadding(20, 20, 20, 20);
            actionLayout.Orientation = Android.Widget.Orientation.Horizontal;
            actionLayout.WeightSum = 1;
            actionLayout.SetPadding(0, 0, 0, 20);

            LinearLayout clearLayout = new LinearLayout(view.Context);
            clearLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.5f);
            MaterialButton simButton = new MaterialButton("newsSheetClear", view.Context);
            simButton.SetText("CLEAR");
            simButton.Build(clearLayout);

            LinearLayout applyLayout = new LinearLayout(view.Context);
            applyLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0.5f);
            applyLayout.SetGravity(Android.Views.GravityFlags.Right);
            MaterialButton previewButton = new MaterialButton("newsSheetApply", view.Context);
            previewButton.SetText("APPLY FILTERS");
            previewButton.Build(applyLayout);

            actionLayout.AddView(clearLayout);
            actionLayout.AddView(applyLayout);



            LinearLayout filterLayout = new LinearLayout(view.Context);
            filterLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            filterLayout.Orientation = Android.Widget.Orientation.Vertical;
            TextView label = new TextView(view.Context);
            label.Text = "Type";
            label.SetPadding(0, 20, 0, 20);
            label.Gravity = Android.Views.GravityFlags.Center;

            LinearLayout menuLayout = new LinearLayout(view.Context);
            LinearLayout.LayoutParams mParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            mParams.SetMargins(0, 0, 5, 0);
            menuLayout.LayoutParameters = mParams;
            menuLayout.SetGravity(Android.Views.GravityFlags.Center);
            menuLayout.Orientation = Android.Widget.Orientation.Horizontal;
            menuLayout.SetPadding(0, 20, 0, 20);
            filterLayout.AddView(label);

           
            // The reset value here is "All" in mixed case, unlike the draft sheet's "ALL". Clear
            // writes this exact string back.
            List<string> positions = new List<string>() { "All", "News", "Trade", "Contract", "Roster Move"};
            Material.Menu newsMenu = new Material.Menu(view.Context);
            // Shows the last stored choice, so reopening the sheet keeps the earlier selection
            // visible.
            newsMenu.SetText(NewActive);
            newsMenu.SetItemList(positions);
            newsMenu.Items.MenuItemClick += (object sender, Android.Support.V7.Widget.PopupMenu.MenuItemClickEventArgs e) =>
            {
                NewActive = e.Item.TitleFormatted.ToString();
                newsMenu.SetText(NewActive);
            };
            newsMenu.Build(filterLayout);


            layout.AddView(actionLayout);
            layout.AddView(GetDivider(view, false));
            layout.AddView(filterLayout);

            simButton.Button.Click += (object sender, EventArgs e) =>
            {
                // Resets only the stored type and the menu label. The news list keeps its current
                // filter until APPLY runs.
                NewActive = "All";
                newsMenu.SetText(NewActive);
              
            };

            previewButton.Button.Click += (object sender, EventArgs e) =>
            {
                // Every type is passed through unchanged except "Contract", which is sent to
                // NewsFilterBy as "Signing". For example, "Trade" is sent as "Trade", while
                // "Contract" is sent as "Signing". NewActive itself keeps "Contract", so the menu
                // label does not change.
                string y = NewActive;
                if (NewActive == "Contract")
                { 
                 y = "Signing";
                }
                NewsFilterBy(y);

                // The sheet closes only after NewsFilterBy returns.
                MainActivity.DismissBottomSheet();
            };
        }
        /// <summary>
        /// Static members kept in this part of the partial class. The two sheet builders above
        /// neither read nor write them.
        /// </summary>
        public static MaterialButton SimButton { get; set; }
        private static MaterialButton PlayByPlayButton { get; set; }
        private static MaterialButton SimActionButton { get; set; }

        /// <summary>
        /// A list of string arrays held as static state. Because it is static, any contents persist
        /// across calls for the life of the process.
        /// </summary>
        private static List<string[]> DateData { get; set; }
        private static LinearLayout EventLayout { get; set; }

        /// <summary>
        /// A static flag stored with the other members here. Its default is false until something
        /// sets it.
        /// </summary>
        private static bool ForceSimText { get; set; }
    }
}
