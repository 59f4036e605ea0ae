/*
 * Builds the Android screens for a draft of rookies: a read-only board that lists every pick
 * (Build2) and an interactive screen (Build1). The interactive screen shows the user's pick cards,
 * the pick on the clock, three simulate buttons, a prospect table and a CONTINUE panel. The draft
 * state (TheDraft, DraftPickList) and the board's ListView are static, so the instances built for
 * each fragment share one draft's progress until Reset clears it. The constructor must run first,
 * then Build with fragment 1 or 2. Each user action advances TheDraft and then calls SetPickInfo,
 * UpdateItems and UpdateUserItem in that order. UpdateItems also writes new selections into the
 * board built by Build2, if that board exists.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Helpers;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// Per-instance fields hold the views of one built screen, while the static members hold the
    /// draft data that every instance reads and advances.
    /// </summary>
    public class DraftView
    {
        #region | Variables |

        #region | Public |

        /// <summary>
        /// Created by the first DraftView constructed after a Reset, and shared by all later
        /// instances until Reset nulls it again.
        /// </summary>
        public static Draft TheDraft { get; set; }
        /// <summary>
        /// Next year's picks sorted by Total, so DraftPickList[TheDraft.Selection - 1] is the pick
        /// on the clock. For example, Selection 3 gives index 2, the pick with the third-lowest
        /// Total.
        /// </summary>
        public static List<Pick> DraftPickList { get; set; }

        #endregion

        #region | Private |
        
        private Context Context { get; set; }
        /// <summary>
        /// Display density read from the context's DisplayMetrics in the constructor.
        /// </summary>
        private float DP { get; set; }

        /// <summary>
        /// SetPickInfo rewrites this text, and it also recolours this view's parent row to mark the
        /// user's turn.
        /// </summary>
        private TextView CurrentPick { get; set; }
        private ImageView TeamLogo { get; set; }

        /// <summary>
        /// Static so that UpdateItems, called on the Build1 instance, can refresh the board built
        /// by the Build2 instance. It stays null until Build2 runs, and in that case UpdateItems
        /// skips the board.
        /// </summary>
        private static ListView DraftBoardListView { get; set; }

        private LinearLayout Layout { get; set; }
        private LinearLayout DraftTableLayout { get; set; }
        private LinearLayout DraftCardContainer { get; set; }
        /// <summary>
        /// Hidden until SetPickInfo finds no pick left, then shown in place of the buttons and
        /// table.
        /// </summary>
        private LinearLayout DoneLayout { get; set; }
        private MaterialButton SimUserBtn { get; set; }
        private MaterialButton SimRoundBtn { get; set; }
        private MaterialButton SimDraftBtn { get; set; }
        private LinearLayout ClockLayout { get; set; }
        private MaterialDataTable DraftBoard { get; set; }

        /// <summary>
        /// Created and filled in Build1. UpdateItems later replaces its rows and icons after every
        /// pick.
        /// </summary>
        private DesignLibrary_Tutorial.Material.ResponsiveDataTable DraftDataTable { get; set; }

        #endregion

        private View View { get; set; }

        /// <summary>
        /// Guards against opening a second select dialog while one is up. Either dialog button sets
        /// it back to false.
        /// </summary>
        private bool SelectPopupShowing { get; set; }

        #endregion

        #region | Constructor |

        /// <summary>
        /// Fills the static draft data only when it is null, so a second instance reuses the draft
        /// already in progress. Both values come from the picks whose Year is League.Year + 1.
        /// TheDraft receives them unsorted, while DraftPickList keeps them ordered by Total.
        /// </summary>
        public DraftView(View view)
        {
            View = view;
            if(TheDraft == null) TheDraft = new Draft(Link.PickList.Where(x => x.Year == League.Year + 1).ToList());
            if(DraftPickList == null) DraftPickList = Link.PickList.Where(x => x.Year == League.Year + 1).OrderBy(x => x.Total).ToList();

            this.Context = view.Context;

            DP = this.Context.Resources.DisplayMetrics.Density;
        }

        #endregion

        #region | Static Methods |

        /// <summary>
        /// Clearing all three statics makes the next constructor rebuild the draft from
        /// Link.PickList, and makes UpdateItems skip the board until Build2 runs again.
        /// </summary>
        public static void Reset()
        {
            TheDraft = null;
            DraftPickList = null;

            DraftBoardListView = null;
        }

        #endregion

        #region | Methods | 

        /// <summary>
        /// Values other than 1 and 2 build nothing.
        /// </summary>
        public void Build(LinearLayout layout, int fragment)
        {
            if (fragment == 1)
                Build1(layout);
            if (fragment == 2)
                Build2(layout);
        }

        /// <summary>
        /// Pairs each pick with TheDraft.RookieList by position, so the i-th rookie selected is
        /// shown on the i-th pick in Total order. For example, with 3 rookies and 5 picks, rows 0
        /// to 2 are filled and rows 3 and 4 show only the pick number and team.
        /// </summary>
        public void Build2(LinearLayout layout)
        {
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            #region | Draft Board |
            List<string[]> l = new List<string[]>();

            int i = 0;
            foreach (var p in DraftPickList)
            {
                if (i < TheDraft.RookieList.Count)
                {
                    var rookie = TheDraft.RookieList[i];
                    // Field 2 of each row holds the name. UpdateItems reads it to tell whether a
                    // board row is still waiting for its player.
                    l.Add(new string[] { p.Total.ToString(), Link.TeamList.First(x => x.ID == p.Owner).ShortCity, rookie.ShortFirstName + rookie.LastName, rookie.Position.ToString(), rookie.Overall.ToString(), rookie.GetPotentialString(), rookie.Motivation.ToString() });
                }
                else
                {
                    // The empty name field is the marker UpdateItems checks with Data[i][2] == ""
                    // before filling this row later.
                    l.Add(new string[] { p.Total.ToString(), Link.TeamList.First(x => x.ID == p.Owner).ShortCity, "", "", "", "", "" });
                }

                i++;
            }

            // The six column widths add up to 100.
            DraftBoard = new MaterialDataTable(View, Layout, l, new string[] { "#", "TEAM", "NAME", "POS", "OVR", "POT" }, new int[] { 8, 20, 22, 11, 11, 28 }, Enum.DataTableType.DraftBoard);
            DraftBoard.FixedHeader = true;
            DraftBoard.Build();
            // Kept statically so that later selections can be written into this list's adapter.
            DraftBoardListView = DraftBoard.ListView;
            #endregion

            layout.AddView(Layout);
        }

        public void Build1(LinearLayout layout)
        {
            #region | FAB Animation |
            // Scales the shared floating action button down to zero with no animation time, which
            // hides it on this screen.
            MainActivity.FAB.Animate().ScaleX(0f).ScaleY(0f).SetDuration(00).Start();
            #endregion

            #region | General Layout |
            Layout = new LinearLayout(Context);
            Layout.Orientation = Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            #endregion

            #region | On The Clock |
            // Amber "on the clock" banner, added to the layout but starting out gone.
            ClockLayout = new LinearLayout(Context);
            ClockLayout.Orientation = Orientation.Horizontal;
            ClockLayout.SetPadding(5, 10, 5, 10);
            ClockLayout.SetGravity(GravityFlags.Center);
            ClockLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            ClockLayout.SetBackgroundColor(Color.ParseColor("#FFB300"));
            ClockLayout.Visibility = ViewStates.Gone;

            TextView OTCText = new TextView(Context);
            OTCText.Text = "You are on the clock!";
            OTCText.SetPadding(0, 0, 10, 0);

            ClockLayout.AddView(OTCText);

            Layout.AddView(ClockLayout);
            #endregion

            #region | Draft Player Cards |
            DraftCardContainer = new LinearLayout(Context);
            DraftCardContainer.Orientation = Orientation.Horizontal;
            DraftCardContainer.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

            // One card per pick the user owns. A card shows pick.Player if it is set. Otherwise it
            // shows the rookie already taken at that pick, RookieList[Total - 1], when Total is
            // within the count taken so far, or null. For example, pick 12 after 15 selections
            // shows RookieList[11].
            foreach (var pick in DraftPickList.Where(x => x.Year == League.Year + 1 && x.Owner == Link.UserTeamID).OrderBy(x => x.Total))
            {
                Player rookie = pick.Player;
                if (rookie == null && pick.Total <= TheDraft.RookieList.Count)
                {
                    rookie = TheDraft.RookieList[pick.Total - 1];
                }

                var pcv = new DraftPlayerCard(Context, pick.Total.ToString(), rookie);
                var pCard = pcv.Build();
                DraftCardContainer.AddView(pCard);
            }

            // The cards sit in a horizontal scroller so that any number of user picks fits across
            // the screen.
            HorizontalScrollView hsvContainer = new HorizontalScrollView(Context);
            hsvContainer.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            hsvContainer.AddView(DraftCardContainer);

            Layout.AddView(hsvContainer);
            #endregion

            #region | Pick Info |
            LinearLayout PickLayout = new LinearLayout(Context);
            PickLayout.Orientation = Orientation.Horizontal;
            PickLayout.SetPadding(5, 10, 5, 10);
            PickLayout.SetGravity(GravityFlags.Center);
            PickLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            CurrentPick = new TextView(Context);
            // Placeholder text. SetPickInfo, called near the end of Build1, replaces it with the
            // real round, pick and selection.
            CurrentPick.Text = "Current Pick: Round 1 Pick 1 (1)";
            CurrentPick.SetPadding(0, 0, 10, 0);

            PickLayout.AddView(CurrentPick);

            // Starts with the user's logo. SetPickInfo switches it to the logo of whichever team
            // owns the current pick.
            TeamLogo = LayoutFactory.ImageViewBuilder(Context, Link.UserTeam.ID, new LinearLayout.LayoutParams(50, 50), true);
            PickLayout.AddView(TeamLogo);

            Layout.AddView(PickLayout);
            #endregion

            #region | Buttons |
            LinearLayout BtnLayout = new LinearLayout(Context);
            BtnLayout.Orientation = Orientation.Horizontal;
            BtnLayout.SetPadding(5, 10, 5, 10);
            BtnLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            // The three button holders have width 0 and weight .1 each against this sum of .3, so
            // each takes one third of the row.
            BtnLayout.WeightSum = .3f;

            LinearLayout SimUserLayout = new LinearLayout(Context);
            SimUserLayout.Orientation = Orientation.Horizontal;
            SimUserLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, .1f);
            SimUserLayout.SetGravity(GravityFlags.Center);
            SimUserBtn = new MaterialButton("simUser", Context);
            SimUserBtn.SetBackgroundColor(Link.PrimaryColor);
            SimUserBtn.SetText("SIM TO USER");
            SimUserBtn.SetTextColor(Color.White);
            SimUserBtn.SetSize();
            SimUserBtn.Build(SimUserLayout);


            LinearLayout SimRoundLayout = new LinearLayout(Context);
            SimRoundLayout.Orientation = Orientation.Horizontal;
            SimRoundLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, .1f);
            SimRoundLayout.SetGravity(GravityFlags.Center);
            SimRoundBtn = new MaterialButton("simRound", Context);
            SimRoundBtn.SetBackgroundColor(Link.PrimaryColor);
            SimRoundBtn.SetText("SIM ROUND");
            SimRoundBtn.SetTextColor(Color.White);
            SimRoundBtn.SetSize();
            SimRoundBtn.Build(SimRoundLayout);

            LinearLayout SimDraftLayout = new LinearLayout(Context);
            SimDraftLayout.Orientation = Orientation.Horizontal;
            SimDraftLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, .1f);
            SimDraftLayout.SetGravity(GravityFlags.Center);
            SimDraftBtn = new MaterialButton("simDraft", Context);
            SimDraftBtn.SetBackgroundColor(Link.PrimaryColor);
            SimDraftBtn.SetText("SIM DRAFT");
            SimDraftBtn.SetTextColor(Color.White);
            SimDraftBtn.SetSize();
            SimDraftBtn.Build(SimDraftLayout);

            BtnLayout.AddView(SimUserLayout);
            BtnLayout.AddView(SimRoundLayout);
            BtnLayout.AddView(SimDraftLayout);

            Layout.AddView(BtnLayout);
            #endregion

            #region | Draft Done Layout |
            // Hidden completion panel. SetPickInfo makes it visible once the last pick is made.
            DoneLayout = new LinearLayout(Context);
            DoneLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            DoneLayout.SetGravity(GravityFlags.Center);
            DoneLayout.SetPadding(0, 30, 0, 0);
            DoneLayout.Visibility = ViewStates.Gone;

            MaterialButton DoneBtn = new MaterialButton("draftDone", Context);
            DoneBtn.SetBackgroundColor(Link.PrimaryColor);
            DoneBtn.SetTextColor(Color.White);
            DoneBtn.SetText("CONTINUE");
            DoneBtn.Build(DoneLayout);

            // Reopens the drawer, goes to the Office page and marks the league's draft as done.
            // Reset then clears the static draft state, so a later DraftView starts fresh.
            DoneBtn.Button.Click += (object sender, EventArgs e) =>
            {
                MainActivity.SetDrawerState(true);
                MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
                Hockey_Legacy_2.Model.League.DraftDone = true;
                Reset();
                MainActivity.SetNavBase();
            };

            Layout.AddView(DoneLayout);
            #endregion

            #region | Draft Board |
            // These five lists run in parallel: entry k of each describes the same prospect. They
            // must keep the same length and order for the icon and chip columns to line up with
            // the rows.
            List<string[]> l = new List<string[]>();
            List<int> id = new List<int>();
            List<Android.Net.Uri> flagList = new List<Android.Net.Uri>();
            List<Android.Net.Uri> tierList = new List<Android.Net.Uri>();
            List<Color> motiColorList = new List<Color>();

            DraftDataTable = new ResponsiveDataTable(Context);
            DraftDataTable.TextSize = 12;

            StringList sl = null;
            // Row numbers start at the current selection, so the top prospect gets the number of
            // the pick on the clock. For example, Selection 10 numbers the rows 10, 11, 12 and so
            // on.
            int count = TheDraft.Selection;
            // Prospects are listed by PointScout, highest first.
            foreach (var r in Link.RookieList.OrderByDescending(x => x.PointScout))
            {
                // A value of -1 in the Visible field hides the value as a blank. Tiers below 4
                // show a ten-point range, so an OffenseRange of 60 shows "60-70". Tier 4 and above
                // show the exact OOffense or ODefense.
                string offense = r.VisibleOffense == -1 ? "" : r.Tier < 4 ? r.OffenseRange + "-" + (r.OffenseRange + 10) : r.OOffense.ToString();
                string pt = r.VisiblePlayerType == -1 ? "" : r.PlayerType.ToString();
                string defense = r.VisibleDefense == -1 ? "" : r.Tier < 4 ? r.DefenseRange + "-" + (r.DefenseRange + 10) : r.ODefense.ToString();
                string povr = r.VisibleProjectionOverall == -1 ? "" : r.VisibleProjectionOverall.ToString();

                // There are eleven fields, one per header. Fields 2 and 5 are left blank because
                // the flag and tier icons fill those columns. Field 9 shows "???" when motivation
                // is visible, next to its colour chip.
                l.Add(new string[] { (count++).ToString(), r.ShortFirstName + r.LastName, "", r.Position.ToString(), r.DraftClass.ToString(), "", pt, offense, defense, r.VisibleMotivation == -1 ? "" : "???", povr });
                id.Add(r.ID);
                flagList.Add(Link.GetFlagURI(r.Country));

                // Starts from the unrated circle, so any tier other than 1 to 4 or 5 and above,
                // such as 0, keeps that image.
                Android.Net.Uri tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleUnrated);
                if (r.Tier == 1) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleCPlus);
                else if (r.Tier == 2) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleC);
                else if (r.Tier == 3) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleD);
                else if (r.Tier == 4) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleE);
                else if (r.Tier >= 5) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleF);

                tierList.Add(tierUri);

                // HotPink stands for hidden motivation. Otherwise the colour comes from
                // Link.GetMotivationColor.
                motiColorList.Add(r.VisibleMotivation == -1 ? Color.HotPink : Link.GetMotivationColor(r.Motivation));
            }

            DraftTableLayout = new LinearLayout(Context);
            DraftTableLayout.Orientation = Orientation.Vertical;
            DraftTableLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            sl = new StringList(l);
            sl.SetId(id);

            DraftDataTable.Holder = sl;
            // Column indices 2, 5 and 9 match the NAT, TIER and POT headers set below.
            DraftDataTable.AddIcon(2, flagList, 45, 45);
            DraftDataTable.AddIcon(5, tierList, 36, 36);
            DraftDataTable.AddChip(9, motiColorList);
            DraftDataTable.SetHeaderColor(Link.SecondaryColor, Color.White);
            DraftDataTable.Header = new string[] { "#", "NAME", "NAT", "POS", "PROJ", "TIER", "PT", "OFF", "DEF", "POT", "POVR" };
            DraftDataTable.HeaderGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            DraftDataTable.ContentGravity = new GravityFlags[] { GravityFlags.Center, GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            DraftDataTable.Width = new int[] { 40, 110, 60, 40, 50, 50, 40, 50, 50, 75, 50 };

            // e is the row index into Holder.Id, which maps the row to a rookie by ID. The dialog
            // offers a real selection only when the team owning DraftPickList[Selection - 1] is
            // the user's.
            DraftDataTable.ItemClick += (object sender, int e) =>
            {
                if (!SelectPopupShowing)
                {
                    SelectPopupShowing = true;
                    GetClickedDialog(DraftPickList[TheDraft.Selection - 1].Owner == Link.UserTeamID, Link.RookieList.First(x => x.ID == DraftDataTable.Holder.Id[e]));
                }
            };

            // A long press opens the rookie card activity, passing the ID as a string under the
            // extra key "0". This happens only for positive IDs.
            DraftDataTable.ItemLongClick += (object sender, int e) =>
            {
                if (DraftDataTable.Holder.Id[e] > 0)
                {
                    Intent intent = new Intent(Context, typeof(RookieCardActivity));
                    intent.PutExtra("0", DraftDataTable.Holder.Id[e].ToString());
                    Context.StartActivity(intent);
                }
            };

            // The table must be built before SetProspectOrder, which reads the header row's child
            // views.
            DraftDataTable.Build(DraftTableLayout);
            Layout.AddView(DraftTableLayout);

            SetProspectOrder(DraftDataTable);
            // Sets the real pick text and logo. If no pick remains, it immediately swaps in the
            // CONTINUE panel.
            SetPickInfo();
            #endregion

            #region | Button Functions |
            // Runs only while at least one pick has Total >= Selection. If the user still owns one
            // of those picks, SimDraft stops when that pick is on the clock. Otherwise the rest of
            // the draft is simulated. Awaiting the 100 ms delay hands control back to the UI loop
            // before the synchronous simulation starts.
            SimUserBtn.Button.Click += async (object sender, EventArgs e) =>
            {
                if(DraftPickList.Count(x => x.Total >= TheDraft.Selection) > 0)
                {
                    DisableButton();
                    await Task.Delay(100);
                    FilterByData();
                    // Resets the position and round filters to "ALL" before the table is
                    // repopulated.
                    LayoutFactory.DraftActivePosition = "ALL";
                    LayoutFactory.DraftActiveRound = "ALL";

                    if (DraftPickList.Count(x => x.Owner == Link.UserTeamID && x.Total >= TheDraft.Selection) > 0)
                    {
                        SimDraft();
                    }
                    else
                    {
                        TheDraft.SimAll();
                    }

                    SetPickInfo();
                    UpdateItems();
                    UpdateUserItem();

                    LayoutFactory.ResetTradeView();
                    EnableButton();
                }
            };

            // Unlike SIM TO USER, this handler has no check for remaining picks before it
            // simulates.
            SimRoundBtn.Button.Click += async (object sender, EventArgs e) =>
            {
                DisableButton();
                await Task.Delay(100);
                FilterByData();
                LayoutFactory.DraftActivePosition = "ALL";
                LayoutFactory.DraftActiveRound = "ALL";

                SimRound();

                SetPickInfo();
                UpdateItems();
                UpdateUserItem();

                LayoutFactory.ResetTradeView();
                EnableButton();
            };

            SimDraftBtn.Button.Click += async (object sender, EventArgs e) =>
            {
                DisableButton();
                await Task.Delay(100);
                FilterByData();
                LayoutFactory.DraftActivePosition = "ALL";
                LayoutFactory.DraftActiveRound = "ALL";

                TheDraft.SimAll();

                SetPickInfo();
                UpdateItems();
                UpdateUserItem();

                LayoutFactory.ResetTradeView();
                EnableButton();
            };
            #endregion

            layout.AddView(Layout);
        }

        /// <summary>
        /// Builds a hidden CONTINUE panel with the same behaviour as the one in Build1 and stores
        /// it in DoneLayout. The panel is not added to any parent here.
        /// </summary>
        private void SetDoneLayout()
        {
            DoneLayout = new LinearLayout(Context);
            DoneLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            DoneLayout.SetGravity(GravityFlags.Center);
            DoneLayout.SetPadding(0, 30, 0, 0);
            DoneLayout.Visibility = ViewStates.Gone;

            MaterialButton DoneBtn = new MaterialButton("draftDone", Context);
            DoneBtn.SetBackgroundColor(Link.PrimaryColor);
            DoneBtn.SetTextColor(Color.White);
            DoneBtn.SetText("CONTINUE");
            DoneBtn.Build(DoneLayout);

            DoneBtn.Button.Click += (object sender, EventArgs e) =>
            {
                MainActivity.SetDrawerState(true);
                MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
                Hockey_Legacy_2.Model.League.DraftDone = true;
                Reset();
                MainActivity.SetNavBase();
            };
        }
        /// <summary>
        /// Attaches sort handlers to header columns 0, 1, 3, 4, 6, 7, 8 and 10. Each handler passes
        /// its own child position to OrderBy along with a sort kind. The icon and chip columns 2, 5
        /// and 9 get no handler.
        /// </summary>
        private void SetProspectOrder(ResponsiveDataTable rdt)
        {
            rdt.OrderArray = new bool[] { false, true, true, true, true, true, true, true, true, true, true };

            var firstHeader = ((View)(rdt.HeaderLayout).GetChildAt(0));
            firstHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 0);
            };

            var secondHeader = ((View)(rdt.HeaderLayout).GetChildAt(1));
            secondHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.Name, 1);
            };

            var fourthHeader = ((View)(rdt.HeaderLayout).GetChildAt(3));
            fourthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.String, 3);
            };

            var fifthHeader = ((View)(rdt.HeaderLayout).GetChildAt(4));
            fifthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.Projection, 4);
            };

            var eighthHeader = ((View)(rdt.HeaderLayout).GetChildAt(6));
            eighthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.String, 6);
            };

            var ninthHeader = ((View)(rdt.HeaderLayout).GetChildAt(7));
            ninthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.String, 7);
            };

            var tenthHeader = ((View)(rdt.HeaderLayout).GetChildAt(8));
            tenthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.String, 8);
            };

            var twelthHeader = ((View)(rdt.HeaderLayout).GetChildAt(10));
            twelthHeader.Click += (object sender, EventArgs e) =>
            {
                rdt.OrderBy(Enum.Order.Number, 10);
            };
        }

        /// <summary>
        /// All three buttons are disabled while a simulation runs, so a second tap cannot start
        /// another.
        /// </summary>
        private void DisableButton()
        {
            SimUserBtn.Disable();
            SimRoundBtn.Disable();
            SimDraftBtn.Disable();
        }

        private void EnableButton()
        {
            SimUserBtn.Enable();
            SimRoundBtn.Enable();
            SimDraftBtn.Enable();
        }

        /// <summary>
        /// In round 7, the rest of the draft is simulated at once. Otherwise one pick is simulated
        /// per call, recursing until Round changes. For example, at pick 30 of a 32-pick round 2,
        /// there are three calls, and the round becomes 3 after the third. The recursion depth
        /// equals the number of picks left in the round.
        /// </summary>
        private void SimRound()
        {
            if (TheDraft.Round == 7)
            {
                TheDraft.SimAll();
            }
            else
            {
                var oldRound = TheDraft.Round;
                TheDraft.Sim();
                if (oldRound == TheDraft.Round || oldRound == 7)
                {
                    SimRound();
                }
            }
        }

        /// <summary>
        /// Simulates one pick, then recurses while a pick remains and the pick now on the clock
        /// belongs to another team. It stops either when Selection - 1 reaches DraftPickList.Count
        /// or on the user's own pick. For example, if the user owns pick 8 and Selection is 5, the
        /// picks at 5, 6 and 7 are simulated.
        /// </summary>
        private void SimDraft()
        {
            TheDraft.Sim();
            if (TheDraft.Selection - 1 < DraftPickList.Count)
            {
                if (DraftPickList[TheDraft.Selection - 1].Owner != Link.UserTeamID)
                {
                    SimDraft();
                }
            }
        }

        #region | Filtering |
        public static void FilterBy(Func<string[], bool> condition)
        {
        }

        public static void FilterByData()
        {
        }
        #endregion

        /// <summary>
        /// The first branch needs next-year picks to exist and Selection to be at most the pick
        /// count. With Selection 5, for instance, it reads DraftPickList[4] for the owner's logo.
        /// It paints the pick row amber on the user's turn and clears it otherwise. Past the last
        /// pick, it hides the buttons, logo, table and banner and shows the CONTINUE panel.
        /// </summary>
        public void SetPickInfo()
        {
            if(Link.PickList.Count(x => x.Year == League.Year + 1) > 0 && TheDraft.Selection <= DraftPickList.Count)
            {
                CurrentPick.Text = "Current Pick: Round " + TheDraft.Round + " Pick " + TheDraft.Pick + " (" + TheDraft.Selection + ")";
                TeamLogo.SetImageURI(Link.GetSmallUriFromShortCity(Link.TeamList.First(x => x.ID == DraftPickList[TheDraft.Selection - 1].Owner).ID));

                LinearLayout LL = (LinearLayout)CurrentPick.Parent;

                if (DraftPickList[TheDraft.Selection - 1].Owner == Link.UserTeamID)
                {
                    LL.SetBackgroundColor(Color.ParseColor("#FFB300"));
                }
                else
                {
                    LL.SetBackgroundColor(Color.Transparent);
                }
            }
            else
            {
                CurrentPick.Text = "The Draft is over.";

                SimUserBtn.Button.Visibility = ViewStates.Gone;
                SimRoundBtn.Button.Visibility = ViewStates.Gone;
                SimDraftBtn.Button.Visibility = ViewStates.Gone;


                TeamLogo.Visibility = ViewStates.Gone;
                DraftTableLayout.Visibility = ViewStates.Gone;
                ClockLayout.Visibility = ViewStates.Gone;


                DoneLayout.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Rebuilds every prospect row the same way Build1 does, so the numbers restart from the
        /// current Selection. Names here use the "F. Last" form.
        /// </summary>
        public void UpdateItems()
        {
            StringList sl = null;
            List<string[]> l = new List<string[]>();
            List<int> id = new List<int>();
            List<Android.Net.Uri> flagList = new List<Android.Net.Uri>();
            List<Android.Net.Uri> tierList = new List<Android.Net.Uri>();
            List<Color> motiColorList = new List<Color>();
            int count = TheDraft.Selection;
            foreach (var r in Link.RookieList.OrderByDescending(x => x.PointScout))
            {
                string offense = r.VisibleOffense == -1 ? "" : r.Tier < 4 ? r.OffenseRange + "-" + (r.OffenseRange + 10) : r.OOffense.ToString();
                string pt = r.VisiblePlayerType == -1 ? "" : r.PlayerType.ToString();
                string defense = r.VisibleDefense == -1 ? "" : r.Tier < 4 ? r.DefenseRange + "-" + (r.DefenseRange + 10) : r.ODefense.ToString();
                string povr = r.VisibleProjectionOverall == -1 ? "" : r.VisibleProjectionOverall.ToString();

                l.Add(new string[] { (count++).ToString(), r.FirstName[0] + ". " + r.LastName, "", r.Position.ToString(), r.DraftClass.ToString(), "", pt, offense, defense, r.VisibleMotivation == -1 ? "" : "???", povr });
                id.Add(r.ID);
                flagList.Add(Link.GetFlagURI(r.Country));

                Android.Net.Uri tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleUnrated);
                if (r.Tier == 1) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleCPlus);
                else if (r.Tier == 2) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleC);
                else if (r.Tier == 3) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleD);
                else if (r.Tier == 4) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleE);
                else if (r.Tier == 5) tierUri = Link.GetURIFromDrawable(Resource.Drawable.circleF);

                tierList.Add(tierUri);

                motiColorList.Add(r.VisibleMotivation == -1 ? Color.HotPink : Link.GetMotivationColor(r.Motivation));
            }

            sl = new StringList(l);
            sl.SetId(id);
            // Chip, Icon and their filters are emptied before the new lists are added for the same
            // columns 2, 5 and 9.
            DraftDataTable.Chip.Clear();
            DraftDataTable.ChipFilter.Clear();
            DraftDataTable.Icon.Clear();
            DraftDataTable.IconFilter.Clear();
            DraftDataTable.AddIcon(2, flagList, 45, 45);
            DraftDataTable.AddIcon(5, tierList, 36, 36);
            DraftDataTable.AddChip(9, motiColorList);
            DraftDataTable.UpdateHolder(sl);

            // Board refresh: walks TheDraft.RookieList by index and fills only rows whose name
            // field is still "", so rows already filled keep their text. The board needs a row for
            // every rookie taken. It has one row per entry of DraftPickList.
            DraftDataTable.Update();
            // Update Board
            if (DraftBoardListView != null)
            {
                var adapterBoard = (MaterialListView)DraftBoardListView.Adapter;

                int i = 0;
                foreach (var p in TheDraft.RookieList)
                {
                    if (adapterBoard.Data[i][2] == "")
                    {
                        var update = new string[] { adapterBoard.Data[i][0], adapterBoard.Data[i][1], p.ShortFirstName + p.LastName, p.Position.ToString(), p.Overall.ToString(), p.GetPotentialString(), p.Motivation.ToString() };
                        adapterBoard.Data[i] = update;
                        // Both Data and mItems get the same new array, so the two stay in step.
                        adapterBoard.mItems[i] = update;
                    }
                    i++;
                }

                // The adapter change is announced on the current activity's UI thread.
                CrossCurrentActivity.Current.Activity.RunOnUiThread(() =>
                {
                    adapterBoard.NotifyDataSetChanged();
                });
            }
        }

        /// <summary>
        /// Rebuilds the user's cards from scratch after every pick. Each card shows
        /// RookieList[Total - 1] once that pick has been made, and null before then.
        /// </summary>
        public void UpdateUserItem()
        {
            DraftCardContainer.RemoveAllViews();

            foreach (var pick in DraftPickList.Where(x => x.Owner == Link.UserTeamID).OrderBy(x => x.Total))
            {
                //Check if pick has selected a player
                var pcv = new DraftPlayerCard(Context, pick.Total.ToString(), pick.Total <= TheDraft.RookieList.Count ? TheDraft.RookieList[pick.Total - 1] : null);
                var pCard = pcv.Build();
                DraftCardContainer.AddView(pCard);
            }
        }

        /// <summary>
        /// Builds a two-button dialog. With canSelect true, it asks to confirm the selection.
        /// Otherwise it offers to simulate to the user's next pick. It is shown only if the
        /// activity is not finishing, but it is pushed onto NotificationStack either way, and each
        /// button pops it.
        /// </summary>
        public void GetClickedDialog(bool canSelect, Rookie p)
        {
            List<Button> buttonList = new List<Button>();

            Button dismiss = new Button(Context);
            dismiss.Text = "DISMISS";
            dismiss.SetTextColor(Link.PrimaryColor);
            dismiss.SetBackgroundColor(Color.White);
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            // This rounded shape in the primary colour becomes the background of the SELECT
            // button.
            shape.SetCornerRadius(45);

            Button select = new Button(Context);
            select.Text = canSelect ? "SELECT" : "SIM TO USER PICK";
            select.SetTextColor(Color.White);
            select.Background = shape;

            buttonList.Add(select);
            buttonList.Add(dismiss);

            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttonList, "Warning!", (canSelect ? "Do you really want to select " + p.FirstName + " " + p.LastName + "?" : "It's not your turn to select, do you want to sim to your next pick?"));

            if (!((Activity)Context).IsFinishing)
            {
                alert.Show();
            }

            LayoutFactory.NotificationStack.Push(alert);

            dismiss.Click += (object sender, EventArgs e) =>
            {
                NegativeButton_Click(sender, e, alert);
            };

            select.Click += (object sender, EventArgs e) =>
            {
                PositiveButton_Click(sender, e, alert, canSelect, p);
            };
        }

        /// <summary>
        /// Clears the dialog guard first so that another row can be tapped later. A confirmed
        /// selection records the rookie for the user's team, advances the draft and refreshes all
        /// three parts of the view. Otherwise the SIM TO USER click handler is run
        /// programmatically. On any exception, the current selection and rookie name are uploaded
        /// before the exception is thrown again.
        /// </summary>
        private void PositiveButton_Click(object sender, System.EventArgs e, FlatDialog alert, bool canSelect, Rookie p)
        {
            SelectPopupShowing = false;
            try
            {
                LayoutFactory.NotificationStack.Pop();
                alert.Dismiss();

                if (canSelect)
                {
                    TheDraft.Select(Link.UserTeam, p);
                    TheDraft.Next();
                    SetPickInfo();
                    UpdateItems();
                    UpdateUserItem();
                }
                else
                {
                    SimUserBtn.Button.CallOnClick();
                }
            }
            catch(Exception error)
            {
                Link.FirebaseHelper.UploadError(Link.LastLoadSave, "S:" + TheDraft.Selection + " P:" + p.FirstName + " " + p.LastName, "TheDraft.Select.Oor");
                throw error;
            }
        }

        /// <summary>
        /// Clears the dialog guard, removes the dialog from NotificationStack and closes it,
        /// without changing the draft.
        /// </summary>
        private void NegativeButton_Click(object sender, System.EventArgs e, FlatDialog alert)
        {
            SelectPopupShowing = false;
            LayoutFactory.NotificationStack.Pop();
            alert.Dismiss();
        }
        #endregion
    }
}
