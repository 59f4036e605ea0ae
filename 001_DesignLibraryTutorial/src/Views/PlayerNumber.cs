/*
 * Builds the screen where the user's team picks its captain and two alternates and assigns jersey
 * numbers. The constructor snapshots the team's contracted skaters and goalies who are on the
 * roster or injury reserve, along with their names, the current captaincy holders and every number
 * already in use. Build then lays out a backdrop: the back panel holds the three captaincy rows
 * and the front is a scroll of player cards. Picking a captain or alternate writes skater IDs into
 * Link.UserTeam, swaps roles when the chosen skater already wears another letter, and rebuilds the
 * card scroll. Tapping a card opens a number grid that edits the player's number and the shared
 * TakenNumber list in place.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DesignLibrary_Tutorial.Views
{
    public class PlayerNumber
    {
        /// <summary>
        /// Screen density multiplier from the display metrics; every dp size in this class is
        /// multiplied by it to get pixels.
        /// </summary>
        private float DP { get; set; }
        private LinearLayout Layout { get; set; }
        private Context Context { get; set; }
        private View View { get; set; }
        /// <summary>
        /// Sorted by last name and filled in step with SkaterNameList, so index i in a selection
        /// dialog's name list is the skater at index i here.
        /// </summary>
        private List<Skater> SkaterList { get; set; }
        private List<string> SkaterNameList { get; set; }
        private List<Goalie> GoalieList { get; set; }
        /// <summary>
        /// Jersey numbers held by the listed skaters and goalies. It can hold duplicates, and the
        /// number grid both reads it to shade taken numbers and edits it when a number changes.
        /// </summary>
        private List<int> TakenNumber { get; set; }
        private Skater Captain { get; set; }
        /// <summary>
        /// Slot 0 is the first alternate and slot 1 the second; an empty slot holds null and is
        /// shown as "Select".
        /// </summary>
        private List<Skater> Alternates { get; set; }

        public PlayerNumber(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
            // Keeps only skaters of the user's team who have a contract and are either on the
            // roster or on injury reserve, ordered by last name; the goalie query below uses the
            // same filter.
            SkaterList = Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && ((x.OnRoster || x.OnInjuryReserve) && x.Contract != null)).OrderBy(x => x.LastName).ToList();
            GoalieList = Link.GoalieList.Where(x => x.TeamID == Link.UserTeamID && ((x.OnRoster || x.OnInjuryReserve) && x.Contract != null)).OrderBy(x => x.LastName).ToList();
            SkaterNameList = new List<string>();
            TakenNumber = new List<int>();
            // Seeded with two nulls so both slots exist and can be assigned by index even when the
            // team has no alternates yet.
            Alternates = new List<Skater> { null, null };
            foreach (Skater s in SkaterList)
            {
                SkaterNameList.Add(s.FirstName + " " + s.LastName);
                TakenNumber.Add(s.Number);
                // The checks are exclusive, so a skater reporting itself captain is never also
                // placed in an alternate slot; if several skaters report the same role, the last
                // one in last-name order wins.
                if (s.IsCaptain())
                {
                    Captain = s;
                }
                else if (s.IsAlternateOne())
                {
                    Alternates[0] = s;
                }
                else if (s.IsAlternateTwo())
                {
                    Alternates[1] = s;
                }
            }
            // Goalie numbers go into the same list so a skater cannot be given a number a goalie
            // already wears.
            foreach (Goalie g in GoalieList.Where(x => x.OnRoster || x.OnInjuryReserve))
            {
                TakenNumber.Add(g.Number);
            }
        }
        public static void Reset()
        {
        }
        private ScrollView ScrollView { get; set; }
        public void Build(LinearLayout layout)
        {
            // Clears the fragment area first so repeated builds do not stack a second screen on
            // top of the first.
            LayoutFactory.ClearFragment1(View);
            var banner = new LinearLayout(Context);
            LayoutFactory.GetBanner(Context, banner, 0);
            // The card scroll fills the full height, less 50 dp when MainActivity.Pro is false;
            // with a density of 2 that removes 100 pixels.
            ScrollView = new ScrollView(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.FullHeight - Convert.ToInt32((DP * (MainActivity.Pro ? 0 : 50)))))
            };
            // The front layer of the backdrop is the scroll of jersey cards built from the current
            // roster.
            ScrollView.AddView(GetPlayerNumberCardScroll());
            var roster = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            // The back layer stacks the captain row and the two alternate rows vertically.
            roster.SetPadding(ToDP(0), ToDP(8), ToDP(0), ToDP(8));
            var captain = new LinearLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            captain.SetPadding(ToDP(10), ToDP(10), ToDP(10), ToDP(10));
            captain.Orientation = Orientation.Horizontal;
            // Each captaincy row gets its own drawable in the team's complementary color with 6 dp
            // rounded corners; the same construction repeats for both alternate rows.
            GradientDrawable sd = new GradientDrawable();
            sd.SetShape(ShapeType.Rectangle);
            sd.SetColor(Link.ComplementaryColor);
            sd.SetCornerRadius(6f * DP);
            captain.SetBackgroundDrawable(sd);
            var captainTextTitle = new TextView(Context) { Text = "Captain  " };
            captainTextTitle.SetTextColor(Android.Graphics.Color.LightGray);
            captain.AddView(captainTextTitle);
            var captainText = new TextView(Context)
            {
                Text = Captain == null ? "Select" : Captain.FirstName + " " + Captain.LastName,
            };
            captainText.SetTextColor(Android.Graphics.Color.White);
            captain.AddView(captainText);

            var alternateOne = new LinearLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            alternateOne.SetPadding(ToDP(10), ToDP(10), ToDP(10), ToDP(10));
            alternateOne.Orientation = Orientation.Horizontal;
            sd = new GradientDrawable();
            sd.SetShape(ShapeType.Rectangle);
            sd.SetColor(Link.ComplementaryColor);
            sd.SetCornerRadius(6f * DP);
            alternateOne.SetBackgroundDrawable(sd);
            var alternateOneTitle = new TextView(Context) { Text = "Alternate  " };
            alternateOneTitle.SetTextColor(Android.Graphics.Color.LightGray);
            alternateOne.AddView(alternateOneTitle);
            var alternateOneText = new TextView(Context);
            // Goes through SetAlternateText so the label survives an alternates list with fewer
            // than two entries.
            SetAlternateText(alternateOneText, 0);
            alternateOneText.SetTextColor(Android.Graphics.Color.White);
            alternateOne.AddView(alternateOneText);

            var alternateTwo = new LinearLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            alternateTwo.SetPadding(ToDP(10), ToDP(10), ToDP(10), ToDP(10));
            alternateTwo.Orientation = Orientation.Horizontal;
            sd = new GradientDrawable();
            sd.SetShape(ShapeType.Rectangle);
            sd.SetColor(Link.ComplementaryColor);
            sd.SetCornerRadius(6f * DP);
            alternateTwo.SetBackgroundDrawable(sd);
            var alternateTwoTitle = new TextView(Context) { Text = "Alternate  " };
            alternateTwoTitle.SetTextColor(Android.Graphics.Color.LightGray);
            alternateTwo.AddView(alternateTwoTitle);
            var alternateTwoText = new TextView(Context);
            SetAlternateText(alternateTwoText, 1);
            alternateTwoText.SetTextColor(Android.Graphics.Color.White);
            alternateTwo.AddView(alternateTwoText);

            roster.AddView(captain);
            // Blocks with empty titles act as spacers between the three captaincy rows.
            new Block(Context, roster, "");
            roster.AddView(alternateOne);
            new Block(Context, roster, "");
            roster.AddView(alternateTwo);
            // The backdrop takes the card scroll, the banner and the roster panel and inserts them
            // into the caller's layout; its last argument is true when MainActivity.Pro is false.
            new Material.Backdrop(Context, ScrollView, banner, roster, !MainActivity.Pro) { Title = "Captancy", BackTitle = "Jersey Numbers" }.Build(layout);
            captain.Click += delegate
            {
                // The dialog lists SkaterNameList and preselects the current captain's index, or
                // index 0 when there is none.
                FlatDialog captainDialog = new FlatDialog(CrossCurrentActivity.Current.Activity, View, SkaterNameList, Captain == null ? 0 : SkaterList.IndexOf(Captain), "Select your captain");
                captainDialog.Show();
                // A handler is attached to the Positive button each time the row is tapped,
                // because every tap creates a new dialog.
                captainDialog.Positive.Click += delegate
                {
                    Skater select = SkaterList[captainDialog.SelectedIndex];
                    // If the chosen skater is the first alternate, the two swap: the previous
                    // captain ID moves into AlternateOne and is looked up in Link.SkaterList. If
                    // that ID matches no skater, the slot becomes null and shows "Select".
                    if (Link.UserTeam.AlternateOne == select.ID)
                    {
                        int old = Link.UserTeam.Captain;
                        Alternates[0] = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.AlternateOne = old;
                        alternateOneText.Text = Alternates[0] == null ? "Select" : Alternates[0].FirstName + " " + Alternates[0].LastName;
                    }
                    else if (Link.UserTeam.AlternateTwo == select.ID)
                    {
                        int old = Link.UserTeam.Captain;
                        Alternates[1] = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.AlternateTwo = old;
                        alternateTwoText.Text = Alternates[1] == null ? "Select" : Alternates[1].FirstName + " " + Alternates[1].LastName;
                    }
                    // The new captain ID is written last so the swap above can still read the
                    // previous captain ID.
                    Link.UserTeam.Captain = select.ID;
                    Captain = select;
                    captainText.Text = Captain == null ? "Select" : Captain.FirstName + " " + Captain.LastName;
                    // The card scroll is rebuilt from scratch so every card's captain and
                    // alternate badge is worked out again after the change.
                    ScrollView.RemoveAllViews();
                    ScrollView.AddView(GetPlayerNumberCardScroll());
                };
            };
            alternateOne.Click += delegate
            {
                // Preselects the current first alternate, falling back to index 0 when that slot
                // is empty or missing.
                FlatDialog captainDialog = new FlatDialog(CrossCurrentActivity.Current.Activity, View, SkaterNameList, Alternates.Count == 0 || Alternates[0] == null ? 0 : SkaterList.IndexOf(Alternates[0]), "Select your alternate");
                captainDialog.Show();
                captainDialog.Positive.Click += delegate
                {
                    Skater select = SkaterList[captainDialog.SelectedIndex];
                    // Mirrors the captain handler: if the pick already holds the C or the second
                    // A, that role passes to the previous first alternate, so no skater holds two
                    // letters.
                    if (Link.UserTeam.Captain == select.ID)
                    {
                        int old = Link.UserTeam.AlternateOne;
                        Captain = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.Captain = old;
                        captainText.Text = Captain == null ? "Select" : Captain.FirstName + " " + Captain.LastName;
                    }
                    else if (Link.UserTeam.AlternateTwo == select.ID)
                    {
                        int old = Link.UserTeam.AlternateOne;
                        Alternates[1] = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.AlternateTwo = old;
                        alternateTwoText.Text = Alternates[1] == null ? "Select" : Alternates[1].FirstName + " " + Alternates[1].LastName;
                    }
                    Link.UserTeam.AlternateOne = select.ID;
                    // The Count guard appends the selection when the list is empty; otherwise slot
                    // 0 is overwritten.
                    if (Alternates.Count == 0)
                    {
                        Alternates.Add(select);
                    }
                    else
                    {
                        Alternates[0] = select;
                    }
                    alternateOneText.Text = Alternates[0] == null ? "Select" : Alternates[0].FirstName + " " + Alternates[0].LastName;
                    ScrollView.RemoveAllViews();
                    ScrollView.AddView(GetPlayerNumberCardScroll());
                };
            };
            alternateTwo.Click += delegate
            {
                // Preselects the current second alternate, or index 0 when slot 1 is empty or
                // missing.
                FlatDialog captainDialog = new FlatDialog(CrossCurrentActivity.Current.Activity, View, SkaterNameList, Alternates.Count <= 1 || Alternates[1] == null ? 0 : SkaterList.IndexOf(Alternates[1]), "Select your alternate");
                captainDialog.Show();
                captainDialog.Positive.Click += delegate
                {
                    Skater select = SkaterList[captainDialog.SelectedIndex];
                    // Swaps with the captain or the first alternate in the same way, handing that
                    // role the previous second-alternate ID.
                    if (Link.UserTeam.Captain == select.ID)
                    {
                        int old = Link.UserTeam.AlternateTwo;
                        Captain = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.Captain = old;
                        captainText.Text = Captain == null ? "Select" : Captain.FirstName + " " + Captain.LastName;
                    }
                    else if (Link.UserTeam.AlternateOne == select.ID)
                    {
                        int old = Link.UserTeam.AlternateTwo;
                        Alternates[0] = Link.SkaterList.FirstOrDefault(x => x.ID == old);
                        Link.UserTeam.AlternateOne = old;
                        alternateOneText.Text = Alternates[0] == null ? "Select" : Alternates[0].FirstName + " " + Alternates[0].LastName;
                    }
                    Link.UserTeam.AlternateTwo = select.ID;
                    // Pads the list with a null when needed so the selection always lands at index
                    // 1 whether the list held zero, one or two entries.
                    if (Alternates.Count == 0)
                    {
                        Alternates.Add(null);
                        Alternates.Add(select);
                    }
                    else if (Alternates.Count == 1)
                    {
                        Alternates.Add(select);
                    }
                    else
                    {
                        Alternates[1] = select;
                    }
                    alternateTwoText.Text = Alternates[1] == null ? "Select" : Alternates[1].FirstName + " " + Alternates[1].LastName;
                    ScrollView.RemoveAllViews();
                    ScrollView.AddView(GetPlayerNumberCardScroll());
                };
            };
        }
        /// <summary>
        /// Picks slot 0 or, for any other index, slot 1, treating a slot beyond the list's length
        /// the same as null, and writes either the full name or "Select".
        /// </summary>
        private void SetAlternateText(TextView t, int index)
        {
            Skater textValue = null;
            if (index == 0)
            {
                textValue = Alternates.Count == 0 ? null : Alternates[0];
            }
            else
            {
                textValue = Alternates.Count <= 1 ? null : Alternates[1];
            }
            t.Text = textValue == null ? "Select" : textValue.FirstName + " " + textValue.LastName;
        }
        /// <summary>
        /// Builds one jersey card for a skater or goalie: a grey header with the number on the left
        /// and a C or A badge on the right, then the player's name underneath.
        /// </summary>
        public LinearLayout GetPlayerNumberCard(Player p)
        {
            var card = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.45f)
            };
            var gradS = new GradientDrawable();
            gradS.SetShape(ShapeType.Rectangle);
            gradS.SetColor(Android.Graphics.Color.White);
            gradS.SetCornerRadius(4f * DP);
            // A 1 dp border in black with alpha 12 out of 255 gives the card a faint outline.
            gradS.SetStroke(Convert.ToInt32(1f * DP), Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
            card.SetBackgroundDrawable(gradS);

            var stats = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            stats.SetGravity(GravityFlags.CenterVertical);
            stats.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F5F5F5"));
            // The number and badge halves each take weight 0.5 of this header strip.
            stats.WeightSum = 1;
            stats.SetPadding(Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 12), Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 12));

            var numberLayout = new LinearLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f),
            };
            numberLayout.SetGravity(GravityFlags.CenterVertical | GravityFlags.Left);
            TextView number = new TextView(Context)
            {
                Text = p.Number.ToString(),
                Gravity = GravityFlags.CenterVertical | GravityFlags.Left,
            };
            number.SetTextSize(ComplexUnitType.Sp, 35);
            numberLayout.AddView(number);

            stats.AddView(numberLayout);

            var letterCaptain = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.5f),
            };
            letterCaptain.SetGravity(GravityFlags.CenterVertical | GravityFlags.Right);

            // Only captains and alternates get a badge: " C " for the captain, " A " for either
            // alternate.
            if (p.IsCaptain() || p.IsAlternateOne() || p.IsAlternateTwo())
            {
                var cap = new Badge(Context, letterCaptain, p.IsCaptain() ? " C " : " A ", Link.PrimaryColor, Android.Graphics.Color.White);
            }

            stats.AddView(letterCaptain);

            var name = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            };
            name.SetGravity(GravityFlags.CenterVertical);
            name.SetPadding(Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 8), Convert.ToInt32(DP * 16), Convert.ToInt32(DP * 8));
            // The name is ShortFirstName joined directly to LastName, with no separator added
            // here.
            TextView txtName = new TextView(Context)
            {
                Text = p.ShortFirstName + p.LastName,
            };
            txtName.SetTextSize(ComplexUnitType.Sp, 13);
            name.AddView(txtName);

            card.AddView(stats);
            card.AddView(name);
            card.Click += delegate
            {
                // The dialog is created before its body because GetNumberSelection needs the
                // dialog so its CLOSE button can dismiss it; the card's number TextView is passed
                // in so a new pick updates this card directly.
                LinearLayout Layout = null;
                FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, View, Layout);
                Layout = GetNumberSelection(alert, p, number);
                alert.SetBody(Layout);
                alert.Show();
            };
            return card;
        }
        /// <summary>
        /// Lays out forwards, defensemen and goaltenders under headed Blocks, two cards per row.
        /// Each section is re-queried from Link.SkaterList or Link.GoalieList, so a rebuild
        /// reflects current numbers and letters.
        /// </summary>
        private LinearLayout GetPlayerNumberCardScroll()
        {
            LinearLayout container = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
            };
            container.SetPadding(10, 0, 10, 20);

            LinearLayout row = null;
            new Block(Context, container, "Forward");
            // Unlike the constructor, these queries keep only players on the roster, so
            // injury-reserve players get no card; forwards are every non-Dee position, ordered by
            // Overall from highest.
            List<Skater> list = Link.SkaterList.Where(x => (x.Contract != null && x.OnRoster && x.TeamID == Link.UserTeamID) && x.Position != Position.Dee).OrderByDescending(x => x.Overall).ToList();
            for (int count = 0; count < list.Count(); count++)
            {
                row = new LinearLayout(Context)
                {
                    Orientation = Orientation.Horizontal
                };
                row.WeightSum = 1;
                row.SetPadding(0, Convert.ToInt32(16 * DP), 0, Convert.ToInt32(16 * DP));
                row.AddView(GetPlayerNumberCard(list[count]));
                // The index advances a second time inside the loop, so each pass consumes two
                // players. With five forwards the rows are (0,1), (2,3) and (4), and the last row
                // holds one card plus the spacer.
                count++;
                var spacer = new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f) };
                row.AddView(spacer);
                // Guards the second card when the list has an odd count.
                if (count < list.Count())
                {
                    row.AddView(GetPlayerNumberCard(list[count]));
                }
                container.AddView(row);
            }
            new Block(Context, container, "Defensemen");
            list = Link.SkaterList.Where(x => (x.Contract != null && x.OnRoster && x.TeamID == Link.UserTeamID) && x.Position == Position.Dee).OrderByDescending(x => x.Overall).ToList();
            for (int count = 0; count < list.Count(); count++)
            {
                row = new LinearLayout(Context)
                {
                    Orientation = Orientation.Horizontal,
                };
                row.WeightSum = 1;
                row.SetPadding(0, Convert.ToInt32(16 * DP), 0, Convert.ToInt32(16 * DP));
                row.AddView(GetPlayerNumberCard(list[count]));
                count++;
                var spacer = new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f) };
                row.AddView(spacer);
                if (count < list.Count())
                {
                    row.AddView(GetPlayerNumberCard(list[count]));
                }
                container.AddView(row);
            }
            new Block(Context, container, "Goaltender");
            // Goalies get the same two-per-row layout, ordered by Overall.
            List<Goalie> goalies = Link.GoalieList.Where(x => x.Contract != null && x.OnRoster && x.TeamID == Link.UserTeamID).OrderByDescending(x => x.Overall).ToList();
            for (int count = 0; count < goalies.Count(); count++)
            {
                row = new LinearLayout(Context)
                {
                    Orientation = Orientation.Horizontal
                };
                row.WeightSum = 1;
                row.SetPadding(0, Convert.ToInt32(16 * DP), 0, Convert.ToInt32(16 * DP));
                row.AddView(GetPlayerNumberCard(goalies[count]));
                count++;
                var spacer = new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.1f) };
                row.AddView(spacer);
                if (count < goalies.Count())
                {
                    row.AddView(GetPlayerNumberCard(goalies[count]));
                }
                container.AddView(row);
            }
            // Two untitled Blocks add empty space at the bottom of the scroll.
            new Block(Context, container, "");
            new Block(Context, container, "");
            return container;
        }
        private GradientDrawable SelectedNumberGradient { get; set; }
        private TextView SelectedNumberTextView { get; set; }
        /// <summary>
        /// Builds the body of the number dialog: a title, a scrollable grid of the numbers 1 to 99,
        /// and a CLOSE button. Tapping a free number reassigns it to the player right away, so
        /// there is no separate confirm step.
        /// </summary>
        public LinearLayout GetNumberSelection(FlatDialog alert, Player p, TextView numberTextView)
        {
            var card = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            var gradS = new GradientDrawable();
            gradS.SetShape(ShapeType.Rectangle);
            gradS.SetColor(Android.Graphics.Color.White);
            gradS.SetCornerRadius(4f * DP);
            card.SetBackgroundDrawable(gradS);

            var title = new TextView(Context);
            title.SetPadding(ToDP(24), ToDP(24), ToDP(24), ToDP(24));
            title.Text = "Select a number";
            title.SetTextSize(ComplexUnitType.Dip, 20);
            title.SetTextColor(new Android.Graphics.Color(0, 0, 0, 222));
            card.AddView(title);

            var line = new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1) };
            line.SetBackgroundColor(Android.Graphics.Color.LightGray);
            card.AddView(line);

            // The grid scroll is fixed at half of MainActivity.FullHeight.
            ScrollView scroll = new ScrollView(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.FullHeight * 0.5f))
            };
            scroll.SetPadding(ToDP(8), ToDP(8), ToDP(8), ToDP(8));
            card.AddView(scroll);

            LinearLayout grid = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            scroll.AddView(grid);
            // The grid has 20 rows of five cells; cell j shows j + 1, so row i covers 5i+1 to
            // 5i+5.
            for (int i = 0; i < 20; i++)
            {
                LinearLayout row = new LinearLayout(Context)
                {
                    Orientation = Orientation.Horizontal
                };
                // Five cells of weight 0.1 fill a row whose WeightSum is 0.5.
                row.WeightSum = 0.5f;
                row.SetPadding(0, 0, 0, 20);
                grid.AddView(row);
                for (int j = 5 * i; j < 5 * (i + 1); j++)
                {
                    int numb = j + 1;
                    // Stops at 99, so the last row holds only 96 to 99 and never shows 100.
                    if (numb < 100)
                    {
                        var number = new TextView(Context);
                        var section = new LinearLayout(Context)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.1f)
                        };
                        section.SetGravity(GravityFlags.Center);
                        GradientDrawable gdNum = new GradientDrawable();
                        gdNum.SetShape(ShapeType.Rectangle);
                        // A corner radius of 500 pixels rounds the highlight into a pill or circle
                        // around the number.
                        gdNum.SetCornerRadius(500);
                        // The number is padded with spaces for the highlight's shape; the click
                        // handler strips them to read it back.
                        number.Text = " " + numb.ToString() + " ";
                        number.Background = gdNum;
                        number.SetTextColor(Android.Graphics.Color.Black);
                        number.SetTextSize(ComplexUnitType.Sp, 16);
                        number.SetPadding(Convert.ToInt32(DP * 4), Convert.ToInt32(DP * 4), Convert.ToInt32(DP * 4), Convert.ToInt32(DP * 4));
                        section.AddView(number);
                        row.AddView(section);
                        section.Click += delegate
                        {
                            // Parses the label back, for example " 27 " becomes 27; 1 to 99 always
                            // fits in Int16.
                            int nb = Convert.ToInt16(number.Text.Replace(" ", ""));
                            // Taps on a number already in TakenNumber do nothing, and that
                            // includes the player's own current number.
                            if (TakenNumber.Count(x => x == nb) == 0)
                            {
                                // SelectedNumberGradient and SelectedNumberTextView are
                                // class-level, so they remember the last highlighted cell and
                                // reset it to white on black before the new cell is highlighted.
                                if (SelectedNumberGradient != null)
                                {
                                    SelectedNumberGradient.SetColor(Android.Graphics.Color.White);
                                    SelectedNumberTextView.SetTextColor(Android.Graphics.Color.Black);
                                }
                                SelectedNumberGradient = gdNum;
                                SelectedNumberTextView = number;
                                SelectedNumberGradient.SetColor(Link.PrimaryColor);
                                SelectedNumberTextView.SetTextColor(Android.Graphics.Color.White);
                                // Remove drops one occurrence of the old number before the new one
                                // is added, keeping the list at one entry per player.
                                TakenNumber.Remove(p.Number);
                                p.SetNumber(nb);
                                TakenNumber.Add(p.Number);
                                // Writes the new number into the card that opened the dialog, so
                                // the card updates without rebuilding the scroll.
                                numberTextView.Text = " " + nb.ToString() + " ";
                            }
                        };

                        // The player's current number starts highlighted and becomes the tracked
                        // selection, so the first new pick clears it.
                        if (p.Number == numb)
                        {
                            gdNum.SetColor(Link.PrimaryColor);
                            number.SetTextColor(Android.Graphics.Color.White);
                            SelectedNumberGradient = gdNum;
                            SelectedNumberTextView = number;
                        }
                        else if (TakenNumber.Count(x => x == numb) == 1)
                        {
                            // Other numbers are shaded grey when they appear exactly once in
                            // TakenNumber; shading is only a hint, since the click check above is
                            // what blocks taken numbers.
                            gdNum.SetColor(Android.Graphics.Color.ParseColor("#EEEEEE"));
                        }
                    }
                }
            }
            line = new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1) };
            line.SetBackgroundColor(Android.Graphics.Color.LightGray);
            card.AddView(line);

            TextView ok = new TextView(Context)
            {
                Text = "CLOSE"
            };
            ok.SetTextColor(Link.PrimaryColor);
            ok.SetTypeface(ok.Typeface, TypefaceStyle.Bold);
            ok.SetTextSize(ComplexUnitType.Dip, 14);
            ok.Gravity = GravityFlags.Right;
            ok.SetPadding(ToDP(12), ToDP(12), ToDP(12), ToDP(12));
            // Closing the dialog only dismisses it, because the number was already applied when it
            // was tapped.
            ok.Click += delegate
            {
                alert.Dismiss();
            };
            card.AddView(ok); 

            return card;
        }
        private void SetUserNumber(int nb)
        {
        }
        /// <summary>
        /// Converts a dp value to pixels using the density, rounding to the nearest integer; with a
        /// density of 2.625, 8 dp becomes 21 pixels and 10 dp becomes 26.
        /// </summary>
        public int ToDP(int dp)
        {
            return Convert.ToInt32(dp * DP);
        }
    }
}
