/*
 * Handles navigation for the main activity, with a three-fragment view pager whose tabs come from
 * TabAdapter. PageSwitch sets the shared static ActivePage and then reconfigures the toolbar,
 * tabs, FAB, search item and drawer. It then calls Push on Frag1, Frag2 and Frag3 so they pick up
 * the new page. OnBackPressed reads ActivePage and the SecondaryPageOpen flag to decide where back
 * leads, usually by changing those two values and pushing a fragment again. Date and color picker
 * callbacks write their result into the last touched text view, and a menu save wraps League.Save
 * in a progress dialog.
 */
using Android.Widget;
using Android.Views;
using Android.Graphics;
using System.Collections.Generic;
using System.Threading.Tasks;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Android.Support.V7.App;
using DesignLibrary_Tutorial.Fragments;
using Hockey_Legacy_2;
using Net.ArcanaStudio.ColorPicker;

namespace DesignLibrary_Tutorial
{
    public partial class MainActivity : AppCompatActivity, ViewTreeObserver.IOnScrollChangedListener, IOnColorChangedListener
    {
        /// <summary>
        /// Three distinct codes, so any one of these requests can be told apart from the others by
        /// its value alone.
        /// </summary>
        public static readonly int PickImageId = 1000;
        public static readonly int PickZipId = 1001;
        public static readonly int PickRosterId = 1002;

        /// <summary>
        /// Keeps fragments and their tab titles in two parallel lists, where entry i of each
        /// belongs together; AddFragment appends to both so they stay aligned.
        /// </summary>
        public class TabAdapter : Android.Support.V4.App.FragmentPagerAdapter
        {
            public List<Android.Support.V4.App.Fragment> Fragments { get; set; }
            public List<string> FragmentNames { get; set; }

            public TabAdapter(Android.Support.V4.App.FragmentManager sfm) : base(sfm)
            {
                Fragments = new List<Android.Support.V4.App.Fragment>();
                FragmentNames = new List<string>();
            }
            public void AddFragment(Android.Support.V4.App.Fragment fragment, string name)
            {
                Fragments.Add(fragment);
                FragmentNames.Add(name); 
            }
            /// <summary>
            /// The page count comes from Fragments only, so a title lookup at a position with no
            /// matching name would throw ArgumentOutOfRangeException.
            /// </summary>
            public override int Count => Fragments.Count;
            public override Android.Support.V4.App.Fragment GetItem(int position)
            {
                return Fragments[position];
            }
            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                return new Java.Lang.String(FragmentNames[position]);
            }
        }

        /// <summary>
        /// The short await lets the UI thread draw the progress dialog before the synchronous
        /// League.Save call runs on the continuation; the dialog is hidden and the toast shown only
        /// after Save returns.
        /// </summary>
        private async void SaveFileFromMenu()
        {
            LayoutFactory.ProgressDialogShow("Saving in progress... Don't close the app");
            await Task.Delay(100);
            League.Save(League.SAVE_NAME); 
            LayoutFactory.ProgressDialogHide();
            Toast.MakeText(CrossCurrentActivity.Current.Activity, "Saving complete", ToastLength.Short).Show();
        }

        /// <summary>
        /// Maps the pager index to its fragment field; any index other than 1 or 2 returns Frag1.
        /// </summary>
        public static Android.Support.V4.App.Fragment GetActiveFragment()
        {
            if (ViewPager.CurrentItem == 0) return Frag1;
            if (ViewPager.CurrentItem == 1) return Frag2;
            if (ViewPager.CurrentItem == 2) return Frag3;
            return Frag1;
        }
        public static int GetFragmentIndex()
        {
            return ViewPager.CurrentItem;
        }
        /// <summary>
        /// PageSwitch uses this to hide up navigation, search and dice and to reset the color; Pro
        /// counts only when LayoutFactory.ProFromMainMenu is set.
        /// </summary>
        public static bool IsIllegalPage()
        {
            return ActivePage == Enum.Page.Menu ||
                   ActivePage == Enum.Page.MenuOptions ||
                   ActivePage == Enum.Page.LoadSave ||
                   ActivePage == Enum.Page.RosterEdit ||
                   ActivePage == Enum.Page.CustomTeam ||
                   ActivePage == Enum.Page.RosterEdition ||
                   ActivePage == Enum.Page.RosterManagement ||
                   ActivePage == Enum.Page.CreatePlayer ||
                   ActivePage == Enum.Page.TeamSelection ||
                   (ActivePage == Enum.Page.Pro && LayoutFactory.ProFromMainMenu);
        }

