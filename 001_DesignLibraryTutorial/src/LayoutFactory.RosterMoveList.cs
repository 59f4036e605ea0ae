/*
 * Builds the roster-move screen, where the user picks players to send off the team's roster and
 * players to bring onto it, and checks the result against roster and salary-cap limits. The
 * PlayerArray slots drive the whole flow: slots 0 to 3 hold outgoing players and higher slots hold
 * incoming ones, each picked from a table that GetRosterMoveList fills for the tapped slot. Every
 * computation reads PlayerArray together with Link.UserTeam to project forward, defense and goalie
 * counts and cap spend after the move. RosterMoveUpdateInfo and GetRosterMoveList turn that
 * projection into green or red status icons, and RosterMoveError reports the first broken rule as
 * a toast. ClearRosterMoveFilter resets the filter chips and empties every slot.
 */
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

using Link = HLMCore.Link;
using Enum = DesignLibrary_Tutorial.Enum;

using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Shows the projected "xF | yD | zG" roster count, and its icon turns green or red.
        /// RosterMoveUpdateInfo rewrites both after a slot is cleared.
        /// </summary>
        static TextView RosterRoster;
        static TextView RosterIconRoster;

        /// <summary>
        /// Shows the projected cap spend over the salary cap, and its icon turns green or red with
        /// the salary check alone.
        /// </summary>
        static TextView MoneyRoster;
        static TextView MoneyIconRoster;

        /// <summary>
        /// The player table from the latest GetRosterMoveList call. It is replaced on each call,
        /// and its Holder.Id list maps a row index to a player ID.
        /// </summary>
        public static ResponsiveDataTable RosterMoveDataTable;

        /// <summary>
        /// The backdrop that hosts the table in front and the ad banner and filter behind. It is
        /// rebuilt on each GetRosterMoveList call.
        /// </summary>
        static Backdrop RosterMoveBackDrop { get; set; }

        /// <summary>
        /// Returns true only when the projected roster passes every check, so a true result means
        /// the move can go ahead. On the first failing check it shows one toast naming that rule
        /// and returns false.
        /// </summary>
        static bool RosterMoveError(View view)
        {
            var error = false;
            // Net change per group: index 0 counts forwards (any position other than defenseman or
            // goalie), 1 counts defensemen, 2 counts goalies.
            var count = new int[3];
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                // Slots 0 to 3 are players leaving the roster, so they subtract. Later slots are
                // players joining it, so they add.
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]--;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]--;
                        else
                            count[0]--;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]++;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]++;
                        else
                            count[0]++;
                    }
                }
            }

            // money is the cap hit coming in and moneyOut the cap hit going out. For example, a
            // 1,000,000 player in slot 0 and an 800,000 player in slot 4 change CapSpend by
            // -200,000.
            var money = 0;
            var moneyOut = 0;
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        moneyOut = moneyOut + PlayerArray[i].SimulatedCapHit;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        money = money + PlayerArray[i].SimulatedCapHit;
                    }
                }
            }

            // Checks run in a fixed order, and only the first failure is reported. Each limit gets
            // the current LineUp count plus the net change from count.
            if (!Verification.MaxFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have more than 14 forwards", ToastLength.Short).Show();
            }
            else if (!Verification.MaxDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have more than 7 defensemen", ToastLength.Short).Show();
            }
            else if (!Verification.MinDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have less than 6 defensemem", ToastLength.Short).Show();
            }
            else if (!Verification.MinFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have less than 12 forwards", ToastLength.Short).Show();
            }
            else if (!Verification.MaxOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have more than 21 skaters", ToastLength.Short).Show();
            }
            else if (!Verification.MinOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have less than 18 skaters", ToastLength.Short).Show();
            }
            else if (!Verification.SalaryUnderUpper(Link.UserTeam.CapSpend + money - moneyOut))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would be over the salary cap", ToastLength.Short).Show();
            }
            else if (Verification.MinGoalieOnRoster(Link.UserTeam, count[2]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have less than 2 goalies", ToastLength.Short).Show();
            }
            else if (Verification.MaxGoalieOnRoster(Link.UserTeam, count[2]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would have more than 2 goalies", ToastLength.Short).Show();
            }
            else if (!Verification.MaxGoalie(Link.UserTeam, count[2]))
            {
                Toast.MakeText(view.Context, $"{Link.UserTeam.City} would be over the goalie limit", ToastLength.Short).Show();
            }
            else
                error = true;

            return error;
        }

        /// <summary>
        /// Recomputes the same projection as RosterMoveError and writes it into the RosterRoster
        /// and MoneyRoster labels, without any toasts.
        /// </summary>
        static void RosterMoveUpdateInfo()
        {
            var count = new int[3];
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]--;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]--;
                        else
                            count[0]--;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]++;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]++;
                        else
                            count[0]++;
                    }
                }
            }

            var money = 0;
            var moneyOut = 0;
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        moneyOut = moneyOut + PlayerArray[i].SimulatedCapHit;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        money = money + PlayerArray[i].SimulatedCapHit;
                    }
                }
            }

            // For example, with 13 forwards on the LineUp and one forward added net, this shows
            // "14F".
            RosterRoster.Text = $"{Link.UserTeam.LineUp.FowardOnRoser + count[0]}F | {Link.UserTeam.LineUp.DefenseOnRoster + count[1]}D | {Link.UserTeam.LineUp.GoalieOnRoser + count[2]}G";
            MoneyRoster.Text = $"{Conv.ToString(Link.UserTeam.CapSpend + money - moneyOut)}/{Conv.ToString(Link.SalaryCap)}";

            // The roster icon combines the count and goalie checks only. Salary drives the money
            // icon on its own, and MaxGoalie is not part of either icon.
            var error = Verification.MaxFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]) && Verification.MaxDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]) && Verification.MinDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]) &&
                Verification.MinFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]) && Verification.MaxOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]) &&
                Verification.MinOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]) && !Verification.MinGoalieOnRoster(Link.UserTeam, count[2]) && !Verification.MaxGoalieOnRoster(Link.UserTeam, count[2]);
            if (error)
                RosterIconRoster.SetTextColor(Color.Green);
            else
                RosterIconRoster.SetTextColor(Color.Red);

            if (Verification.SalaryUnderUpper(Link.UserTeam.CapSpend + money - moneyOut))
                MoneyIconRoster.SetTextColor(Color.Green);
            else
                MoneyIconRoster.SetTextColor(Color.Red);
        }

        /// <summary>
        /// Records which slot was tapped, then shows the table of candidates for it. Slots 0 to 3
        /// list players now on the roster, and later slots list players off it.
        /// </summary>
        static void RosterMoveButtonClick(int id, View view)
        {
            RosterMoveId = id;
            ClearFragment1(view);
            GetRosterMoveList(view, id <= 3);
        }

        /// <summary>
        /// Empties the tapped slot, refreshes the projected labels and icons, and returns the text
        /// "ADD PLAYER".
        /// </summary>
        static string RosterMoveButtonLongClick(int id)
        {
            RosterMoveId = id;
            PlayerArray[RosterMoveId] = null;
            RosterMoveUpdateInfo();

            return "ADD PLAYER";
        }

        /// <summary>
        /// Makes the first filter option the only active one and clears every PlayerArray slot.
        /// </summary>
        public static void ClearRosterMoveFilter()
        {
            RosterMoveActivePosition = new bool[] { true, false, false, false, false, false };

            // The chips are only synced when the first one exists, so calling this before the
            // filter chips are built only resets the flags and the slots.
            if (RosterMoveChips[0] != null)
            {
                for (var i = 0; i < RosterMoveChips.Length; i++)
                {
                    RosterMoveChips[i].SetActive(RosterMoveActivePosition[i]);
                }
            }

            if (PlayerArray != null)
            {
                for (int i = 0; i < PlayerArray.Length; i++)
                {
                    PlayerArray[i] = null;
                }
            }
        }

        /// <summary>
        /// Rebuilds myFrame with a sortable table of the user team's players whose OnRoster equals
        /// onRoster. Tapping a row puts that player in slot RosterMoveId and returns to
        /// GetRosterMove.
        /// </summary>
        public static void GetRosterMoveList(View view, bool onRoster)
        {
            // The screen density turns the dp paddings below into pixels. With a density of 2.0, a
            // padding of 5 becomes 10 pixels.
            var scale = view.Context.Resources.DisplayMetrics.Density;

            MainActivity.SecondaryPageOpen = true;
            MainActivity.SetSearchBarVisibility(true);
            MainActivity.FabVisible = true;

            ClearFragment1(view);
            var layout = view.FindViewById<LinearLayout>(Resource.Id.myFrame);
            layout.RemoveAllViews();

            var fragment1 = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Vertical,
            };

            // adap rows, chips colors and idList IDs are filled in the same order, so index n in
            // each refers to the same player.
            var adap = new List<string[]>();
            var idList = new List<int>();
            var chips = new List<Color>();

            RosterMoveDataTable = new ResponsiveDataTable(view.Context);
            RosterMoveDataTable.TextSize = 12;

            StringList holder = null;

            // Only players with a contract whose length and salary are both above zero are listed.
            // Skaters come first, sorted by Overall from highest to lowest, then goalies sorted
            // the same way, so this is not one merged ranking.
            foreach (var x in Link.UserTeam.SkaterList.Where(x => x.OnRoster == onRoster && x.Contract != null && x.Contract.Lenght > 0 && x.Contract.Salary > 0).OrderByDescending(x => x.Overall))
            {
                adap.Add(new string[] { $" {x.ShortFirstName}{x.LastName}", $"{x.Position}", $"{x.Overall}", x.GetPotentialString(), Conv.ToString(x.Contract.Salary) });
                chips.Add(Link.GetMotivationColor(x.Motivation));
                idList.Add(x.ID);
            }

            foreach (var x in Link.UserTeam.GoalieList.Where(x => x.OnRoster == onRoster && x.Contract != null && x.Contract.Lenght > 0 && x.Contract.Salary > 0).OrderByDescending(x => x.Overall))
            {
                adap.Add(new string[] { $" {x.ShortFirstName}{x.LastName}", $"{x.Position}", $"{x.Overall}", x.GetPotentialString(), Conv.ToString(x.Contract.Salary) });
                chips.Add(Link.GetMotivationColor(x.Motivation));
                idList.Add(x.ID);
            }

            RosterMoveDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            RosterMoveDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            RosterMoveDataTable.Header = new string[] { " NAME", "POS", "OVR", "POTENTIAL", "SALARY" };
            // Column widths line up with the five header columns: name, position, overall,
            // potential and salary.
            RosterMoveDataTable.Width = new int[] { 115, 35, 35, 100, 100 };
            // The motivation colors are attached as chips on column 3, the potential column, one
            // per row in adap order.
            RosterMoveDataTable.AddChip(3, chips);

            // Setting the ID list lets the click handlers turn a row index into a player ID, even
            // after the rows are reordered by sorting.
            holder = new StringList(adap);
            holder.SetId(idList);
            RosterMoveDataTable.Holder = holder;

            // A long press opens the player's card, passing the ID as a string under the key "0".
            // Rows whose ID is not positive are ignored.
            RosterMoveDataTable.ItemLongClick += (object sender, int e) =>
            {
                if (RosterMoveDataTable.Holder.Id[e] > 0)
                {
                    var ctx = view.Context;
                    Intent myIntent = new Intent(ctx, typeof(PlayerCardActivity));
                    myIntent.PutExtra("0", $"{RosterMoveDataTable.Holder.Id[e]}");
                    ctx.StartActivity(myIntent);
                }
            };

            RosterMoveDataTable.ItemClick += (sender, e) =>
            {
                // Keeps the slot's previous occupant so that tapping the same player again can
                // clear the slot.
                var currentPlayer = PlayerArray[RosterMoveId];

                // The ID is looked up in Link's goalie list first, then its skater list. These are
                // Link's lists, not the team lists used to fill the table.
                var newPlayer = Link.GoalieList.FirstOrDefault(x => x.ID == RosterMoveDataTable.Holder.Id[e]) as Player;
                if (newPlayer == null)
                    newPlayer = Link.SkaterList.FirstOrDefault(x => x.ID == RosterMoveDataTable.Holder.Id[e]) as Player;

                // Players on injury reserve can't be placed in a slot. The slots stay as they were
                // and only a toast is shown.
                if (!newPlayer.OnInjuryReserve)
                {
                    PlayerArray[RosterMoveId] = newPlayer;

                    // Tapping the player who already fills this slot works as a toggle and empties
                    // it.
                    if (currentPlayer != null && currentPlayer.ID == PlayerArray[RosterMoveId].ID)
                    {
                        PlayerArray[RosterMoveId] = null;
                    }

                    // A player may sit in only one slot. If the chosen player was already in
                    // another slot, the first such slot is emptied. For example, picking slot 2's
                    // player for slot 1 clears slot 2.
                    for (int i = 0; i < PlayerArray.Length; i++)
                    {
                        if (PlayerArray[i] != null && i != RosterMoveId && PlayerArray[RosterMoveId] != null && PlayerArray[i].ID == PlayerArray[RosterMoveId].ID)
                        {
                            PlayerArray[i] = null;
                            break;
                        }
                    }
                    // Returns to the roster-move overview so the updated slots are shown.
                    ClearFragment1(view);
                    GetRosterMove(view);
                }
                else
                    Toast.MakeText(view.Context, "You can't call up a player on injury reserve", ToastLength.Short).Show();
            };

            // OrderArray and the header click handlers are set after Build, because HeaderLayout's
            // children exist only once the table is built.
            RosterMoveDataTable.Build(fragment1);
            RosterMoveDataTable.OrderArray = new bool[] { false, true, true, true, true };
            ((LinearLayout)RosterMoveDataTable.HeaderLayout).GetChildAt(0).Click += (object sender, System.EventArgs e) => { RosterMoveDataTable.OrderBy(Enum.Order.Name, 0); };
            ((LinearLayout)RosterMoveDataTable.HeaderLayout).GetChildAt(1).Click += (object sender, System.EventArgs e) => { RosterMoveDataTable.OrderBy(Enum.Order.String, 1); };
            ((LinearLayout)RosterMoveDataTable.HeaderLayout).GetChildAt(2).Click += (object sender, System.EventArgs e) => { RosterMoveDataTable.OrderBy(Enum.Order.Number, 2); };
            ((LinearLayout)RosterMoveDataTable.HeaderLayout).GetChildAt(3).Click += (object sender, System.EventArgs e) => { RosterMoveDataTable.OrderBy(Enum.Order.Potential, 3); };
            ((LinearLayout)RosterMoveDataTable.HeaderLayout).GetChildAt(4).Click += (object sender, System.EventArgs e) => { RosterMoveDataTable.OrderBy(Enum.Order.Salary, 4); };

            // Highlights rows for players already in any slot. IndexOf returns -1 for a slot
            // player who is not in this table, for example one picked from the other list, and
            // that value is passed to AddSelected unchanged.
            foreach (var player in PlayerArray)
            {
                if (player != null)
                {
                    var index = RosterMoveDataTable.Holder.Id.IndexOf(player.ID);
                    RosterMoveDataTable.AddSelected(index);
                }
            }

            // Header strip for the backdrop: money icon, cap text, roster icon and count text, in
            // that order.
            var customLayout = new LinearLayout(view.Context);
            var lp = new LinearLayout.LayoutParams(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.MatchParent);
            customLayout.LayoutParameters = lp;
            customLayout.SetGravity(GravityFlags.Center);

            var moneyIcon = new TextView(view.Context);
            // The icon font draws the glyph named by this text, so the text must match a glyph
            // name in MainActivity.IconFont.
            moneyIcon.Text = "attach_money";
            moneyIcon.SetTextColor(Color.Green);
            moneyIcon.SetPadding(0, 0, System.Convert.ToInt32(5 * scale), 0);
            moneyIcon.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            var money = new TextView(view.Context);
            money.SetTextColor(Color.White);
            money.SetPadding(0, 0, System.Convert.ToInt32(15 * scale), 0);
            money.SetTextSize(ComplexUnitType.Sp, 10);

            var rosterIcon = new TextView(view.Context);
            rosterIcon.Text = "group";
            rosterIcon.SetTextColor(Color.Green);
            rosterIcon.SetPadding(0, 0, System.Convert.ToInt32(5 * scale), 0);
            rosterIcon.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            var roster = new TextView(view.Context);
            roster.SetTextColor(Color.White);
            roster.SetTextSize(ComplexUnitType.Sp, 10);
            roster.SetPadding(0, 0, 0, 0);

            // Repeats the projection from RosterMoveUpdateInfo, but writes into this method's own
            // new text views rather than the static fields.
            var count = new int[3];
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]--;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]--;
                        else
                            count[0]--;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        if (PlayerArray[i].Position == Position.Defenseman)
                            count[1]++;
                        else if (PlayerArray[i].Position == Position.Goalie)
                            count[2]++;
                        else
                            count[0]++;
                    }
                }
            }

            var money2 = 0;
            var moneyOut = 0;
            for (int i = 0; i < PlayerArray.Length; i++)
            {
                if (i <= 3)
                {
                    if (PlayerArray[i] != null)
                    {
                        moneyOut = moneyOut + PlayerArray[i].SimulatedCapHit;
                    }
                }
                else
                {
                    if (PlayerArray[i] != null)
                    {
                        money2 = money2 + PlayerArray[i].SimulatedCapHit;
                    }
                }
            }

            roster.Text = $"{Link.UserTeam.LineUp.FowardOnRoser + count[0]}F | {Link.UserTeam.LineUp.DefenseOnRoster + count[1]}D | {Link.UserTeam.LineUp.GoalieOnRoser + count[2]}G";
            money.Text = $"{Conv.ToString(Link.UserTeam.CapSpend + money2 - moneyOut)}/{Conv.ToString(Link.SalaryCap)}";

            // Same rule set as the roster icon in RosterMoveUpdateInfo: the count and goalie
            // checks, with salary judged separately below.
            var error = Verification.MaxFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]) && Verification.MaxDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]) && Verification.MinDefenseOnRoster(Link.UserTeam.LineUp.DefenseOnRoster + count[1]) &&
                Verification.MinFowardOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0]) && Verification.MaxOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]) &&
                Verification.MinOnRoster(Link.UserTeam.LineUp.FowardOnRoser + count[0] + Link.UserTeam.LineUp.DefenseOnRoster + count[1] + Link.UserTeam.LineUp.GoalieOnRoser + count[2]) && !Verification.MinGoalieOnRoster(Link.UserTeam, count[2]) && !Verification.MaxGoalieOnRoster(Link.UserTeam, count[2]);
            if (error)
                rosterIcon.SetTextColor(Color.Green);
            else
                rosterIcon.SetTextColor(Color.Red);

            if (Verification.SalaryUnderUpper(Link.UserTeam.CapSpend + money2 - moneyOut))
                moneyIcon.SetTextColor(Color.Green);
            else
                moneyIcon.SetTextColor(Color.Red);

            customLayout.AddView(moneyIcon);
            customLayout.AddView(money);
            customLayout.AddView(rosterIcon);
            customLayout.AddView(roster);

            // The back layer holds the filter controls below and an ad banner above, and the table
            // sits on the front layer.
            var backBottomSpace = new LinearLayout(view.Context);
            backBottomSpace.LayoutParameters = new LinearLayout.LayoutParams(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.WrapContent);
            backBottomSpace.Orientation = Orientation.Vertical;
            GetRosterMoveFilter(backBottomSpace, view);

            var backTopAd = new LinearLayout(view.Context);
            GetBanner(view.Context, backTopAd, 0);

            // The last argument and IsBackInfoShown both depend on MainActivity.Pro being false,
            // so the back content follows the Pro flag.
            RosterMoveBackDrop = new Backdrop(view.Context, fragment1, backTopAd, backBottomSpace, !MainActivity.Pro);
            RosterMoveBackDrop.CustomHeaderLayout = customLayout;
            RosterMoveBackDrop.IsCustomIcon = true;
            RosterMoveBackDrop.IsBackInfoShown = !MainActivity.Pro;
            RosterMoveBackDrop.CustomFrontIcon = "keyboard_arrow_down";
            // The header color and title style are applied after Build, because FrontTitle is used
            // only from then on.
            RosterMoveBackDrop.Build(layout);
            RosterMoveBackDrop.SetHeaderColor(new Color(38, 38, 38));
            RosterMoveBackDrop.FrontTitle.SetTextColor(Color.White);
            RosterMoveBackDrop.FrontTitle.SetTypeface(RosterMoveBackDrop.FrontTitle.Typeface, TypefaceStyle.Bold);
        }
    }
}
