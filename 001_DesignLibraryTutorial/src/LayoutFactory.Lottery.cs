/*
 * Builds the draft lottery screen inside fragment1 and takes it through three states with one
 * reused action button. The first state previews up to fifteen of the lowest-ranked non-playoff
 * teams with their odds. The second runs the draw and reveals its picks one at a time or all at
 * once. The third ends with a CONTINUE press that leaves for the Office page. GetLottery ranks the
 * eligible teams, looks up each one's next-season first-round pick, then lays out three pick
 * cards, a column header and a list whose LottertListView rows are seven strings. The button
 * handlers share class-level state reset at the start of each call (PickRevealIndex, RevealList,
 * OriginalPosition, LotteryResult) plus the captured local views and odds arrays, so START must
 * run before either reveal handler reads LotteryResult.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using static HLMCore.Link;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Rebuilds the whole lottery screen on each call. The view must contain the fragment1
        /// LinearLayout, and each team in the first fifteen of the ranking must be the Original of
        /// a next-season first-round pick, since First() throws when none matches.
        /// </summary>
        public static void GetLottery(View view)
        {
            MainActivity.SecondaryPageOpen = false;
            // ClearFragment1 runs before the new view tree is attached to fragment1 at the end of
            // the build.
            ClearFragment1(view);
            LinearLayout f1main = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            // Density converts dp to pixels, so each 5 * scale below is 5 dp (10 px at density
            // 2.0) and scale * 36 is a 36 dp button height (72 px at density 2.0).
            float scale = view.Context.Resources.DisplayMetrics.Density;

            // Reveal progress restarts at zero on each build. RevealList is filled with blank rows
            // only when the lottery starts.
            PickRevealIndex = 0;
            RevealList = new List<string[]>();
            // Sorts non-playoff teams ascending by points, then wins, then goal differential, so
            // index 0 is the weakest record. This index keys both odds arrays and is the baseline
            // for the up and down arrows after the draw. Example: two teams tied at 60 points with
            // 25 and 27 wins put the 25-win team first.
            OriginalPosition = Link.TeamList.Where(x => x.Playoff == false)
                .OrderBy(x => x.Stats.Points)
                .ThenBy(x => x.Stats.Win)
                .ThenBy(x => x.Stats.GF - x.Stats.GA).ToList();
            // Odds strings indexed by ranking position and shown under the TOP 3 column. Both
            // arrays hold 15 entries, matching the Take(15) limit, so any index taken from
            // OriginalPosition.Take(15) is in range.
            string[] top3Odds = new string[15] {
                "49.4%",
                "38.8%",
                "33.9%",
                "28.8%",
                "26.1%",
                "23.3%",
                "20.4%",
                "19.0%",
                "16.0%",
                "11.4%",
                "9.8%",
                "8.2%",
                "6.6%",
                "5.0%",
                "3.3%"
            };
            // Shown under the TOP 1 column and indexed the same way as top3Odds.
            string[] top1Odds = new string[15] {
                "18.5%",
                "13.5%",
                "11.5%",
                "9.5%",
                "8.5%",
                "7.5%",
                "6.5%",
                "6.0%",
                "5.0%",
                "3.5%",
                "3.0%",
                "2.5%",
                "2.0%",
                "1.5%",
                "1.0%"
            };

            // OriginalPick keeps each ranked team's pick in ranking order, so its first three
            // entries fill the cards before the draw. items holds the preview rows.
            List<Pick> OriginalPick = new List<Pick>();
            List<string[]> items = new List<string[]>();
            int index = 0;
            foreach (Team t in OriginalPosition.Take(15))
            {
                // Finds next season's first-round pick whose Original is this team. Its Owner can
                // be another team, so the owner is looked up separately and shown in the last
                // column.
                Pick current = Link.PickList.Where(x => x.Year == League.Year + 1 && x.Round == 1 && x.Original == t.ID).First();
                OriginalPick.Add(current);
                var owner = Link.TeamList.Where(x => x.ID == current.Owner).First();

                // Row layout used by every writer of the adapter: icon, team short city, record,
                // points, TOP 3 odds, TOP 1 odds, owner short city. The icon slot is empty in the
                // preview. top3Odds[index] is evaluated before top1Odds[index++], so both read the
                // same position before it advances.
                items.Add(new string[] { "", t.ShortCity, t.Stats.Fiche, t.Stats.Points.ToString(), top3Odds[index], top1Odds[index++], owner.ShortCity});
            }

            // Nesting runs fragment1, f1rel, mainrel, main, and each wrapper fills its parent.
            RelativeLayout f1rel = new RelativeLayout(view.Context);
            RelativeLayout.LayoutParams f1params = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            f1rel.LayoutParameters = f1params;

            RelativeLayout mainrel = new RelativeLayout(view.Context);
            RelativeLayout.LayoutParams mainParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            mainrel.LayoutParameters = mainParams;

            LinearLayout main = new LinearLayout(view.Context);
            LinearLayout.LayoutParams p4 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            main.LayoutParameters = p4;
            main.SetPadding(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            // main stacks its children vertically with weights out of 1: draftOrder takes 0.25,
            // the header 0.05 and the list 0.6. bottomButtons is added without a weight.
            main.WeightSum = 1;
            main.Orientation = Orientation.Vertical;

            LinearLayout draftOrder = new LinearLayout(view.Context);
            LinearLayout.LayoutParams p11 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.25f);
            draftOrder.LayoutParameters = p11;
            draftOrder.SetPadding(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            draftOrder.Orientation = Orientation.Horizontal;
            // A WeightSum of 0.3 against three cards of weight 0.1 gives each card one third of
            // the row width.
            draftOrder.WeightSum = 0.3f;

            #region first pick
            // Card for the first overall slot, with label, logo and city stacked at weights 0.2,
            // 0.6 and 0.2. Before the draw it shows the owner of the weakest team's pick. The
            // start handler hides the logo and city until a reveal fills them.
            LinearLayout firstPick = new LinearLayout(view.Context);

            LinearLayout.LayoutParams p12 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            p12.SetMargins(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            firstPick.LayoutParameters = p12;
            firstPick.Orientation = Orientation.Vertical;
            firstPick.SetBackgroundColor(Android.Graphics.Color.White);
            firstPick.WeightSum = 1f;
            firstPick.SetGravity(GravityFlags.Center);

            TextView firstOATextView = new TextView(view.Context);

            LinearLayout.LayoutParams p14 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);

            firstOATextView.LayoutParameters = p14;
            firstOATextView.Text = "1st Overall";
            firstOATextView.Gravity = GravityFlags.Center;

            var firstOA = LayoutFactory.ImageViewBuilder(view.Context, Link.GetTeam(OriginalPick[0].Owner).ID, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.6f));

            TextView firstOATeam = new TextView(view.Context);
            LinearLayout.LayoutParams p15 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);
            firstOATeam.LayoutParameters = p15;
            // Shows the city of the pick's owner, not of the original team, so a pick held by
            // another team shows that holder.
            firstOATeam.Text = Link.GetTeam(OriginalPick[0].Owner).City;
            firstOATeam.Gravity = GravityFlags.Center;

            firstPick.AddView(firstOATextView);
            firstPick.AddView(firstOA);
            firstPick.AddView(firstOATeam);
            #endregion

            #region second pick
          
            // Same structure as the first card, for OriginalPick[1], with an extra 5 dp of inner
            // padding.
            LinearLayout secondPick = new LinearLayout(view.Context);

            LinearLayout.LayoutParams p18 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            p18.SetMargins(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            secondPick.LayoutParameters = p18;
            secondPick.Orientation = Orientation.Vertical;
            secondPick.SetBackgroundColor(Android.Graphics.Color.White);
            secondPick.WeightSum = 1f;
            secondPick.SetPadding(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            secondPick.SetGravity(GravityFlags.Center);

            TextView seconOATextView = new TextView(view.Context);

            LinearLayout.LayoutParams p21 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);

            seconOATextView.LayoutParameters = p21;
            seconOATextView.Text = "2nd Overall";
            seconOATextView.Gravity = GravityFlags.Center;

            var secondOA = ImageViewBuilder(view.Context, Link.GetTeam(OriginalPick[1].Owner).ID, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.6f));

            TextView secondOATeam = new TextView(view.Context);
            LinearLayout.LayoutParams p31 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);
            secondOATeam.LayoutParameters = p31;
            secondOATeam.Text = Link.GetTeam(OriginalPick[1].Owner).City;
            secondOATeam.Gravity = GravityFlags.Center;

            secondPick.AddView(seconOATextView);
            secondPick.AddView(secondOA);
            secondPick.AddView(secondOATeam);
            #endregion

            #region third pick
            // Third card, for OriginalPick[2]. Since OriginalPick is indexed directly, the three
            // cards need at least three ranked teams.
            LinearLayout thirdPick = new LinearLayout(view.Context);

            LinearLayout.LayoutParams p33 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            p33.SetMargins(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            thirdPick.LayoutParameters = p33;
            thirdPick.Orientation = Orientation.Vertical;
            thirdPick.WeightSum = 1f;
            thirdPick.SetBackgroundColor(Android.Graphics.Color.White);
            thirdPick.SetPadding(Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale), Convert.ToInt32(5 * scale));
            thirdPick.SetGravity(GravityFlags.Center);

            TextView thirdOATextView = new TextView(view.Context);

            LinearLayout.LayoutParams p36 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);

            thirdOATextView.LayoutParameters = p36;
            thirdOATextView.Text = "3rd Overall";
            thirdOATextView.Gravity = GravityFlags.Center;

            var thirdOA = ImageViewBuilder(view.Context, Link.GetTeam(OriginalPick[2].Owner).ID, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.6f));

            TextView thirdOATeam = new TextView(view.Context);
            LinearLayout.LayoutParams p46 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f);
            thirdOATeam.LayoutParameters = p46;
            thirdOATeam.Text = Link.GetTeam(OriginalPick[2].Owner).City;
            thirdOATeam.Gravity = GravityFlags.Center;

            thirdPick.AddView(thirdOATextView);
            thirdPick.AddView(thirdOA);
            thirdPick.AddView(thirdOATeam);
            #endregion

            // Cards are added left to right in pick order.
            draftOrder.AddView(firstPick);
            draftOrder.AddView(secondPick);
            draftOrder.AddView(thirdPick);

            #region header

            // Text size in sp shared by the header labels.
            int size = 13;

            // Header weights 0.125, 0.275, 0.2, 0.1, 0.15 and 0.15 add up to its WeightSum of 1.
            // The owner field, the seventh value in each row, has no header label.
            LinearLayout header = new LinearLayout(view.Context);
            LinearLayout.LayoutParams l18 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.05f);
            header.LayoutParameters = l18;
            header.SetGravity(GravityFlags.Left);
            header.WeightSum = 1;
            header.Orientation = Orientation.Horizontal;
            header.SetPadding(Convert.ToInt32(5 * scale), 0, Convert.ToInt32(5 * scale), 0);
            header.SetBackgroundColor(SecondaryColor);

            TextView numberHeader = new TextView(view.Context);
            LinearLayout.LayoutParams numberLP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.125f);
            numberHeader.LayoutParameters = numberLP;
            numberHeader.Text = "#";
            numberHeader.SetTextColor(Android.Graphics.Color.White);
            numberHeader.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            // Later labels pass numberHeader.Typeface, so all the header labels render bold in the
            // same face.
            numberHeader.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            numberHeader.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            TextView teamHeader = new TextView(view.Context);
            LinearLayout.LayoutParams teamLP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.275f);
            teamHeader.LayoutParameters = teamLP;
            teamHeader.Text = "TEAM";
            teamHeader.SetTextColor(Android.Graphics.Color.White);
            teamHeader.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            teamHeader.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            TextView recordHeader = new TextView(view.Context);
            LinearLayout.LayoutParams recordLP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.2f);
            recordHeader.LayoutParameters = recordLP;
            recordHeader.Text = "RECORD";
            recordHeader.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            recordHeader.SetTextColor(Android.Graphics.Color.White);
            recordHeader.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            recordHeader.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            TextView pointsHeader = new TextView(view.Context);
            LinearLayout.LayoutParams pointsLP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f);
            pointsHeader.LayoutParameters = pointsLP;
            pointsHeader.Text = "P";
            pointsHeader.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            pointsHeader.SetTextColor(Android.Graphics.Color.White);
            pointsHeader.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            pointsHeader.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            TextView top3Header = new TextView(view.Context);
            LinearLayout.LayoutParams top3LP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.15f);
            top3Header.LayoutParameters = top3LP;
            top3Header.Text = "TOP 3";
            top3Header.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            top3Header.SetTextColor(Android.Graphics.Color.White);
            top3Header.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            top3Header.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            TextView top1Header = new TextView(view.Context);
            LinearLayout.LayoutParams top1LP = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.15f);
            top1Header.LayoutParameters = top1LP;
            top1Header.Text = "TOP 1";
            top1Header.SetTypeface(numberHeader.Typeface, Android.Graphics.TypefaceStyle.Bold);
            top1Header.SetTextColor(Android.Graphics.Color.White);
            top1Header.SetTextSize(Android.Util.ComplexUnitType.Sp, size);
            top1Header.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;

            header.AddView(numberHeader);
            header.AddView(teamHeader);
            header.AddView(recordHeader);
            header.AddView(pointsHeader);
            header.AddView(top3Header);
            header.AddView(top1Header);
            #endregion

            #region bottomButtons
            // The list area takes 0.6 of main's height, and the ListView inside wraps its content.
            LinearLayout bList = new LinearLayout(view.Context);
            LinearLayout.LayoutParams p19 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.6f);
            bList.Orientation = Orientation.Vertical;
            bList.LayoutParameters = p19;

            LotteryListView = new ListView(view.Context);
            var lLotteryListView = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            LotteryListView.LayoutParameters = lLotteryListView;
            // A zero divider height removes the lines between rows.
            LotteryListView.DividerHeight = 0;

            // The adapter holds the rows through mItems. Later handlers swap or edit mItems on
            // this same adapter instead of creating a new one.
            LotteryListView.Adapter = new LottertListView(view.Context, items, view.Resources);

            bList.AddView(LotteryListView);
            #endregion

            // bottomButtons splits its width out of 1: REVEAL PICK takes 0.45, the spacer 0.1 and
            // REVEAL ALL 0.45. The START/CONTINUE button uses MatchParent with no weight and is
            // visible only while the other three are Gone.
            LinearLayout bottomButtons = new LinearLayout(view.Context);
            bottomButtons.Orientation = Orientation.Horizontal;
            bottomButtons.WeightSum = 1;

            // This single button plays two roles. Its click handler branches on the current text,
            // so the strings START LOTTERY and CONTINUE must match the SetText calls exactly.
            MaterialButton action = new MaterialButton("lotteryStart", view.Context);
            action.SetText("START LOTTERY");
            action.SetBackgroundColor(Link.PrimaryColor);
            action.TextColor = Android.Graphics.Color.White;
            action.SetLayoutParams(new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(scale * 36)));
            action.Build(bottomButtons);

            // RevealPick is a class-level field, unlike the other buttons. It starts Gone until
            // the lottery begins.
            RevealPick = new MaterialButton("lotteryReveal", view.Context);
            RevealPick.SetText("REVEAL PICK");
            RevealPick.SetBackgroundColor(Link.PrimaryColor);
            RevealPick.TextColor = Android.Graphics.Color.White;
            RevealPick.SetLayoutParams(new LinearLayout.LayoutParams(0, Convert.ToInt32(scale * 36), 0.45f));
            RevealPick.Build(bottomButtons);
            RevealPick.Button.Visibility = ViewStates.Gone;

            #region spacer
            //Create a spacer
            LinearLayout spacer = new LinearLayout(view.Context);
            spacer.LayoutParameters = new LinearLayout.LayoutParams(0, Convert.ToInt32(scale * 36), 0.1f);
            // Starts Gone and is toggled together with the reveal buttons, so it takes width only
            // while they show.
            spacer.Visibility = ViewStates.Gone;
            bottomButtons.AddView(spacer);
            #endregion

            MaterialButton rAll = new MaterialButton("lotteryRevealAll", view.Context);
            rAll.SetText("REVEAL ALL");
            rAll.SetBackgroundColor(Link.PrimaryColor);
            rAll.TextColor = Android.Graphics.Color.White;
            rAll.SetLayoutParams(new LinearLayout.LayoutParams(0, Convert.ToInt32(scale * 36), 0.45f));
            rAll.Build(bottomButtons);
            rAll.Button.Visibility = ViewStates.Gone;

            // The AddView order sets the vertical order on screen: buttons, cards, header, list.
            main.AddView(bottomButtons);
            main.AddView(draftOrder);
            main.AddView(header);
            main.AddView(bList);
            mainrel.AddView(main);
            f1rel.AddView(mainrel);
            // This last AddView attaches the built tree to the screen.
            f1main.AddView(f1rel);
            #region start button

            action.Button.Click += (sender, e) =>
            {
                // Start branch: switches to the reveal controls, blanks the list and the cards,
                // then runs the draw.
                if(action.Button.Text == "START LOTTERY")
                {
                    action.Button.Visibility = ViewStates.Gone;
                    RevealPick.Button.Visibility = ViewStates.Visible;
                    rAll.Button.Visibility = ViewStates.Visible;
                    spacer.Visibility = ViewStates.Visible;
                    // LotteryStarted stays true from START until the CONTINUE branch clears it.
                    LotteryStarted = true;

                    // One blank seven-field row per current adapter row keeps the list length, so
                    // the reveal handlers can write into mItems by row index.
                    List<string[]> empty = new List<string[]>();
                    for (int i = 0; i < LotteryListView.Adapter.Count; i++)
                    {
                        empty.Add(new string[] { "", "", "", "", "", "", "" });
                    }
                    LottertListView emptyAdapter = (LottertListView)LotteryListView.Adapter;
                    emptyAdapter.mItems = empty;
                    // Reassigning the same adapter makes the ListView redraw with the blank rows.
                    LotteryListView.Adapter = emptyAdapter;

                    // Invisible rather than Gone keeps the space of the cards reserved while their
                    // logos and cities are hidden.
                    firstOA.Visibility = ViewStates.Invisible;
                    firstOATeam.Visibility = ViewStates.Invisible;
                    secondOA.Visibility = ViewStates.Invisible;
                    secondOATeam.Visibility = ViewStates.Invisible;
                    thirdOA.Visibility = ViewStates.Invisible;
                    thirdOATeam.Visibility = ViewStates.Invisible;

                    // After League.Lottery() runs, next season's first-round picks are read back
                    // in ascending Total order. The first fifteen become LotteryResult, and both
                    // reveal handlers treat index 0 as the first overall pick.
                    League.Lottery();
                    LotteryResult = Link.PickList.Where(x => x.Year == League.Year + 1 && x.Round == 1).OrderBy(x=>x.Total).ToList().Take(15).ToList();
                    // Adds one blank row per list row. Only RevealList.Count is read afterwards,
                    // as the row count for reveal indexing.
                    for(int i=0;i<LotteryListView.Adapter.Count;i++)
                    {
                        RevealList.Add(new string[] { "", "", "", "", "", "", "" });
                    }
                }
                else if (action.Button.Text == "CONTINUE")
                {
                    LotteryStarted = false;

                    MainActivity.SetDrawerState(true);
                    MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone);
                    MainActivity.ResetNavVisibility();
                    MainActivity.SetNavBase();
                }
            };

            RevealPick.Button.Click += (sender, e) =>
            {
                // Each press reveals one pick, from the bottom up. PickRevealIndex is incremented
                // first, so press 1 reads LotteryResult[Count - 1], the last pick. With 15
                // results, press 13 fills row 2 and the third card, and press 15 fills row 0 and
                // the first card.
                PickRevealIndex++;
                // Once PickRevealIndex passes Count, further presses do nothing.
                if (LotteryResult.Count - PickRevealIndex >= 0)
                {
                    items = new List<string[]>();
                    var owner = Link.TeamList.Where(x => x.ID == LotteryResult[LotteryResult.Count - PickRevealIndex].Owner).First();
                    var original = Link.TeamList.Where(x => x.ID == LotteryResult[LotteryResult.Count - PickRevealIndex].Original).First();
                    // Position of the original team in the pre-draw ranking, or -1 when it falls
                    // outside the first fifteen, in which case both odds columns show NA.
                    int originalIndex = OriginalPosition.Take(15).ToList().IndexOf(original);
                    string moveIcon = "";
                    // A row number larger than the original index means the pick fell
                    // (arrow_downward), a smaller one means it rose, and an equal one leaves no
                    // icon. Example: original index 4 drawn into row 1 gives arrow_upward. An
                    // originalIndex of -1 makes any row a fall.
                    if (LotteryResult.Count - PickRevealIndex > originalIndex)
                    {
                        moveIcon = "arrow_downward";
                    }
                    else if (LotteryResult.Count - PickRevealIndex < originalIndex)
                    {
                        moveIcon = "arrow_upward";
                    }

                    LottertListView adapter = (LottertListView)LotteryListView.Adapter;
                    // The row written is RevealList.Count - PickRevealIndex, counted from the list
                    // length. The odds columns show the original team's pre-draw odds, and the
                    // last column shows the owner.
                    adapter.mItems[RevealList.Count - PickRevealIndex] = new string[] { moveIcon, original.ShortCity, original.Stats.Fiche, original.Stats.Points.ToString(), originalIndex > -1 ? top3Odds[originalIndex] : "NA", originalIndex > -1 ? top1Odds[originalIndex] : "NA", owner.ShortCity };
                    // mItems is edited in place, so NotifyDataSetChanged is what makes the
                    // ListView redraw.
                    adapter.NotifyDataSetChanged();

                    // Row 2 is the third overall slot. Its card gets the owner's logo and city and
                    // becomes visible.
                    if (RevealList.Count - PickRevealIndex == 2)
                    {
                        thirdOA.SetImageURI(Link.GetUriFromShortCity(owner.ID));
                        thirdOA.Visibility = ViewStates.Visible;
                        thirdOATeam.Visibility = ViewStates.Visible;
                        thirdOATeam.Text = owner.City;

                        #region buttons
                        // A tap and a long press both open TeamCardActivity with the owner's ID as
                        // the "0" extra.
                        thirdOA.Click += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };
                        thirdOA.LongClick += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };
                        #endregion  
                    }
                    // Row 1 fills the second card the same way.
                    if (RevealList.Count - PickRevealIndex == 1)
                    {
                        secondOA.SetImageURI(Link.GetUriFromShortCity(owner.ID));
                        secondOA.Visibility = ViewStates.Visible;
                        secondOATeam.Visibility = ViewStates.Visible;
                        secondOATeam.Text = owner.City;

                        #region buttons
                        secondOA.Click += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };
                        secondOA.LongClick += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };

                        #endregion     
                    }
                    // Row 0 is the last reveal. After the first card is filled, the action button
                    // returns as CONTINUE and the reveal controls are hidden.
                    if (RevealList.Count - PickRevealIndex == 0)
                    {
                        firstOA.SetImageURI(Link.GetUriFromShortCity(owner.ID));
                        firstOA.Visibility = ViewStates.Visible;
                        firstOATeam.Visibility = ViewStates.Visible;
                        firstOATeam.Text = owner.City;

                        #region buttons
                        firstOA.Click += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };
                        firstOA.LongClick += (sender2, e2) =>
                        {
                            Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                            myIntent.PutExtra("0", owner.ID.ToString());
                            view.Context.StartActivity(myIntent);
                        };
                        #endregion
                        action.SetText("CONTINUE");
                        action.Button.Visibility = ViewStates.Visible;
                        RevealPick.Button.Visibility = ViewStates.Gone;
                        rAll.Button.Visibility = ViewStates.Gone;
                        spacer.Visibility = ViewStates.Gone;
                    }
                }

            };

            // Reveals every remaining pick at once by rebuilding all rows from LotteryResult in
            // order, so position 0 is first overall. Rows already revealed one by one are written
            // again.
            rAll.Button.Click += (sender, e) =>
            {
                action.Button.Visibility = ViewStates.Visible;
                RevealPick.Button.Visibility = ViewStates.Gone;
                rAll.Button.Visibility = ViewStates.Gone;
                spacer.Visibility = ViewStates.Gone;
                firstOA.Visibility = ViewStates.Visible;
                firstOATeam.Visibility = ViewStates.Visible;
                secondOA.Visibility = ViewStates.Visible;
                secondOATeam.Visibility = ViewStates.Visible;
                thirdOA.Visibility = ViewStates.Visible;
                thirdOATeam.Visibility = ViewStates.Visible;
                action.SetText("CONTINUE");
                // Reuses the captured local items as the new row list.
                items = new List<string[]>();
                // The owners at positions 0 to 2 feed the three cards. The code reads all three
                // slots afterwards, so LotteryResult must hold at least three picks.
                Team[] top3Array = new Team[3];
                int position = 0;
                foreach (Pick p in LotteryResult)
                {
                    var owner = Link.TeamList.Where(x => x.ID == p.Owner).First();
                    var original = Link.TeamList.Where(x => x.ID == p.Original).First();
                    int originalIndex = OriginalPosition.Take(15).ToList().IndexOf(original);

                    string moveIcon = "";
                    // Same arrow rule as the single reveal, with position as the row number.
                    if (position > originalIndex)
                    {
                        moveIcon = "arrow_downward";
                    }
                    else if (position < originalIndex)
                    {
                        moveIcon = "arrow_upward";
                    }
                    if (position < 3)
                    {
                        top3Array[position] = owner;
                    }
                    // The record here is built from wins, losses and OTL joined with dashes, for
                    // example 30-40-12, rather than taken from Stats.Fiche.
                    items.Add(new string[] { moveIcon, original.ShortCity, original.Stats.Win + "-" + original.Stats.Loss + "-" + original.Stats.OTL, original.Stats.Points.ToString(), originalIndex > -1 ? top3Odds[originalIndex] : "NA", originalIndex > -1 ? top1Odds[originalIndex] : "NA", owner.ShortCity });
                    position++;
                }
                firstOATeam.Text = top3Array[0].City;
                secondOATeam.Text = top3Array[1].City;
                thirdOATeam.Text = top3Array[2].City;
                #region button

                // Each card opens TeamCardActivity for its owner on a tap or a long press.
                // top3Array is captured, so the IDs are the ones set by this press.
                firstOA.Click += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[0].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };
                firstOA.LongClick += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[0].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };

                secondOA.Click += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[1].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };
                secondOA.LongClick += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[1].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };
                thirdOA.Click += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[2].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };
                thirdOA.LongClick += (sender2, e2) =>
                {
                    Intent myIntent = new Intent(view.Context, typeof(TeamCardActivity));
                    myIntent.PutExtra("0", top3Array[2].ID.ToString());
                    view.Context.StartActivity(myIntent);
                };
                #endregion
                // Logos are set from the URI looked up for each owner's ID. The cards were already
                // made visible at the start of this handler.
                firstOA.SetImageURI(Link.GetUriFromShortCity(top3Array[0].ID));
                secondOA.SetImageURI(Link.GetUriFromShortCity(top3Array[1].ID));
                thirdOA.SetImageURI(Link.GetUriFromShortCity(top3Array[2].ID));

                // mItems is replaced wholesale and the adapter reassigned, so the ListView redraws
                // the full result.
                LottertListView adapter = (LottertListView)LotteryListView.Adapter;
                adapter.mItems = items;
                LotteryListView.Adapter = adapter;
            };
            #endregion
        }
    }
}
