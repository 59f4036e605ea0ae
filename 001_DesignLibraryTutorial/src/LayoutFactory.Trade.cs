/*
 * Builds the trade screen: two team panels, each with a header and a list of player and pick
 * cards, then a value bar and a Trade button. GetTrade resolves which teams sit on top and bottom,
 * builds the views in code, and wires every handler. The handlers work on shared static state: the
 * UserPlayer/UserPick and CpuPlayer/CpuPick lists, the card lists, the last chosen teams and the
 * arrow indexes. In a normal trade the button asks League to run the trade. In roster edition it
 * moves the chosen items between the two teams and saves each edit. Removing a card rebuilds the
 * whole screen by calling GetTrade again.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using static DesignLibrary_Tutorial.Enum;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Plugin.LatestVersion;
using Plugin.LatestVersion.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        #region Trade

        /// <summary>
        /// Builds the trade page inside the current fragment. rosterEdition switches between a
        /// trade made by the user's team and a free move of players and picks between any two
        /// teams, free agents included. The method may be called again from the card long-click
        /// handlers, so every list and view it fills is recreated on each call.
        /// </summary>
        public static void GetTrade(View view, bool rosterEdition)
        {
            // When ShouldShowErrorActivity reports true, only the error screen is set up and
            // nothing of the trade page is built.
            if (ShouldShowErrorActivity(view))
            {
                InitialiseErrorActivity();
                return;
            }

            ResetErrorActivity();

            // The mode is stored statically for other methods to read. The floating action button
            // is hidden and shrunk to scale 0 over 200 ms, and the search bar is hidden until a
            // card is tapped.
            TradeFromRosterEdition = rosterEdition;
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FabVisible = false;
            MainActivity.SetFABVisibility(ViewStates.Gone);
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();

            // The Trade and RosterEdit pages draw into the "trade" container of the first
            // fragment. Any other active page draws into "trade2" after clearing the third
            // fragment.
            if (MainActivity.ActivePage == Page.Trade || MainActivity.ActivePage == Page.RosterEdit)
            {
                ClearFragment1(view);
                TradeLayout = view.FindViewById<LinearLayout>(Resource.Id.trade);
            }
            else
            {
                ClearFragment3(view);
                TradeLayout = view.FindViewById<LinearLayout>(Resource.Id.trade2);
            }


            // The card lists are rebuilt from scratch on every call, so a rebuild after a removal
            // never duplicates cards. The item lists UserPlayer, UserPick, CpuPlayer and CpuPick
            // are not touched here and survive the rebuild.
            UserPlayerLC = new List<ListedCard> { };
            CpuPlayerLC = new List<ListedCard> { };

            if (!rosterEdition)
                CheckTradeAvailability();

            // topTeam is the first team when sorted by City. It is the default for both sides when
            // no team has been chosen yet.
            Team topTeam = Link.TeamList.OrderBy(x => x.City).First();
            // Outside roster edition the top side is always the user's team, whatever was chosen
            // before. In roster edition a previous choice is kept and only a null one falls back
            // to topTeam.
            if (!rosterEdition)
            {
                LastTopTeam = Link.UserTeam;
            }
            else
            {
                if (LastTopTeam == null)
                    LastTopTeam = topTeam;
            }
            TopTeam = LastTopTeam;
            if (LastBottomTeam == null)
                LastBottomTeam = topTeam;

            // Teams are compared by ShortCity. With cities sorted A, B, C and both sides on A, the
            // bottom moves to B, the first team that is not TopTeam. selectedTeamIndex is set to
            // B's position so the bottom arrows continue from there.
            if (LastTopTeam.ShortCity == topTeam.ShortCity && LastBottomTeam.ShortCity == topTeam.ShortCity) // nothing has been done from roster edition
            {
                LastBottomTeam = Link.TeamList.Where(x => x.ID != TopTeam.ID).OrderBy(x => x.City).First();
                // In roster edition the index is taken in the same list the bottom arrows build,
                // which includes the free agent team. This keeps the index in line with what those
                // handlers step through.
                selectedTeamIndex = Link.TeamList.Concat(rosterEdition ? new[] { Link.FreeAgentTeam } : new Team[0]).OrderBy(x => x.City).ToList().IndexOf(LastBottomTeam);
            }

            Team = LastBottomTeam;

            // dip is the screen density factor. Sizes below are multiplied by it and rounded: at
            // density 2.0, 5 * dip gives 10 px and the 30 * dip arrows are 60 px square.
            float dip = view.Context.Resources.DisplayMetrics.Density;

            var mainLayout = new LinearLayout(view.Context);
            var mainLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            mainLayout.LayoutParameters = mainLayoutParams;
            mainLayout.WeightSum = 1;
            mainLayout.Orientation = Android.Widget.Orientation.Vertical;

            var homeTeamContent = new LinearLayout(view.Context);
            var homeTeamContentParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            homeTeamContent.LayoutParameters = homeTeamContentParams;
            // Element [1] of the team color pair paints the header background, and element [0]
            // paints the arrow buttons of the same header.
            homeTeamContent.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[1]);
            homeTeamContent.Orientation = Android.Widget.Orientation.Horizontal;
            homeTeamContent.WeightSum = 1;
            homeTeamContent.SetPadding(homeTeamContent.PaddingLeft, homeTeamContent.PaddingTop, homeTeamContent.PaddingRight, 10);

            var homeTeamContent1 = new LinearLayout(view.Context);
            var homeTeamContent1Params = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
            // Outside roster edition the arrows are never added to this header, so the name column
            // takes the full weight of 1. Otherwise it shares the row 0.7 to 0.3 with the arrows.
            homeTeamContent1Params.Weight = rosterEdition ? 0.7f : 1f;
            homeTeamContent1.LayoutParameters = homeTeamContent1Params;
            homeTeamContent1.Orientation = Android.Widget.Orientation.Vertical;

            homeTeam = new TextView(view.Context);
            var homeTeamParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            homeTeam.LayoutParameters = homeTeamParams;
            homeTeam.Text = TopTeam.City + " " + TopTeam.Name;
            homeTeam.SetPadding(Convert.ToInt32(5 * dip), Convert.ToInt32(5 * dip), 0, 0);
            homeTeam.SetTextColor(Android.Graphics.Color.White);
            homeTeam.SetTypeface(homeTeam.Typeface, Android.Graphics.TypefaceStyle.Bold);
            homeTeam.SetTextSize(ComplexUnitType.Sp, 15);

            HomeTeamInfo = new TextView(view.Context);
            var homeTeamInfoParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            HomeTeamInfo.LayoutParameters = homeTeamInfoParams;
            // The contract count is shown against a fixed 50. Cap space goes through
            // Conv.ToString, and the status is appended only outside roster edition.
            HomeTeamInfo.Text = "Contracts: " + TopTeam.NumberContract + "/50   Space: " + Conv.ToString(TopTeam.CapSpace) + (!rosterEdition ? "   Status: " + TopTeam.Status : "");
            HomeTeamInfo.SetPadding(Convert.ToInt32(5 * dip), Convert.ToInt32(1 * dip), 0, 0);
            HomeTeamInfo.SetTextColor(Android.Graphics.Color.White);
            HomeTeamInfo.SetTextSize(ComplexUnitType.Sp, 10);

            var homeTeamContent2 = new LinearLayout(view.Context);
            var homeTeamContent2Params = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            homeTeamContent2Params.Weight = 0.3f;
            homeTeamContent2.LayoutParameters = homeTeamContent2Params;
            homeTeamContent2.SetGravity(GravityFlags.Center);
            homeTeamContent2.Orientation = Android.Widget.Orientation.Horizontal;

            var homeTeamLeftLayout = new LinearLayout(view.Context);
            var homeTeamLeftLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            homeTeamLeftLayout.LayoutParameters = homeTeamLeftLayoutParams;
            homeTeamLeftLayout.SetGravity(GravityFlags.Center);
            homeTeamLeftLayout.SetPadding(Convert.ToInt32(dip * 10), 0, Convert.ToInt32(dip * 10), 0);

            var homeLeftArrowText = new TextView(view.Context);
            var homeLeftArrowParams = new LinearLayout.LayoutParams(Convert.ToInt32(dip * 30), Convert.ToInt32(dip * 30));
            homeLeftArrowText.LayoutParameters = homeLeftArrowParams;
            homeLeftArrowText.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);
            homeLeftArrowText.Text = "keyboard_arrow_left";
            homeLeftArrowText.SetTextColor(Android.Graphics.Color.White);
            homeLeftArrowText.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[0]);
            homeLeftArrowText.SetPadding(0, 5, 0, 0);
            homeLeftArrowText.SetTextSize(ComplexUnitType.Sp, 22);
            homeLeftArrowText.Gravity = GravityFlags.Center;
            homeTeamLeftLayout.AddView(homeLeftArrowText);


            var homeTeamRightLayout = new LinearLayout(view.Context);
            var homeTeamRightLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            homeTeamRightLayout.LayoutParameters = homeTeamRightLayoutParams;
            homeTeamRightLayout.SetGravity(GravityFlags.Center);
            homeTeamRightLayout.SetPadding(Convert.ToInt32(dip * 10), 0, Convert.ToInt32(dip * 10), 0);

            var homeRightArrowText = new TextView(view.Context);
            var homeRightArrowParams = new LinearLayout.LayoutParams(Convert.ToInt32(dip * 30), Convert.ToInt32(dip * 30));
            homeRightArrowText.SetPadding(0, 5, 0, 0);
            homeRightArrowText.LayoutParameters = homeRightArrowParams;
            homeRightArrowText.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);
            homeRightArrowText.Text = "keyboard_arrow_right";
            homeRightArrowText.SetBackgroundColor(Link.GetTeamColor(TopTeam.ID)[0]);
            homeRightArrowText.SetTextColor(Android.Graphics.Color.White);
            homeRightArrowText.SetTextSize(ComplexUnitType.Sp, 22);
            homeRightArrowText.Gravity = GravityFlags.Center;
            homeTeamRightLayout.AddView(homeRightArrowText);

            homeTeamContent2.AddView(homeTeamLeftLayout);
            homeTeamContent2.AddView(homeTeamRightLayout);

            homeTeamContent1.AddView(homeTeam);
            homeTeamContent1.AddView(HomeTeamInfo);
            homeTeamContent.AddView(homeTeamContent1);
            // Only roster edition lets the top team be changed, so only then are its arrows added.
            // The away header below always gets its arrows.
            if (rosterEdition)
                homeTeamContent.AddView(homeTeamContent2);

            var awayTeamContent = new LinearLayout(view.Context);
            var awayTeamContentParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            awayTeamContent.LayoutParameters = awayTeamContentParams;
            awayTeamContent.SetBackgroundColor(Link.GetTeamColor(Team.ID)[1]);
            awayTeamContent.Orientation = Android.Widget.Orientation.Horizontal;
            awayTeamContent.WeightSum = 1;
            awayTeamContent.SetPadding(awayTeamContent.PaddingLeft, awayTeamContent.PaddingTop, awayTeamContent.PaddingRight, 10);

            var awayTeamContent1 = new LinearLayout(view.Context);
            var awayTeamContent1Params = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
            awayTeamContent1Params.Weight = 0.7f;
            awayTeamContent1.LayoutParameters = awayTeamContent1Params;
            awayTeamContent1.Orientation = Android.Widget.Orientation.Vertical;

            awayTeam = new TextView(view.Context);
            var awayTeamParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            awayTeam.LayoutParameters = awayTeamParams;
            awayTeam.Text = Team.City + " " + Team.Name;
            awayTeam.SetPadding(Convert.ToInt32(5 * dip), Convert.ToInt32(5 * dip), 0, 0);
            awayTeam.SetTextColor(Android.Graphics.Color.White);
            awayTeam.SetTypeface(awayTeam.Typeface, Android.Graphics.TypefaceStyle.Bold);
            awayTeam.SetTextSize(ComplexUnitType.Sp, 15);

            AwayTeamInfo = new TextView(view.Context);
            var awayTeamInfoParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            AwayTeamInfo.LayoutParameters = awayTeamInfoParams;
            // The away line always includes the status, unlike the home line, which drops it in
            // roster edition.
            AwayTeamInfo.Text = "Contracts: " + Team.NumberContract + "/50   Space: " + Conv.ToString(Team.CapSpace) + "   Status: " + Team.Status ?? "";
            AwayTeamInfo.SetPadding(Convert.ToInt32(5 * dip), Convert.ToInt32(1 * dip), 0, 0);
            AwayTeamInfo.SetTextColor(Android.Graphics.Color.White);
            AwayTeamInfo.SetTextSize(ComplexUnitType.Sp, 10);

            var awayTeamContent2 = new LinearLayout(view.Context);
            var awayTeamContent2Params = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            awayTeamContent2Params.Weight = 0.3f;
            awayTeamContent2.LayoutParameters = awayTeamContent2Params;
            awayTeamContent2.SetGravity(GravityFlags.Center);
            awayTeamContent2.Orientation = Android.Widget.Orientation.Horizontal;


            var awayTeamLeftLayout = new LinearLayout(view.Context);
            var awayTeamLeftLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            awayTeamLeftLayout.LayoutParameters = awayTeamLeftLayoutParams;
            awayTeamLeftLayout.SetGravity(GravityFlags.Center);
            awayTeamLeftLayout.SetPadding(Convert.ToInt32(dip * 10), 0, Convert.ToInt32(dip * 10), 0);

            var leftArrowText = new TextView(view.Context);
            var leftArrowParams = new LinearLayout.LayoutParams(Convert.ToInt32(dip * 30), Convert.ToInt32(dip * 30));
            leftArrowText.LayoutParameters = leftArrowParams;
            leftArrowText.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);
            leftArrowText.Text = "keyboard_arrow_left";
            leftArrowText.SetTextColor(Android.Graphics.Color.White);
            leftArrowText.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            leftArrowText.SetPadding(0, 5, 0, 0);
            leftArrowText.SetTextSize(ComplexUnitType.Sp, 22);
            leftArrowText.Gravity = GravityFlags.Center;
            awayTeamLeftLayout.AddView(leftArrowText);


            var awayTeamRightLayout = new LinearLayout(view.Context);
            var awayTeamRightLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            awayTeamRightLayout.LayoutParameters = awayTeamRightLayoutParams;
            awayTeamRightLayout.SetGravity(GravityFlags.Center);
            awayTeamRightLayout.SetPadding(Convert.ToInt32(dip * 10), 0, Convert.ToInt32(dip * 10), 0);

            var rightArrowText = new TextView(view.Context);
            var rightArrowParams = new LinearLayout.LayoutParams(Convert.ToInt32(dip * 30), Convert.ToInt32(dip * 30));
            rightArrowText.SetPadding(0, 5, 0, 0);
            rightArrowText.LayoutParameters = rightArrowParams;
            rightArrowText.SetTypeface(MainActivity.IconFont, Android.Graphics.TypefaceStyle.Normal);
            rightArrowText.Text = "keyboard_arrow_right";
            rightArrowText.SetBackgroundColor(Link.GetTeamColor(Team.ID)[0]);
            rightArrowText.SetTextColor(Android.Graphics.Color.White);
            rightArrowText.SetTextSize(ComplexUnitType.Sp, 22);
            rightArrowText.Gravity = GravityFlags.Center;
            awayTeamRightLayout.AddView(rightArrowText);

            awayTeamContent2.AddView(awayTeamLeftLayout);
            awayTeamContent2.AddView(awayTeamRightLayout);

            awayTeamContent1.AddView(awayTeam);
            awayTeamContent1.AddView(AwayTeamInfo);
            awayTeamContent.AddView(awayTeamContent1);
            awayTeamContent.AddView(awayTeamContent2);

            var scrollHomeLayout = new LinearLayout(view.Context);
            // Each card column has a fixed height of 275 dip (825 px at density 3). The cards
            // added below are laid out inside it.
            var scrollHomeLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(275 * dip));
            scrollHomeLayout.LayoutParameters = scrollHomeLayoutParams;
            scrollHomeLayout.Orientation = Android.Widget.Orientation.Vertical;
            scrollHomeLayout.SetPadding(5, 0, 5, 0);

            // Invisible rather than Gone keeps the info lines' space in roster edition, so the
            // header height does not change when teams are switched.
            if (rosterEdition)
            {
                HomeTeamInfo.Visibility = ViewStates.Invisible;
                AwayTeamInfo.Visibility = ViewStates.Invisible;
            }

            // In roster edition tapping the top header opens the team picker for the top side,
            // passing the list layout to refill. Otherwise it opens the TeamCardActivity for the
            // user's team, passing the ID as a string under the extra key "0".
            homeTeamContent.Click += (sender, e) =>
            {
                if (rosterEdition)
                    GetTradeTeamSelection(view, rosterEdition, true, scrollHomeLayout);
                else
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    intent.PutExtra("0", Link.UserTeamID.ToString());
                    view.Context.StartActivity(intent);
                }
            };
            // Long press opens the team card for LastTopTeam, but only outside roster edition. In
            // roster edition it does nothing.
            homeTeamContent.LongClick += (sender, e) =>
            {
                if (!rosterEdition)
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    intent.PutExtra("0", LastTopTeam.ID.ToString());
                    view.Context.StartActivity(intent);
                }
            };

            // The true/false flag tells ListedCard whether the ID belongs to a player or to a
            // pick. Players come first, then picks, in list order.
            foreach (var x in UserPlayer)
            {
                UserPlayerLC.Add(new ListedCard(view.Context, scrollHomeLayout, x.ID, true));
            }

            foreach (var x in UserPick)
            {
                UserPlayerLC.Add(new ListedCard(view.Context, scrollHomeLayout, x.ID, false));
                Console.WriteLine(x.ToString() + " " + x.Value);
            }
            // A card built without an ID is added only while fewer than five cards exist. The
            // click handlers treat it as an add card via IsAddCard, so a side holding five or more
            // items shows no add slot.
            if (UserPlayerLC.Count < 5)
            {
                UserPlayerLC.Add(new ListedCard(view.Context, scrollHomeLayout));
            }

            var scrollAwayLayout = new LinearLayout(view.Context);
            var scrollAwayLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(275 * dip));
            scrollAwayLayout.LayoutParameters = scrollAwayLayoutParams;
            scrollAwayLayout.Orientation = Android.Widget.Orientation.Vertical;
            scrollAwayLayout.SetPadding(5, 0, 5, 0);

            // The bottom header opens the team picker in both modes. Its long press opens the team
            // card only outside roster edition.
            awayTeamContent.Click += (sender, e) =>
            {
                GetTradeTeamSelection(view, rosterEdition, false, scrollAwayLayout);
            };

            awayTeamContent.LongClick += (sender, e) =>
            {
                if (!rosterEdition)
                {
                    Intent intent = new Intent(view.Context, typeof(TeamCardActivity));
                    intent.PutExtra("0", LastBottomTeam.ID.ToString());
                    view.Context.StartActivity(intent);
                }
            };

            // Same layout as the top side: player cards, then pick cards, then an add card while
            // the count is below five.
            foreach (var x in CpuPlayer)
            {
                CpuPlayerLC.Add(new ListedCard(view.Context, scrollAwayLayout, x.ID, true));
            }
            foreach (var x in CpuPick)
            {
                CpuPlayerLC.Add(new ListedCard(view.Context, scrollAwayLayout, x.ID, false));
            }
            if (CpuPlayerLC.Count < 5)
            {
                CpuPlayerLC.Add(new ListedCard(view.Context, scrollAwayLayout));
            }


            var progressLayout = new LinearLayout(view.Context);
            var progressLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            progressLayout.LayoutParameters = progressLayoutParams;
            progressLayout.WeightSum = 1;
            progressLayout.SetGravity(GravityFlags.Center);
            progressLayout.Orientation = Android.Widget.Orientation.Horizontal;

            // True here means the value bar is added to the page. It is false on the RosterEdit
            // page, and otherwise it follows the inverse of the HideTradeValue setting.
            bool hideValueBar = true;
            if (MainActivity.ActivePage == Page.RosterEdit)
                hideValueBar = false;
            else
                hideValueBar = !League.GameConfig.HideTradeValue;

            var barLayout = new LinearLayout(view.Context);
            var barLayoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent);
            barLayoutParams.Weight = 0.75f;
            barLayout.LayoutParameters = barLayoutParams;
            barLayout.SetGravity(GravityFlags.Center);
            barLayout.SetPadding(10, 10, 10, 10);

            barLayout.Orientation = Android.Widget.Orientation.Vertical;

            var buttonLayout = new LinearLayout(view.Context);
            // The button gets weight 1 when the bar is absent, filling the row. When the bar is
            // present it gets 0.25 next to the bar's 0.75, which together fill the WeightSum of 1.
            var buttonLayoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, !hideValueBar ? 1 : 0.25f);
            buttonLayout.LayoutParameters = buttonLayoutParams;
            buttonLayout.SetGravity(GravityFlags.Center);

            MaterialButton validate = new MaterialButton("tradeTrade", view.Context);
            validate.SetText("Trade");
            // Without the bar the button is padded and stretched to the full width of its layout.
            // With the bar it keeps its own size inside the 0.25 slot.
            if (!hideValueBar)
            {
                buttonLayout.SetPadding(15, 15, 15, 15);
                validate.SetLayoutParams(new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent));
            }
            validate.Build(buttonLayout);

            // value1 is the total value of everything on the top (user) side and value2 the total
            // on the bottom side. The bar shows value1 as a share of the sum.
            int value1 = UserPlayer.Sum(x => x.Value) + UserPick.Sum(x => x.Value);
            int value2 = CpuPlayer.Sum(x => x.Value) + CpuPick.Sum(x => x.Value);
            int sum = value1 + value2;
            // Negative totals would make the share meaningless, so they are remapped. User -5 with
            // CPU 20 gives value1 = 0, a 0 percent bar. User 20 with CPU -5 gives value1 = sum =
            // 15, a 100 percent bar. With both negative, value1 takes value2: user -10 with CPU
            // -30 gives -30 / -40, which is 75 percent.
            if (value1 < 0 && value2 >= 0)
            {
                value1 = 0;
            }
            else if (value1 >= 0 && value2 < 0)
            {
                value1 = sum;
            }
            else if (value1 < 0 && value2 < 0)
            {
                value1 = value2;
            }

            // A zero sum shows 50 instead of dividing by zero. Otherwise the share is scaled to 0
            // to 100 and rounded: user 60 against CPU 40 gives 60. The end labels are the user
            // team's and the bottom team's short city names.
            valueBar = new LinearProgressBar(view.Context, barLayout, sum == 0 ? 50 : Convert.ToInt32(((float)value1 / (float)sum) * 100), Link.GetMotivationColor(Motivation.Neutral), Link.UserTeam.ShortCity, Team.ShortCity);
            // Above 55 the bar takes the High motivation color and below 45 the Low one. From 45
            // to 55 inclusive it stays Neutral, so 60 from the example above shows High.
            if (valueBar.Percent > 55)
                valueBar.SetColor(Link.GetMotivationColor(Motivation.High));
            else if (valueBar.Percent < 45)
                valueBar.SetColor(Link.GetMotivationColor(Motivation.Low));
            else
                valueBar.SetColor(Link.GetMotivationColor(Motivation.Neutral));

            if (hideValueBar)
                progressLayout.AddView(barLayout);

            progressLayout.AddView(buttonLayout);


            // The final top-to-bottom order is: top header, top cards, an ad banner, bottom
            // header, bottom cards, then the bar and button row. The whole column is then placed
            // in the chosen trade container.
            mainLayout.AddView(homeTeamContent);
            mainLayout.AddView(scrollHomeLayout);
            GetBanner(view.Context, mainLayout, 0);
            mainLayout.AddView(awayTeamContent);
            mainLayout.AddView(scrollAwayLayout);
            mainLayout.AddView(progressLayout);

            Block block = new Block(view.Context, mainLayout, "");
            TradeLayout.AddView(mainLayout);

            #region Alerts
            List<Button> popupButtons = new List<Button>();
            Button popupButton5 = new Button(view.Context);
            popupButton5.Text = "Cancel";
            popupButton5.SetTextColor(Link.PrimaryColor);
            popupButton5.SetBackgroundColor(Android.Graphics.Color.White);

            GradientDrawable gd5 = new GradientDrawable();
            gd5.SetShape(ShapeType.Rectangle);
            gd5.SetColor((int)Link.PrimaryColor);
            gd5.SetCornerRadius(45);

            Button popupButton6 = new Button(view.Context);
            popupButton6.Text = "Edit Lines";
            popupButton6.SetTextColor(Android.Graphics.Color.White);
            popupButton6.Background = gd5;

            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            gd.SetColor((int)Link.PrimaryColor);
            gd.SetCornerRadius(45);

            Button popupButton = new Button(view.Context);
            popupButton.Text = "Go to Roster Move";
            popupButton.SetTextColor(Android.Graphics.Color.White);
            popupButton.Background = gd;
            popupButtons.Add(popupButton6);
            popupButtons.Add(popupButton);
            popupButtons.Add(popupButton5);
            #endregion

            // Called once the headers exist, so the team info is refreshed right after the page is
            // built.
            TradeUpdateTeamInfo();

            // Pressing Trade does one of two things. Outside roster edition it proposes the trade
            // to League. In roster edition it applies the move directly and saves each changed
            // player and pick.
            validate.Button.Click += (sender, e) =>
            {
                // The trade is only attempted outside roster edition and when TradeError returns
                // true. Any other case falls to the else branch, which itself acts only in roster
                // edition.
                if (!rosterEdition && TradeError(view))
                {
                    // Both sides must offer at least one player or pick. A one-sided trade does
                    // nothing, with no message.
                    if (CpuPlayer.Count() + CpuPick.Count() > 0 && UserPick.Count() + UserPlayer.Count() > 0)
                    {
                        // League.Trade returns whether the other team accepts. Only on true are
                        // the lists cleared and the info and bar refreshed.
                        if (League.Trade(Link.UserTeam, Team, UserPlayer, CpuPlayer, UserPick, CpuPick))
                        {
                            Toast.MakeText(view.Context, "Trade accepted", ToastLength.Short).Show();
                            // Both card columns are emptied after the trade. The flag is true for
                            // the bottom column and false for the top one, matching the calls made
                            // by the arrow handlers.
                            TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                            TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
                            TradeUpdateTeamInfo();
                            TradeUpdateProgressValue(rosterEdition);

                            // When the trade page is shown from another page, both fragments are
                            // pushed after a completed trade.
                            if (MainActivity.ActivePage != Page.Trade)
                            {
                                MainActivity.Frag1.Push();
                                MainActivity.Frag2.Push();
                            }
                        }
                        else
                        {
                            // When a trade is refused and the ForceTrade setting is on, a dialog
                            // offers FORCE TRADE or DISMISS instead of a plain refusal toast.
                            if (League.GameConfig.ForceTrade)
                            {
                                List<Button> forceTradeButtons = new List<Button>();
                                Button forceTradeButton = new Button(Fragment1.LaView.Context);
                                forceTradeButton.Text = "DISMISS";
                                forceTradeButton.SetTextColor(Link.PrimaryColor);
                                forceTradeButton.SetBackgroundColor(Android.Graphics.Color.White);
                                GradientDrawable forceTradeGd = new GradientDrawable();
                                forceTradeGd.SetShape(ShapeType.Rectangle);
                                forceTradeGd.SetColor((int)Link.PrimaryColor);
                                forceTradeGd.SetCornerRadius(45);

                                Button forceTradeButton2 = new Button(Fragment1.LaView.Context);
                                forceTradeButton2.Text = "FORCE TRADE";
                                forceTradeButton2.SetTextColor(Android.Graphics.Color.White);
                                forceTradeButton2.Background = forceTradeGd;

                                forceTradeButtons.Add(forceTradeButton2);
                                forceTradeButtons.Add(forceTradeButton);

                                // If the dialog cannot be shown, the failure is logged and a
                                // "Trade denied" toast is used instead. The button handlers are
                                // still attached below but cannot be reached.
                                FlatDialog forceTradeDialog = new FlatDialog(MainActivity.Instance, view, forceTradeButtons, "Trade Denied");
                                try 
                                {
                                    forceTradeDialog.Show(); 
                                }
                                catch (Exception) 
                                {
                                    Link.FirebaseHelper.LogException("Cant show forcetrade alert");
                                    Toast.MakeText(view.Context, "Trade denied", ToastLength.Short).Show(); 
                                }

                                // FORCE TRADE sends the same six arguments to League.ForceTrade.
                                // It then closes the dialog and runs the same refresh sequence as
                                // an accepted trade.
                                forceTradeButton2.Click += (sender2, e2) =>
                                {
                                    League.ForceTrade(Link.UserTeam, Team, UserPlayer, CpuPlayer, UserPick, CpuPick);
                                    forceTradeDialog.Dismiss();
                                    Toast.MakeText(view.Context, "Trade accepted", ToastLength.Short).Show();
                                    TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                                    TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
                                    TradeUpdateTeamInfo();
                                    TradeUpdateProgressValue(rosterEdition);

                                    if (MainActivity.ActivePage != Page.Trade)
                                    {
                                        MainActivity.Frag1.Push();
                                        MainActivity.Frag2.Push();
                                    }
                                };

                                forceTradeButton.Click += (sender2, e2) =>
                                {
                                    forceTradeDialog.Dismiss();
                                };
                            }
                            else
                            {
                                Toast.MakeText(view.Context, "Trade denied", ToastLength.Short).Show();
                            }
                        }
                    }
                }
                else
                {
                    // Roster edition applies the move only when at least one player or pick is
                    // listed on either side. With nothing listed the button does nothing.
                    if (rosterEdition && CpuPlayer.Count() + CpuPick.Count() + UserPlayer.Count() + UserPick.Count() > 0)
                    {
                        // Ownership is swapped across the panels. Items listed under the bottom
                        // team (CpuPlayer, CpuPick) go to the top team, whose ID is held in cpu.
                        // Items listed under the top team go to the bottom team, whose ID is held
                        // in user.
                        var cpu = TopTeam.ID;
                        var user = Team.ID;

                        // Each player is edited through a copy, so the loaded roster entry keeps
                        // its old team. Custom players are the one exception.
                        foreach (var player in CpuPlayer)
                        {
                            Player copy = player.Copy();
                            copy.TeamID = cpu;

                            // A player leaving the free agents first has an asking contract
                            // computed. The copy then gets a contract for the new team with that
                            // salary and length.
                            if (player.TeamID == Link.FreeAgentID)
                            {
                                player.GetAskContract();
                                copy.Contract = new Contract(cpu, player.AskingContract.Salary, player.AskingContract.Lenght);
                            }

                            // A destination ID of 100 overrides any contract with one for team 100
                            // with zero salary and zero length. This replaces the free agent
                            // contract set just above.
                            if (cpu == 100)
                            {
                                copy.Contract = new Contract(100, 0, 0);
                            }

                            // The copy is serialized with the Goalie or Skater text form, chosen
                            // by position. This text is both what gets saved and what is compared
                            // against the stock player.
                            string content = copy.Position == Position.Goalie ? ((Goalie)copy).ToText() : ((Skater)copy).ToText();
                            string first = "";
                            // Custom players are always rewritten with a "1;" prefix. Their
                            // original object is also moved to the new team, and the copy is added
                            // to League.CustomPlayer or replaces the entry with the same ID.
                            if (copy.Custom)
                            {
                                player.TeamID = cpu;
                                content = "1;" + content;

                                SaveUtil.WriteCustomPlayer(content);

                                if (League.CustomPlayer.Count(x => x.ID == copy.ID) == 0)
                                    League.CustomPlayer.Add(copy);
                                else
                                {
                                    Player match = League.CustomPlayer.Where(x => x.ID == copy.ID).First();
                                    League.CustomPlayer[League.CustomPlayer.IndexOf(match)] = copy;
                                }

                            }
                            else
                            {
                                // Stock players are compared with their entry in the loaded goalie
                                // or skater list, found by ID. First() throws if the ID is missing
                                // from that list.
                                if (copy.Position == Position.Goalie)
                                    first = Link.GoalieList.Where(x => x.ID == copy.ID).First().ToText();
                                else
                                    first = Link.SkaterList.Where(x => x.ID == copy.ID).First().ToText();

                                // A player that now differs from stock is saved with a "2;"
                                // prefix. The copy is added to League.EditedPlayer or replaces its
                                // entry with the same ID.
                                if (first != content)
                                {
                                    content = "2;" + content;
                                    SaveUtil.WriteCustomPlayer(content);
                                    if (League.EditedPlayer.Count(x => x.ID == copy.ID) == 0)
                                        League.EditedPlayer.Add(copy);
                                    else
                                    {
                                        Player match = League.EditedPlayer.Where(x => x.ID == copy.ID).First();
                                        League.EditedPlayer[League.EditedPlayer.IndexOf(match)] = copy;
                                    }
                                }
                                else
                                {
                                    // A player moved back to the stock state loses any edit
                                    // record, both in memory and in the saved custom-player data.
                                    League.EditedPlayer.RemoveAll(x => x.ID == copy.ID);
                                    SaveUtil.DeleteCustomPlayer(copy.ID);
                                }
                            }
                        }

                        // Picks follow the same rule against Link.PickList. A changed owner is
                        // saved and recorded with Edited set. A pick whose text is back to stock
                        // is removed from the edits and the saved data.
                        foreach (var pick in CpuPick)
                        {
                            Pick copy = pick.Copy();
                            copy.Owner = cpu;
                            string content = copy.ToText();

                            if (Link.PickList.Where(x => x.ID == copy.ID).First().ToText() != content)
                            {
                                SaveUtil.WriteCustomPick(content);
                                copy.Edited = true;
                                if (League.EditedPick.Count(x => x.ID == copy.ID) == 0)
                                    League.EditedPick.Add(copy);
                                else
                                {
                                    Pick match = League.EditedPick.Where(x => x.ID == copy.ID).First();
                                    League.EditedPick[League.EditedPick.IndexOf(match)] = copy;
                                }
                            }
                            else
                            {
                                League.EditedPick.RemoveAll(x => x.ID == copy.ID);
                                SaveUtil.DeleteCustomPick(copy.ID);
                            }
                        }



                        // Same steps as the loop above, but the players move to the bottom team's
                        // ID.
                        foreach (var player in UserPlayer)
                        {
                            Player copy = player.Copy();
                            copy.TeamID = user;
                            if (player.TeamID == Link.FreeAgentID)
                            {
                                player.GetAskContract();
                                copy.Contract = new Contract(user, player.AskingContract.Salary, player.AskingContract.Lenght);
                            }

                            if (user == 100)
                            {
                                copy.Contract = new Contract(100, 0, 0);
                            }

                            string content = copy.Position == Position.Goalie ? ((Goalie)copy).ToText() : ((Skater)copy).ToText();
                            string first = "";
                            if (copy.Custom)
                            {
                                player.TeamID = user;
                                content = "1;" + content;

                                SaveUtil.WriteCustomPlayer(content);

                                if (League.CustomPlayer.Count(x => x.ID == copy.ID) == 0)
                                    League.CustomPlayer.Add(copy);
                                else
                                {
                                    Player match = League.CustomPlayer.Where(x => x.ID == copy.ID).First();
                                    League.CustomPlayer[League.CustomPlayer.IndexOf(match)] = copy;
                                }

                            }
                            else
                            {
                                if (copy.Position == Position.Goalie)
                                    first = Link.GoalieList.Where(x => x.ID == copy.ID).First().ToText();
                                else
                                    first = Link.SkaterList.Where(x => x.ID == copy.ID).First().ToText();
                                if (first != content)
                                {
                                    content = "2;" + content;
                                    SaveUtil.WriteCustomPlayer(content);
                                    if (League.EditedPlayer.Count(x => x.ID == copy.ID) == 0)
                                        League.EditedPlayer.Add(copy);
                                    else
                                    {
                                        Player match = League.EditedPlayer.Where(x => x.ID == copy.ID).First();
                                        League.EditedPlayer[League.EditedPlayer.IndexOf(match)] = copy;
                                    }
                                }
                                else
                                {
                                    League.EditedPlayer.RemoveAll(x => x.ID == copy.ID);
                                    SaveUtil.DeleteCustomPlayer(copy.ID);
                                }
                            }
                        }

                        // Picks from the top panel move to the bottom team, with the same
                        // compare-save-or-delete rule.
                        foreach (var pick in UserPick)
                        {
                            Pick copy = pick.Copy();
                            copy.Owner = user;
                            string content = copy.ToText();

                            if (Link.PickList.Where(x => x.ID == copy.ID).First().ToText() != content)
                            {
                                SaveUtil.WriteCustomPick(content);
                                copy.Edited = true;
                                if (League.EditedPick.Count(x => x.ID == copy.ID) == 0)
                                    League.EditedPick.Add(copy);
                                else
                                {
                                    Pick match = League.EditedPick.Where(x => x.ID == copy.ID).First();
                                    League.EditedPick[League.EditedPick.IndexOf(match)] = copy;
                                }
                            }
                            else
                            {
                                League.EditedPick.RemoveAll(x => x.ID == copy.ID);
                                SaveUtil.DeleteCustomPick(copy.ID);
                            }
                        }
                        // After saving, both card columns are cleared and the team info refreshed.
                        // The value bar is not refreshed on this path.
                        Toast.MakeText(view.Context, "Trade confirmed", ToastLength.Short).Show();

                        TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
                        TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);

                        TradeUpdateTeamInfo();

                        List<string> content1 = new List<string>();
                        using (StreamReader sr = new StreamReader(League.FileLoad.LoadCustomPick()))
                        {
                            while (!sr.EndOfStream)
                            {
                                content1.Add(sr.ReadLine());
                            }
                        }
                    }
                }
            };

            // The top left arrow steps back through the teams, sorted by City. In roster edition
            // the free agent team is added and the list re-sorted, so the indexes match the list
            // built when the page was set up.
            homeTeamLeftLayout.Click += (sender, e) =>
            {
                var list = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    list.Insert(0, Link.FreeAgentTeam);
                    list = list.OrderBy(x => x.City).ToList();
                }

                // The index wraps around. With four teams, going back from index 0 lands on 3.
                if (TopSelectedTeamIndex > 0)
                    TopSelectedTeamIndex--;
                else
                    TopSelectedTeamIndex = list.Count() - 1;

                // The top side may not show the bottom team. If the step lands on it, the index
                // moves one more place, wrapping again. A single extra step is enough because only
                // one team is excluded.
                if (list[TopSelectedTeamIndex].ID == Team.ID)
                {
                    TopSelectedTeamIndex--;
                    if (TopSelectedTeamIndex < 0)
                        TopSelectedTeamIndex = list.Count() - 1;
                }

                // The choice is stored in LastTopTeam, so a later rebuild of the page keeps it.
                // The header views are then repainted and the top card list is cleared, since its
                // items belonged to the previous team.
                LastTopTeam = list[TopSelectedTeamIndex];
                TradeUpdateAwayTeamInfo();
                TradeUpdateHomeTextViews(homeTeamContent, homeTeam, HomeTeamInfo, homeLeftArrowText, homeRightArrowText);
                TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
            };

            // Mirror of the left arrow. It steps forward, wraps from the last index to 0, and
            // skips the bottom team the same way.
            homeTeamRightLayout.Click += (sender, e) =>
            {
                var list = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    list.Insert(0, Link.FreeAgentTeam);
                    list = list.OrderBy(x => x.City).ToList();
                }

                if (TopSelectedTeamIndex < list.Count() - 1)
                    TopSelectedTeamIndex++;
                else
                    TopSelectedTeamIndex = 0;

                if (list[TopSelectedTeamIndex].ID == Team.ID)
                {
                    TopSelectedTeamIndex++;
                    if (TopSelectedTeamIndex >= list.Count())
                        TopSelectedTeamIndex = 0;
                }

                LastTopTeam = list[TopSelectedTeamIndex];
                TradeUpdateAwayTeamInfo();
                TradeUpdateHomeTextViews(homeTeamContent, homeTeam, HomeTeamInfo, homeLeftArrowText, homeRightArrowText);
                TradeClearPlayerList(view, scrollHomeLayout, false, rosterEdition);
            };

            // The bottom arrows work the same way, on selectedTeamIndex and LastBottomTeam, and
            // skip whichever team is on top. The bottom header repaint also receives the value bar
            // and the mode.
            awayTeamRightLayout.Click += (sender, e) =>
            {
                var list = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    list.Insert(0, Link.FreeAgentTeam);
                    list = list.OrderBy(x => x.City).ToList();
                }

                if (selectedTeamIndex < list.Count() - 1)
                    selectedTeamIndex++;
                else
                    selectedTeamIndex = 0;

                // With TopTeam at the next index, the index is advanced past it. For example, with
                // four teams, index 2 becomes 3 and then wraps to 0.
                if (list[selectedTeamIndex].ID == TopTeam.ID)
                {
                    selectedTeamIndex++;
                    if (selectedTeamIndex >= list.Count())
                        selectedTeamIndex = 0;
                }

                LastBottomTeam = list[selectedTeamIndex];
                TradeUpdateHomeTeamInfo();
                TradeUpdateOtherTeamTextViews(awayTeamContent, awayTeam, AwayTeamInfo, leftArrowText, rightArrowText, valueBar, rosterEdition);
                TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
            };

            // Steps backwards with the same wrap and skip, then refreshes the bottom header and
            // clears the bottom card list.
            awayTeamLeftLayout.Click += (sender, e) =>
            {
                var list = Link.TeamList.OrderBy(x => x.City).ToList();
                if (rosterEdition)
                {
                    list.Insert(0, Link.FreeAgentTeam);
                    list = list.OrderBy(x => x.City).ToList();
                }

                if (selectedTeamIndex > 0)
                    selectedTeamIndex--;
                else
                    selectedTeamIndex = list.Count() - 1;

                if (list[selectedTeamIndex].ID == TopTeam.ID)
                {
                    selectedTeamIndex--;
                    if (selectedTeamIndex < 0)
                        selectedTeamIndex = list.Count() - 1;
                }

                LastBottomTeam = list[selectedTeamIndex];
                TradeUpdateHomeTeamInfo();
                TradeUpdateOtherTeamTextViews(awayTeamContent, awayTeam, AwayTeamInfo, leftArrowText, rightArrowText, valueBar, rosterEdition);
                TradeClearPlayerList(view, scrollAwayLayout, true, rosterEdition);
            };

            // Tapping a top card opens the search list for picking an item. ClickedIndex and
            // teamClickedID tell GetTradeList which slot to fill and which team to list from.
            foreach (var x in UserPlayerLC)
            {
                x.Card.Click += (sender, e) =>
                {
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.SetSearchBarVisibility(true);
                    // The add card gives -1, meaning a new slot. Any other card gives the position
                    // of the first card in the list with the same ID.
                    ClickedIndex = x.IsAddCard ? -1 : UserPlayerLC.FindIndex(z => z.ID == x.ID);
                    teamClickedID = TopTeam.ID;
                    GetTradeList(view, rosterEdition);
                };

                // A long press removes the item from the pick list or the player list, depending
                // on IsPick. It then rebuilds the whole page, because the cards and their handlers
                // are created only in GetTrade.
                x.Card.LongClick += (sender, e) =>
                {
                    if (x.IsPick)
                        TradeRemovePlayer(UserPick, x);
                    else
                        TradeRemovePlayer(UserPlayer, x);

                    // The rebuild runs this method again. Outside roster edition it resets the top
                    // team to the user's team, and it then refreshes the team info and value bar.
                    GetTrade(view, rosterEdition);

                    TradeUpdateTeamInfo();
                    TradeUpdateProgressValue(rosterEdition);
                };
            }

            // Cards on the bottom side use the same handlers, with the bottom team's ID and the
            // CpuPick and CpuPlayer lists.
            foreach (var x in CpuPlayerLC)
            {
                x.Card.Click += (sender, e) =>
                {
                    MainActivity.SecondaryPageOpen = true;
                    MainActivity.SetSearchBarVisibility(true);
                    // The index is found in the bottom card list, with -1 for the add card, as on
                    // the top side.
                    ClickedIndex = x.IsAddCard ? -1 : CpuPlayerLC.FindIndex(z => z.ID == x.ID);
                    teamClickedID = Team.ID;
                    GetTradeList(view, rosterEdition);
                };

                x.Card.LongClick += (sender, e) =>
                {
                    if (x.IsPick)
                        TradeRemovePlayer(CpuPick, x);
                    else
                        TradeRemovePlayer(CpuPlayer, x);

                    GetTrade(view, rosterEdition);

                    TradeUpdateTeamInfo();
                    TradeUpdateProgressValue(rosterEdition);
                };
            }
        }
        #endregion        
    }
}
