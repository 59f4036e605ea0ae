/*
 * Validates a proposed trade, builds a team picker list, and builds the prospect scouting table.
 * TradeError reads the shared UserPlayer and CpuPlayer selections. It checks roster, contract and
 * cap rules for both Link.UserTeam and Team, and reports the first failure in a toast.
 * GetTradeTeamSelection fills fragment 1 or 3 with team rows; a tap records the chosen team and
 * its index, then rebuilds the matching team or roster fragment. GetScouting turns Link.RookieList
 * into rows of a ResponsiveDataTable, and SetProspectOrder then wires the table's header cells to
 * sorting.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using static DesignLibrary_Tutorial.Enum;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Java.Lang;
using Plugin.InAppBilling;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Android.Graphics.Color;
using Uri = Android.Net.Uri;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Returns true only when the trade passes every roster, contract and cap check for both
        /// teams and no traded player has a contract notification. Otherwise it shows one toast for
        /// the first failed rule and returns false. Despite its name, the local flag ends up true
        /// for a valid trade.
        /// </summary>
        private static bool TradeError(View view)
        {
            bool error = false;

            // Index 0 counts forwards (any position that is neither Defense nor Goalie), index 1
            // defense and index 2 goalies. There is one array per side, so net roster changes can
            // be taken per position.
            int[] cpuPosNumber = new int[3], userPosNumber = new int[3];
            int userContractNew = 0, cpuContractNew = 0;
            // Players with a null Contract are skipped, adding to neither counts nor salary.
            // UserPlayer leaves the user team and CpuPlayer arrives from Team.
            foreach (var player in UserPlayer.Where(x => x.Contract != null))
            {
                if (player.Position == Position.Defense)
                    userPosNumber[1]++;
                else if (player.Position == Position.Goalie)
                    userPosNumber[2]++;
                else
                    userPosNumber[0]++;
                userContractNew += player.Contract.Salary;
            }
            foreach (var player in CpuPlayer.Where(x => x.Contract != null))
            {
                if (player.Position == Position.Defense)
                    cpuPosNumber[1]++;
                else if (player.Position == Position.Goalie)
                    cpuPosNumber[2]++;
                else
                    cpuPosNumber[0]++;
                cpuContractNew += player.Contract.Salary;
            }

            // The user's net contract change is players received minus players sent. Example: the
            // user sends two forwards and a goalie (user {2,0,1}) and receives one defenseman (cpu
            // {0,1,0}), so the user delta is 1 - 3 = -2 and the CPU side later gets +2.
            if (!Verification.MaxContract(Link.UserTeam, (cpuPosNumber[0] + cpuPosNumber[1] + cpuPosNumber[2]) - (userPosNumber[0] + userPosNumber[1] + userPosNumber[2])))
            {
                Toast.MakeText(view.Context, Link.UserTeam.City + " would be over the contract limit", ToastLength.Short).Show();
            }
            else if (!Verification.MinContract(Link.UserTeam, (cpuPosNumber[0] + cpuPosNumber[1] + cpuPosNumber[2]) - (userPosNumber[0] + userPosNumber[1] + userPosNumber[2])))
            {
                Toast.MakeText(view.Context, Link.UserTeam.City + " would be under the contract limit", ToastLength.Short).Show();
            }
            else if (!Verification.MinGoalie(Link.UserTeam, cpuPosNumber[2] - userPosNumber[2]))
            {
                // The goalie delta tested here is goalies received minus goalies sent; in the
                // example above it is 0 - 1 = -1.
                Toast.MakeText(view.Context, Link.UserTeam.City + " would have less than 1 goalie", ToastLength.Short).Show();
            }
            else if (!Verification.SalaryUnderUpper(Link.UserTeam.CapSpend + cpuContractNew - userContractNew))
            {
                // The cap test uses projected spend: current CapSpend plus incoming
                // Contract.Salary minus outgoing Contract.Salary.
                Toast.MakeText(view.Context, Link.UserTeam.City + " would be over the salary cap", ToastLength.Short).Show();
            }
            else if (!Verification.MinDefenseOnRoster(Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.Position == Position.Defense && x.Contract != null && !(x.Contract.RealSalary < League.MinSalary)).Count() + cpuPosNumber[1] - userPosNumber[1]))
            {
                // The defense test starts from the user team's current defensemen in
                // Link.SkaterList that have a contract whose RealSalary is not below
                // League.MinSalary, then adds the defense delta.
                Toast.MakeText(view.Context, Link.UserTeam.City + " would have less than 6 defense", ToastLength.Short).Show();
            }
            else if (!Verification.MinFowardOnRoster(Link.SkaterList.Where(x => x.TeamID == Link.UserTeamID && x.Position != Position.Defense && x.Contract != null && !(x.Contract.RealSalary < League.MinSalary)).Count() + cpuPosNumber[0] - userPosNumber[0]))
            {
                // Forwards are counted as any SkaterList entry whose position is not Defense, with
                // the same contract and minimum-salary filter, plus the forward delta.
                Toast.MakeText(view.Context, Link.UserTeam.City + " would have less than 12 forwards", ToastLength.Short).Show();
            }
            // CPU Error
            else if (!Verification.MaxContract(Team, -cpuPosNumber[0] - cpuPosNumber[1] - cpuPosNumber[2] + userPosNumber[0] + userPosNumber[1] + userPosNumber[2]))
            {
                // The CPU checks mirror the user checks with every delta negated, because what the
                // user sends the CPU receives. In the example the CPU contract delta is +2.
                Toast.MakeText(view.Context, Team.City + " would be over the contract limit", ToastLength.Short).Show();
            }
            else if (!Verification.MinContract(Team, -cpuPosNumber[0] - cpuPosNumber[1] - cpuPosNumber[2] + userPosNumber[0] + userPosNumber[1] + userPosNumber[2]))
            {
                Toast.MakeText(view.Context, Team.City + " would be under the contract limit", ToastLength.Short).Show();
            }
            else if (!Verification.MinGoalie(Team, - cpuPosNumber[2] + userPosNumber[2]))
            {
                Toast.MakeText(view.Context, Team.City + " would have less than 1 goalie", ToastLength.Short).Show();
            }
            else if (!Verification.SalaryUnderUpper(Team.CapSpend - cpuContractNew + userContractNew))
            {
                // Projected CPU spend subtracts what it sends (cpuContractNew) and adds what it
                // receives (userContractNew).
                Toast.MakeText(view.Context, Team.City + " would be over the salary cap", ToastLength.Short).Show();
            }
            else if (!Verification.MinDefenseOnRoster(Link.SkaterList.Where(x => x.TeamID == Team.ID && x.Position == Position.Defense && x.Contract != null && !(x.Contract.RealSalary < League.MinSalary)).Count() - cpuPosNumber[1] + userPosNumber[1]))
            {
                Toast.MakeText(view.Context, Team.City + " would have less than 6 defense", ToastLength.Short).Show();
            }
            else if (!Verification.MinFowardOnRoster(Link.SkaterList.Where(x => x.TeamID == Team.ID && x.Position != Position.Defense && x.Contract != null && !(x.Contract.RealSalary < League.MinSalary)).Count() - cpuPosNumber[0] + userPosNumber[0]))
            {
                Toast.MakeText(view.Context, Team.City + " would have less than 12 fowards", ToastLength.Short).Show();
            }
            else
            {
                // This is reached only when all twelve checks pass. Because the checks form an
                // else-if chain, they can produce at most one toast.
                error = true;
            }

            if (error)
            {
                // Any notification flagged IsContract for a traded player blocks the trade. The
                // scan stops at the first hit, so at most one offer-sheet toast appears.
                foreach (var player in UserPlayer)
                {
                    if (Link.Notifications.Count(x => x.IsContract && x.Player.ID == player.ID) > 0)
                    {
                        error = false;
                        Toast.MakeText(view.Context, player.LastName + " can't be traded because he has an offer sheet", ToastLength.Short).Show();
                        break;
                    }
                }

                // The CPU's players are scanned only when the user's players had no pending
                // contract notification.
                if (error)
                {
                    foreach (var player in CpuPlayer)
                    {
                        if (Link.Notifications.Count(x => x.IsContract && x.Player.ID == player.ID) > 0)
                        {
                            error = false;
                            Toast.MakeText(view.Context, player.LastName + " can't be traded because he has an offer sheet", ToastLength.Short).Show();
                            break;
                        }
                    }
                }
            }

            return error;
        }
        /// <summary>
        /// Set by the picker's click handler to the team last chosen for the top slot;
        /// LastBottomTeam does the same for the bottom slot.
        /// </summary>
        public static Team LastTopTeam { get; set; }
        public static Team LastBottomTeam { get; set; }
        /// <summary>
        /// Fills a fragment with one tappable row per team for choosing a partner. When choosing
        /// the bottom slot the list omits TopTeam; when choosing the top slot it omits Team.
        /// rosterEdition adds Link.FreeAgentTeam, hides the contract/space line and sends taps to
        /// the roster fragments instead of the team fragments. scroll is hidden after a pick.
        /// </summary>
        private static void GetTradeTeamSelection(View view, bool rosterEdition, bool top, LinearLayout scroll)
        {
            MainActivity.SecondaryPageOpen = true;

            LinearLayout fragment;

            // Trade and RosterEdit pages draw the picker into fragment 1 and every other page uses
            // fragment 3; the chosen fragment is cleared first.
            if(MainActivity.ActivePage == Enum.Page.Trade || MainActivity.ActivePage == Enum.Page.RosterEdit)
            {
                ClearFragment1(view);
                fragment = view.FindViewById<LinearLayout>(Resource.Id.linearFragment1);
            }
            else
            {
                ClearFragment3(view);
                fragment = view.FindViewById<LinearLayout>(Resource.Id.linearFragment3);
            }

            List<Team> teamList = Link.TeamList.OrderBy(x => x.Name).ToList();

            if(rosterEdition)
            {
                teamList.Insert(0, Link.FreeAgentTeam);
                // OrderBy is stable, so after regrouping by Status the teams keep their name order
                // inside each Status group. The free agent team lands wherever its Status sorts.
                teamList = teamList.OrderBy(x => x.Status).ToList();
            }

            Team toRemove = null;
            if (!top)
            {
                toRemove = TopTeam;
            }
            else
            {
                toRemove = Team;
            }

            float dens = view.Context.Resources.DisplayMetrics.Density;

            Context context = view.Context;

            ScrollView scrollMain = new ScrollView(context);

            LinearLayout.LayoutParams paramScrollCol = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            LinearLayout linearColl1 = new LinearLayout(context) { Orientation = Orientation.Vertical, LayoutParameters = paramScrollCol};

            // The team already occupying the other slot is filtered out by ID.
            foreach (var team in teamList.Where(x => x.ID != toRemove.ID))
            {
                LinearLayout ll = new LinearLayout(view.Context);
                LinearLayout.LayoutParams cl = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                ll.LayoutParameters = cl;
                ll.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                ll.Orientation = Orientation.Horizontal;
                ll.WeightSum = 1;
                ll.SetPadding(0,0,0,10);
                ll.Click += (object sender, EventArgs e) =>
                {
                    // The stored index points into all teams (plus the free agent team in roster
                    // mode) sorted by City. That is a different order from the Name/Status order
                    // shown in this list, so a row's position here is not the stored index.
                    List<Team> arrowList = Link.TeamList.Concat(rosterEdition ? new[] { Link.FreeAgentTeam } : new Team[0]).OrderBy(x => x.City).ToList();
                    // Choosing the bottom slot records LastBottomTeam and selectedTeamIndex and
                    // rebuilds fragment 1. Choosing the top slot records LastTopTeam and
                    // TopSelectedTeamIndex and rebuilds fragment 3.
                    if (!top)
                    {
                        LastBottomTeam = team;
                        selectedTeamIndex = arrowList.IndexOf(team);
                        if(rosterEdition)
                            LayoutFactory.GetRosterFragment1(view, true);
                        else
                            LayoutFactory.GetTeamFragment1(view, true);
                    }
                    else
                    {
                        LastTopTeam = team;
                        TopSelectedTeamIndex = arrowList.IndexOf(team);
                        if(rosterEdition)
                            LayoutFactory.GetRosterFragment3(view, true);
                        else
                            LayoutFactory.GetTeamFragment3(view, true);
                    }

                    // The caller's container is hidden once a team has been chosen.
                    scroll.Visibility = ViewStates.Invisible;
                };
                ll.LongClick += (object sender, View.LongClickEventArgs e) =>
                {
                    // A long press opens TeamCardActivity, passing the team ID as a string under
                    // extra key "0".
                    view.Context.StartActivity(new Intent(view.Context, typeof(TeamCardActivity)).PutExtra("0", team.ID.ToString()));
                };

                LinearLayout insideLL = new LinearLayout(view.Context);
                // Zero width with weight 1, against the row's WeightSum of 1, makes the text
                // column take the whole row width.
                LinearLayout.LayoutParams icl = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent);
                icl.Weight = 1;
                insideLL.LayoutParameters = icl;
                insideLL.Orientation = Orientation.Vertical;

                TextView teamName = new TextView(view.Context);
                LinearLayout.LayoutParams l = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                teamName.LayoutParameters = l;
                teamName.Text = team.City + " " + team.Name;
                // Padding is multiplied by display density to turn dp into pixels; at density 2,
                // the value 5 becomes 10 px.
                teamName.SetPadding(Convert.ToInt32(5 * dens), Convert.ToInt32(5 * dens), 0, 0);
                teamName.SetTextColor(Color.White);
                teamName.SetTypeface(teamName.Typeface, Android.Graphics.TypefaceStyle.Bold);
                teamName.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

                // HomeTeamInfo is a shared static that gets a new TextView for each row, so after
                // the loop it refers to the last row's info line.
                HomeTeamInfo = new TextView(view.Context);
                LinearLayout.LayoutParams infoLL = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                HomeTeamInfo.LayoutParameters = infoLL;
                HomeTeamInfo.Text = "Contracts: " + team.NumberContract + "/50   Space: " + Conv.ToString(team.CapSpace) + (!rosterEdition ? "   Status: " + team.Status : "");
                HomeTeamInfo.SetPadding(Convert.ToInt32(5 * dens), Convert.ToInt32(1 * dens), 0, 0);
                HomeTeamInfo.SetTextColor(Color.White);
                HomeTeamInfo.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
                // Invisible rather than Gone keeps the line's height, so rows stay the same size
                // in roster mode.
                if (rosterEdition)
                    HomeTeamInfo.Visibility = ViewStates.Invisible;

                insideLL.AddView(teamName);
                insideLL.AddView(HomeTeamInfo);
                ll.AddView(insideLL);

                LinearLayout bottomLl = new LinearLayout(context);
                // A 10-pixel spacer goes between rows; unlike the text padding, it is not scaled
                // by density.
                bottomLl.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 10);

                linearColl1.AddView(ll);
                linearColl1.AddView(bottomLl);
            }

            scrollMain.AddView(linearColl1);
            fragment.AddView(scrollMain);
        }

        /// <summary>
        /// Replaced on every GetScouting call and refers to the table currently shown.
        /// </summary>
        public static ResponsiveDataTable ScoutingDataTable { get; set; }
        /// <summary>
        /// When true, row numbering starts at TheDraft.Selection instead of 1.
        /// </summary>
        public static bool DraftScout { get; set; }
        /// <summary>
        /// Shows the error activity when ShouldShowErrorActivity says so; otherwise it clears
        /// fragment 1 and lists every rookie, highest PointScout first, in an 11-column table. The
        /// loop fills parallel lists of ids, flags, tier images and motivation colours, so index n
        /// in each refers to the same rookie. An attribute whose Visible value is -1 renders as an
        /// empty cell.
        /// </summary>
        public static void GetScouting(View view)
        {
            if (ShouldShowErrorActivity(view))
                InitialiseErrorActivity();
            else
            {
                ResetErrorActivity();

                MainActivity.SecondaryPageOpen = false;

                ClearFragment1(view);

                LinearLayout fragment = view.FindViewById<LinearLayout>(Resource.Id.linearFragment1);

                List<string[]> scoutingInfo = new List<string[]>();
                List<int> id = new List<int>();
                List<Uri> flags = new List<Uri>();
                List<Uri> tierImages = new List<Uri>();
                List<Color> motivationColor = new List<Color>();

                ScoutingDataTable = new ResponsiveDataTable(view.Context);
                ScoutingDataTable.TextSize = 12;

                Helpers.StringList holder = null;

                // Example: with DraftScout set and Selection 5, rows are numbered 5, 6, 7 and so
                // on.
                int i = 1;

                if (DraftScout)
                    i = TheDraft.Selection;

                foreach (Rookie x in Link.RookieList.OrderByDescending(x => x.PointScout))
                {

                    string type;
                    string oc;
                    string dc;
                    string motiv;
                    string proj;

                    // Below tier 4, offense is shown as a band ten points wide, so OffenseRange 60
                    // gives "60-70". Tier 4 and above shows OOffense exactly; defense below
                    // follows the same rule.
                    if (x.VisibleOffense == -1)
                        oc = "";
                    else if (x.Tier < 4)
                        oc = x.OffenseRange.ToString() + "-" + (x.OffenseRange + 10).ToString();
                    else
                        oc = x.OOffense.ToString();

                    if (x.VisiblePlayerType == -1)
                        type = "";
                    else
                        type = x.PlayerType.ToString();

                    if (x.VisibleDefense == -1)
                        dc = "";
                    else if (x.Tier < 4)
                        dc = x.DefenseRange.ToString() + "-" + (x.DefenseRange + 10).ToString();
                    else
                        dc = x.ODefense.ToString();

                    // A visible motivation still shows only "???" as text; its value is carried by
                    // the colour chip added to column 9.
                    if (x.VisibleMotivation == -1)
                        motiv = "";
                    else
                        motiv = "???";

                    if (x.VisibleProjectionOverall == -1)
                        proj = "";
                    else
                        proj = x.VisibleProjectionOverall.ToString();

                    // Column order is 0 rank, 1 name, 2 blank for the flag icon, 3 position, 4
                    // DraftClass, 5 blank for the tier icon, 6 type, 7 offense, 8 defense, 9
                    // motivation, 10 projection. It must stay aligned with the 11-entry header,
                    // gravity and width arrays below.
                    scoutingInfo.Add(new string[] {
                        (i++).ToString(),
                        x.ShortFirstName +  x.LastName,
                        "",
                        x.Position.ToString(),
                        x.DraftClass.ToString(),
                        "",
                        type,
                        oc,
                        dc,
                        motiv,
                        proj,
                    });
                    id.Add(x.ID);

                    flags.Add(Link.GetFlagURI(x.Country));

                    // The bust image is the default and remains only for Tier 0 or below, because
                    // tiers 1 to 4 and 5 upward all map to other images.
                    Uri tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.bust);
                    if (x.Tier == 1)
                        tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.platinum);
                    else if (x.Tier == 2)
                        tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.gold);
                    else if (x.Tier == 3)
                        tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.silver);
                    else if (x.Tier == 4)
                        tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.bronze);
                    else if (x.Tier >= 5)
                        tierImageURI = Link.GetURIFromDrawable(Resource.Drawable.steel);

                    tierImages.Add(tierImageURI);

                    // HotPink marks a hidden motivation; otherwise the colour comes from the
                    // rookie's Motivation.
                    motivationColor.Add(x.VisibleMotivation == -1 ? Color.HotPink : Link.GetMotivationColor(x.Motivation));
                }

                // With no rookies, a centred "Nothing Yet!" box 90% of the screen height replaces
                // the table. ScoutingDataTable is created but never built in that case.
                if (scoutingInfo.Count == 0)
                {
                    LinearLayout linearL = new LinearLayout(view.Context);
                    LinearLayout.LayoutParams lL = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Convert.ToInt32(MainActivity.ScreenHeight * 0.9f));
                    lL.Weight = 1;
                    linearL.LayoutParameters = lL;
                    linearL.SetGravity(GravityFlags.Center);
                    linearL.Visibility = ViewStates.Visible;

                    TextView t = new TextView(view.Context);
                    t.Text = "Nothing Yet!";
                    t.SetTypeface(t.Typeface, Android.Graphics.TypefaceStyle.BoldItalic);
                    t.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);
                    t.SetPadding(0, 30, 0, 30);
                    linearL.AddView(t);

                    fragment.AddView(linearL);
                }
                else
                {
                    // Row ids are attached to the holder in the same order as the rows, so a
                    // clicked index maps back to a rookie ID.
                    holder = new Helpers.StringList(scoutingInfo);
                    holder.SetId(id);
                    ScoutingDataTable.Holder = holder;
                    // The flag icons go into the blank column 2 at 45x45 and the tier icons into
                    // blank column 5 at 36x36.
                    ScoutingDataTable.AddIcon(2, flags, 45, 45);
                    ScoutingDataTable.AddIcon(5, tierImages, 36, 36);
                    ScoutingDataTable.AddChip(9, motivationColor);

                    ScoutingDataTable.Header = new string[11] { "#", "NAME", "NAT", "POS", "PROJ", "TIER", "PT", "OFF", "DEF", "POT", "OVR" };
                    ScoutingDataTable.HeaderGravity = new GravityFlags[11] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                    ScoutingDataTable.ContentGravity = new GravityFlags[11] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
                    ScoutingDataTable.Width = new int[11] { 40, 110, 60, 40, 50, 50, 40, 50, 50, 75, 50 };
                    // A tap and a long press both open RookieCardActivity with the rookie ID. The
                    // id > 0 guard skips rows without a positive ID.
                    ScoutingDataTable.ItemClick += (object sender, int e) =>{if (holder.Id[e] > 0){Intent intent = new Intent(view.Context, typeof(RookieCardActivity));intent.PutExtra("0", holder.Id[e].ToString());view.Context.StartActivity(intent);}};
                    ScoutingDataTable.ItemLongClick += (object sender, int e) =>{if (holder.Id[e] > 0){Intent intent = new Intent(view.Context, typeof(RookieCardActivity));intent.PutExtra("0", holder.Id[e].ToString());view.Context.StartActivity(intent);}};



                    // The banner is added to the fragment before the table is built into it.
                    LinearLayout bannerL = new LinearLayout(view.Context);
                    GetBanner(view.Context, bannerL, 0);
                    fragment.AddView(bannerL);

                    ScoutingDataTable.Build(fragment);
                    // Sort handlers are wired after Build, since SetProspectOrder reads header
                    // cells by column position from HeaderLayout.
                    SetProspectOrder(ScoutingDataTable);
                }
            }
        }

        /// <summary>
        /// Attaches sort handlers to header cells by column index; the flag, tier and motivation
        /// columns (2, 5, 9) get none.
        /// </summary>
        private static void SetProspectOrder(ResponsiveDataTable rdt)
        {
            // One flag per column, with column 0 set to false and all other columns to true.
            rdt.OrderArray = new bool[11] { false, true, true, true, true, true, true, true, true, true, true };

            // Rank and projection columns (0 and 10) sort as numbers, name sorts with Order.Name
            // and DraftClass (column 4) with Order.Projection. Position, type, offense and defense
            // sort as strings, so a band like "60-70" compares as text.
            rdt.HeaderLayout.GetChildAt(0).Click += (sender, e) => { rdt.OrderBy(Order.Number, 0); };
            rdt.HeaderLayout.GetChildAt(1).Click += (sender, e) => { rdt.OrderBy(Order.Name, 1); };
            rdt.HeaderLayout.GetChildAt(3).Click += (sender, e) => { rdt.OrderBy(Order.String, 3); };
            rdt.HeaderLayout.GetChildAt(4).Click += (sender, e) => { rdt.OrderBy(Order.Projection, 4); };
            rdt.HeaderLayout.GetChildAt(6).Click += (sender, e) => { rdt.OrderBy(Order.String, 6); };
            rdt.HeaderLayout.GetChildAt(7).Click += (sender, e) => { rdt.OrderBy(Order.String, 7); };
            rdt.HeaderLayout.GetChildAt(8).Click += (sender, e) => { rdt.OrderBy(Order.String, 8); };
            rdt.HeaderLayout.GetChildAt(10).Click += (sender, e) => { rdt.OrderBy(Order.Number, 10); };
        }

        private static TextView NewsDataType { get; set; }
        private static ListView NewsList { get; set; }
        private static Material.Backdrop NewsBackDrop { get; set; }
    }
}
