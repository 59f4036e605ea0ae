/*
 * Shows one hockey game: it loads a Game's event records, makes a hidden play-by-play row for
 * each, and then either displays the finished result at once or replays the game on a timer.
 * SetGameView prepares the data and must run before Build1, which creates every view and keeps
 * them in fields that the replay code edits in place. While the START loop runs, Sim advances a
 * countdown clock and RefreshPlayByPlay reveals the rows it has reached, updating score, shot,
 * player and goalie text. A lead at the end of regulation, an overtime goal or the SIM button
 * finishes the game; EXIT then leaves through Quit.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DesignLibrary_Tutorial.Views
{

    /// <summary>
    /// The object keeps its state between calls. SetGameView may run again on the same instance,
    /// and each Build1 call recreates the views and overwrites the view fields, so any older view
    /// reference points at views that are no longer on screen.
    /// </summary>
    public class GameView
    {
        MaterialButton SimButton { get; set; }

        MaterialButton StartButton { get; set; }

        MaterialButton SpeedButton { get; set; }

        Game Game { get; set; }

        /// <summary>
        /// Screen density, used to turn dp sizes into pixels, as in 64 * DP for the header height;
        /// plain pixel numbers such as a padding of 20 are not scaled by it.
        /// </summary>
        float DP { get; set; }

        LinearLayout Layout { get; set; }

        Context Context { get; set; }

        View View { get; set; }

        /// <summary>
        /// Reads through to Game.Simmed; the setter discards any value assigned to it.
        /// </summary>
        public bool Simmed { get { return Game.Simmed; } set { } }

        /// <summary>
        /// Each record is a string array read by index: [0] kind ("0" shot, "1" goal, "2" is also
        /// routed to the stats updater), [1] period "1" to "4", [2] game clock in seconds counting
        /// down from 3600, [3] team ID, [4] player IDs joined by ';' with the scorer first and
        /// assisters after, and an optional [5] shown as chip text on goal cards. The arrays are
        /// the same objects as those in Game.Events, so edits made here also show there.
        /// </summary>
        List<string[]> Events { get; set; }

        /// <summary>
        /// Skater objects in the order of the game's ID list; play-by-play names, goal cards and
        /// stats rows look players up only in this list and its away counterpart.
        /// </summary>
        List<Skater> SkaterHome { get; set; }

        List<Skater> SkaterAway { get; set; }

        LinearLayout PlayByPlayLayout { get; set; }

        LinearLayout FirstPeriodPlayByPlay { get; set; }

        LinearLayout SecondPeriodPlayByPlay { get; set; }

        LinearLayout ThirdPeriodPlayByPlay { get; set; }

        LinearLayout OtPeriodPlayByPlay { get; set; }

        LinearLayout Content { get; set; }

        TextView TextTimeLeft { get; set; }

        TextView TextPeriod { get; set; }

        /// <summary>
        /// Holds the live shot count as the text "Shot N"; during a replay this text is the only
        /// running shot total, and other methods parse N back out of it.
        /// </summary>
        TextView AwayTeamShotText { get; set; }

        TextView HomeTeamShotText { get; set; }

        /// <summary>
        /// One row per Events entry at the same index. A hidden row also means the replay has not
        /// applied that event yet, which RefreshPlayByPlay relies on.
        /// </summary>
        List<LinearLayout> EventSingleLayouts { get; set; }

        /// <summary>
        /// Period 1 to 3 goal totals for the home row, indexed period − 1; GetTeamPeriodScore
        /// clears and refills it on each Build.
        /// </summary>
        List<TextView> HomeTeamBoxPeriodText { get; set; }

        List<TextView> AwayTeamBoxPeriodText { get; set; }

        LinearLayout PeriodLayout { get; set; }

        LinearLayout HomeTeamLogoLayout { get; set; }

        LinearLayout AwayTeamLogoLayout { get; set; }

        /// <summary>
        /// During a replay this text is the live home score: GoalAnimation adds to it, and the tie
        /// check, goalie lines and goal card score lines read it back.
        /// </summary>
        TextView HomeTeamScoreText { get; set; }

        TextView AwayTeamScoreText { get; set; }

        LinearLayout BoxScoreFirstPeriod { get; set; }

        LinearLayout BoxScoreSecondPeriod { get; set; }

        LinearLayout BoxScoreThirdPeriod { get; set; }

        LinearLayout BoxScoreOTPeriod { get; set; }

        LinearLayout BoxScoreLayout { get; set; }

        LinearLayout PlayByPlayLayoutContainer { get; set; }

        LinearLayout PlayerStatsLayout { get; set; }

        LinearLayout OneBottom { get; set; }

        LinearLayout TwoBottom { get; set; }

        LinearLayout ThreeBottom { get; set; }

        LinearLayout OtBottom { get; set; }

        /// <summary>
        /// The three regulation period tabs use weight 4 each out of 12, or 3 each once the OT tab
        /// is shown.
        /// </summary>
        LinearLayout TabOne { get; set; }

        LinearLayout TabTwo { get; set; }

        LinearLayout TabThree { get; set; }

        LinearLayout OtTab { get; set; }

        /// <summary>
        /// Selected content tab: 1 box score, 2 play-by-play, 3 player stats; Build1 re-shows it
        /// after rebuilding.
        /// </summary>
        int ActiveTab = 1;

        int ActivePeriod = 1;

        /// <summary>
        /// 1 to 3 for regulation periods and 4 for overtime.
        /// </summary>
        int Period { get; set; }

        /// <summary>
        /// Whole-game countdown in seconds: 3600 to 2400 is period 1, 2400 to 1200 period 2, 1200
        /// to 0 period 3. In overtime it restarts at 300, or 1200 in playoffs.
        /// </summary>
        int TimeLeft { get; set; }

        /// <summary>
        /// Seconds of game clock removed per tick, 60 × SpeedRatio.
        /// </summary>
        int Speed { get; set; }

        /// <summary>
        /// Stop flag for the replay loop: true means stopped, false means the loop in
        /// StartButtonClick keeps ticking.
        /// </summary>
        bool StartSim { get; set; }

        /// <summary>
        /// True once the game is finished on screen; the builders use it to choose final values or
        /// zeros, and the START button turns into EXIT.
        /// </summary>
        public bool GameEnded { get; set; }

        /// <summary>
        /// These two flags choose where Quit returns: Office wins over Playoffs, and the Calendar
        /// is used when neither is set.
        /// </summary>
        bool FromOffice { get; set; }

        bool FromPlayoffs { get; set; }

        //Serie

        Serie Serie { get; set; }

        /// <summary>
        /// Multiplier shown on the speed button; UpdateSpeed cycles it.
        /// </summary>
        float SpeedRatio { get; set; }

        /// <summary>
        /// Three stars panel, always built hidden and shown only when the game ends.
        /// </summary>
        LinearLayout ThreeStars { get; set; }

        /// <summary>
        /// Delegates to SetGameView; Build must still be called to put anything on screen.
        /// </summary>
        public GameView(View view, Game game, bool fromOffice, bool fromPlayoffs)
        {
            SetGameView(view, game, fromOffice, fromPlayoffs);
        }

        /// <summary>
        /// Prepares all data for one game and can be called again on the same object, as the SIM
        /// handler does. Order matters: the game is played if needed before its events and rosters
        /// are read, events are sorted before rows are made, overtime clocks are rebased before
        /// each row formats its time, and SetGameData runs last once GameEnded is known. Nothing is
        /// drawn here.
        /// </summary>
        public void SetGameView(View view, Game game, bool fromOffice, bool fromPlayoffs)
        {
            // When the error screen is requested the method returns before any field of this
            // object is set.
            if (LayoutFactory.ShouldShowErrorActivity(view))
            {
                LayoutFactory.InitialiseErrorActivity();
                return;
            }
            else
                LayoutFactory.ResetErrorActivity();

            Context = view.Context;

            FromOffice = fromOffice;

            FromPlayoffs = fromPlayoffs;

            Game = game;

            // An already simulated game is shown finished and an unsimulated one is replayed; SIM,
            // EndGame and the public setter change the flag later.
            GameEnded = Game.Simmed;

            View = view;

            DP = Context.Resources.DisplayMetrics.Density;

            // These lists are recreated on every call, so rows from an earlier call are dropped;
            // the two period text lists are filled later by GetTeamPeriodScore during Build1.
            EventSingleLayouts = new List<LinearLayout>();

            HomeTeamBoxPeriodText = new List<TextView>();

            AwayTeamBoxPeriodText = new List<TextView>();

            // For a playoff game the series is the first one that contains the home team, as
            // Higher or Lower, and has exactly one game on this date. First throws if none
            // matches. For other games Serie is not set here, and Quit and the SIM handler test it
            // for null.
            if (Game.Playoff)
                Serie = League.PlayoffList.First(x => (x.Higher.ID == Game.Home.ID || x.Lower.ID == Game.Home.ID) && x.Games.Count(y => y.Date == game.Date) == 1);

            // Play runs only for a game not yet simulated, and it runs before the events and
            // skater ID lists are read below.
            if (!GameEnded)
                Game.Play();

            // Skaters

            SkaterHome = new List<Skater>();
            // Maps each ID to its League skater in the same order; First throws if an ID is
            // missing from League.SkaterList.
            foreach (int item in Game.SkaterHome)
            {
                SkaterHome.Add(League.SkaterList.First(x => x.ID == item));
            }

            SkaterAway = new List<Skater>();
            foreach (int item in Game.SkaterAway)
            {
                SkaterAway.Add(League.SkaterList.First(x => x.ID == item));
            }

            // Game Events

            Events = Game.Events;

            // Sorting by the clock field, highest first, puts events in game order because the
            // clock counts down; overtime records, still negative at this point, sort last, with
            // -10 before -45. EventSingleLayouts is built in this order, so index i in Events and
            // in EventSingleLayouts refers to the same event.
            Events = Events.OrderByDescending(x => Convert.ToInt32(x[2])).ToList();

            // For a finished game the header shot totals are counted from the records as shots
            // plus goals for each team, so a goal also counts as a shot. For example, 28 shot
            // records and 3 goal records for the home team give ShotHome 31.
            if (GameEnded)
            {
                Game.ShotHome = Events.Count(x => (x[0] == "0" || x[0] == "1") && x[3] == Game.Home.ID.ToString());
                Game.ShotAway = Events.Count(x => (x[0] == "0" || x[0] == "1") && x[3] == Game.Away.ID.ToString());
            }

            int eventIndex = 0;

            foreach (string[] gameEvent in Events)
            {
                // Overtime records carry a negative clock, which is rebased here onto the overtime
                // countdown that SetOvertime starts (300 seconds, or 1200 in playoffs). For
                // example, -45 in a regular-season game becomes 300 - 45 = 255, shown as 04:15.
                // The < 0 test keeps a second call from converting the value again, because the
                // arrays are shared with Game.Events.
                if (gameEvent[1] == "4" && Convert.ToInt32(gameEvent[2]) < 0)
                {
                    int temp = (Game.Playoff ? 1200 : 300) - (-1 * Convert.ToInt32(gameEvent[2]));

                    gameEvent[2] = temp.ToString();
                }

                // Rows alternate between two background colours by position; GetSingleEvent makes
                // each row hidden for a live game and visible for a finished one.
                EventSingleLayouts.Add(GetSingleEvent(gameEvent, eventIndex % 2 == 0));

                eventIndex++;
            }

            // A fresh setup always opens on the box-score tab.
            ActiveTab = 1;

            SetGameData();
        }

        /// <summary>
        /// Resets the replay clock from GameEnded. A finished game is parked at its end (period 3,
        /// or 4 after overtime, clock 0, speed 0). A live one starts at period 1 with 3600 seconds
        /// and 60 seconds of game time per tick at the x1 ratio. StartSim = true leaves the replay
        /// loop stopped until START is tapped.
        /// </summary>
        public void SetGameData()
        {
            StartSim = true;

            if (GameEnded)
            {
                Period = Game.OT ? 4 : 3;
                TimeLeft = 0;
                Speed = 0;
            }
            else
            {
                SpeedRatio = 1;
                Period = 1;
                TimeLeft = 3600;
                Speed = Convert.ToInt32(60 * SpeedRatio);
            }
        }

        /// <summary>
        /// Turns the whole-game countdown into the clock of the current period by subtracting 1200
        /// seconds for each later period, then formats it as two-digit minutes and seconds. For
        /// example, 3000 becomes 600, shown 10:00 in the first period; 1500 becomes 300, shown
        /// 05:00 in the second; 930 is already in the third and shows 15:30. Overtime values below
        /// 1200 pass through unchanged.
        /// </summary>
        public string GetTimeString(int time)
        {
            if (time >= 2400)
            {
                time = time - 2400;
            }

            if (time >= 1200)
            {
                time = time - 1200;
            }

            int minut = time / 60;

            int secondes = time - (minut * 60);

            string text = (minut <= 9 ? "0" + minut.ToString() : minut.ToString())
                + ":" +
                (secondes <= 9 ? "0" + secondes.ToString() : secondes.ToString());

            return text;
        }

        /// <summary>
        /// Advances the clock one tick and reports whether period 1 or 2 has just ended. The clock
        /// drops by Speed and is clamped at 0; crossing 2400 ends period 1 and crossing 1200 ends
        /// period 2. For example, 2430 with Speed 60 becomes 2370 and returns true while Period is
        /// 1, unless a period-1 goal lies below the old clock 2430 and so has not been reached yet.
        /// In that case it returns false so RefreshPlayByPlay can still reach that goal before the
        /// period changes.
        /// </summary>
        bool Sim()
        {
            int t = TimeLeft;

            TimeLeft = TimeLeft - Speed;

            TimeLeft = Math.Max(0, TimeLeft);

            bool penalty = false;

            // Only goals of the period being closed are checked, through the period field [1]; t
            // is the clock before this tick, and shown goals sit above it because showing a goal
            // sets the clock just below its time.
            if (t > 2400 && TimeLeft <= 2400)
                penalty = Events.Where(x => x[0] == "1" && x[1] == "1").Count(x => t > Convert.ToInt32(x[2])) > 0;
            else if (t > 1200 && TimeLeft <= 1200)
                penalty = Events.Where(x => x[0] == "1" && x[1] == "2").Count(x => t > Convert.ToInt32(x[2])) > 0;


            if (penalty)
                return false;


            // The end of period 3 is not reported here; StartButtonClick detects it when the clock
            // reaches 0.
            return (t > 2400 && TimeLeft <= 2400 && Period == 1) || (t > 1200 && TimeLeft <= 1200 && Period == 2);
        }

        /// <summary>
        /// Public entry for drawing the screen. SetGameView or the constructor must have run first
        /// so that Game, Events, the rosters and EventSingleLayouts exist.
        /// </summary>
        public void Build()
        {
            Build1();
        }

        /// <summary>
        /// Rebuilds the whole screen under game_layout: a fixed header and tabs above a scroll view
        /// that holds the three stars panel, a banner or spacer, the SIM/START/speed buttons and
        /// the three tab bodies. GetHeader must run before GetPlayerStats, because the live goalie
        /// lines read the header's shot and score text views. Each call replaces the stored view
        /// fields.
        /// </summary>
        public void Build1()
        {
            // Only a live replay gets the special navigation state; EndGame, the SIM handler and
            // Quit restore it.
            if (!GameEnded)
            {
                MainActivity.SetNavVisibility();
            }

            LayoutFactory.ClearFragment1(View);

            LinearLayout parent = View.FindViewById<LinearLayout>(Resource.Id.game_layout);

            parent.RemoveAllViews();

            Layout = new LinearLayout(Context);

            Layout.Orientation = Orientation.Vertical;

            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            LinearLayout container = new LinearLayout(Context);

            container.Orientation = Orientation.Vertical;

            container.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            GetHeader(container);

            GetTabs(container);

            ScrollView scrollView = new ScrollView(Context);

            // The scroll area takes the full height minus 96 dp, which is the 64 dp header plus
            // the 26 dp tab labels and 6 dp tab bars above it.
            scrollView.LayoutParameters = new LinearLayout.LayoutParams(-1, Convert.ToInt32(MainActivity.FullHeight - DP * 96));

            Content = new LinearLayout(Context);

            Content.Orientation = Orientation.Vertical;

            // ThreeStars has to exist before ThreeStarLayout, which fills it and attaches it to
            // Content.
            ThreeStars = new LinearLayout(Context);

            ThreeStars.Visibility = ViewStates.Gone;

            ThreeStarLayout(Content, Context);

            // Non-Pro users get a banner at this spot; Pro users get an empty Block instead.
            if (!MainActivity.Pro)
                LayoutFactory.GetBanner(Context, Content, 1);
            else
                new Block(Context, Content, "");

            LinearLayout LayoutButtons = new LinearLayout(Context);

            LayoutButtons.Orientation = Orientation.Horizontal;

            LayoutButtons.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);

            // Three equal cells, each with weight 1 out of 3, centre the SIM, START and speed
            // buttons.
            LayoutButtons.WeightSum = 3;

            LayoutButtons.SetPadding(0, 10, 0, 10);

            LinearLayout LayoutButtonsLeft = new LinearLayout(Context);

           LayoutButtonsLeft.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 1f);

            LayoutButtonsLeft.SetGravity(GravityFlags.Center);

            LayoutButtons.AddView(LayoutButtonsLeft);

            LinearLayout LayoutButtonsCenter = new LinearLayout(Context);

            LayoutButtonsCenter.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 1f);

            LayoutButtonsCenter.SetGravity(GravityFlags.Center);

            LayoutButtons.AddView(LayoutButtonsCenter);

            LinearLayout LayoutButtonRight = new LinearLayout(Context);

            LayoutButtonRight.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 1f);

            LayoutButtonRight.SetGravity(GravityFlags.Center);

            LayoutButtons.AddView(LayoutButtonRight);

            // Button Sim 
            SimButton = new MaterialButton("pbpSim", Context);

            SimButton.SetText("SIM");

            // Button Start
            StartButton = new MaterialButton("pbpStart", Context);

            StartButton.SetText("START");

            // Button Speed
            SpeedButton = new MaterialButton("pbpSpeed", Context);

            SpeedButton.SetText( "x" + SpeedRatio.ToString());

            // A finished game only offers EXIT: SIM and speed are disabled, and the START handler
            // calls Quit because GameEnded is true.
            if (GameEnded)
            {
                SpeedButton.SetText("x1");
                SimButton.Disable();
                SpeedButton.Disable();
                StartButton.SetText("EXIT");
            }

            // Each tap moves SpeedRatio one step through its cycle and relabels the button; Sim
            // uses the new Speed on the next run, since the button is disabled while the loop
            // runs.
            SpeedButton.Button.Click += delegate
            {
                UpdateSpeed();
                SpeedButton.SetText( "x" + SpeedRatio.ToString());
            };


            // SIM finishes the game at once: stats and, in playoffs, the series result are
            // compiled, and the view data is then rebuilt and redrawn.
            SimButton.Button.Click += delegate
            {    
                Game.CompileStats();

                if (Serie != null)
                    Serie.CompileWinner();

                GameEnded = true;

                SimButton.Disable();

                SpeedButton.Disable();

                StartButton.SetText("EXIT");

                // SetGameView re-reads GameEnded from Game.Simmed, so the redrawn screen is the
                // finished one only if Game.Simmed is true by this point.
                SetGameView(View, Game, FromOffice, FromPlayoffs);

                MainActivity.DefaultNavVisibility();

                Build();

                // ThreeStars is shown after Build because ThreeStarLayout always leaves the new
                // panel hidden.
                ThreeStars.Visibility = ViewStates.Visible;
            };

            SimButton.Build(LayoutButtonsLeft);

            StartButton.Build(LayoutButtonsCenter);

            SpeedButton.Build(LayoutButtonRight);

            Content.AddView(LayoutButtons);

            // One handler serves both roles: it runs or pauses the replay and, once the game has
            // ended, exits.
            StartButton.Button.Click += StartButtonClick;

            // GetBoxScore also creates PeriodContainer and the per-period score text views that
            // AddGoalPeriod raises.
            BoxScoreLayout = GetBoxScore(false);

            BoxScoreLayout.Visibility = ViewStates.Gone;

            Content.AddView(BoxScoreLayout);

            PlayByPlayLayoutContainer = new LinearLayout(Context);

            PlayByPlayLayoutContainer.Orientation = Orientation.Vertical;

            // The period tabs, the header and the event list are stacked in this order;
            // GetEventList moves the rows prepared in SetGameView into per-period sections.
            GetPeriodTabs(PlayByPlayLayoutContainer);

            GetPlayByPlayHeader(PlayByPlayLayoutContainer);

            GetEventList(PlayByPlayLayoutContainer);

            PlayByPlayLayoutContainer.Visibility = ViewStates.Gone;

            Content.AddView(PlayByPlayLayoutContainer);

            PlayerStatsLayout = new LinearLayout(Context);

            PlayerStatsLayout.Orientation = Orientation.Vertical;

            // Home stats, then away stats, separated by a Block. Each call also fills its
            // StatsTextViews list and adds that team's goalie line.
            GetPlayerStats(PlayerStatsLayout, true);

            new Block(Context, PlayerStatsLayout, "");

            GetPlayerStats(PlayerStatsLayout, false);

            PlayerStatsLayout.Visibility = ViewStates.Gone;

            Content.AddView(PlayerStatsLayout);


            // Re-shows the last selected tab, since every body was just created hidden; ActiveTab
            // keeps its value across Build calls made without SetGameView.
            if (ActiveTab == 1)
            {
                BoxScoreLayout.Visibility = ViewStates.Visible;
            }
            else if (ActiveTab == 2)
            {
                PlayByPlayLayoutContainer.Visibility = ViewStates.Visible;
            }
            else if (ActiveTab == 3)
            {
                PlayerStatsLayout.Visibility = ViewStates.Visible;
            }

            scrollView.AddView(Content);

            Layout.AddView(container);

            Layout.AddView(scrollView);

            parent.AddView(Layout);

            // For a finished game all goal cards are added at once, after the box-score sections
            // exist; a live game adds them one by one as the replay reaches each goal.
            if (GameEnded)
            {
                ShowAllEvents();
            }
        }

        /// <summary>
        /// Picks the game's three stars, appends their cards to ThreeStars, then attaches
        /// ThreeStars, hidden, to the given layout. Skaters score 10 per goal, 5 per assist and 1
        /// per shot record; each starting goalie scores 30 minus 12 per goal against. For example,
        /// 1 goal, 1 assist and 3 shots give 18, a goalie allowing 2 gets 6 and a shutout gets 30.
        /// The top three win, and ties keep insertion order: home skaters, away skaters, home
        /// goalie, away goalie.
        /// </summary>
        void ThreeStarLayout(LinearLayout layout, Context c)
        {
            ThreeStars.Orientation = Orientation.Vertical;

            var players = new List<Player> { League.SkaterList[0]};

            var starScore = new List<int[]> { };

            foreach (var s in SkaterHome.Where(x => x != null))
            {
                // Despite its name, goalScored counts shot records ("0") whose player field equals
                // the skater ID; goal records are counted in the loop below.
                int goalScored = Events.Count(x => x[0] == "0" && x[4] == s.ID.ToString());

                int goals = 0;

                int assist = 0;

                // In a goal record's ID list the first entry is the scorer and every later entry
                // is an assister.
                foreach (var gameEvent in Events)
                {
                    if (gameEvent[0] == "1")
                    {
                        string[] ids = gameEvent[4].Split(';');

                        for (int i =0; i < ids.Length;i++)
                        {
                            if (ids[i] == s.ID.ToString())
                            {
                                if (i == 0)
                                    goals = goals + 1;
                                else
                                    assist = assist + 1;
                            }
                        }
                    }
                }

                // For example, 2 goals and no assists plus 4 shot records give 2 × 10 + 0 + 4 =
                // 24.
                starScore.Add(new int[] { s.ID , goals * 10 + assist * 5 + goalScored});
            }

            foreach (var s in SkaterAway.Where(x => x != null))
            {
                int goalScored = Events.Count(x => x[0] == "0" && x[4] == s.ID.ToString());

                int goals = 0;

                int assist = 0;

                foreach (var gameEvent in Events)
                {
                    if (gameEvent[0] == "1")
                    {
                        string[] ids = gameEvent[4].Split(';');

                        for (int i = 0; i < ids.Length; i++)
                        {
                            if (ids[i] == s.ID.ToString())
                            {
                                if (i == 0)
                                    goals = goals + 1;
                                else
                                    assist = assist + 1;
                            }
                        }
                    }
                }

                starScore.Add(new int[] { s.ID, goals * 10 + assist * 5 + goalScored });
            }

            // Each goalie is scored from the opposing side's goals, so the home starter uses
            // ScoreAway and the away starter uses ScoreHome.
            var score = Game.ScoreAway;

            // add goalie1

            if (Game.StarterHome != null)
            {
                starScore.Add(new int[] { Game.StarterHome.ID, 30 - 12 * score});
            }

            score = Game.ScoreHome;

            // add goalie2

            if (Game.StarterAway != null)
            {
                starScore.Add(new int[] { Game.StarterAway.ID, 30 - 12 * score});
            }

            int counter = 0;

            // Keeps at most three entries; with fewer candidates, fewer cards are shown.
            starScore = starScore.OrderByDescending(x => x[1]).Take(3).ToList();

            new Block(c, ThreeStars, "Three Stars");

            foreach (var id in starScore)
            {
                // IDs are looked up among skaters first and then goalies; the card code below
                // expects one of them to match.
                Player s = League.SkaterList.FirstOrDefault(x => x.ID == id[0]);

                if (s == null)
                    s = League.GoalieList.FirstOrDefault(x => x.ID == id[0]);

                counter++;

                var backLayout = new LinearLayout(Context);
                backLayout.Orientation = Orientation.Horizontal;
                backLayout.SetGravity(GravityFlags.CenterVertical);
                backLayout.SetBackgroundColor(Android.Graphics.Color.White);

                //GR

                var borderLayout = new LinearLayout(Context);
                borderLayout.Orientation = Orientation.Vertical;
                borderLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                borderLayout.SetPadding(20, 20, 20, 20);
                borderLayout.SetBackgroundColor(Android.Graphics.Color.White);
                borderLayout.SetGravity(GravityFlags.Center);

                LinearLayout logoLayoutBorder = new LinearLayout(Context);
                logoLayoutBorder.LayoutParameters = new LinearLayout.LayoutParams(100, 100);
                logoLayoutBorder.SetGravity(GravityFlags.Center);

                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                // The logo circle is filled with the second entry of the team's colour pair and
                // gets a faint 1 dp outline.
                shape.SetColor((Android.Graphics.Color)Link.GetTeamColor(s.TeamID)[1]);
                shape.SetCornerRadius(100);
                shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
                logoLayoutBorder.SetBackgroundDrawable(shape);

                ImageView logoImage = LayoutFactory.ImageViewBuilder(View.Context,s.TeamID, new LinearLayout.LayoutParams(80, 80),false);
                logoLayoutBorder.AddView(logoImage);

                borderLayout.AddView(logoLayoutBorder);

                //Name

                var NameLayout = new LinearLayout(Context);
                NameLayout.Orientation = Orientation.Vertical;
                NameLayout.SetPadding(20, 20, 20, 20);
                NameLayout.WeightSum = 100;
                NameLayout.SetBackgroundColor(Android.Graphics.Color.White);

                var NameText = new TextView(Context);
                NameText.Text = s.FirstName +  " " + s.LastName;
                NameText.SetTextSize(Android.Util.ComplexUnitType.Sp, 16f);
                NameText.SetTextColor(Color.Black);
                NameText.SetTypeface(NameText.Typeface, TypefaceStyle.Bold);
                NameText.SetPadding(0, 0, 0, 5);

                var Stat = new TextView(Context);


                // Goalie line: save percentage is (shots against − goals against) / shots against,
                // or 1 when no shots were faced. For example, 30 shots and 2 goals give 28 / 30,
                // shown as 0.933.
                if (s.Position == Position.Goalkeeper)
                {
                    bool home = s.TeamID == Game.Home.ID;
                    int shotAgainst = home ? Game.ShotAway : Game.ShotHome;
                    int scoreAgainst = home ? Game.ScoreAway : Game.ScoreHome;
                    float svs = shotAgainst == 0 ? 1 : (float)(shotAgainst - scoreAgainst) / (float)shotAgainst;

                    Stat.Text = scoreAgainst + "GA - " + svs.ToString("0.000") + " SVS";

                }
                else
                {
                    int goals = 0;

                    int assist = 0;

                    foreach (var gameEvent in Events)
                    {
                        if (gameEvent[0] == "1")
                        {
                            string[] ids = gameEvent[4].Split(';');

                            for (int i = 0; i < ids.Length; i++)
                            {
                                if (ids[i] == s.ID.ToString())
                                {
                                    if (i == 0)
                                        goals = goals + 1;
                                    else
                                        assist = assist + 1;
                                }
                            }
                        }
                    }

                    // The shot figure adds goals to shot records, the same way the header totals
                    // count shots.
                    var shotGoal = Events.Count(x => x[0] == "0" && x[4] == s.ID.ToString()) + goals;

                    Stat.Text = goals + "G - " + assist + "A - " + shotGoal + "S";
                }

                Stat.SetTextSize(Android.Util.ComplexUnitType.Sp, 12f);

                Stat.SetPadding(0, 0, 0, 5);

                NameLayout.AddView(NameText);

                NameLayout.AddView(Stat);

                var diver3 = new LinearLayout(View.Context,null, Resource.Layout.divider);

                diver3.SetBackgroundColor(Android.Graphics.Color.LightGray);

                diver3.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);

                LinearLayout rightBlock = new LinearLayout(Context);

                rightBlock.Orientation = Orientation.Vertical;  
                
                rightBlock.SetPadding(20, 20, 20, 20);

                rightBlock.SetGravity(GravityFlags.Top | GravityFlags.Right);
                
                rightBlock.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

                DesignLibrary_Tutorial.Material.Chip star = new Chip (Context);

                // The rank follows the order of the sorted scores: the first card is the 1st Star.
                if (counter == 1)
                    star.SetText("1st Star");
                else if (counter == 2)
                    star.SetText("2nd Star");
                else
                    star.SetText("3rd Star");

                star.Build(rightBlock);

                //end GRs

                backLayout.AddView(borderLayout);
                backLayout.AddView(NameLayout);
                backLayout.AddView(rightBlock);

                ThreeStars.AddView(backLayout);

                ThreeStars.AddView(diver3);
            }

            // Left hidden; EndGame and the SIM handler make it visible.
            ThreeStars.Visibility = ViewStates.Gone;

            layout.AddView(ThreeStars);
        }

        /// <summary>
        /// For a finished game, builds every goal card in game order and files it under its period.
        /// Goals are sorted by period, then by clock highest first, and a running score is kept so
        /// each card shows the score right after that goal. A goal whose scorer is not in the
        /// roster list gets no card but still counts in the running score. AddGoalPeriod leaves the
        /// period totals alone here because GameEnded is true; GetTeamPeriodScore already counted
        /// them from the records.
        /// </summary>
        void ShowAllEvents ()
        {
            int homeScore = 0;

            int awayScore = 0;

            foreach (string[] gameEvent in Events.Where(x => x[0] == "1").OrderBy(x => Convert.ToInt32(x[1])).ThenByDescending(x => Convert.ToInt32(x[2])))
            {
                bool home = gameEvent[3] == Game.Home.ID.ToString();

                Team team = home ? Game.Home : Game.Away;

                if (home)
                    homeScore = homeScore + 1;
                else
                    awayScore = awayScore + 1;

                string[] id = gameEvent[4].Split(';');

                // Assisters are searched in the scoring side's roster list, the same list as the
                // scorer.
                Skater scorer = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(id[0]));

                Skater assist1 = null;

                if (id.Length > 1)
                {
                    assist1 = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(id[1]));
                }

                Skater assist2 = null;

                if (id.Length > 2)
                {
                    assist2 = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(id[2]));
                }

                if (scorer != null)
                {
                    string scorerName = scorer.FirstName + " " + scorer.LastName;

                    string AssistName = "Unassisted";

                    if (assist1 != null)
                    {
                        AssistName = assist1.ShortFirstName + assist1.LastName;
                    }

                    if (assist2 != null)
                    {
                        AssistName = AssistName + ", " + assist2.ShortFirstName + assist2.LastName;
                    }

                    // The card data is positional and read by GetPlayerScoreLayout: [0] scorer
                    // name, [1] assisters or "Unassisted", [2] period clock plus the running
                    // score, [3] the team's OriginalShortCity, used to find logo and colour, [4]
                    // the optional sixth record field as chip text, or empty.
                    string[] info = { scorerName, AssistName ,
                        SecondToPeriodTime(Math.Abs(Convert.ToInt32(gameEvent[2])), Convert.ToInt32(gameEvent[1])) + " " + Game.Home.ShortCity + " " + homeScore + " - " + Game.Away.ShortCity + " " + awayScore, team.OriginalShortCity,
                        gameEvent.Count() == 6 ? gameEvent[5] : "" };

                    AddGoalPeriod(home, Convert.ToInt32(gameEvent[1]), info);
                }
            }
        }

        /// <summary>
        /// Toggles the replay, or exits once the game has ended. StartSim is the stop flag: a tap
        /// flips it, and when it becomes false the loop below runs until it is true again, whether
        /// another tap sets it (re-entering this handler), the clock reaching 0 sets it, or Quit
        /// does. Each pass reveals events up to the clock, handles newly reached goals, waits 800
        /// ms (1600 after goals), then advances the clock with Sim. As an async void handler it
        /// returns to the UI thread at each await, which lets the STOP tap run between ticks.
        /// </summary>
        public async void StartButtonClick(object sender, EventArgs e)
        {
            if (!GameEnded)
            {
                StartSim = !StartSim;

                if (StartSim)
                {
                    StartButton.SetText("START");
                    SimButton.Enable();
                    SpeedButton.Enable();
                    MainActivity.SetDrawerState(true);
                }
                else
                {
                    StartButton.SetText("STOP");
                    SimButton.Disable();
                    SpeedButton.Disable();
                    MainActivity.SetDrawerState(false);
                }

                // The clock panel turns light grey while the replay runs and back to white when it
                // stops.
                PeriodLayout.SetBackgroundColor(StartSim ? Android.Graphics.Color.White : Android.Graphics.Color.ParseColor("#EEEEEE"));

                while (!StartSim && TimeLeft >= 0)
                {
                    // At 0 the flag is set so this pass is the last, which still lets goals at the
                    // very end be revealed; a goal found below rewinds the clock and clears the
                    // flag again.
                    if (TimeLeft == 0)
                    {
                        StartSim = true;
                    }

                    // Returns the Events indices of goals revealed in this pass; RefreshPlayByPlay
                    // has already updated the shots, player rows and clock for them.
                    List<int> goalIds = RefreshPlayByPlay(true);

                    if (goalIds.Count > 0)
                    {
                        foreach (var id in goalIds)
                        {
                            string[] goal = Events[id];

                            bool home = Convert.ToInt32(goal[3]) == Game.Home.ID;

                            Team team = home ? Game.Home : Game.Away;

                            // The header score is raised here rather than in RefreshPlayByPlay, so
                            // the score text read further down already includes this goal.
                            GoalAnimation(home);

                            // Both goalie lines are recomputed from the header shot and score text
                            // after the score change.
                            UpdateGoalieStats(true);

                            UpdateGoalieStats(false);

                            string[] ids = goal[4].Split(';');

                            Skater scorer = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(ids[0]));

                            Skater assist1 = null;

                            if (ids.Length > 1)
                            {
                                assist1 = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(ids[1]));
                            }

                            Skater assist2 = null;

                            if (ids.Length > 2)
                            {
                                assist2 = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID == Convert.ToInt32(ids[2]));
                            }

                            object[] playerScore = null;

                            if(scorer!=null)
                            {
                                // The scorer's stats row holds this game's totals; its G column
                                // was already raised for this goal by RefreshPlayByPlay.
                                playerScore = home ? StatsTextViewsHome.FirstOrDefault(x => (int)x[0] == scorer.ID) : StatsTextViewsAway.First(x => (int)x[0] == scorer.ID);

                                SkaterStats yearStats = !Game.Playoff ? scorer.GetThisYearStats() : scorer.YearPOStats;

                                // The number in parentheses is the season goal total from the
                                // stats object (YearPOStats in playoffs) plus this game's G
                                // column. For example, 12 in the stats and G showing 1 give
                                // "(13)".
                                string scorerName = scorer.FirstName + " " + scorer.LastName + " (" + (yearStats.Goal + Convert.ToInt16(((TextView)playerScore[1]).Text)) + ")";

                                string AssistName = "Unassisted";

                                if (assist1 != null)
                                {
                                    yearStats = !Game.Playoff ? assist1.GetThisYearStats() : assist1.YearPOStats;

                                    playerScore = home ? StatsTextViewsHome.FirstOrDefault(x => (int)x[0] == assist1.ID) : StatsTextViewsAway.FirstOrDefault(x => (int)x[0] == assist1.ID);

                                    AssistName = assist1.ShortFirstName + assist1.LastName + " (" + (yearStats.Assist + Convert.ToInt16(((TextView)playerScore[2]).Text)) + ")";
                                }

                                if (assist2 != null)
                                {
                                    yearStats = !Game.Playoff ? assist2.GetThisYearStats() : assist2.YearPOStats;

                                    playerScore = home ? StatsTextViewsHome.FirstOrDefault(x => (int)x[0] == assist2.ID) : StatsTextViewsAway.FirstOrDefault(x => (int)x[0] == assist2.ID);

                                    AssistName = AssistName + ", " + assist2.ShortFirstName + assist2.LastName + " (" + (yearStats.Assist + Convert.ToInt16(((TextView)playerScore[2]).Text)) + ")";
                                }

                                // The score part reads the header texts, which GoalAnimation has
                                // just updated, so the card shows the score after this goal.
                                string[] info = { scorerName, AssistName ,
                                    SecondToPeriodTime(Math.Abs(Convert.ToInt32(goal[2])), Convert.ToInt32(goal[1])) + " " + Game.Home.ShortCity + " " + HomeTeamScoreText.Text + " - " + Game.Away.ShortCity + " " + AwayTeamScoreText.Text, team.OriginalShortCity,
                                    goal.Count() == 6 ? goal[5] : "" };

                                // The card is filed under the running Period rather than the
                                // record's period field.
                                AddGoalPeriod(home, Period, info);
                            }
                            else
                            {
                                Link.FirebaseHelper.Log("GameView:563 - Goal was null");
                            }

                            // An overtime goal ends the game at once; returning here leaves the
                            // loop and skips the tie check below.
                            if (Period == 4)
                            {
                                EndGame();
                                return;
                            }
                        }
                        // a goal puts the clock back to its time: the events after it still have to be shown
                        StartSim = false;
                        await Task.Delay(1600);
                    }
                    else
                    {
                        // A quiet pass waits 800 ms, half the pause after goals; during each await
                        // another tap can set the stop flag.
                        await Task.Delay(800);
                    }

                    // When Sim reports the end of period 1 or 2, the period advances and the clock
                    // is set to the exact boundary, dropping any overshoot. For example, 2370
                    // after a 60-second tick from 2430 becomes 2400 in period 2, shown as 20:00.
                    if (Sim())
                    {
                        ActivePeriod = Period = Period + 1;

                        if (Period == 2)
                        {
                            TimeLeft = 2400;

                            TextTimeLeft.Text = "20:00";

                            TextPeriod.Text = "2nd";
                        }
                        else if (Period == 3)
                        {
                            TimeLeft = 1200;

                            TextTimeLeft.Text = "20:00";

                            TextPeriod.Text = "3rd";
                        }

                        // Switches the play-by-play list to the new period's section, so the list
                        // follows the clock.
                        PeriodTabClick_Click(Period);
                    }
                    else
                    {
                        // Within a period the clock text is refreshed after every tick.
                        TextTimeLeft.Text = GetTimeString(TimeLeft);
                    }
                }

                // A loop stopped by a tap normally still has time left, so this block is skipped.
                // The tie test compares the header texts, which hold the replayed score.
                if (TimeLeft <= 0)
                {
                    if (HomeTeamScoreText.Text == AwayTeamScoreText.Text)
                    {
                        // A tie at 0 starts overtime. With StartSim set to true, the simulated
                        // click flips it back to false and re-enters this handler, so the replay
                        // goes straight on into the overtime clock.
                        SetOvertime();

                        StartSim = true;

                        ((Button)sender).CallOnClick();
                    }
                    else
                    {
                        EndGame();
                    }
                }
            }
            else
            {
                // Once the game has ended, the same button is EXIT.
                Quit();
            }
        }

        /// <summary>
        /// Puts the screen into its finished state: clock text "Ended", the overtime winner's OT
        /// column set to 1, SIM and speed disabled, EXIT shown, and the three stars revealed. The
        /// overtime winner is read from the Game's own scores, not from the header texts. GameEnded
        /// becomes true, so the next START tap calls Quit.
        /// </summary>
        public void EndGame()
        {
            TimeLeft = 0;

            TextTimeLeft.Text = "Ended";

            if (Game.OT)
            {
                if (Game.ScoreHome > Game.ScoreAway)
                {
                    OTPeriodHome.Text = "1";
                }
                else
                {
                    OTPeriodAway.Text = "1";
                }
            }

            GameEnded = true;

            StartButton.SetText("EXIT");

            MainActivity.DefaultNavVisibility();

            SimButton.Disable();

            SpeedButton.Disable();

            ThreeStars.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Leaves the game screen. For a game not yet simulated it compiles stats and, when a
        /// series is set, the series winner; Simmed is read once before CompileStats, so both tests
        /// use the value from before compiling. It then returns to Office, Playoffs or Calendar
        /// according to the flags given to SetGameView, clears the LayoutFactory flags and restores
        /// the drawer and navigation.
        /// </summary>
        public void Quit()
        {
            bool simmed = this.Game.Simmed;

            // A replay loop that is still running stops at its next condition check.
            StartSim = true;

            if (!simmed)
                Game.CompileStats();

            if (!simmed && Serie != null)
                Serie.CompileWinner();

            if (FromOffice)
                MainActivity.PageSwitch(Enum.Page.Office, "Office", ViewStates.Gone, null, ViewStates.Gone, false);
            else if (FromPlayoffs)
                MainActivity.PageSwitch(Enum.Page.Playoffs, "Playoffs", ViewStates.Gone, null, ViewStates.Gone, false);
            else
                MainActivity.PageSwitch(Enum.Page.Calendar, "Calendar", ViewStates.Gone, null, ViewStates.Gone, false);

            LayoutFactory.FromOffice = false;

            LayoutFactory.FromPlayoffs = false;

            MainActivity.SetDrawerState(true);

            MainActivity.ResetNavVisibility();
        }

        /// <summary>
        /// Switches a tied game into overtime: OT columns in the box score, the OT play-by-play tab
        /// and section, period 4 and a fresh clock. The three regulation tabs drop from weight 4 to
        /// 3, so together with the OT tab's 3 all four fill the weight sum of 12. The clock is 1200
        /// seconds in playoffs and 300 otherwise, the same bases SetGameView used to rebase
        /// overtime records, so their rows become due at the matching moments.
        /// </summary>
        void SetOvertime()
        {
            OTPeriodAway.Visibility = ViewStates.Visible;

            OTPeriodHome.Visibility = ViewStates.Visible;

            OTPeriodHeader.Visibility = ViewStates.Visible;

            TabOne.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 3f);

            TabTwo.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 3f);

            TabThree.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 3f);

            OtTab.Visibility = ViewStates.Visible;

            OtBottom.Visibility = ViewStates.Visible;

            Period = 4;

            TextPeriod.Text = "OT";

            // The OT section is made visible before PeriodTabClick_Click, which then hides the
            // regulation sections and marks the OT tab.
            OtPeriodPlayByPlay.Visibility = ViewStates.Visible;

            PeriodTabClick_Click(Period);
            // score board

            BoxScoreOTPeriod.Visibility = ViewStates.Visible;

            if (Game.Playoff)
            {
                TextTimeLeft.Text = "20:00";
                TimeLeft = 1200;
            }
            else
            {
                TextTimeLeft.Text = "5:00";
                TimeLeft = 300;
            }
        }

        /// <summary>
        /// Adds one to the scoring side's header score and flashes its logo panel: alpha jumps to
        /// 0.5 and then animates back to 1 over 750 ms.
        /// </summary>
        void GoalAnimation(bool homeTeam)
        {
            if (homeTeam)
            {
                HomeTeamScoreText.Text = (Convert.ToInt32(HomeTeamScoreText.Text) + 1).ToString();

                HomeTeamLogoLayout.Alpha = .5f;

                HomeTeamLogoLayout.Animate().Alpha(1f).SetDuration(750).Start();
            }
            else
            {
                AwayTeamScoreText.Text = (Convert.ToInt32(AwayTeamScoreText.Text) + 1).ToString();

                AwayTeamLogoLayout.Alpha = .5f;

                AwayTeamLogoLayout.Animate().Alpha(1f).SetDuration(750).Start();
            }
        }

        /// <summary>
        /// Records one goal in the box score. In a live replay the regulation total for that side
        /// is raised at index period − 1, so periods 1 to 3 map to 0 to 2; overtime uses the
        /// separate OT text views that EndGame fills. The goal card is then appended to that
        /// period's section; any other period value adds nothing.
        /// </summary>
        void AddGoalPeriod(bool homeTeam, int period, string[] info)
        {
            if (!GameEnded && period < 4)
            {
                if (homeTeam)
                {
                    HomeTeamBoxPeriodText[period - 1].Text = (Convert.ToInt16(HomeTeamBoxPeriodText[period - 1].Text) + 1).ToString();
                }
                else
                {
                    AwayTeamBoxPeriodText[period - 1].Text = (Convert.ToInt16(AwayTeamBoxPeriodText[period - 1].Text) + 1).ToString();
                }
            }

            if (period == 1)
            {
                GetPlayerScoreLayout(BoxScoreFirstPeriod, info);
            }
            else if (period == 2)
            {
                GetPlayerScoreLayout(BoxScoreSecondPeriod, info);
            }
            else if (period == 3)
            {
                GetPlayerScoreLayout(BoxScoreThirdPeriod, info);
            }
            else if (period == 4)
            {
                GetPlayerScoreLayout(BoxScoreOTPeriod, info);
            }
        }

        /// <summary>
        /// Period table container, replaced by each GetBoxScore call before GetPeriodContainer
        /// fills it.
        /// </summary>
        LinearLayout PeriodContainer { get; set; }

        /// <summary>
        /// Builds the box-score tab: the period table, then one section per period into which goal
        /// cards are added later. The OT section's Block header sits inside BoxScoreOTPeriod
        /// itself, so hiding that section hides its header too, while the regulation headers are
        /// added to the outer layout and always show. For a finished game the ot argument is
        /// replaced by Game.OT.
        /// </summary>
        LinearLayout GetBoxScore(bool ot)
        {
            if (GameEnded)
                ot = Game.OT;

            LinearLayout LayoutBoxScore = new LinearLayout(Context);

            LayoutBoxScore.Orientation = Orientation.Vertical;

            PeriodContainer = new LinearLayout(Context);

            PeriodContainer.SetBackgroundColor(Android.Graphics.Color.White);

            PeriodContainer.Orientation = Orientation.Vertical;

            PeriodContainer.SetPadding(15, 10, 15, 10);

            GetPeriodContainer(ot);

            LayoutBoxScore.AddView(PeriodContainer);

            new Block(Context, LayoutBoxScore, "1ST");

            BoxScoreFirstPeriod = new LinearLayout(Context);

            BoxScoreFirstPeriod.Orientation = Orientation.Vertical;

            LayoutBoxScore.AddView(BoxScoreFirstPeriod);


            new Block(Context, LayoutBoxScore, "2ND");

            BoxScoreSecondPeriod = new LinearLayout(Context);

            BoxScoreSecondPeriod.Orientation = Orientation.Vertical;

            LayoutBoxScore.AddView(BoxScoreSecondPeriod);


            new Block(Context, LayoutBoxScore, "3RD");

            BoxScoreThirdPeriod = new LinearLayout(Context);

            BoxScoreThirdPeriod.Orientation = Orientation.Vertical;

            LayoutBoxScore.AddView(BoxScoreThirdPeriod);

            BoxScoreOTPeriod = new LinearLayout(Context);

            BoxScoreOTPeriod.Orientation = Orientation.Vertical;

            new Block(Context, BoxScoreOTPeriod, "OT");

            LayoutBoxScore.AddView(BoxScoreOTPeriod);

            // The OT section starts visible only for a finished game that went to overtime;
            // SetOvertime shows it during a replay.
            BoxScoreOTPeriod.Visibility = GameEnded && Game.OT ? ViewStates.Visible : ViewStates.Gone;

            new Block(Context, LayoutBoxScore, "");
            return LayoutBoxScore;
        }

        /// <summary>
        /// The OT column views are kept so that SetOvertime and EndGame can show and fill them
        /// after the table is built.
        /// </summary>
        TextView OTPeriodHeader { get; set; }

        TextView OTPeriodHome { get; set; }

        TextView OTPeriodAway { get; set; }

        /// <summary>
        /// Builds the period table: a header row TEAM/1ST/2ND/3RD/OT, then the home row and the
        /// away row. The column weights 52 + 4 × 12 add up to the row's WeightSum of 100, and the
        /// same weights go to GetTeamPeriodScore so the score cells line up under the headers.
        /// </summary>
        void GetPeriodContainer(bool ot)
        {
            LinearLayout header = new LinearLayout(Context);

            header.Orientation = Orientation.Horizontal;

            header.SetPadding(0, 10, 0, 10);

            header.WeightSum = 100;

            header.SetGravity(GravityFlags.Left | GravityFlags.CenterVertical);

            int[] periodWeight = { 52, 12, 12, 12, 12 };

            string[] periodText = { "TEAM", "1ST", "2ND", "3RD", "OT" };

            for (int i = 0; i < periodText.Length; i++)
            {
                if (i == 4)
                {
                    OTPeriodHeader = new TextView(Context);

                    OTPeriodHeader.Text = periodText[i];

                    OTPeriodHeader.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                    OTPeriodHeader.SetTypeface(OTPeriodHeader.Typeface, TypefaceStyle.Bold);

                    OTPeriodHeader.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                    if (i > 0)
                        OTPeriodHeader.Gravity = GravityFlags.Center;

                    // The OT header is hidden unless ot is true; SetOvertime shows it later for a
                    // replayed tie.
                    OTPeriodHeader.Visibility = ot ? ViewStates.Visible : ViewStates.Gone;

                    header.AddView(OTPeriodHeader);

                }
                else
                {
                    TextView headerText = new TextView(Context);

                    headerText.Text = periodText[i];

                    headerText.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                    headerText.SetTypeface(headerText.Typeface, TypefaceStyle.Bold);

                    headerText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                    if (i > 0)
                        headerText.Gravity = GravityFlags.Center;

                    header.AddView(headerText);
                }
            }

            PeriodContainer.AddView(header);

            var diver1 = new LinearLayout(View.Context, null, Resource.Layout.divider);

            diver1.SetBackgroundColor(Android.Graphics.Color.Black);

            diver1.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);

            PeriodContainer.AddView(diver1);

            // The home row is built first, then a grey divider, then the away row.
            GetTeamPeriodScore(PeriodContainer, true, periodWeight);

            //Divider

            var diver2 = new LinearLayout(View.Context, null, Resource.Layout.divider);

            diver2.SetBackgroundColor(Android.Graphics.Color.LightGray);

            diver2.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);

            PeriodContainer.AddView(diver2);

            GetTeamPeriodScore(PeriodContainer, false, periodWeight);
        }

        /// <summary>
        /// The goalie stat lines are kept so UpdateGoalieStats can rewrite them during a replay.
        /// </summary>
        TextView HomeGoalieStatsText { get; set; }

        TextView AwayGoalieStatsText { get; set; }

        /// <summary>
        /// Adds a team's goalie line below its skater rows. A finished game shows the recorded
        /// starter and the Game's shot and score totals. A live one shows the first goalie in the
        /// team's depth chart and reads the header text views, so GetHeader must already have built
        /// them. Shots and goals against come from the opposing side; for the home goalie that
        /// means AwayTeamShotText and AwayTeamScoreText.
        /// </summary>
        void GetGoalieScoreLayout(LinearLayout layout, bool home)
        {
            Team team = home ? Game.Home : Game.Away;

            Goalie starterGoalie = GameEnded ? (home ? Game.StarterHome : Game.StarterAway) : team.LineUp.GoalieChart[0];

            LinearLayout scoreLayout = new LinearLayout(Context);

            scoreLayout.LayoutParameters =  new LinearLayout.LayoutParams(-1, -2);

            scoreLayout.Orientation = Orientation.Horizontal;

            scoreLayout.WeightSum = 100;

            scoreLayout.SetBackgroundColor(Android.Graphics.Color.White);

            scoreLayout.SetGravity(GravityFlags.Center);

            //GR

            LinearLayout borderLayout = new LinearLayout(Context);

            borderLayout.Orientation = Orientation.Vertical;

            borderLayout.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 25);

            borderLayout.SetPadding(20, 20, 20, 20);

            borderLayout.SetGravity(GravityFlags.Center);

            LinearLayout logoLayoutBorder = new LinearLayout(Context);

            logoLayoutBorder.LayoutParameters = new LinearLayout.LayoutParams(100, 100);

            logoLayoutBorder.SetGravity(GravityFlags.Center);

            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor((Android.Graphics.Color)Link.GetTeamColor(home ?  Game.Home.ID : Game.Away.ID)[1]);
            shape.SetCornerRadius(100);
            shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Android.Graphics.Color(0,0,0,12)));
            logoLayoutBorder.SetBackgroundDrawable(shape);

            ImageView logoImage = LayoutFactory.ImageViewBuilder(View.Context, team.ID, new LinearLayout.LayoutParams(80, 80), false);
            logoLayoutBorder.AddView(logoImage);

            borderLayout.AddView(logoLayoutBorder);

            //End GRd

            LinearLayout nameLayout = new LinearLayout(Context);

            nameLayout.Orientation = Orientation.Vertical;

            nameLayout.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 75);

            nameLayout.SetPadding(20, 0, 20, 0);

            nameLayout.WeightSum = 100;

            TextView nameText = new TextView(Context);

            nameText.Text = starterGoalie.FirstName + " " + starterGoalie.LastName;

            nameText.SetTextSize(Android.Util.ComplexUnitType.Sp,16);

            nameText.SetTypeface(nameText.Typeface, TypefaceStyle.Bold);

            nameText.SetPadding(0, 0, 0, 5);

            int shot = 0;

            int goal = 0;

            if(GameEnded)
            {
                shot = !home ? Game.ShotHome : Game.ShotAway;

                goal = !home ? Game.ScoreHome : Game.ScoreAway;

            }
            else
            {
                // The shot text has the form "Shot N", so splitting on the space and taking index
                // 1 gives N.
                shot = Convert.ToInt32(!home ? HomeTeamShotText.Text.Split(' ')[1] : AwayTeamShotText.Text.Split(' ')[1]);

                goal = Convert.ToInt32(!home ? HomeTeamScoreText.Text : AwayTeamScoreText.Text);
            }

            nameLayout.AddView(nameText);

            if (!home)
            {
                AwayGoalieStatsText = new TextView(Context);

                // Save percentage rounded to three decimals, or 1.000 with no shots against. For
                // example, 25 shots and 3 goals give 22 / 25 = 0.88, shown as 0.880.
                AwayGoalieStatsText.Text = shot + " SA - " + goal + " GA - " + (shot != 0 ? float.Parse(((shot - goal) / (float)shot).ToString("0.000")).ToString("0.000") : "1.000") + " SVS";

                AwayGoalieStatsText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

                AwayGoalieStatsText.SetPadding(0, 0, 0, 5);

                nameLayout.AddView(AwayGoalieStatsText);
            }
            else
            {
                HomeGoalieStatsText = new TextView(Context);

                HomeGoalieStatsText.Text = shot + " SA - " + goal + " GA - " + (shot != 0 ? float.Parse(((shot - goal) / (float)shot).ToString("0.000")).ToString("0.000") : "1.000") + " SVS";

                HomeGoalieStatsText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

                HomeGoalieStatsText.SetPadding(0, 0, 0, 5);

                nameLayout.AddView(HomeGoalieStatsText);
            }

            var diver3 = new LinearLayout(View.Context, null, Resource.Layout.divider);

            diver3.SetBackgroundColor(Android.Graphics.Color.LightGray);

            diver3.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);

            scoreLayout.AddView(borderLayout);

            scoreLayout.AddView(nameLayout);

            layout.AddView(scoreLayout);

            layout.AddView(diver3);
        }

        /// <summary>
        /// Recomputes one goalie line in place from the current header texts: the given side's
        /// goalie, with shots from the other side's shot text and goals from the other side's
        /// score. For example, for home, with "Shot 12" on the away side and an away score of 1,
        /// the line reads 12 SA - 1 GA - 0.917 SVS.
        /// </summary>
        void UpdateGoalieStats(bool home)
        {
            int shot = Convert.ToInt32(!home ? HomeTeamShotText.Text.Split(' ')[1] : AwayTeamShotText.Text.Split(' ')[1]);

            int goal = Convert.ToInt32(!home ? HomeTeamScoreText.Text : AwayTeamScoreText.Text);

            if (home)
            {
                HomeGoalieStatsText.Text = shot + " SA - " + goal + " GA - " + (shot != 0 ? float.Parse(((shot - goal) / (float)shot).ToString("0.000")).ToString("0.000") : "1.000") + " SVS";
            }
            else
            {
                AwayGoalieStatsText.Text = shot + " SA - " + goal + " GA - " + (shot != 0 ? float.Parse(((shot - goal) / (float)shot).ToString("0.000")).ToString("0.000") : "1.000") + " SVS";
            }
        }

        /// <summary>
        /// Appends one goal card built from the positional info array: a logo circle in the team
        /// colour, the scorer, the assisters, the clock and score line, and a chip only when [4] is
        /// not empty. data[3] has to match a team's OriginalShortCity, because First throws when no
        /// team matches.
        /// </summary>
        void GetPlayerScoreLayout(LinearLayout layout, string[] data)
        {
            LinearLayout backLayout = new LinearLayout(Context);

            backLayout.Orientation = Orientation.Horizontal;

            backLayout.SetGravity(GravityFlags.CenterVertical);

            backLayout.SetBackgroundColor(Android.Graphics.Color.White);

            //GR

            LinearLayout borderLayout = new LinearLayout(Context);

            borderLayout.Orientation = Orientation.Vertical;

            borderLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

            borderLayout.SetPadding(20, 20, 20, 20);

            borderLayout.SetBackgroundColor(Android.Graphics.Color.White);

            borderLayout.SetGravity(GravityFlags.Center);

            LinearLayout logoLayoutBorder = new LinearLayout(Context);

            logoLayoutBorder.LayoutParameters = new LinearLayout.LayoutParams(100, 100);

            logoLayoutBorder.SetGravity(GravityFlags.Center);

            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            // The colour comes from the team found in League.TeamList, while the logo uses the
            // match in Link.TeamList; both are looked up by OriginalShortCity.
            shape.SetColor((Android.Graphics.Color)Link.GetTeamColor(League.TeamList.First(x => x.OriginalShortCity == data[3]).ID)[1]);
            shape.SetCornerRadius(100);
            shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
            logoLayoutBorder.SetBackgroundDrawable(shape);

            ImageView logoImage = LayoutFactory.ImageViewBuilder(View.Context, Link.TeamList.First(x => x.OriginalShortCity == data[3]).ID, new LinearLayout.LayoutParams(80, 80), false);
            logoLayoutBorder.AddView(logoImage);

            borderLayout.AddView(logoLayoutBorder);

            //Name

            LinearLayout nameLayout = new LinearLayout(Context);

            nameLayout.Orientation = Orientation.Vertical;

            nameLayout.SetPadding(20, 20, 20, 20);

            nameLayout.WeightSum = 100;

            nameLayout.SetBackgroundColor(Android.Graphics.Color.White);

            TextView nameText = new TextView(Context);

            nameText.Text = data[0];

            nameText.SetTextSize(Android.Util.ComplexUnitType.Sp, 16f);

            nameText.SetTextColor(Color.Black);

            nameText.SetTypeface(nameText.Typeface, TypefaceStyle.Bold);

            nameText.SetPadding(0, 0, 0, 5);

            TextView assistText = new TextView(Context);

            assistText.Text = data[1];

            assistText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            assistText.SetPadding(0, 0, 0, 5);

            TextView period = new TextView(Context);

            period.Text = data[2];

            period.SetTextSize(Android.Util.ComplexUnitType.Sp, 12f);

            period.SetPadding(0, 0, 0, 5);

            nameLayout.AddView(nameText);

            nameLayout.AddView(assistText);

            nameLayout.AddView(period);

            //end GRs

            var diver3 = new LinearLayout(View.Context, null, Resource.Layout.divider);

            diver3.SetBackgroundColor(Android.Graphics.Color.LightGray);

            diver3.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);

            LinearLayout rightBlock = new LinearLayout(Context);

            rightBlock.Orientation = Orientation.Vertical;

            rightBlock.SetPadding(20, 20, 20, 20);

            rightBlock.SetGravity(GravityFlags.Top | GravityFlags.Right);

            rightBlock.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            DesignLibrary_Tutorial.Material.Chip star = new Chip(Context);

            if(data[4] != "")
            {
                star.SetText(data[4]);

                star.Build(rightBlock);
            }

            backLayout.AddView(borderLayout);
            backLayout.AddView(nameLayout);
            backLayout.AddView(rightBlock);

            layout.AddView(backLayout);

            layout.AddView(diver3);
        }

        /// <summary>
        /// Builds one team's row of the period table. The side's period list is cleared first, so
        /// that index i − 1 holds the text view for period i of this build, which AddGoalPeriod
        /// relies on. Periods 1 to 3 show counted goal records for a finished game and 0 for a live
        /// one. Column 4 is the side's OT text view, hidden unless a finished game went to
        /// overtime, in which case the winner shows 1 and the loser 0.
        /// </summary>
        void GetTeamPeriodScore(LinearLayout layout, bool homeTeam, int[] periodWeight)
        {
            if (homeTeam)
            {
                HomeTeamBoxPeriodText.Clear();
            }
            else
            {
                AwayTeamBoxPeriodText.Clear();
            }

            Team team = homeTeam ? Game.Home : Game.Away;

            LinearLayout teamScoreRow = new LinearLayout(Context);

            teamScoreRow.Orientation = Orientation.Horizontal;

            teamScoreRow.SetPadding(0, 20, 0, 20);

            teamScoreRow.WeightSum = 100;

            teamScoreRow.SetGravity(GravityFlags.Left | GravityFlags.CenterVertical);

            LinearLayout teamWrapper = new LinearLayout(Context);

            teamWrapper.Orientation = Orientation.Horizontal;

            teamWrapper.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[0]);

            LinearLayout logoWrapper = new LinearLayout(Context);

            logoWrapper.Orientation = Orientation.Horizontal;

            logoWrapper.SetGravity(GravityFlags.Center);

            logoWrapper.LayoutParameters = new LinearLayout.LayoutParams(-2, -1);

            ImageView logo = LayoutFactory.ImageViewBuilder(Context, team.ID, new LinearLayout.LayoutParams(40, -1), true);

            logoWrapper.AddView(logo);

            teamWrapper.AddView(logoWrapper);

            TextView name = new TextView(Context);

            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

            name.SetTypeface(name.Typeface, TypefaceStyle.Bold);

            name.Text = "\t" + team.City;

            teamWrapper.AddView(name);

            teamScoreRow.AddView(teamWrapper);

            // The loop starts at 1 because column 0 is the team cell added above.
            for (int i = 1; i < periodWeight.Length; i++)
            {
                if (i == 4)
                {
                    if (homeTeam)
                    {
                        OTPeriodHome = new TextView(Context);

                        OTPeriodHome.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                        OTPeriodHome.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                        OTPeriodHome.Gravity = GravityFlags.Center;

                        OTPeriodHome.Visibility = ViewStates.Gone;

                        teamScoreRow.AddView(OTPeriodHome);

                        if (GameEnded)
                        {
                            if (Game.OT)
                            {
                                if (Game.Winner.ID == Game.Home.ID)
                                    OTPeriodHome.Text = homeTeam ? "1" : "0";
                                else
                                    OTPeriodHome.Text = homeTeam ? "0" : "1";

                                OTPeriodHome.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {
                            OTPeriodHome.Text = "0";
                        }

                    }
                    else
                    {
                        OTPeriodAway = new TextView(Context);

                        OTPeriodAway.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                        OTPeriodAway.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                        OTPeriodAway.Gravity = GravityFlags.Center;

                        OTPeriodAway.Visibility = ViewStates.Gone;

                        teamScoreRow.AddView(OTPeriodAway);

                        if (GameEnded)
                        {
                            if (Game.OT)
                            {
                                if (Game.Winner.ID == Game.Home.ID)
                                    OTPeriodAway.Text = homeTeam ? "1" : "0";
                                else
                                    OTPeriodAway.Text = homeTeam ? "0" : "1";

                                OTPeriodAway.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {
                            OTPeriodAway.Text = "0";
                        }

                    }
                }
                else
                {
                    TextView gameText = new TextView(Context);

                    if (i == 1)
                    {
                        // Counts goal records ("1") with this period and team; a live game starts
                        // from "0", which AddGoalPeriod then raises.
                        gameText.Text = GameEnded ? (homeTeam ? Game.Events.Count(x => x[0] == "1" && x[1] == "1" && x[3] == Game.Home.ID.ToString()).ToString() : Game.Events.Count(x => x[0] == "1" && x[1] == "1" && x[3] == Game.Away.ID.ToString()).ToString()) : "0";
                    }
                    else if (i == 2)
                    {
                        gameText.Text = GameEnded ? (homeTeam ? Game.Events.Count(x => x[0] == "1" && x[1] == "2" && x[3] == Game.Home.ID.ToString()).ToString() : Game.Events.Count(x => x[0] == "1" && x[1] == "2" && x[3] == Game.Away.ID.ToString()).ToString()) : "0";
                    }
                    else
                    {
                        gameText.Text = GameEnded ? (homeTeam ? Game.Events.Count(x => x[0] == "1" && x[1] == "3" && x[3] == Game.Home.ID.ToString()).ToString() : Game.Events.Count(x => x[0] == "1" && x[1] == "3" && x[3] == Game.Away.ID.ToString()).ToString()) : "0";
                    }

                    gameText.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                    gameText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                    gameText.Gravity = GravityFlags.Center;

                    if (homeTeam)
                    {
                        HomeTeamBoxPeriodText.Add(gameText);

                        // The text view is added to the list first, so index i − 1 is the one just
                        // added.
                        teamScoreRow.AddView(HomeTeamBoxPeriodText[i - 1]);
                    }
                    else
                    {
                        AwayTeamBoxPeriodText.Add(gameText);

                        teamScoreRow.AddView(AwayTeamBoxPeriodText[i - 1]);
                    }
                }
            }

            layout.AddView(teamScoreRow);
        }

        /// <summary>
        /// One object[] per skater row, searched by ID when the replay updates a player's numbers.
        /// </summary>
        List<object[]> StatsTextViewsHome { get; set; }

        List<object[]> StatsTextViewsAway { get; set; }

        /// <summary>
        /// Builds one team's stats table (name, G, A, PTS, S) for skaters with OnLineUp, sorted by
        /// last name and followed by the goalie line. The number views of each row are stored in an
        /// object[] so the replay can update them: [0] skater ID, [1] G, [2] A, [3] PTS, [4] S. A
        /// finished game fills the numbers from the records; a live one starts them at 0.
        /// </summary>
        void GetPlayerStats(LinearLayout layout, bool home)
        {
            if (home)
            {
                StatsTextViewsHome = new List<object[]>();
            }
            else
            {
                StatsTextViewsAway = new List<object[]>();
            }

            Team team = home ? Game.Home : Game.Away;

            LinearLayout header = new LinearLayout(Context);

            header.SetBackgroundColor(Android.Graphics.Color.White);

            header.Orientation = Orientation.Vertical;

            header.SetPadding(10, 10, 10, 10);

            LinearLayout teamWrapper = new LinearLayout(Context);

            teamWrapper.Orientation = Orientation.Horizontal;

            teamWrapper.SetPadding(0, 10, 0, 10);

            teamWrapper.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);

            teamWrapper.SetGravity(GravityFlags.CenterVertical);

            ImageView logo = LayoutFactory.ImageViewBuilder(View.Context, team.ID, new LinearLayout.LayoutParams(80, 80), false);

            TextView name = new TextView(Context);

            name.SetTextSize(Android.Util.ComplexUnitType.Sp, 18f);

            name.SetTypeface(name.Typeface, TypefaceStyle.Bold);

            name.Text = "\t" + team.City;

            teamWrapper.AddView(logo);

            teamWrapper.AddView(name);

            header.AddView(teamWrapper);

            string[] periodText = { "NAME", "G", "A", "PTS", "S" };

            // The name column gets 32 and each number column 17, so 32 + 4 × 17 = 100 matches the
            // WeightSum.
            int[] periodWeight = { 32, 17, 17, 17, 17 };

            LinearLayout stats = new LinearLayout(Context);

            stats.Orientation = Orientation.Horizontal;

            stats.SetPadding(0, 5, 0, 5);

            stats.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);

            stats.SetGravity(GravityFlags.CenterVertical);

            stats.SetBackgroundColor(new Android.Graphics.Color(224,224,224));

            stats.WeightSum = 100;

            for (int i = 0; i < periodText.Length; i++)
            {
                TextView headerText = new TextView(Context);

                headerText.SetTypeface(headerText.Typeface, TypefaceStyle.Bold);

                headerText.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                headerText.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                headerText.Text = periodText[i];

                if (i == 0)
                {
                    headerText.SetPadding(10, 0, 0, 0);

                    headerText.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                }
                else
                    headerText.Gravity = GravityFlags.Center;

                stats.AddView(headerText);
            }

            layout.AddView(header);

            layout.AddView(stats);

            int i1 = 0;

            var sp = new List<string[]>();

            var splay = new List<string[]>();

            var sshot = new List<string[]>();

            if (GameEnded)
            {
                splay = home ? Game.Events.Where(x => x[0] == "1" && x[3] == Game.Home.ID.ToString()).ToList() : Game.Events.Where(x => x[0] == "1" && x[3] == Game.Away.ID.ToString()).ToList();

                sshot = home ? Game.Events.Where(x => x[0] == "0" && x[3] == Game.Home.ID.ToString()).ToList() : Game.Events.Where(x => x[0] == "0" && x[3] == Game.Away.ID.ToString()).ToList();

                sp = home ? Game.Events.Where(x => x[0] == "1" && x[3] == Game.Home.ID.ToString()).ToList() : Game.Events.Where(x => x[0] == "1" && x[3] == Game.Away.ID.ToString()).ToList();
            }

            // Skaters without OnLineUp get no row, so UpdatePlayerStatsLine finds nothing for them
            // and skips them.
            foreach (var skater in (home ? SkaterHome : SkaterAway).Where(x => x.OnLineUp).OrderBy(x=>x.LastName))
            {
                var score = new object[6];

                score[0] = skater.ID;

                Android.Graphics.Color color = i1 % 2 == 0 ? new Android.Graphics.Color(239, 239, 231) : new Android.Graphics.Color(246, 247, 239);

                LinearLayout rowStats = new LinearLayout(Context);

                rowStats.Orientation = Orientation.Horizontal;

                rowStats.SetPadding(0, 15, 0, 15);

                rowStats.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);

                rowStats.SetGravity(GravityFlags.CenterVertical);

                rowStats.SetBackgroundColor(color);

                rowStats.WeightSum = 100;

                // The lambda captures the foreach variable skater, which C# creates anew for each
                // iteration, so each row opens its own player's card; a long press does the same.
                rowStats.Click += (sender, e) =>
                {
                    PlayerStats_Click(sender, e, skater.ID);
                };

                rowStats.LongClick += (sender, e) =>
                {
                    PlayerStats_Click(sender, e, skater.ID);
                };

                int goal = 0;

                int assist = 0;

                int shot = 0;

                if (GameEnded)
                {
                    // Goals are goal records in which this skater comes first in the ID list.
                    goal = sp.Count(x => x[4].Split(';')[0] == skater.ID.ToString());

                    foreach (var gameEvent in splay)
                    {
                        foreach (var e in gameEvent[4].Split(";"))
                        {
                            if (e == skater.ID.ToString())
                            {
                                assist = assist + 1;
                            }
                        }
                    }

                    // Assists are all of the skater's appearances in goal records minus the goals.
                    // For example, someone listed in three goal records and first in one gets G 1,
                    // A 2, PTS 3.
                    assist = assist - goal;

                    // Shots add goals to shot records, as the header does.
                    shot = goal + sshot.Count(x => x[4] == skater.ID.ToString());
                }

                for (int i = 0; i < periodText.Length; i++)
                {
                    TextView textView = new TextView(Context);

                    textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                    textView.Gravity = GravityFlags.Center;

                    textView.LayoutParameters = new LinearLayout.LayoutParams(0, -2, periodWeight[i]);

                    textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);

                    if (i == 0)
                    {
                        textView.Text = skater.ShortFirstName + skater.LastName;

                        textView.SetPadding(10, 0, 0, 0);

                        textView.Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
                    }
                    else if (i == 1)
                        textView.Text = goal.ToString();
                    else if (i == 2)
                        textView.Text = assist.ToString();
                    else if (i == 3)
                        textView.Text = (goal + assist).ToString();
                    else if (i == 4)
                    {
                        textView.Text = shot.ToString();
                    }

                    // Only the number columns are stored; index 0 of score holds the ID instead of
                    // the name view.
                    if (i > 0)
                    {
                        score[i] = textView;
                    }

                    rowStats.AddView(textView);
                }

                if (home)
                {
                    StatsTextViewsHome.Add(score);
                }
                else
                {
                    StatsTextViewsAway.Add(score);
                }

                i1++;

                layout.AddView(rowStats);
            }

            // The goalie line comes after the skater rows and is followed by a spacer Block.
            GetGoalieScoreLayout(layout, home);

            new Block(Context, layout, "");
        }

        /// <summary>
        /// Opens the player card activity, passing the ID as a string under the extra key "0".
        /// </summary>
        void PlayerStats_Click(object sender, EventArgs e, int id)
        {
            var intent = new Intent(Context, typeof(PlayerCardActivity));

            intent.PutExtra("0", id.ToString());

            Context.StartActivity(intent);
        }

        /// <summary>
        /// Builds the fixed 64 dp scoreboard as five equal columns, each with weight 1 out of 5:
        /// home logo, home score and shots, period and clock, away score and shots, away logo. The
        /// text views are kept in fields because the replay parses and rewrites them; a finished
        /// game starts them at the final values, a live one at 0, "Shot 0", "1st" and "20:00". The
        /// logo panels are kept for GoalAnimation.
        /// </summary>
        void GetHeader(LinearLayout layout)
        {
            LinearLayout headerLayout = new LinearLayout(View.Context, null, Resource.Layout.divider);

            headerLayout.Orientation = Orientation.Horizontal;

            headerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(64 * DP));

            headerLayout.WeightSum = 5;

            //Home Team Layout

            HomeTeamLogoLayout = new LinearLayout(Context);

            HomeTeamLogoLayout.SetBackgroundColor(Link.GetTeamColor(Game.Home.ID)[1]);

            HomeTeamLogoLayout.SetGravity(GravityFlags.Center);

            HomeTeamLogoLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            ImageView imageHome = LayoutFactory.ImageViewBuilder(View.Context, Game.Home.ID, new LinearLayout.LayoutParams(Convert.ToInt32(48 * DP), Convert.ToInt32(48 * DP)), false);

            HomeTeamLogoLayout.AddView(imageHome);

            headerLayout.AddView(HomeTeamLogoLayout);

            LinearLayout HomeTeamScoreLayout = new LinearLayout(Context);

            HomeTeamScoreLayout.SetGravity(GravityFlags.Center);

            HomeTeamScoreLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            HomeTeamScoreLayout.SetBackgroundColor(Android.Graphics.Color.White);

            HomeTeamScoreLayout.Orientation = Orientation.Vertical;

            HomeTeamScoreText = new TextView(View.Context);

            HomeTeamScoreText.Text = GameEnded ? Game.ScoreHome.ToString() : "0";

            HomeTeamScoreText.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);

            HomeTeamScoreText.SetTypeface(HomeTeamScoreText.Typeface, TypefaceStyle.Bold);

            HomeTeamScoreText.SetPadding(0, 0, 0, 15);

            HomeTeamScoreText.Gravity = GravityFlags.CenterHorizontal;

            HomeTeamScoreLayout.AddView(HomeTeamScoreText);

            HomeTeamShotText = new TextView(View.Context);

            // The "Shot N" form is parsed by splitting on its single space in RefreshPlayByPlay
            // and in the goalie line code, so the label has to stay one word followed by the
            // number.
            HomeTeamShotText.Text = GameEnded ? "Shot " + Game.ShotHome.ToString() : "Shot 0";

            HomeTeamShotText.Gravity = GravityFlags.CenterHorizontal;

            HomeTeamShotText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            HomeTeamScoreLayout.AddView(HomeTeamShotText);

            headerLayout.AddView(HomeTeamScoreLayout);

            //Period Layout

            PeriodLayout = new LinearLayout(Context);

            PeriodLayout.SetGravity(GravityFlags.Center);

            PeriodLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            PeriodLayout.Orientation = Orientation.Vertical;

            PeriodLayout.SetBackgroundColor(Android.Graphics.Color.White);

            TextPeriod = new TextView(View.Context);

            TextPeriod.Text = GameEnded ? Game.OT ? "OT" : "3rd" : "1st";

            TextPeriod.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            TextPeriod.Gravity = GravityFlags.Center;

            TextPeriod.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            TextPeriod.SetTypeface(TextPeriod.Typeface, TypefaceStyle.Bold);

            PeriodLayout.AddView(TextPeriod);

            TextTimeLeft = new TextView(View.Context);

            TextTimeLeft.Text = GameEnded ? "Ended" : "20:00";

            TextTimeLeft.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            TextTimeLeft.Gravity = GravityFlags.Center;

            TextTimeLeft.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            PeriodLayout.AddView(TextTimeLeft);

            headerLayout.AddView(PeriodLayout);

            //Away Team Layout

            LinearLayout AwayTeamScoreLayout = new LinearLayout(Context);

            AwayTeamScoreLayout.SetGravity(GravityFlags.Center);

            AwayTeamScoreLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            AwayTeamScoreLayout.SetBackgroundColor(Android.Graphics.Color.White);

            AwayTeamScoreLayout.Orientation = Orientation.Vertical;

            AwayTeamScoreText = new TextView(View.Context);

            AwayTeamScoreText.Text = GameEnded ? Game.ScoreAway.ToString() : "0";

            AwayTeamScoreText.Gravity = GravityFlags.CenterHorizontal;

            AwayTeamScoreText.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);

            AwayTeamScoreText.SetTypeface(AwayTeamScoreText.Typeface, TypefaceStyle.Bold);

            AwayTeamScoreLayout.AddView(AwayTeamScoreText);

            AwayTeamShotText = new TextView(View.Context);

            AwayTeamShotText.Text = GameEnded ? "Shot " + Game.ShotAway.ToString() : "Shot 0";

            AwayTeamShotText.Gravity = GravityFlags.CenterHorizontal;

            AwayTeamShotText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            AwayTeamScoreLayout.AddView(AwayTeamShotText);

            headerLayout.AddView(AwayTeamScoreLayout);

            AwayTeamLogoLayout = new LinearLayout(Context);

            AwayTeamLogoLayout.SetBackgroundColor(Link.GetTeamColor(Game.Away.ID)[1]);

            AwayTeamLogoLayout.SetGravity(GravityFlags.Center);

            AwayTeamLogoLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            ImageView imageAway = LayoutFactory.ImageViewBuilder(View.Context, Game.Away.ID, new LinearLayout.LayoutParams(Convert.ToInt32(48 * DP), Convert.ToInt32(48 * DP)), false);

            AwayTeamLogoLayout.AddView(imageAway);

            headerLayout.AddView(AwayTeamLogoLayout);

            layout.AddView(headerLayout);
        }

        /// <summary>
        /// Builds the tab row with BOX SCORE, PLAY BY PLAY and PLAYER STATS in that visual order,
        /// each with a 6 dp bar in the primary colour under its label that marks the selection.
        /// Clicks pass the tab number (1 box score, 2 play-by-play, 3 player stats) and all three
        /// bars to TabClick_Click.
        /// </summary>
        void GetTabs(LinearLayout layout)
        {
            LinearLayout tabLayout = new LinearLayout(View.Context, null, Resource.Layout.divider);

            tabLayout.Orientation = Orientation.Horizontal;

            tabLayout.WeightSum = 3;

            LinearLayout pbpLayout = new LinearLayout(Context);

            pbpLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            pbpLayout.Orientation = Orientation.Vertical;

            pbpLayout.SetBackgroundColor(Android.Graphics.Color.White);

            TextView pbpText = new TextView(Context);

            pbpText.Text = "PLAY BY PLAY";

            pbpText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            pbpText.Gravity = GravityFlags.Center;

            pbpText.SetTextColor(Android.Graphics.Color.Black);

            pbpText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(26 * DP));

            LinearLayout playbyplayBottom = new LinearLayout(Context);

            playbyplayBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(6 * DP));

            playbyplayBottom.SetBackgroundColor(Link.PrimaryColor);

            playbyplayBottom.Visibility = ViewStates.Invisible;

            pbpLayout.AddView(pbpText);

            pbpLayout.AddView(playbyplayBottom);

            LinearLayout boxLayout = new LinearLayout(Context);

            boxLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            boxLayout.Orientation = Orientation.Vertical;

            boxLayout.SetBackgroundColor(Android.Graphics.Color.White);


            TextView boxText = new TextView(Context);

            boxText.Text = "BOX SCORE";

            boxText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            boxText.SetTextColor(Android.Graphics.Color.Black);

            boxText.Gravity = GravityFlags.Center;

            boxText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(26 * DP));

            LinearLayout boxScoreBottom = new LinearLayout(Context);

            boxScoreBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(6 * DP));

            boxScoreBottom.SetBackgroundColor(Link.PrimaryColor);

            // Only the box-score bar starts visible, matching the tab that Build1 shows first
            // after SetGameView.
            boxScoreBottom.Visibility = ViewStates.Visible;

            boxLayout.AddView(boxText);

            boxLayout.AddView(boxScoreBottom);

            LinearLayout teamLayout = new LinearLayout(Context);

            teamLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            teamLayout.Orientation = Orientation.Vertical;

            teamLayout.SetBackgroundColor(Android.Graphics.Color.White);

            TextView teamText = new TextView(Context);

            teamText.Text = "PLAYER STATS";

            teamText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            teamText.SetTextColor(Android.Graphics.Color.Black);

            teamText.Gravity = GravityFlags.Center;

            teamText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(26 * DP));

            LinearLayout teamBottom = new LinearLayout(Context);

            teamBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(6 * DP));

            teamBottom.SetBackgroundColor(Link.PrimaryColor);

            teamBottom.Visibility = ViewStates.Invisible;

            teamLayout.AddView(teamText);

            teamLayout.AddView(teamBottom);

            tabLayout.AddView(boxLayout);

            tabLayout.AddView(pbpLayout);

            tabLayout.AddView(teamLayout);

            layout.AddView(tabLayout);

            //Divider

            var divider = new LinearLayout(View.Context, null, Resource.Layout.divider);

            divider.SetBackgroundColor(Android.Graphics.Color.LightGray);

            divider.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 2);

            layout.AddView(divider);

            // Click Event

            boxLayout.Click += delegate
            {
                // The bars are always passed in the same order (box score, play-by-play, stats),
                // which TabClick_Click expects.
                TabClick_Click(1, boxScoreBottom, playbyplayBottom, teamBottom);
            };

            pbpLayout.Click += delegate
            {
                TabClick_Click(2, boxScoreBottom, playbyplayBottom, teamBottom);
            };

            teamLayout.Click += delegate
            {
                TabClick_Click(3, boxScoreBottom, playbyplayBottom, teamBottom);
            };
        }

        /// <summary>
        /// Builds the period selector for the play-by-play tab. The row's weights add up to 12:
        /// three tabs of 4 each for regulation, or 3 each plus the OT tab when a finished game went
        /// to overtime; SetOvertime applies the same change during a replay. The bars are kept in
        /// fields for PeriodTabClick_Click, and each tab passes its period number, with OT as 4.
        /// </summary>
        void GetPeriodTabs(LinearLayout layout)
        {
            bool ot = false;

            if (GameEnded)
            {
                if (Game.OT)
                {
                    ot = true;
                }
            }

            LinearLayout tabLayout = new LinearLayout(View.Context, null, Resource.Layout.divider);

            tabLayout.Orientation = Orientation.Horizontal;

            tabLayout.WeightSum = 12;

            float weight = ot ? 3 : 4;

            TabOne = new LinearLayout(Context);

            TabOne.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, weight);

            TabOne.Orientation = Orientation.Vertical;

            TabOne.SetBackgroundColor(Android.Graphics.Color.White);

            TextView periodOneText = new TextView(Context);

            periodOneText.Text = "1st";

            periodOneText.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            periodOneText.SetTextColor(Android.Graphics.Color.Black);

            periodOneText.Gravity = GravityFlags.Center;

            periodOneText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(28 * DP));

            OneBottom = new LinearLayout(Context);

            OneBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(4 * DP));

            OneBottom.SetBackgroundColor(Link.PrimaryColor);

            TabOne.AddView(periodOneText);

            TabOne.AddView(OneBottom);

            TabTwo = new LinearLayout(Context);

            TabTwo.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, weight);

            TabTwo.Orientation = Orientation.Vertical;

            TabTwo.SetBackgroundColor(Android.Graphics.Color.White);

            TextView periodTwoText = new TextView(Context);

            periodTwoText.Text = "2nd";

            periodTwoText.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            periodTwoText.Gravity = GravityFlags.Center;

            periodTwoText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(28 * DP));

            periodTwoText.SetTextColor(Android.Graphics.Color.Black);

            TwoBottom = new LinearLayout(Context);

            TwoBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(4 * DP));

            TwoBottom.SetBackgroundColor(Link.PrimaryColor);

            TwoBottom.Visibility = ViewStates.Invisible;

            TabTwo.AddView(periodTwoText);

            TabTwo.AddView(TwoBottom);

            TabThree = new LinearLayout(Context);

            TabThree.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, weight);

            TabThree.Orientation = Orientation.Vertical;

            TabThree.SetBackgroundColor(Android.Graphics.Color.White);

            TextView periodThreeText = new TextView(Context);

            periodThreeText.Text = "3rd";

            periodThreeText.SetTextSize(Android.Util.ComplexUnitType.Sp, 15);

            periodThreeText.SetTextColor(Android.Graphics.Color.Black);

            periodThreeText.Gravity = GravityFlags.Center;

            periodThreeText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(28 * DP));

            ThreeBottom = new LinearLayout(Context);

            ThreeBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(4 * DP));

            ThreeBottom.SetBackgroundColor(Link.PrimaryColor);

            ThreeBottom.Visibility = ViewStates.Invisible;

            TabThree.AddView(periodThreeText);

            TabThree.AddView(ThreeBottom);

            OtTab = new LinearLayout(Context);

            OtTab.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 3);

            OtTab.Orientation = Orientation.Vertical;

            OtTab.SetBackgroundColor(Android.Graphics.Color.White);

            TextView OtText = new TextView(Context);

            OtText.Text = "OT";

            OtText.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            OtText.SetTextColor(Android.Graphics.Color.Black);

            OtText.Gravity = GravityFlags.Center;

            OtText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(26 * DP));

            OtBottom = new LinearLayout(Context);

            OtBottom.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(6 * DP));

            OtBottom.SetBackgroundColor(Link.PrimaryColor);

            OtBottom.Visibility = ViewStates.Invisible;

            OtTab.AddView(OtText);

            OtTab.AddView(OtBottom);

            // The OT tab is only visible at build time for a finished game that went to overtime.
            OtTab.Visibility = ot ? ViewStates.Visible : ViewStates.Gone;

            tabLayout.AddView(TabOne);

            tabLayout.AddView(TabTwo);

            tabLayout.AddView(TabThree);

            tabLayout.AddView(OtTab);

            layout.AddView(tabLayout);

            // Click Event

            TabOne.Click += delegate
            {
                PeriodTabClick_Click(1);
            };

            TabTwo.Click += delegate
            {
                PeriodTabClick_Click(2);
            };

            TabThree.Click += delegate
            {
                PeriodTabClick_Click(3);
            };

            OtTab.Click += delegate
            {
                PeriodTabClick_Click(4);
            };
        }

        //1 is boxScore, 2 is PlayByPlay, 3 is PlayerStats

        void TabClick_Click(int activeTab, LinearLayout one, LinearLayout two, LinearLayout three)
        {
            // Shows one of the three tab bodies and its bar and hides the other two; ActiveTab is
            // stored so Build1 can restore the same tab. Any value other than 1 to 3 only updates
            // ActiveTab.
            ActiveTab = activeTab;

            if (activeTab == 1)
            {
                BoxScoreLayout.Visibility = ViewStates.Visible;

                PlayByPlayLayoutContainer.Visibility = ViewStates.Gone;

                PlayerStatsLayout.Visibility = ViewStates.Gone;

                one.Visibility = ViewStates.Visible;

                two.Visibility = ViewStates.Invisible;

                three.Visibility = ViewStates.Invisible;

            }
            else if (activeTab == 2)
            {
                BoxScoreLayout.Visibility = ViewStates.Gone;

                PlayByPlayLayoutContainer.Visibility = ViewStates.Visible;

                PlayerStatsLayout.Visibility = ViewStates.Gone;

                one.Visibility = ViewStates.Invisible;

                two.Visibility = ViewStates.Visible;

                three.Visibility = ViewStates.Invisible;
            }
            else if (activeTab == 3)
            {
                BoxScoreLayout.Visibility = ViewStates.Gone;

                PlayByPlayLayoutContainer.Visibility = ViewStates.Gone;

                PlayerStatsLayout.Visibility = ViewStates.Visible;

                one.Visibility = ViewStates.Invisible;

                two.Visibility = ViewStates.Invisible;

                three.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shows one period's play-by-play section and its bar and hides the others; the replay
        /// calls it when the period changes, so the list follows the clock. Values outside 1 to 4
        /// only set ActivePeriod.
        /// </summary>
        void PeriodTabClick_Click(int period)
        {
            ActivePeriod = period;

            if (period == 1)
            {
                OneBottom.Visibility = ViewStates.Visible;

                TwoBottom.Visibility = ViewStates.Invisible;

                ThreeBottom.Visibility = ViewStates.Invisible;

                OtBottom.Visibility = ViewStates.Invisible;

                FirstPeriodPlayByPlay.Visibility = ViewStates.Visible;

                SecondPeriodPlayByPlay.Visibility = ViewStates.Gone;

                ThirdPeriodPlayByPlay.Visibility = ViewStates.Gone;

                OtPeriodPlayByPlay.Visibility = ViewStates.Gone;
            }
            else if (period == 2)
            {
                OneBottom.Visibility = ViewStates.Invisible;

                TwoBottom.Visibility = ViewStates.Visible;

                ThreeBottom.Visibility = ViewStates.Invisible;

                OtBottom.Visibility = ViewStates.Invisible;

                FirstPeriodPlayByPlay.Visibility = ViewStates.Gone;

                SecondPeriodPlayByPlay.Visibility = ViewStates.Visible;

                ThirdPeriodPlayByPlay.Visibility = ViewStates.Gone;

                OtPeriodPlayByPlay.Visibility = ViewStates.Gone;
            }
            else if (period == 3)
            {
                OneBottom.Visibility = ViewStates.Invisible;

                TwoBottom.Visibility = ViewStates.Invisible;

                ThreeBottom.Visibility = ViewStates.Visible;

                OtBottom.Visibility = ViewStates.Invisible;

                FirstPeriodPlayByPlay.Visibility = ViewStates.Gone;

                SecondPeriodPlayByPlay.Visibility = ViewStates.Gone;

                ThirdPeriodPlayByPlay.Visibility = ViewStates.Visible;

                OtPeriodPlayByPlay.Visibility = ViewStates.Gone;
            }
            else if (period == 4)
            {
                OneBottom.Visibility = ViewStates.Invisible;

                TwoBottom.Visibility = ViewStates.Invisible;

                ThreeBottom.Visibility = ViewStates.Invisible;

                OtBottom.Visibility = ViewStates.Visible;

                FirstPeriodPlayByPlay.Visibility = ViewStates.Gone;

                SecondPeriodPlayByPlay.Visibility = ViewStates.Gone;

                ThirdPeriodPlayByPlay.Visibility = ViewStates.Gone;

                OtPeriodPlayByPlay.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Raises the numbers in a team's stats rows for one newly reached record. For a shot (0)
        /// the player's S goes up. For a goal (1) each listed player that has a row gets +1 PTS,
        /// with the first one, the scorer, also getting +1 G and +1 S and the rest +1 A. IDs
        /// without a row are skipped silently.
        /// </summary>
        void UpdatePlayerStatsLine(string playerId, int gameEvent, bool home)
        {
            //1 for goal, 0 for shot

            List<object[]> teamArray = home ? StatsTextViewsHome : StatsTextViewsAway;

            if (gameEvent == 0)
            {
                foreach (var score in teamArray)
                {
                    if ((int)score[0] == Convert.ToInt32(playerId))
                    {
                        TextView textview = (TextView)score[4];

                        textview.Text = plusOne(textview.Text);

                        return;
                    }
                }
            }
            else if (gameEvent == 1)
            {
                string[] ids = playerId.Split(';');

                for (int i = 0; i < ids.Length; i++)
                {
                    foreach (var score in teamArray)
                    {
                        if ((int)score[0] == Convert.ToInt32(ids[i]))
                        {
                            TextView textview = (TextView)score[3];

                            textview.Text = plusOne(textview.Text);


                            // The scorer's S also rises, because goals count as shots everywhere
                            // in this screen.
                            if (i == 0)
                            {
                                textview = (TextView)score[1];

                                textview.Text = plusOne(textview.Text);

                                textview = (TextView)score[4];

                                textview.Text = plusOne(textview.Text);
                            }
                            else
                            {
                                textview = (TextView)score[2];

                                textview.Text = plusOne(textview.Text);
                            }

                            // Each ID is applied to its first matching row only.
                            break;
                        }
                    }
                }
            }
            else if (gameEvent == 2)
            {
                foreach (var score in teamArray)
                {
                    if ((int)score[0] == Convert.ToInt32(playerId))
                    {
                        TextView textview = (TextView)score[5];

                        textview.Text = plusOne(textview.Text);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the text as an integer and returns it plus one; non-numeric text makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        string plusOne(string text)
        {
            return (Convert.ToInt32(text) + 1).ToString();
        }

        /// <summary>
        /// Reveals each still-hidden event the clock has reached and applies its effect once, since
        /// a visible row marks an applied event. A newly reached goal rewinds TimeLeft to one
        /// second below the goal time, so later events fail the due test and wait for a later pass.
        /// The indices of the goals are returned for StartButtonClick.
        /// </summary>
        List<int> RefreshPlayByPlay(bool updateUI)
        {
            List<int> goalIds = new List<int>();

            int i = 0;

            foreach (string[] gameEvent in Events)
            {
                bool home = gameEvent[3] == Game.Home.ID.ToString();

                // An event is due when its clock is at or above TimeLeft and its period is not
                // after Period. The period test matters for overtime, because rebased overtime
                // clocks of 1200 or less would otherwise look due during the third period.
                if (Math.Abs(Convert.ToInt32(gameEvent[2])) >= TimeLeft && Convert.ToInt16(gameEvent[1]) <= Period)
                {
                    if (gameEvent[0] == "1" && EventSingleLayouts[i].Visibility == ViewStates.Gone && updateUI)
                    {
                        // For example, a goal at 2410 found with the clock at 2370 sets TimeLeft
                        // to 2409, and the display shows 00:09, the moment after the goal.
                        TimeLeft = Math.Abs(Convert.ToInt32(gameEvent[2]));

                        TimeLeft = TimeLeft - 1;

                        TextTimeLeft.Text = GetTimeString(TimeLeft);

                        // A goal also counts as a shot on the header.
                        int shot = Convert.ToInt32((home ? HomeTeamShotText : AwayTeamShotText).Text.Split(' ')[1]);

                        if (home)
                        {
                            HomeTeamShotText.Text = "Shot " + (shot + 1);
                        }
                        else
                        {
                            AwayTeamShotText.Text = "Shot " + (shot + 1);
                        }

                        UpdatePlayerStatsLine(gameEvent[4], 1, home);

                        // The scoring side's goalie line is refreshed here; StartButtonClick
                        // refreshes both lines again after the score text changes.
                        UpdateGoalieStats(home);

                        // Indices refer to Events, so StartButtonClick can read the goal record
                        // directly.
                        goalIds.Add(i);
                    }
                    else if (gameEvent[0] == "0" && updateUI && EventSingleLayouts[i].Visibility == ViewStates.Gone)
                    {
                        int shot = Convert.ToInt32((home ? HomeTeamShotText : AwayTeamShotText).Text.Split(' ')[1]);

                        if (home)
                        {
                            HomeTeamShotText.Text = "Shot " + (shot + 1);
                        }
                        else
                        {
                            AwayTeamShotText.Text = "Shot " + (shot + 1);
                        }

                        UpdatePlayerStatsLine(gameEvent[4], 0, home);

                        UpdateGoalieStats(home);
                    }
                    else if (gameEvent[0] == "2" && updateUI && EventSingleLayouts[i].Visibility == ViewStates.Gone)
                    {
                        UpdatePlayerStatsLine(gameEvent[4], 2, home);
                    }

                    // The reveal test uses the possibly rewound TimeLeft, so the goal itself (2410
                    // ≥ 2409) is shown while events after it stay hidden.
                    if (Math.Abs(Convert.ToInt16(gameEvent[2])) >= TimeLeft && EventSingleLayouts[i].Visibility == ViewStates.Gone)
                    {
                        EventSingleLayouts[i].Visibility = ViewStates.Visible;
                    }
                }

                i++;
            }

            return goalIds;
        }

        /// <summary>
        /// Adds the Time/Play column header; its weights of 0.15 and 0.75 match the event rows
        /// built by GetSingleEvent.
        /// </summary>
        void GetPlayByPlayHeader(LinearLayout layout)
        {
            LinearLayout headerLayout = new LinearLayout(View.Context, null, Resource.Layout.divider);

            headerLayout.Orientation = Orientation.Horizontal;

            headerLayout.WeightSum = 1;

            headerLayout.SetBackgroundColor(Android.Graphics.Color.White);

            headerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Convert.ToInt32(DP * 28));

            TextView Time = new TextView(Context);

            Time.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            Time.Text = "Time";

            Time.SetTypeface(Time.Typeface, TypefaceStyle.Bold);

            Time.Gravity = GravityFlags.Center;

            Time.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .15f);

            TextView Play = new TextView(Context);

            Play.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            Play.Text = "Play";

            Play.SetTypeface(Time.Typeface, TypefaceStyle.Bold);

            Play.Gravity = GravityFlags.CenterVertical;

            Play.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .75f);

            headerLayout.AddView(Time);

            headerLayout.AddView(Play);

            var diver = new LinearLayout(View.Context, null, Resource.Layout.divider);

            diver.SetBackgroundColor(Android.Graphics.Color.LightGray);

            diver.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 2);

            layout.AddView(headerLayout);

            layout.AddView(diver);
        }

        /// <summary>
        /// Sorts the prepared event rows into four period sections by the record's period field,
        /// keeping Events order, and stacks them; only the first period section starts visible. It
        /// relies on EventSingleLayouts having the same order and length as Events, and a record
        /// with any other period value gets no place.
        /// </summary>
        void GetEventList(LinearLayout layout)
        {
            // Only empties the previous container; a new one is created right after.
            if (PlayByPlayLayout != null)
            {
                PlayByPlayLayout.RemoveAllViews();
            }

            PlayByPlayLayout = new LinearLayout(View.Context, null, Resource.Layout.divider);

            PlayByPlayLayout.Orientation = Orientation.Vertical;

            PlayByPlayLayout.WeightSum = 1;

            PlayByPlayLayout.SetBackgroundColor(Android.Graphics.Color.White);

            FirstPeriodPlayByPlay = new LinearLayout(View.Context);

            FirstPeriodPlayByPlay.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            FirstPeriodPlayByPlay.Orientation = Orientation.Vertical;

            SecondPeriodPlayByPlay = new LinearLayout(View.Context);

            SecondPeriodPlayByPlay.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            SecondPeriodPlayByPlay.Orientation = Orientation.Vertical;

            ThirdPeriodPlayByPlay = new LinearLayout(View.Context);

            ThirdPeriodPlayByPlay.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            ThirdPeriodPlayByPlay.Orientation = Orientation.Vertical;

            OtPeriodPlayByPlay = new LinearLayout(View.Context);

            OtPeriodPlayByPlay.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            OtPeriodPlayByPlay.Orientation = Orientation.Vertical;

            for (int i = 0; i < Events.Count; i++)
            {
                if (Events[i][1] == "1")
                {
                    FirstPeriodPlayByPlay.AddView(EventSingleLayouts[i]);
                }
                else if (Events[i][1] == "2")
                {
                    SecondPeriodPlayByPlay.AddView(EventSingleLayouts[i]);
                }
                else if (Events[i][1] == "3")
                {
                    ThirdPeriodPlayByPlay.AddView(EventSingleLayouts[i]);
                }
                else if (Events[i][1] == "4")
                {
                    OtPeriodPlayByPlay.AddView(EventSingleLayouts[i]);
                }
            }

            PlayByPlayLayout.AddView(FirstPeriodPlayByPlay);

            PlayByPlayLayout.AddView(SecondPeriodPlayByPlay);

            PlayByPlayLayout.AddView(ThirdPeriodPlayByPlay);

            PlayByPlayLayout.AddView(OtPeriodPlayByPlay);

            // The replay and the period tabs reveal the later sections through
            // PeriodTabClick_Click.
            SecondPeriodPlayByPlay.Visibility = ViewStates.Gone;

            ThirdPeriodPlayByPlay.Visibility = ViewStates.Gone;

            OtPeriodPlayByPlay.Visibility = ViewStates.Gone;

            layout.AddView(PlayByPlayLayout);
        }

        /// <summary>
        /// Builds one play-by-play row with the period clock, the team logo and a text. Shots read
        /// "Shot taken by …" and goals "Goal scored by …" in bold; other kinds, or a first ID not
        /// in that side's roster list, give an empty text. The row is hidden for a live game so
        /// RefreshPlayByPlay can reveal it when due, and visible for a finished one; pair picks one
        /// of two alternating backgrounds.
        /// </summary>
        LinearLayout GetSingleEvent(string[] data, bool pair)
        {
            //0=shot, 1=Goal

            bool home = data[3] == Game.Home.ID.ToString();

            Team team = home ? Game.Home : Game.Away;

            string text = "";

            // Only the first ID in the list names the row, which for a goal is the scorer.
            string id = ((Object)data[4].Split(";")[0]).ToString();

            Skater s = (home ? SkaterHome : SkaterAway).FirstOrDefault(x => x.ID.ToString() == id);

            TextView TextEvent = new TextView(Context);

            if (data[0] == "0" && s != null)
            {
                text = "Shot taken by " + s.FirstName + " " + s.LastName;
            }
            else if (data[0] == "1" && s != null)
            {
                text = "Goal scored by " + s.FirstName + " " + s.LastName;

                TextEvent.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
            }

            LinearLayout temp = new LinearLayout(this.Context)
            {
                Orientation = Orientation.Horizontal,
                WeightSum = 1,
            };

            temp.Visibility = GameEnded ? ViewStates.Visible : ViewStates.Gone;

            temp.SetBackgroundColor(pair ? new Android.Graphics.Color(239, 239, 231) : new Android.Graphics.Color(246, 247, 239));

            temp.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            temp.WeightSum = 1;

            temp.SetPadding(10, 15, 10, 15);

            temp.SetGravity(GravityFlags.CenterVertical);

            TextView TextTime = new TextView(Context);

            TextTime.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            // Math.Abs keeps the clock positive; overtime values were already rebased in
            // SetGameView before this row was made.
            TextTime.Text = GetTimeString(Math.Abs(Convert.ToInt32(data[2])));

            TextTime.Gravity = GravityFlags.Center;

            TextTime.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .15f);

            ImageView ImageLogo = LayoutFactory.ImageViewBuilder(View.Context, team.ID, new LinearLayout.LayoutParams(40, 40), true);

            TextEvent.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);

            TextEvent.Text = text;

            TextEvent.Gravity = GravityFlags.CenterVertical;

            TextEvent.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .75f);

            TextEvent.SetPadding(15, 0, 0, 0);

            temp.AddView(TextTime);

            temp.AddView(ImageLogo);

            temp.AddView(TextEvent);

            return temp;
        }

        /// <summary>
        /// Formats a game clock as the time left in the given period: 2400 is subtracted for period
        /// 1 and 1200 for period 2, while periods 3 and 4 use the value as is. For example, 2950 in
        /// period 1 gives 550, shown as 09:10; overtime values are already on their own countdown.
        /// </summary>
        string SecondToPeriodTime(int second, int period)
        {
            if (period == 1)
            {
                second = second - 2400;
            }
            else if (period == 2)
            {
                second = second - 1200;
            }

            // Whole minutes and leftover seconds, each padded to two digits below.
            int minutes = second / 60;

            int secondsLeft = second % 60;

            string temp1 = minutes.ToString();

            string temp2 = secondsLeft.ToString();

            if (minutes < 10)
            {
                temp1 = "0" + temp1;
            }

            if (secondsLeft < 10)
            {
                temp2 = "0" + temp2;
            }

            return temp1 + ":" + temp2;
        }

        /// <summary>
        /// Cycles SpeedRatio 1 → 2 → 4 → 0.5 → 1 and sets Speed to 60 seconds of game clock per
        /// tick times the ratio, giving 60, 120, 240 and 30. At x1 a 20-minute period takes 20
        /// quiet ticks of 800 ms, about 16 seconds plus any goal pauses.
        /// </summary>
        void UpdateSpeed()
        {
            if (SpeedRatio < 4)
                SpeedRatio = SpeedRatio * 2;
            else
                SpeedRatio = .5f;

            Speed = Convert.ToInt32(60 * SpeedRatio);
        }
    }
}