        public static void PageSwitch(Enum.Page page, string toolbarText, ViewStates visibility = ViewStates.Gone, string[] fragmentNames = null, ViewStates fabVisibility = ViewStates.Gone, bool searchBar = false)
        {
            // These checks only log, so execution continues and a null reference here fails at its
            // first use below.
            if (ViewPager == null) Link.FirebaseHelper.Log("PageSwitch viewpager is null");
            if (FAB == null) Link.FirebaseHelper.Log("PageSwitch FAB is null");
            if (Tabs == null) Link.FirebaseHelper.Log("PageSwitch Tabs is null");
            if (SearchBar == null) Link.FirebaseHelper.Log("PageSwitch SearchBar is null");
            if (Frag1 == null) Link.FirebaseHelper.Log("PageSwitch Frag1 is null");
            if (Frag2 == null) Link.FirebaseHelper.Log("PageSwitch Frag2 is null");
            if (Frag3 == null) Link.FirebaseHelper.Log("PageSwitch Frag3 is null");
            // Set first because IsIllegalPage and the page-specific branches further down read
            // ActivePage.
            ActivePage = page;

            // Jumps to the first tab without animation, so every switched page opens on tab 0.
            ViewPager.SetCurrentItem(0, false);
            SetToolbarText(toolbarText);
            FabVisible = fabVisibility == ViewStates.Visible;
            FAB.Visibility = fabVisibility;
            Tabs.Visibility = visibility;

            Link.FirebaseHelper.SetActivePage(ActivePage.ToString());
            Link.FirebaseHelper.Log(ActivePage, "Switch", "");

            // Tab titles are replaced only when names are passed; with null the previous titles
            // stay.
            if (fragmentNames != null) SetFragmentName(fragmentNames);

            // The search bar is hidden on every switch, even when the search menu item is made
            // visible below.
            SearchBar.Visibility = ViewStates.Gone;

            if (IsIllegalPage())
            {
                SAB.SetDisplayHomeAsUpEnabled(false);
                ToolBar.Menu.FindItem(Resource.Id.search).SetVisible(false);
                ToolBar.Menu.FindItem(Resource.Id.dice).SetVisible(false);
                // Pages that count as illegal fall back to the same fixed primary color that
                // OnBackPressed uses when returning to the menu.
                Link.PrimaryColor = new Color(197, 58, 50);
                SetColor();
                
            }
            else
            {
                SAB.SetDisplayHomeAsUpEnabled(true);
                ToolBar.Menu.FindItem(Resource.Id.search).SetVisible(searchBar);
                ToolBar.Menu.FindItem(Resource.Id.dice).SetVisible(true);
            }

            // Only the first matching branch of this else-if chain runs; the last condition holds
            // only for Draft, since a Draft page is never also Lineup.
            if (ActivePage == Enum.Page.RosterMove) LayoutFactory.ClearRosterMoveFilter();
            else if (ActivePage == Enum.Page.Trade && !LayoutFactory.EditTrade) LayoutFactory.ClearTradeFilter();
            
            else if (ActivePage == Enum.Page.Menu || ActivePage == Enum.Page.MenuOptions || ActivePage == Enum.Page.LoadSave ||
                ActivePage == Enum.Page.TeamSelection) SetDrawerState(false);

            else if (ActivePage == Enum.Page.Office) SetDrawerState(true);

            else if (ActivePage != Enum.Page.Lineup && ActivePage == Enum.Page.Draft) LayoutFactory.ResetTradeView();

            GetHeight();

            // All three fragments are pushed after every field above is set, so each one sees the
            // final ActivePage and toolbar state.
            Frag1.Push();
            Frag2.Push();
            Frag3.Push();
        }

        public static void SetSearchBarVisibility(bool active)
        {
            // If the search item is missing, nothing happens, and HideSearchText is skipped too.
            if (ToolBar.Menu.FindItem(Resource.Id.search) != null)
            {
                ToolBar.Menu.FindItem(Resource.Id.search).SetVisible(active);

                if (Instance != null) Instance.HideSearchText(); 
            }
        }
        private static void ViewPager_ScrollChange()
        {
            // While the tabs are hidden, any horizontal scroll of the pager is snapped back to x =
            // 0 with y kept, which stops the user reaching other fragments; it runs from
            // OnScrollChanged.
            if (Tabs.Visibility != ViewStates.Visible && ViewPager.ScrollX != 0)
            {
                ViewPager.ScrollTo(0, ViewPager.ScrollY);
            }
        }

