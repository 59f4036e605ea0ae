/*
 * Fills the first page view from whichever screen MainActivity.ActivePage names. OnCreateView
 * inflates the Page1 layout into the static LaView, records the display density and calls Push.
 * Push moves the view back to the top, clears MainActivity.SearchBar and hands the view to one
 * LayoutFactory builder chosen by the active page. Because LaView is static, a call to Push on any
 * instance rebuilds the view most recently inflated by any Fragment1. Push can be called again
 * later to rebuild the same view for a new page without inflating it again.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Graphics;
using DesignLibrary_Tutorial.ListViews;
using Android.Support.V4.App;
using Android.Content;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Newtonsoft.Json.Linq;

namespace DesignLibrary_Tutorial.Fragments
{
    public class Fragment1 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Shared by every Fragment1 instance, and overwritten each time any instance runs
        /// OnCreateView.
        /// </summary>
        public static View LaView;
        public int FragmentId { get; set; }

        Snackbar Snack { get; set; }
        private float DP;

        CalendarAdapter AdapterCalendar { get; set; }
        ScrollView CalendarScroll { get; set; }
        GridView Calendrier { get; set; }

        LinearLayout Layout { get; set; }

        /// <summary>
        /// FragmentId is assigned only here, so it reads 0 until OnCreate has run.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            
            FragmentId = 1;
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself. Passing the container still lets the inflater use its layout
            // parameters.
            LaView = inflater.Inflate(Resource.Layout.Page1, container, false);

            // Display density is the dp-to-pixel scale factor. For example, 2.0 means 10 dp covers
            // 20 pixels.
            DP = LaView.Context.Resources.DisplayMetrics.Density;

            // The view is filled with the active page's content before it is returned to the
            // framework.
            Push();
            return LaView;
        }

        /// <summary>
        /// Rebuilds LaView for the current MainActivity.ActivePage. The branches are tested in
        /// order and at most one runs. A page with no branch only gets the reset and the cleared
        /// search bar; its content is left as it was.
        /// </summary>
        public void Push()
        {
            // LaView stays null until some instance has run OnCreateView. Until then Push does
            // nothing.
            if (LaView != null)
            {
                // Resets any vertical offset left from an earlier page, so the new content starts
                // at the top of its parent.
                LaView.SetY(0);
                // The search text is cleared on every rebuild, so a query typed on one page does
                // not carry over to the next.
                MainActivity.SearchBar.Text = "";

                if (MainActivity.ActivePage == Enum.Page.Lineup)
                {
                    LayoutFactory.GetLineupOffense(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.RosterMove)
                {
                    LayoutFactory.GetRosterMove(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Trade)
                {
                    LayoutFactory.GetTrade(LaView, false);
                }
                else if (MainActivity.ActivePage == Enum.Page.Scouting)
                {
                    LayoutFactory.GetScouting(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.TeamStanding)
                {
                    LayoutFactory.GetTeamStanding1(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.PlayerStats)
                {
                    LayoutFactory.GetPlayerStats(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.PlayoffStats)
                {
                    LayoutFactory.GetPlayoffStats(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Trophy)
                {
                    LayoutFactory.GetTrophy(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Contract)
                {
                    // Contract and FreeAgent share GetContract and differ only in this flag:
                    // Contract passes true, FreeAgent passes false.
                    LayoutFactory.GetContract(LaView, true);
                }
                else if (MainActivity.ActivePage == Enum.Page.FreeAgent)
                {
                    LayoutFactory.GetContract(LaView, false);
                }
                else if (MainActivity.ActivePage == Enum.Page.Draft)
                {
                    // The 1 matches this fragment's FragmentId. Fragment2 passes 2 to the same
                    // call for the Draft page.
                    LayoutFactory.GetDraft2(1, LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Lottery)
                {
                    LayoutFactory.GetLottery(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Retirement)
                {
                    LayoutFactory.GetRetired(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Calendar)
                {
                    // The full calendar is used only when a config exists and FullCalendar is set.
                    // A null config falls through to the small calendar.
                    if (Link.GeneralGameConfig != null && Link.GeneralGameConfig.FullCalendar)
                        LayoutFactory.GetCalendar(LaView);
                    else
                        LayoutFactory.GetSmallCalendar(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Playoffs)
                {
                    LayoutFactory.GetPlayoffsBracket(LaView, true);
                }
                else if (MainActivity.ActivePage == Enum.Page.Office)
                {
                    LayoutFactory.GetOffice(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.About)
                {
                    LayoutFactory.GetAbout(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.News)
                {
                    LayoutFactory.GetNews(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Partners)
                {
                    LayoutFactory.GetPartners(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Options || MainActivity.ActivePage == Enum.Page.MenuOptions)
                {
                    // Options and MenuOptions build the same settings view, both with -1.
                    LayoutFactory.GetSettings(LaView, -1);
                }
                else if (MainActivity.ActivePage == Enum.Page.Menu)
                {
                    LayoutFactory.GetMainMenu(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.TeamSelection)
                {
                    LayoutFactory.GetTeamSelection(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.LoadSave)
                {
                    LayoutFactory.GetLoadSave(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Debug)
                {
                    // Debug shows the same GetRosterTrade view as RosterEdit below.
                    LayoutFactory.GetRosterTrade(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Pro)
                {
                    LayoutFactory.GetProPage(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.CreatePlayer)
                {
                    LayoutFactory.GetCreatePlayer(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.RosterEdit)
                {
                    LayoutFactory.GetRosterTrade(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.RosterEdition)
                {
                    LayoutFactory.GetRosterEdition(LaView, false);
                }
                else if (MainActivity.ActivePage == Enum.Page.InGameRosterEdition)
                {
                    // Without Pro, the in-game roster editor is replaced by the Pro page.
                    // RosterEdition above always opens the editor, passing false instead of true.
                    if (MainActivity.Pro)
                        LayoutFactory.GetRosterEdition(LaView, true);
                    else
                        LayoutFactory.GetProPage(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.RosterManagement)
                {
                    LayoutFactory.GetRosterManagement(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.MyScout)
                {
                    LayoutFactory.GetMyScout(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Search)
                {
                    LayoutFactory.GetSearch(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.PlayerNumber)
                {
                    LayoutFactory.GetPlayerNumber(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.InjuryReserve)
                {
                    LayoutFactory.GetInjuryReserve(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.DraftHistory)
                {
                    LayoutFactory.GetDraftClassList(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Records)
                {
                    LayoutFactory.GetRecords(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Watchlist)
                {
                    LayoutFactory.GetWatchlist(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.PlayByPlay)
                {
                    LayoutFactory.GetGameView(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.CustomTeam)
                {
                    LayoutFactory.GetCustomTeam(LaView);
                }
            }
        }
    }
}
