using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        //Trade screen: team names of both sides, their messages and the user's action button
        private static TextView homeTeam;
        private static TextView awayTeam;
        private static TextView userTradeMessage, cpuTradeMessage, userButton;

        private static TextView UserTradeMessage
        {
            // Created once from the first fragment's context and then reused, so later screens get
            // the same view instance.
            get { return userTradeMessage ?? (userTradeMessage = new TextView(Fragments.Fragment1.LaView.Context)); }
        }

        private static TextView CpuTradeMessage
        {
            get { return cpuTradeMessage ?? (cpuTradeMessage = new TextView(Fragments.Fragment1.LaView.Context)); }
        }

        private static TextView UserButton
        {
            get { return userButton ?? (userButton = new TextView(Fragments.Fragment1.LaView.Context)); }
        }

        //Players of both teams of the trade screen that can be put in the trade
        private static List<Player> UserPickToList
        {
            get
            {
                // Skaters and goalies of either side of the trade. A side whose team is null adds
                // nobody, so with both null the list is empty.
                return Link.SkaterList.Cast<Player>().Concat(Link.GoalieList)
                    .Where(x => (TopTeam != null && x.TeamID == TopTeam.ID) || (Team != null && x.TeamID == Team.ID)).ToList();
            }
        }

        //The pro page was opened to give access to a pro feature
        public static bool AccessToPro { get; set; }

        /// <summary>
        /// Offers the office trade screen only when trade alerts are on and one of the
        /// notifications is a trade dated today.
        /// </summary>
        private static void CalendarSimTradeOffer()
        {
            if (League.GameConfig.TradeAlert && Link.Notifications != null)
            {
                if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsTrade) > 0)
                {
                    OfficeSimTrade();
                }
            }
        }

        //Picture of a trade card: the player's face when he has one, else the logo of the team
        private static View TryAddingImage(ListedCard l)
        {
            Context context = Fragments.Fragment1.LaView.Context;
            ImageView image = new ImageView(context);
            // A custom face wins over the logo. A pick shows the logo of its original team, and a
            // card that is neither keeps an empty ImageView.
            if (l.IsPlayer && Link.CustomFace.Contains(l.Player.ID))
            {
                image.SetImageURI(Link.GetPlayerFace(l.Player.ID));
            }
            else if (l.IsPlayer)
            {
                image.SetImageURI(Link.GetUriFromShortCity(l.Player.TeamID));
            }
            else if (l.Pick != null)
            {
                image.SetImageURI(Link.GetUriFromShortCity(l.Pick.Original));
            }
            return image;
        }

        public static void RefreshFlag(ImageView image, Team team)
        {
            image.SetImageURI(Link.GetUriFromShortCity(team.ID));
        }

        //After a new team is picked on one side of the trade screen (1: the other team, 3: the user's side)
        public static void GetTeamFragment1(View view, bool clearSelection)
        {
            if (clearSelection)
            {
                CpuPlayer.Clear();
                CpuPick.Clear();
            }
            GetTrade(view, false);
        }

        /// <summary>
        /// Same as GetTeamFragment1 but clears the user's side.
        /// </summary>
        public static void GetTeamFragment3(View view, bool clearSelection)
        {
            if (clearSelection)
            {
                UserPlayer.Clear();
                UserPick.Clear();
            }
            GetTrade(view, false);
        }

        /// <summary>
        /// Same clearing as GetTeamFragment1 but passes true to GetTrade.
        /// </summary>
        public static void GetRosterFragment1(View view, bool clearSelection)
        {
            if (clearSelection)
            {
                CpuPlayer.Clear();
                CpuPick.Clear();
            }
            GetTrade(view, true);
        }

        public static void GetRosterFragment3(View view, bool clearSelection)
        {
            if (clearSelection)
            {
                UserPlayer.Clear();
                UserPick.Clear();
            }
            GetTrade(view, true);
        }

        //Pro: a touched player of the contract list opens his negotiation
        public static void OpenContractCard(Player player, View view)
        {
            Intent intent = new Intent(view.Context, typeof(ContractCardActivity));
            // The ID travels as a string under ContractCardActivity.ID, so the activity has to
            // parse it back.
            intent.PutExtra(ContractCardActivity.ID, player.ID.ToString());
            view.Context.StartActivity(intent);
        }

        //Pro: what can be done with a player of the user's team
        public static void InitialisePlayerTransactionMenu(Skater skater, View view)
        {
            var menu = new Android.Support.V7.Widget.PopupMenu(view.Context, view);
            menu.Menu.Add("Player card");
            menu.Menu.Add("Contract");
            menu.Menu.Add("Lineup");
            menu.MenuItemClick += (sender, e) =>
            {
                // Items are matched by their title text, so a renamed title must change here too.
                // Any title that is not matched, "Player card" included, opens the player card.
                string item = e.Item.TitleFormatted.ToString();
                if (item == "Contract")
                {
                    OpenContractCard(skater, view);
                }
                else if (item == "Lineup")
                {
                    MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup");
                }
                else
                {
                    Roster.InitialisePlayerCard(view, skater);
                }
            };
            menu.Show();
        }

        //The page to buy the pro version
        public static void GetBuyPage(View view)
        {
            LinearLayout layout = view.FindViewById<LinearLayout>(Resource.Id.fragment1);
            layout.AddView(GetPro(view, null));
        }

        //Reminds the user that the pro version waits for him in the toolbox
        public static void SetToolboxAlert(View view)
        {
            // A duration of 0 is Snackbar's long length.
            Snackbar.Make(view, "The pro version is in the toolbox", 0).Show();
        }
    }
}