        private static void SetFragmentName(string[] names)
        {           
            // Loops over the adapter's existing title count, so names needs at least that many
            // entries or it throws IndexOutOfRangeException; extra names are ignored.
            for (int a = 0; a < AdapterTab.FragmentNames.Count; a++)
            {
                AdapterTab.FragmentNames[a] = names[a];
            }
            // Re-linking the tabs makes them read the new titles from the adapter.
            Tabs.SetupWithViewPager(ViewPager);
        }

        /// <summary>
        /// Each branch handles one page and returns, and most reset BackPressed to 0 and clear
        /// SecondaryPageOpen before pushing a fragment. base.OnBackPressed is never called, so back
        /// never closes the activity here.
        /// </summary>
        public override void OnBackPressed()
        {
            if (ActivePage == Enum.Page.RosterMove && SecondaryPageOpen)
            {
                BackPressed = 0;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if ((ActivePage == Enum.Page.Trade && SecondaryPageOpen) || (ActivePage == Enum.Page.Draft && GetFragmentIndex() == 2 && SecondaryPageOpen))
            {
                BackPressed = 0;
                SecondaryPageOpen = false;
                // Trade redraws Frag1, while Draft on its third tab (index 2) redraws Frag3.
                if (ActivePage == Enum.Page.Trade) Frag1.Push();
                else Frag3.Push(); 
                return;
            }
            else if (ActivePage == Enum.Page.RosterEdit && SecondaryPageOpen)
            {
                BackPressed = 0;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.CustomTeam && SecondaryPageOpen)
            {
                BackPressed = 0;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.Retirement)
            {
                BackPressed = 0;
                // The FAB shrinks to zero scale over 200 ms as Retirement leaves for Calendar.
                FAB.Animate().ScaleX(0.0f).ScaleY(0.0f).SetDuration(200).Start();
                ActivePage = Enum.Page.Calendar;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.Search && SecondaryPageOpen)
            {
                SecondaryPageOpen = false;
                BackPressed = 0;
                // Search returns from its secondary view by scrolling the backdrop instead of
                // pushing a fragment.
                LayoutFactory.PlayerSearchBackdrop.Scroll();
                return;
            }
            else if (ActivePage == Enum.Page.Prospect && LayoutFactory.DraftScout)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.Draft;
                // Going back from Prospect to Draft keeps DraftScout set to true.
                LayoutFactory.DraftScout = true;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.MyScout && SecondaryPageOpen)
            {
                BackPressed = 0;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.InjuryReserve && SecondaryPageOpen)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.InjuryReserve;
                SecondaryPageOpen = false;
                Frag1.Push();
                return; 
            }
            else if (ActivePage == Enum.Page.RosterManagement && SecondaryPageOpen)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.RosterManagement;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.CreatePlayer)
            {
                BackPressed = 0;
                // The destination depends on the toolbar title: "Edit A Player" returns to
                // RosterEdition, and any other title returns to RosterManagement, both with the
                // secondary view open.
                if (ToolBar.Title == "Edit A Player")
                {
                    ActivePage = Enum.Page.RosterEdition;
                    SecondaryPageOpen = true;
                    Frag1.Push();
                }
                else
                {
                    ActivePage = Enum.Page.RosterManagement;
                    SecondaryPageOpen = true;
                    Frag1.Push();
                }
                
                return;
            }
            else if (ActivePage == Enum.Page.InGameCreatePlayer)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.InGameRosterEdition;
                SecondaryPageOpen = true;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.RosterEdit)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.RosterManagement;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if (ActivePage == Enum.Page.DraftHistory && SecondaryPageOpen)
            {
                SecondaryPageOpen = false;
                BackPressed = 0;
                Frag1.Push();
                return; 
            }
            else if (ActivePage == Enum.Page.Records && SecondaryPageOpen)
            {
                SecondaryPageOpen = false;
                BackPressed = 0;
                LayoutFactory.RecordView.Back();
                return;
            }
            else if (ActivePage == Enum.Page.RosterEdition)
            {
                BackPressed = 0;
                ActivePage = Enum.Page.RosterManagement;
                SecondaryPageOpen = false;
                Frag1.Push();
                return;
            }
            else if ((ActivePage == Enum.Page.TeamSelection || ActivePage == Enum.Page.Options) && SecondaryPageOpen)
            {
                SecondaryPageOpen = false;
                // TeamSelection and Options defer to LayoutFactory.SettingOnBackPressed and leave
                // BackPressed unchanged.
                LayoutFactory.SettingOnBackPressed();
                return; 
            }
            else if (ActivePage == Enum.Page.PlayByPlay)
            {
                BackPressed = 0;
                // If there is no last game view, this branch does nothing. An unsimmed game first
                // shows an exit dialog, and a simmed one quits directly.
                if (LayoutFactory.LastGameView != null)
                {
                    if (!LayoutFactory.LastGameView.Simmed)
                    {
                        LayoutFactory.GetPlayByPlayExitDialog(CrossCurrentActivity.Current.Activity, this.Window.DecorView).Show();
                    }
                    else LayoutFactory.LastGameView.Quit(); 
                    return;

                }
            }
            else
            {          
                // Setup pages outside a running league return to Menu with the menu title and
                // fixed color.
                if (ActivePage == Enum.Page.TeamSelection || ActivePage == Enum.Page.MenuOptions || ActivePage == Enum.Page.LoadSave || ActivePage == Enum.Page.CustomTeam ||
                        (ActivePage == Enum.Page.Pro && LayoutFactory.ProFromMainMenu) || ActivePage == Enum.Page.RosterManagement)
                {
                    BackPressed = 0;
                    ActivePage = Enum.Page.Menu;
                    SetToolbarText("HLM 20");
                    Link.PrimaryColor = new Color(197, 58, 50);
                    SetColor();
                    Frag1.Push();
                }
                else if (ActivePage == Enum.Page.Trade && LayoutFactory.DraftScout)
                {
                    BackPressed = 0;
                    ActivePage = Enum.Page.Draft;
                    LayoutFactory.DraftScout = true;
                    // League.Year + 1 is added as numbers before the string is joined: with Year
                    // 10 the title is "11 Draft", not "101 Draft".
                    SetToolbarText(League.Year + 1 + " " + "Draft");                   
                    // Both trade player lists are cleared, one call with the third argument true
                    // and one with it false, before Draft is redrawn.
                    LayoutFactory.TradeClearPlayerList(Fragment1.LaView, LayoutFactory.TradeLayout, true, false); 
                    LayoutFactory.TradeClearPlayerList(Fragment1.LaView, LayoutFactory.TradeLayout, false, false); 
                    Frag1.Push();
                }
                else if (ActivePage != Enum.Page.Menu && ActivePage != Enum.Page.Draft && ActivePage != Enum.Page.Lottery && ActivePage != Enum.Page.Office)
                {
                    if (!LayoutFactory.PauseSim)
                    {
                        LayoutFactory.PauseSim = true;
                    }
                    PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
                }
            }
        }
        public void OnScrollChanged()
        {
            ViewPager_ScrollChange();
        }
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // DatePicker months are zero-based, hence the +1, and no zero padding is added: month
            // 2, day 5 gives "year-3-5".
            if (LastDateTextView != null) LastDateTextView.Text = year + "-" + (month + 1) + "-" + dayOfMonth; 
        }
        public void OnColorChanged(Color color)
        {
            
            if (LastTouchedEditText != null)
            {
                // Writes uppercase two-digit hex for red, green and blue and drops alpha: R=197,
                // G=58, B=50 gives "#C53A32".
                LastTouchedEditText.Text = "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            }
        }

        public void ShowColorPicker(Team team)
        {
            // Opens a custom picker seeded with entry 1 of the team's color array, with presets
            // and alpha hidden. The activity implements IOnColorChangedListener, so the chosen
            // color goes to OnColorChanged and then into LastTouchedEditText.
            ColorPickerDialog.NewBuilder().SetDialogType(ColorPickerDialog.DialogType.Custom)
                .SetColor(Link.GetTeamColor(team.ID)[1]).SetAllowPresets(false).SetShowAlphaSlider(false)
                .Show(this);
        }
    }
}
