/*
 * Builds the contract screen, which shows either the user team's skaters, goalies and buyouts or
 * the free-agent market, as a sortable ResponsiveDataTable inside a Backdrop. The Backdrop also
 * holds a cap and roster header and a filter panel. Rows are gathered into parallel lists (row
 * strings, player IDs and chip colours) that stay aligned by index. These go to the table through
 * a StringList holder, and tap handlers map a row position back to a player ID. The method also
 * stores IsContractUserTeam, ContractResponsiveDataTable and ContractBackDrop in static fields
 * shared across the partial class.
 */
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using System.Collections.Generic;
using System;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Passing userTeam true lists the user's own contracts. Passing false lists free agents,
        /// but only outside June; in June no rows are built and the empty placeholder is shown.
        /// </summary>
        public static void GetContract(View view, bool userTeam)
        {
            // This check runs before any UI is touched, so the early return leaves the current
            // screen as it is.
            if (ShouldShowErrorActivity(view)) { InitialiseErrorActivity(); return; } else ResetErrorActivity();

            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
            MainActivity.FAB.Visibility = ViewStates.Gone;

            // The density converts dp padding to pixels further down, for example 5dp at density
            // 2.0 becomes 10px.
            float density = view.Context.Resources.DisplayMetrics.Density;

            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(true);
            // Fragment1 is cleared first because ContractBackDrop.Build later adds the new screen
            // into it.
            ClearFragment1(view);

            LinearLayout Fragment1 = view.FindViewById<LinearLayout>(Resource.Id.Fragment1);
            LinearLayout BaseLayout = new LinearLayout(view.Context);

            // data holders
            IsContractUserTeam = userTeam;
            // Each row adds one entry to tableData, activePlayerIDs and motivationChip, and one to
            // either statusChip or FAStatusChip, so a given index refers to the same row in every
            // list.
            List<string[]> tableData = new List<string[]>();
            List<int> activePlayerIDs = new List<int>();
            List<Color> motivationChip = new List<Color>();
            // statusChip is filled only in the user team branch and FAStatusChip only in the
            // free-agent branch; the chip choice further down depends on this.
            List<Color> statusChip = new List<Color>();
            List<Color> FAStatusChip = new List<Color>();

            // A new table replaces the shared static one on each call, and the row handlers read
            // from that static field.
            ContractResponsiveDataTable = new ResponsiveDataTable(view.Context);
            ContractResponsiveDataTable.TextSize = 12;

            if (userTeam)
            {
                // active skaters //
                foreach (Skater player in Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID).OrderByDescending(x => x.Overall))
                {
                    // A player with no contract shows the name of their ContractType; otherwise
                    // the text is "length x salary", for example "3 x " followed by the salary
                    // formatted by Conv.
                    string contract = player.Contract == null ? player.ContractType.ToString() : player.Contract.Lenght + " x " + Conv.ToString(player.Contract.Salary);
                    // The placement flag is true when PreviousStatusInfo has an entry whose first
                    // field is this player's ID and whose second field is today's ID.
                    bool madePlacement = League.PreviousStatusInfo == null ? false : League.PreviousStatusInfo.Count(x => x[0] == player.ID.ToString() && x[1] == Link.Today.ID.ToString()) > 0;

                    // A leading '0' catches a zero-length contract such as "0 x ...". This check
                    // also catches a temporary contract with zero salary. Both are replaced by an
                    // RFA, RFA | QO or UFA label.
                    if (contract[0] == '0' || player.Contract != null && player.Contract.Temporary && player.Contract.Salary == 0)
                    {
                        if (player.RFA) contract = player.IsQA() ? "RFA | QO" : "RFA"; else contract = "UFA";
                    }

                    // A placement overrides the Unsigned, RFA and UFA colours with orange, and RFA
                    // | QO is always orange. Any other text, such as a signed "length x salary"
                    // contract, gets HotPink.
                    if (contract == "Unsigned") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(48, 170, 9));
                    else if (contract == "RFA") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(28, 117, 185));
                    else if (contract == "RFA | QO") statusChip.Add(Color.ParseColor("#FFA726"));
                    else if (contract == "UFA") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(244, 67, 54));
                    else statusChip.Add(Color.HotPink);

                    // The row has six columns in header order, and the leading space in the name
                    // matches the " NAME" header.
                    tableData.Add(new string[] { " " + player.ShortFirstName + player.LastName, contract, player.Position.ToString(), player.Age.ToString(), player.Overall.ToString(), player.GetPotentialString() });
                    motivationChip.Add(Link.GetMotivationColor(player.Motivation));
                    activePlayerIDs.Add(player.ID);
                }

                // active goalies //
                foreach (Goalie player in Link.GoalieList.Where(x => x.TeamID == Link.UserTeamID).OrderByDescending(x => x.Overall))
                {
                    // Goalies are added after every skater, so each group is sorted by Overall on
                    // its own and the two are not merged.
                    string contract = player.Contract == null ? player.ContractType.ToString() : player.Contract.Lenght + " x " + Conv.ToString(player.Contract.Salary);
                    bool madePlacement = League.PreviousStatusInfo == null ? false : League.PreviousStatusInfo.Count(x => x[0] == player.ID.ToString() && x[1] == Link.Today.ID.ToString()) > 0;

                    if (contract[0] == '0' || player.Contract != null && player.Contract.Temporary && player.Contract.Salary == 0)
                    {
                        if (player.RFA) contract = player.IsQA() ? "RFA | QO" : "RFA"; else contract = "UFA";
                    }

                    if (contract == "Unsigned") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(48, 170, 9));
                    else if (contract == "RFA") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(28, 117, 185));
                    else if (contract == "RFA | QO") statusChip.Add(Color.ParseColor("#FFA726"));
                    else if (contract == "UFA") statusChip.Add(madePlacement ? Color.ParseColor("#FFA726") : new Color(244, 67, 54));
                    else statusChip.Add(Color.HotPink);

                    tableData.Add(new string[] { " " + player.ShortFirstName + player.LastName, contract, player.Position.ToString(), player.Age.ToString(), player.Overall.ToString(), player.GetPotentialString() });
                    motivationChip.Add(Link.GetMotivationColor(player.Motivation));
                    activePlayerIDs.Add(player.ID);
                }

                // deadcap //
                foreach (Contract deadCap in Link.UserTeam.DeadCapSpace) {
                    // Buyout rows leave POS, AGE and OVR empty and put "BUYOUT" in the potential
                    // column.
                    tableData.Add(new string[] { " " + deadCap.BuyoutName, deadCap.Lenght + " x " + Conv.ToString(deadCap.Salary), "", "", "", "BUYOUT" });
                    motivationChip.Add(Color.ParseColor("#FF5722"));
                    // An ID of -1 keeps activePlayerIDs aligned with a row that has no player
                    // behind it.
                    activePlayerIDs.Add(-1);
                    statusChip.Add(Color.HotPink);
                }

                // The gravity, header and width arrays each hold six entries, one for each column
                // in the rows above.
                ContractResponsiveDataTable.HeaderGravity = new Android.Views.GravityFlags[] { Android.Views.GravityFlags.Left, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center };
                ContractResponsiveDataTable.ContentGravity = new Android.Views.GravityFlags[] { Android.Views.GravityFlags.Left, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center };

                ContractResponsiveDataTable.Header = new string[] { " NAME", "CONTRACT", "POS", "AGE", "OVR", "POTENTIAL" };
                ContractResponsiveDataTable.Width = new int[] {100, 90, 35, 35, 35, 100 };
            }
            else if (Link.Today.Date.Month != 6)
            {
                // FA //
                foreach (Skater FreeAgent in Link.SkaterList.Where(x => x.TeamID == Link.FreeAgentID || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).OrderByDescending(x => x.Overall))
                {
                    // GetAskContract is called before AskingContract is read below.
                    FreeAgent.GetAskContract();

                    string contract = "";

                    // An asking length of 8 is shown as a 7-year deal priced with
                    // GetMoneyFromYear(7), unless the player's TeamID is the user team's.
                    if (FreeAgent.AskingContract == null) contract = FreeAgent.ContractType.ToString();
                    else if (Link.UserTeam.ID != FreeAgent.TeamID && FreeAgent.AskingContract.Lenght == 8) contract = 7 + " x " + Conv.ToString(FreeAgent.GetMoneyFromYear(7));
                    else contract = FreeAgent.AskingContract.Lenght + " x " + Conv.ToString(FreeAgent.AskingContract.Salary);

                    // RFA with blue is the default, and a player who is not IsRFA switches to UFA
                    // with red.
                    string type = "RFA";
                    Android.Graphics.Color c = new Color(28, 117, 185);
                    if (!FreeAgent.IsRFA) { type = "UFA"; c = new Color(244, 67, 54); }

                    // Free-agent rows add a seventh STATUS column, which gets the FAStatusChip
                    // colours.
                    tableData.Add(new string[] { " " + FreeAgent.ShortFirstName + FreeAgent.LastName, contract, FreeAgent.Position.ToString(), FreeAgent.Age.ToString(), FreeAgent.Overall.ToString(), FreeAgent.GetPotentialString(), type });
                    motivationChip.Add(Link.GetMotivationColor(FreeAgent.Motivation));
                    FAStatusChip.Add(c);
                    activePlayerIDs.Add(FreeAgent.ID);
                }

                // FA goalie //
                foreach (Goalie FreeAgent in League.GoalieList.Where(x => x.TeamID == Link.FreeAgentID || (x.Contract != null && x.Contract.Temporary && x.TeamID != 101)).OrderByDescending(x => x.Overall))
                {
                    // The goalie free-agent loop mirrors the skater loop but draws from
                    // League.GoalieList.
                    FreeAgent.GetAskContract();

                    string contract = "";

                    if (FreeAgent.AskingContract == null) contract = FreeAgent.ContractType.ToString();
                    else if (Link.UserTeam.ID != FreeAgent.TeamID && FreeAgent.AskingContract.Lenght == 8) contract = 7 + " x " + Conv.ToString(FreeAgent.GetMoneyFromYear(7));
                    else contract = FreeAgent.AskingContract.Lenght + " x " + Conv.ToString(FreeAgent.AskingContract.Salary);

                    string type = "RFA";
                    Android.Graphics.Color c = new Color(28, 117, 185);
                    if (!FreeAgent.IsRFA) { type = "UFA"; c = new Color(244, 67, 54); }

                    tableData.Add(new string[] { " " + FreeAgent.ShortFirstName + FreeAgent.LastName, contract, FreeAgent.Position.ToString(), FreeAgent.Age.ToString(), FreeAgent.Overall.ToString(), FreeAgent.GetPotentialString(), type });
                    motivationChip.Add(Link.GetMotivationColor(FreeAgent.Motivation));
                    FAStatusChip.Add(c);
                    activePlayerIDs.Add(FreeAgent.ID);
                }

                // The arrays grow to seven entries to match the STATUS column.
                ContractResponsiveDataTable.HeaderGravity = new Android.Views.GravityFlags[] { Android.Views.GravityFlags.Left, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center };
                ContractResponsiveDataTable.ContentGravity = new Android.Views.GravityFlags[] { Android.Views.GravityFlags.Left, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center, Android.Views.GravityFlags.Center };

                ContractResponsiveDataTable.Header = new string[] { " NAME", "CONTRACT", "POS", "AGE", "OVR", "POTENTIAL", "STATUS" };
                ContractResponsiveDataTable.Width = new int[] { 100, 90, 35, 35, 35, 100, 75 };
            }

            // When no rows were built, the table is not created and GetNothingYet fills BaseLayout
            // instead.
            if (tableData.Count > 0)
            {
                var holder = new Helpers.StringList(tableData);
                // The holder keeps the IDs that the tap handlers read through Holder.Id[position].
                holder.SetId(activePlayerIDs);

                ContractResponsiveDataTable.Holder = holder;
                // Motivation colours go on column 5, which is POTENTIAL.
                ContractResponsiveDataTable.AddChip(5, motivationChip);

                // statusChip has entries only when userTeam is true, so own contracts put chips on
                // column 1 (CONTRACT) and free agents on column 6 (STATUS).
                if (statusChip.Count > 0) ContractResponsiveDataTable.AddChip(1, statusChip);
                else ContractResponsiveDataTable.AddChip(6, FAStatusChip);
                // A tap looks the ID up as a skater first and then as a goalie. On Pro, a player
                // not on the PUBLIC_ID team opens the contract card; otherwise the player card
                // opens. A row whose ID matches neither does nothing.
                ContractResponsiveDataTable.ItemClick += (object sender, int position) =>
                {
                    Skater Sk = Link.GetSkaterByID(ContractResponsiveDataTable.Holder.Id[position]);

                    if (Sk != null)
                    {
                        if (MainActivity.Pro && Sk.TeamID != FragmentManagement.PUBLIC_ID) OpenContractCard(Sk, view);
                        else Roster.InitialisePlayerCard(view, Sk);

                    }
                    else
                    {
                        Goalie Gk = Link.GetGoalieByID(ContractResponsiveDataTable.Holder.Id[position]);

                        if (Gk != null)
                        {
                            if (MainActivity.Pro && Gk.TeamID != FragmentManagement.PUBLIC_ID) OpenContractCard(Gk, view);
                            else Roster.InitialisePlayerCard(view, Gk);
                        }
                    }
                };
                // A long press acts on skaters only; a goalie row gets no response.
                ContractResponsiveDataTable.ItemLongClick += (object sender, int position) =>
                {
                    Skater Sk = Link.GetSkaterByID(ContractResponsiveDataTable.Holder.Id[position]);
                    if (Sk != null)
                    {
                        if (userTeam && MainActivity.Pro) InitialisePlayerTransactionMenu(Sk, view);
                        else Roster.InitialisePlayerCard(view, Sk);
                    }
                };

                // Build must come before HeaderLayout is used below, because the header views are
                // wired after it.
                ContractResponsiveDataTable.Build(BaseLayout);
                if (Link.Today.Date.Month != 6 && !userTeam)
                {
                    // Free-agent lists keep every row and are then reordered by OVR (column 4),
                    // passed through Convert.ToInt16.
                    ContractResponsiveDataTable.FilterBy(x => true);
                    ContractResponsiveDataTable.OrderBy(x => Convert.ToInt16(x[4]).ToString(), true);
                }
                // OrderArray has seven entries, with false for the name column, so it also covers
                // the STATUS column.
                ContractResponsiveDataTable.OrderArray = new bool[] { false, true, true, true, true, true, true };

                // Each header cell sorts its own column with a comparison suited to its data:
                // name, salary per year, plain string, number or potential.
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(0).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.Name, 0); };
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(1).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.SalaryYear, 1); };
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(2).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.String, 2); };
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(3).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.Number, 3); };
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(4).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.Number, 4); };
                ContractResponsiveDataTable.HeaderLayout.GetChildAt(5).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.Potential, 5); };
                // The STATUS header is wired only when the table has seven columns, which happens
                // only in the free-agent layout.
                if (ContractResponsiveDataTable.Header.Count() >= 7) ContractResponsiveDataTable.HeaderLayout.GetChildAt(6).Click += (object sender, EventArgs e) => { ContractResponsiveDataTable.OrderBy(Enum.Order.String, 6); };
            }
            else
            {
                GetNothingYet(BaseLayout, view);
            }

            LinearLayout CustomHeader = new LinearLayout(view.Context);
            // The -2 and -1 values are Android's WRAP_CONTENT width and MATCH_PARENT height.
            LinearLayout.LayoutParams lP = new LinearLayout.LayoutParams(-2, -1);
            CustomHeader.LayoutParameters = lP;
            CustomHeader.SetGravity(GravityFlags.Center);

            TextView dollarSign = new TextView(view.Context);
            // The icon name is set as text and is drawn in MainActivity.IconFont, which is applied
            // a few lines below.
            dollarSign.Text = "attach_money";
            dollarSign.SetTextColor(Android.Graphics.Color.Green);
            dollarSign.SetPadding(0, 0, System.Convert.ToInt32(5.0f * density), 0);
            dollarSign.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);

            TextView moneyText = new TextView(view.Context);
            moneyText.SetTextColor(Android.Graphics.Color.White);
            moneyText.SetPadding(0, 0, System.Convert.ToInt32(15.0f * density), 0);
            moneyText.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);

            TextView groupSign = new TextView(view.Context);
            groupSign.Text = "group";
            groupSign.SetTextColor(Android.Graphics.Color.Green);
            groupSign.SetPadding(0, 0, System.Convert.ToInt32(5.0f * density), 0);
            groupSign.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);

            TextView linuptext = new TextView(view.Context);
            linuptext.SetTextColor(Android.Graphics.Color.White);
            linuptext.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
            linuptext.SetPadding(0, 0, 0, 0);

            // The roster summary reads like "12F | 7D | 2G (21/50)": forwards, defense and goalies
            // on the roster, then signed contracts out of League.MaxContract.
            linuptext.Text = Link.UserTeam.LineUp.FowardOnRoser + "F | " + Link.UserTeam.LineUp.DefenseOnRoster + "D | " +
                Link.UserTeam.LineUp.GoalieOnRoser + "G (" + Link.UserTeam.NumberContract + "/" + League.MaxContract + ")";

            // Shows the user team's cap spend against the salary cap, both formatted by Conv.
            moneyText.Text = Conv.ToString(Link.UserTeam.CapSpend) + "/" + Conv.ToString(Link.SalaryCap);

            CustomHeader.AddView(dollarSign);
            CustomHeader.AddView(moneyText);
            CustomHeader.AddView(groupSign);
            CustomHeader.AddView(linuptext);

            // The front layer holds the contract filter controls added by GetContractFilter.
            LinearLayout frontLayer = new LinearLayout(view.Context);
            frontLayer.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            frontLayer.Orientation = Orientation.Vertical;

            GetContractFilter(frontLayer, view);

            LinearLayout l = new LinearLayout(view.Context);
            // GetBanner fills layout l, which the Backdrop takes as its second content view.
            GetBanner(view.Context, l, 0);

            // The Backdrop is built from the table or placeholder in BaseLayout, the banner layout
            // and the filter layer, with flags that depend on MainActivity.Pro.
            ContractBackDrop = new Backdrop(view.Context, BaseLayout, l, frontLayer, !MainActivity.Pro);
            ContractBackDrop.CustomHeaderLayout = CustomHeader;
            ContractBackDrop.IsCustomIcon = true;
            ContractBackDrop.IsBackInfoShown = !MainActivity.Pro;
            ContractBackDrop.CustomFrontIcon = "filter_list";
            // FrontTitle is styled only after Build, which places the Backdrop into Fragment1.
            ContractBackDrop.Build(Fragment1);

            ContractBackDrop.SetHeaderColor(new Color(38, 38, 38));
            ContractBackDrop.FrontTitle.SetTextColor(Android.Graphics.Color.White);
            ContractBackDrop.FrontTitle.SetTypeface(ContractBackDrop.FrontTitle.Typeface, Android.Graphics.TypefaceStyle.Bold);
        }
    }
}
