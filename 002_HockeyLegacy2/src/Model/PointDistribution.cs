/*
 * Turns a finished game's final scores and shot totals into a play-by-play. It works out which
 * line and pair is on the ice each second, when each goal and shot happened, who scored, shot and
 * assisted, and who gets plus or minus credit. Calculate runs the steps in a fixed order: ice-time
 * tables (which also add to each skater's season or playoff time on ice), goal times, shot times,
 * scorers and shooters, then assists and event rows for each goal. Every pick of a scorer,
 * shooter, line or assister uses the same method: integer weights built from skater Offense and
 * player-type mixes are scaled to a 100-point chart, and IsWhatRange resolves them against a
 * League.Generator draw. Results are left in the public lists, and each team's goal, time and
 * assist lists line up by index.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Build one instance per game with the final totals, then call Calculate once. The skater,
    /// assist, Plus, Minus and Events lists are created in the constructor and only appended to, so
    /// a second Calculate call would add a second set of entries to them.
    /// </summary>
    class PointDistribution : IPointDistribution
    {
        #region FIELDS
        /// <summary>
        /// Each inner pair is the min and max passed to League.Generator.Next for one forward
        /// line's shift length in seconds, first line first. The ice-time builder draws one length
        /// per line per rotation.
        /// </summary>
        int[][] FowardIceTime = new int[][]{ new int[] { 40, 50 }, new int[] { 30, 45 }, new int[] { 25, 40 }, new int[] { 20, 30 } };
        /// <summary>
        /// Same as the forward ranges, but for the three defense pairs.
        /// </summary>
        int[][] DefenseIceTime = new int[][]{ new int[] { 35, 55 }, new int[] { 30, 45 }, new int[] { 25, 40 } };
        #endregion

        #region GAME EVENT WRAPPER
        private int ScoreHome { get; set; }
        private int ScoreAway { get; set; }
        private int ShotHome { get; set; }
        private int ShotAway { get; set; }
        private Team Home { get; set; }
        private Team Away { get; set; }
        private bool Playoff { get; set; }
        public List<int> GoalTimeHome { get; set; }
        public List<int> GoalTimeAway { get; set; }
        public List<int> ShotTimeHome { get; set; }
        public List<int> ShotTimeAway { get; set; }
        /// <summary>
        /// Each entry holds a 1-based line number (1 to 4 for forwards, 1 to 3 for pairs), so
        /// readers subtract 1 to get a lineup index. Valid indexes run from 0 to 3600.
        /// </summary>
        private int[] HomeFowardIceTime { get; set; } //ARRAY INDEXED BY SEC OF A GAME
        private int[] HomeDefenseIceTime { get; set; } //ARRAY INDEXED BY SEC OF A GAME
        private int[] AwayFowardIceTime { get; set; } //ARRAY INDEXED BY SEC OF A GAME
        private int[] AwayDefenseIceTime { get; set; } //ARRAY INDEXED BY SEC OF A GAME
        public List<Skater> ShotHomeList { get; set; }
        public List<Skater> ShotAwayList { get; set; }
        /// <summary>
        /// GoalHome[i] is the scorer of the goal at GoalTimeHome[i], and AssistHome[i] holds that
        /// goal's assisters. The away lists are matched the same way.
        /// </summary>
        public List<Skater> GoalHome { get; set; }
        public List<Skater> GoalAway { get; set; }
        public List<Skater[]> AssistHome { get; set; }
        public List<Skater[]> AssistAway { get; set; }
        /// <summary>
        /// These hold skater IDs, one entry for every skater on the ice for or against each goal,
        /// so a skater's ID repeats once per goal they were on for.
        /// </summary>
        public List<int> Plus { get; set; }
        public List<int> Minus { get; set; }
        private bool OT { get; set; }
        /// <summary>
        /// Shot rows are {"0", period, time, team ID, shooter ID}. Goal rows are {"1", period,
        /// time, team ID, "scorer;assister;assister", milestone text}.
        /// </summary>
        public List<string[]> Events { get; set; }

        /// <summary>
        /// scoreHome/scoreAway and shotHome/shotAway are game totals, and shot totals include
        /// goals. ot marks a game decided in overtime. The time lists and ice tables stay null
        /// until Calculate runs.
        /// </summary>
        public PointDistribution(int scoreHome, int scoreAway, int shotHome, int shotAway, Team home, Team away, bool playoff, bool ot)
        {
            ScoreHome = scoreHome;
            ScoreAway = scoreAway;
            ShotHome = shotHome;
            ShotAway = shotAway;
            Home = home;
            Away = away;
            Playoff = playoff;
            ShotAwayList = new List<Skater>();
            ShotHomeList = new List<Skater>();
            GoalHome = new List<Skater>();
            GoalAway = new List<Skater>();
            AssistHome = new List<Skater[]>();
            AssistAway = new List<Skater[]>();
            OT = ot;
            Plus = new List<int>();
            Minus = new List<int>();
            Events = new List<string[]>();
        }

        public void Calculate()
        {
            // The ice tables are built first. Building them also adds the seconds played to each
            // lined-up skater's season or playoff TimeOnIce, so the stat change happens on every
            // Calculate call.
            HomeFowardIceTime = SetFowardIceTime(Home);
            HomeDefenseIceTime = SetDefenseIceTime(Home);
            AwayFowardIceTime = SetFowardIceTime(Away);
            AwayDefenseIceTime = SetDefenseIceTime(Away);

            // Home goal times are drawn against an empty list, then away goal times are drawn to
            // avoid the home times. That is why home must come first.
            GoalTimeHome = SetGoalsTime(ScoreHome, ScoreHome > ScoreAway, new List<int>());
            GoalTimeAway = SetGoalsTime(ScoreAway, ScoreAway > ScoreHome, GoalTimeHome);
            // Shot times come after goal times because, in overtime, SetShotsTime reads both
            // GoalTime lists to find its earliest allowed time. Home shots avoid nothing from the
            // other team, while away shots avoid home shot times.
            ShotTimeHome = SetShotsTime(ShotHome, ScoreHome, null);
            ShotTimeAway = SetShotsTime(ShotAway, ScoreAway, ShotTimeHome);

            SetScorer(Home, ScoreHome, GoalHome);
            SetScorer(Away, ScoreAway, GoalAway);
            // The shot count passed here is shots minus goals, the same count SetShotsTime uses.
            // ShotHomeList[i] and ShotTimeHome[i] therefore describe the same shot in the loops
            // below.
            SetShoter(Home, ShotHome - ScoreHome, ShotHomeList);
            SetShoter(Away, ShotAway - ScoreAway, ShotAwayList);

            for (int i = 0; i < ShotHomeList.Count; i++)
            {
                Events.Add(new string[] { "0", GetPeriodFromTime(ShotTimeHome[i]).ToString(), ShotTimeHome[i].ToString(), Home.ID.ToString(), ShotHomeList[i].ID.ToString() });
            }

            for (int i = 0; i < ShotAwayList.Count; i++)
            {
                Events.Add(new string[] { "0", GetPeriodFromTime(ShotTimeAway[i]).ToString(), ShotTimeAway[i].ToString(), Away.ID.ToString(), ShotAwayList[i].ID.ToString() });
            }

            for (int i = 0; i < GoalHome.Count; i++)
            {
                // SetAssist also appends this goal's on-ice skaters to Plus and the opposing units
                // to Minus. It must run once per goal, in goal order.
                List<Skater> lstass = SetAssist(Home, i);
                string assistlist = GoalHome[i].ID.ToString();
                Skater[] lstasses = new Skater[lstass.Count];

                for (int j = 0; j < lstass.Count; j++)
                {
                    lstasses[j] = lstass[j];
                    assistlist += ";" + lstass[j].ID.ToString();
                }

                AssistHome.Add(lstasses);

                // plus counts how many goals in this team's list, up to and including index i,
                // were scored by the same skater. For example, a skater scoring goals 0 and 2 gets
                // plus 1 for the first and 2 for the second, so GetEvent can check each goal's
                // place in the career total.
                int plus = 0;
                for (int j = 0; j < GoalHome.Count(); j++)
                {
                    if (j <= i && GoalHome[j].ID == GoalHome[i].ID)
                    {
                        plus++;
                    }
                }
                // Home goals use the home team's ID and the scorer-first, semicolon-joined ID
                // string built above.
                Events.Add(new string[] { "1", GetPeriodFromTime(GoalTimeHome[i]).ToString(), GoalTimeHome[i].ToString(), Home.ID.ToString(), assistlist, GetEvent(GoalHome[i], plus) });
            }

            for (int i = 0; i < GoalAway.Count; i++)
            {
                List<Skater> lstass = SetAssist(Away, i);
                string assistlist = GoalAway[i].ID.ToString();
                Skater[] lstasses = new Skater[lstass.Count];

                for (int j = 0; j < lstass.Count; j++)
                {
                    lstasses[j] = lstass[j];
                    assistlist += ";" + lstass[j].ID.ToString();
                }

                AssistAway.Add(lstasses);

                int plus = 0;
                for (int j = 0; j < GoalAway.Count(); j++)
                {
                    if (j <= i && GoalAway[j].ID == GoalAway[i].ID)
                    {
                        plus++;
                    }
                }
                Events.Add(new string[] { "1", GetPeriodFromTime(GoalTimeAway[i]).ToString(), GoalTimeAway[i].ToString(), Away.ID.ToString(), assistlist, GetEvent(GoalAway[i], plus) });
            }

            // Only the event rows are dropped for regular-season games between two non-user teams.
            // Scorers, assists and plus/minus lists stay filled.
            if (Home.ID != League.USER_TEAM && Away.ID != League.USER_TEAM && !Playoff)
            {
                Events.Clear();
            }
        }

        /// <summary>
        /// Adds plus to the skater's career goal count and returns a milestone label when the sum
        /// is exactly 1, 100, 200, 500, 1000 or 2000. It returns an empty string for any other sum
        /// and for every playoff goal.
        /// </summary>
        private string GetEvent(Skater s, int plus)
        {
            string eve = "";

            if (Playoff == false)
            {
                if (s.GetCareerGoalsCount(Playoff) + plus == 1)
                {
                    eve = "1st Goal";
                }
                else if (s.GetCareerGoalsCount(Playoff) + plus == 100)
                {
                    eve = "100th Goal";
                }
                else if (s.GetCareerGoalsCount(Playoff) + plus == 200)
                {
                    eve = "200th Goal";
                }
                else if (s.GetCareerGoalsCount(Playoff) + plus == 500)
                {
                    eve = "500th Goal";
                }
                else if (s.GetCareerGoalsCount(Playoff) + plus == 1000)
                {
                    eve = "1000th Goal";
                }
                else if (s.GetCareerGoalsCount(Playoff) + plus == 2000)
                {
                    eve = "2000th Goal";
                }
            }

            return eve;
        }

        /// <summary>
        /// Larger time values come earlier in the game. Values above 2400 are period 1, 2400 down
        /// to 1201 are period 2, 1200 down to 1 are period 3, and zero or below (where overtime
        /// goals are stored as negatives) is period 4. For example, 1500 gives 2 and -90 gives 4.
        /// </summary>
        private int GetPeriodFromTime(int time)
        {
            int period = 1;

            if (time <= 240 * 10 && time > 240 * 5)
            {
                period = 2;
            }
            if (time <= 240 * 5 && time > 0)
            {
                period = 3;
            }
            else if (time <= 0)
            {
                period = 4;
            }

            return period;
        }

        #endregion

        #region POINTS CALCULATOR
        /// <summary>
        /// Draws 0 to 99 against buckets of 7, 20 and 73. A draw of 0–6 gives 0 assists, 7–26 gives
        /// 1, and 27–99 gives 2.
        /// </summary>
        public int GetNbPasse()
        {
            int res = League.Generator.Next(0, 100);
            int[] range = { 7, 20, 73 };
            return IsWhatRange(range, res);
        }

        /// <summary>
        /// scorerId is the goal's index in the team's goal list, not a skater ID. The candidate
        /// pool is the scorer's unit plus a partner unit picked by GetOnIce. All of them are
        /// credited a plus before the scorer is removed.
        /// </summary>
        public List<Skater> SetAssist(Team t, int scorerId)
        {
            Skater scorer = t.ID == Home.ID ? GoalHome[scorerId] : GoalAway[scorerId];
            List<Skater> assisters = new List<Skater>();
            List<Skater> lst = GetOnIce(t, scorer);

            int nbPasse = GetNbPasse();

            foreach (Skater s in lst)
            {
                this.Plus.Add(s.ID);
            }

            // Both indexes come from the scoring team's lineup. The forward is the first non-D
            // skater in the pool and the pair member is the first D, so the pool needs at least
            // one of each.
            int scoringLineIndex = GetLineID(lst.First(x => x.Position != Position.D), t.ID != Home.ID ? Away : Home);
            int scoringPairIndex = GetLineID(lst.First(x => x.Position == Position.D), t.ID != Home.ID ? Away : Home);

            // The opposing team's unit in the same slot (same line number, same pair number 4–6)
            // takes the minus. GetLineFromId returns copies, so AddRange does not change the
            // opponent's lineup.
            List<Skater> minusSkaters = GetLineFromId(scoringLineIndex, t.ID == Home.ID ? Away : Home);
            minusSkaters.AddRange(GetLineFromId(scoringPairIndex, t.ID == Home.ID ? Away : Home));

            foreach (Skater s in minusSkaters)
            {
                this.Minus.Add(s.ID);
            }

            // The pool is a copy made by GetOnIce, so removing the scorer, and later each
            // assister, only stops the same skater from being picked twice and leaves the lineup
            // untouched.
            lst.Remove(scorer);

            for (int i = 0; i < nbPasse; i++)
            {
                int[] pts = new int[lst.Count];

                for (int j = 0; j < lst.Count; j++)
                {
                    // Forwards get 1.1 times their OffensiveWeight and defensemen 0.9 times,
                    // rounded with Convert.ToInt32.
                    pts[j] = Convert.ToInt32(lst[j].OffensiveWeight * (lst[j].Position == Position.D ? 0.9f : 1.1f));
                }

                // The draw's upper bound is the unscaled OffensiveWeight sum while the buckets use
                // the scaled weights. A draw past the last bucket makes IsWhatRange return 0, so
                // the first remaining candidate gets the assist.
                int nb = lst.Sum(x => x.OffensiveWeight);
                int res = League.Generator.Next(0, nb);

                int range = IsWhatRange(pts, res);

                Skater assist = lst[range];
                assisters.Add(assist);
                lst.Remove(assist);
            }

            return assisters;
        }


        #region ICETIME

        /// <summary>
        /// Looks up the units on the ice for one team at a given second using the ice tables, so it
        /// needs Calculate's table step to have run first. A negative time (overtime) skips the
        /// tables and draws the line and pair with League.Generator.Next(0, 2).
        /// </summary>
        public List<Skater> GetOnIce(bool home, int time)
        {
            Team t = home ? Home : Away;
            int FWLine, DLine;
            if (time < 0)
            {
                FWLine = League.Generator.Next(0, 2);
                DLine = League.Generator.Next(0, 2);
            }
            else
            {
                if (home)
                {
                    // The tables store 1-based line numbers and GetLine/GetPair take 0-based
                    // indexes.
                    FWLine = HomeFowardIceTime[time] - 1;
                    DLine = HomeDefenseIceTime[time] - 1;
                }
                else
                {
                    FWLine = AwayFowardIceTime[time] - 1;
                    DLine = AwayDefenseIceTime[time] - 1;
                }


            }
            List<Skater> players = GetLine(t, FWLine).ToList();
            players.AddRange(GetPair(t, DLine).ToList());

            return players;
        }

        /// <summary>
        /// Returns 0–3 for forward lines and 4–6 for defense pairs, checked in that order, and -1
        /// when the skater is in none of them.
        /// </summary>
        private int GetLineID(Skater s, Team t)
        {
            int lineid = -1;

            if (t.LineUp.FirstLine.Contains(s))
            {
                lineid = 0;
            }
            else if (t.LineUp.SecondLine.Contains(s))
            {
                lineid = 1;
            }
            else if (t.LineUp.ThirdLine.Contains(s))
            {
                lineid = 2;
            }
            else if (t.LineUp.ForthLine.Contains(s))
            {
                lineid = 3;
            }
            else if (t.LineUp.FirstPair.Contains(s))
            {
                lineid = 4;
            }
            else if (t.LineUp.SecondPair.Contains(s))
            {
                lineid = 5;
            }
            else if (t.LineUp.ThirdPair.Contains(s))
            {
                lineid = 6;
            }

            return lineid;
        }

        /// <summary>
        /// Inverse of GetLineID: ids 0–3 give a copy of a forward line, 4–6 a copy of a pair, and
        /// any other id gives null.
        /// </summary>
        private List<Skater> GetLineFromId(int lineId, Team t)
        {
            List<Skater> lineup = null;

            if (lineId == 0)
            {
                lineup = t.LineUp.FirstLine.ToList();
            }
            else if (lineId == 1)
            {
                lineup = t.LineUp.SecondLine.ToList();
            }
            else if (lineId == 2)
            {
                lineup = t.LineUp.ThirdLine.ToList();
            }
            else if (lineId == 3)
            {
                lineup = t.LineUp.ForthLine.ToList();
            }
            else if (lineId == 4)
            {
                lineup = t.LineUp.FirstPair.ToList();
            }
            else if (lineId == 5)
            {
                lineup = t.LineUp.SecondPair.ToList();
            }
            else if (lineId == 6)
            {
                lineup = t.LineUp.ThirdPair.ToList();
            }

            return lineup;
        }

        /// <summary>
        /// Starts from the skater's own unit and adds one partner unit from the other group. A
        /// 3-player list is taken as a forward line and gets a pair added, while any other size
        /// gets a forward line added. Partners are weighted by the offensive weight times
        /// GetLineFactorAssist.
        /// </summary>
        public List<Skater> GetOnIce(Team t, Skater s)
        {
            int linenumber = GetLineID(s, t);
            List<Skater> players = null;

            if (linenumber <= 3)
            {
                players = GetLine(t, linenumber).ToList(); //forward line 
            }
            else
            {
                linenumber -= 4;
                players = GetPair(t, linenumber).ToList(); //defence line
            }

            // Worked example: pair weights 30, 20 and 12 with factors 1.4, 1.0 and 0.75 give 42,
            // 20 and 9, for a total of 71. Scaled to 100 these are 59, 28 and 12, and slot 0 is
            // then reset to 100-28-12=60. A draw of 0–59 picks the first pair, 60–87 the second
            // and 88–99 the third.
            if (players.Count == 3)
            {
                int[] oddsPass = new int[3];

                for (int i = 0; i < 3; i++)
                {
                    oddsPass[i] = Convert.ToInt32(GetLineOffensiveWeight(t, i + 4) * GetLineFactorAssist(i, false));
                }

                int chartTotal = oddsPass.Sum();

                for (int i = 0; i < 3; i++)
                {
                    oddsPass[i] = to100(oddsPass[i], chartTotal);
                }

                // to100 truncates, so the first slot takes the remainder and the chart sums to
                // exactly 100.
                oddsPass[0] = 100 - oddsPass[1] - oddsPass[2];

                int rndPass = League.Generator.Next(0, 100);

                int range = IsWhatRange(oddsPass, rndPass);

                players.AddRange(GetPair(t, range).ToList());
            }
            else //Other lines
            {
                // Same weighting over the four forward lines, with the forward assist factors (2,
                // 1.4, 1.1, 0.75).
                int[] oddsPass = new int[4];

                for (int i = 0; i < 4; i++)
                {
                    oddsPass[i] = Convert.ToInt32(GetLineOffensiveWeight(t, i) * GetLineFactorAssist(i, true));
                }

                int chartTotal = oddsPass.Sum();

                for (int i = 0; i < 4; i++)
                {
                    oddsPass[i] = to100(oddsPass[i], chartTotal);
                }

                oddsPass[0] = 100 - oddsPass[1] - oddsPass[2] - oddsPass[3];

                int rndPass = League.Generator.Next(0, 100);

                int range = IsWhatRange(oddsPass, rndPass);

                players.AddRange(GetLine(t, range).ToList());
            }

            return players;
        }

        /// <summary>
        /// Appends nbGoal scorers to goalList. For each goal it first chooses a forward line or a
        /// defense pair, then a unit from the matching 100-point chart, then a skater inside that
        /// unit. Line and pair charts are scaled separately, so each sums to 100 on its own.
        /// </summary>
        public void SetScorer(Team t, int nbGoal, List<Skater> goalList)
        {
            int linestart = 4;
            int[] oddsShot = new int[7];

            //Attribute odds for each line
            for (int i = 0; i < 4; i++)
            {
                oddsShot[i] = Convert.ToInt32(GetLineOffensiveWeight(t, i) * GetLineFactor(i, true));
            }

            //Attribute odds for each pair
            for (int i = 0; i < 3; i++)
            {
                oddsShot[linestart + i] = Convert.ToInt32(GetLineOffensiveWeight(t, i + linestart) * GetLineFactor(i, false));
            }

            //define ratio chart to 100
            int chartTotal = oddsShot.Take(4).Sum();

            // Only the four forward values are scaled against the forward total here. The pair
            // values are scaled against their own total next.
            for (int i = 0; i < 4; i++)
            {
                oddsShot[i] = to100(oddsShot[i], chartTotal);
            }

            //define ratio for the pairs
            int pairtotal = oddsShot[linestart] + oddsShot[linestart + 1] + oddsShot[linestart + 2];

            for (int i = 0; i < 3; i++)
            {
                oddsShot[linestart + i] = to100(oddsShot[linestart + i], pairtotal);
            }

            // Slot 0 of each chart takes what truncation left over, so each chart sums to exactly
            // 100.
            oddsShot[0] = 100 - oddsShot[1] - oddsShot[2] - oddsShot[3];
            oddsShot[4] = 100 - oddsShot[5] - oddsShot[6];
            int[] chartOffenseLine = new int[] { oddsShot[0], oddsShot[1], oddsShot[2], oddsShot[3] };
            int[] chartDefensePair = new int[] { oddsShot[4], oddsShot[5], oddsShot[6] };

            //Set probability for offense or defense
            int factordef = OffenseDefenseFactor(t);
            // The forward-heavier the team by OffenseDefenseFactor, the larger this bound. A
            // factor below 10 keeps 3, 10–19 gives 5, and 20 or more gives 7.
            int randOffenseDef = 3;

            if (factordef >= 10 && factordef < 20)
            {
                randOffenseDef = 5;
            }

            if (factordef >= 20)
            {
                randOffenseDef = 7;
            }


            for (int i = 0; i < nbGoal; i++)
            {
                // A defense pair is chosen only when League.Generator.Next(0, randOffenseDef)
                // returns 0, so a larger bound makes defense goals rarer.
                bool offenseDefense = League.Generator.Next(0, randOffenseDef) == 0 ? false : true;

                int rand = League.Generator.Next(0, 100);
                int range = IsWhatRange(offenseDefense ? chartOffenseLine : chartDefensePair, rand);
                List<Skater> skaters = offenseDefense ? GetLine(t, range) : GetPair(t, range);

                List<int> chartGoalOdd;
                int idToInsert = -1;
                if (offenseDefense)
                {
                    //Define goal odd inside the line
                    chartGoalOdd = GetLineGoalOdd(skaters);
                    // Each pair of linemates shifts points by GetPointFromType. The amount added
                    // to the first skater is taken from the second, so the chart total stays 100.
                    chartGoalOdd[0] += GetPointFromType(skaters[0].PlayerType, skaters[1].PlayerType);
                    chartGoalOdd[1] -= GetPointFromType(skaters[0].PlayerType, skaters[1].PlayerType);
                    chartGoalOdd[0] += GetPointFromType(skaters[0].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[2] -= GetPointFromType(skaters[0].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[1] += GetPointFromType(skaters[1].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[2] -= GetPointFromType(skaters[1].PlayerType, skaters[2].PlayerType);

                    int pickplayer = League.Generator.Next(0, 100);
                    int rangeplayer = this.IsWhatRange(chartGoalOdd.ToArray(), pickplayer);
                    idToInsert = rangeplayer;

                }
                else
                {
                    chartGoalOdd = GetLineGoalOdd(skaters);
                    // The first defenseman is picked when a 0–99 draw is at most his chart share,
                    // and the second otherwise.
                    idToInsert = League.Generator.Next(0, 100) <= chartGoalOdd[0] ? 0 : 1;


                }

                goalList.Add(skaters[idToInsert]);

            }

        }

        /// <summary>
        /// Same line, pair and skater picks as SetScorer, but it fills shotList with nbGoal
        /// shooters, where nbGoal here is the count of non-goal shots. The lower units' weights are
        /// boosted before scaling, and the defense chance stays at the base bound of 3.
        /// </summary>
        public void SetShoter(Team t, int nbGoal, List<Skater> shotList)
        {
            int linestart = 4;
            int[] oddsShot = new int[7];

            //Attribute odds for each line
            for (int i = 0; i < 4; i++)
            {
                oddsShot[i] = Convert.ToInt32(GetLineOffensiveWeight(t, i) * GetLineFactor(i, true));
            }

            //Attribute odds for each pair
            for (int i = 0; i < 3; i++)
            {
                oddsShot[linestart + i] = Convert.ToInt32(GetLineOffensiveWeight(t, i + linestart) * GetLineFactor(i, false));
            }

            oddsShot[6] = Math.Min(oddsShot[5], oddsShot[6] * 2);
            oddsShot[3] = Math.Min(oddsShot[2], oddsShot[3] * 2);
            oddsShot[2] = Math.Min(oddsShot[1], Convert.ToInt32(oddsShot[2] * 1.5f));

            //define ratio chart to 100
            int chartTotal = oddsShot.Take(4).Sum();

            for (int i = 0; i < 4; i++)
            {
                oddsShot[i] = to100(oddsShot[i], chartTotal);
            }

            //define ratio for the pairs
            int pairtotal = oddsShot[linestart] + oddsShot[linestart + 1] + oddsShot[linestart + 2];

            for (int i = 0; i < 3; i++)
            {
                oddsShot[linestart + i] = to100(oddsShot[linestart + i], pairtotal);
            }

            oddsShot[0] = 100 - oddsShot[1] - oddsShot[2] - oddsShot[3];
            oddsShot[4] = 100 - oddsShot[5] - oddsShot[6];
            int[] chartOffenseLine = new int[] { oddsShot[0], oddsShot[1], oddsShot[2], oddsShot[3] };
            int[] chartDefensePair = new int[] { oddsShot[4], oddsShot[5], oddsShot[6] };

            //Set probability for offense or defense
            int factordef = OffenseDefenseFactor(t);
            // The bound stays 3, so a shot goes to a defense pair when Next(0, 3) returns 0,
            // whatever factordef is.
            int randOffenseDef = 3;


            for (int i = 0; i < nbGoal; i++)
            {
                bool offenseDefense = League.Generator.Next(0, randOffenseDef) == 0 ? false : true;

                int rand = League.Generator.Next(0, 100);
                int range = IsWhatRange(offenseDefense ? chartOffenseLine : chartDefensePair, rand);
                List<Skater> skaters = offenseDefense ? GetLine(t, range) : GetPair(t, range);

                List<int> chartGoalOdd;
                int idToInsert = -1;
                if (offenseDefense)
                {
                    //Define goal odd inside the line
                    chartGoalOdd = GetLineGoalOdd(skaters);
                    chartGoalOdd[0] += GetPointFromType(skaters[0].PlayerType, skaters[1].PlayerType);
                    chartGoalOdd[1] -= GetPointFromType(skaters[0].PlayerType, skaters[1].PlayerType);
                    chartGoalOdd[0] += GetPointFromType(skaters[0].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[2] -= GetPointFromType(skaters[0].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[1] += GetPointFromType(skaters[1].PlayerType, skaters[2].PlayerType);
                    chartGoalOdd[2] -= GetPointFromType(skaters[1].PlayerType, skaters[2].PlayerType);

                    int pickplayer = League.Generator.Next(0, 100);
                    int rangeplayer = this.IsWhatRange(chartGoalOdd.ToArray(), pickplayer);
                    idToInsert = rangeplayer;

                }
                else
                {
                    chartGoalOdd = GetLineGoalOdd(skaters);
                    idToInsert = League.Generator.Next(0, 100) <= chartGoalOdd[0] ? 0 : 1;


                }

                shotList.Add(skaters[idToInsert]);

            }

        }

        /// <summary>
        /// Turns each skater's Offense minus 70 into a truncated percentage of the unit total, and
        /// the last entry takes the remainder so the chart sums to 100. Example: Offense 85, 80, 75
        /// gives 15, 10, 5, which becomes 50, 33, 16, and the last entry is reset to 100-50-33=17.
        /// A pair of 80 and 76 gives 62 and 38.
        /// </summary>
        private List<int> GetLineGoalOdd(List<Skater> line)
        {
            List<int> odds = new List<int>();
            int total = 0;
            List<int> chart = new List<int>();

            foreach (Skater s in line)
            {
                odds.Add(s.Offense);
            }

            for (int i = 0; i < odds.Count(); i++)
            {
                odds[i] -= 70;
                total += odds[i];
            }

            for (int i = 0; i < odds.Count(); i++)
            {
                chart.Add((int)((float)odds[i] / (float)total * 100f));
            }

            // For a pair this is 100 minus the first share. For a line, the middle share is also
            // subtracted next.
            chart[odds.Count() - 1] = 100 - chart[0];

            if (odds.Count == 3)
            {
                chart[odds.Count - 1] -= chart[1];
            }

            return chart;
        }
        /// <summary>
        /// Returns the points the first skater gains from the second, based on the integer codes
        /// from Conv.ToInt. Code 2 gains 5 from codes 0, 1 or 3 and 10 from code 4, while code 4
        /// loses the same amounts. The result is reversed when the arguments swap (f(a,b) =
        /// -f(b,a)) and is 0 for equal codes or any other pairing.
        /// </summary>
        private int GetPointFromType(PlayerType t1, PlayerType t2)
        {
            int ret = 0;
            int i1 = Conv.ToInt(t1);
            int i2 = Conv.ToInt(t2);

            if (i1 == i2)
            {
                ret = 0;
            }
            if (i1 == 2)
            {
                if (i2 == 0 || i2 == 1 || i2 == 3)
                    ret = 5;
            }

            if (i1 == 2 && i2 == 4)
            {
                ret = 10;
            }
            if (i1 == 4)
            {
                if (i2 == 0 || i2 == 1 || i2 == 3)
                    ret = -5;
            }
            if (i1 == 4 && i2 == 2)
            {
                ret = -10;
            }
            if (i1 == 0 || i1 == 1 || i1 == 3)
            {
                if ((i2 == 2 || i2 == 4))
                {
                    if (i2 == 2)
                        ret = -5;
                    else if (i2 == 4)
                        ret = 5;
                }
            }

            return ret;
        }

        /// <summary>
        /// Lays the entries end to end as buckets [start, start+entry) and returns the index of the
        /// bucket holding value. For example, {7,20,73} with 30 returns 2. Zero-width buckets are
        /// never chosen, and a value below 0 or at or past the sum returns 0.
        /// </summary>
        public int IsWhatRange(int[] array, int value)
        {
            int ret = 0;
            int start = 0;
            int end = 0;

            for (int i = 0; i < array.Length; i++)
            {
                end = start + array[i];
                if (value >= start && value < end)
                {
                    ret = i;
                    break;
                }
                else
                {
                    start = end;
                }
            }

            return ret;
        }

        /// <summary>
        /// Compares how far above 75 the team's average forward and defenseman Offense sit. It
        /// returns half the gap between the forwards' and defense's percentage shares.
        /// </summary>
        public int OffenseDefenseFactor(Team t)
        {
            int offTotal = 0;
            int defTotal = 0;

            foreach (var item in t.LineUp.FowardLineUp)
            {
                offTotal += item.Where(y => y != null).Sum(y => y.Offense);
            }

            // The sum of non-null forwards is divided by 12 and the defense sum by 6, whatever the
            // number of filled slots, so empty slots lower the average.
            offTotal = (int)(offTotal / 12f);

            foreach (var item in t.LineUp.DefenseLineUp)
            {
                defTotal += item.Where(y => y != null).Sum(y => y.Offense);
            }

            defTotal = (int)(defTotal / 6f);

            offTotal = Math.Max(0, offTotal - 75);
            defTotal = Math.Max(0, defTotal - 75);

            int tot = offTotal + defTotal;
            defTotal = (int)(((float)defTotal / (float)tot) * 100);
            offTotal = 100 - defTotal;

            // Example: forward average 85 and defense average 80 give 10 and 5 above 75. The
            // defense share is 33, the forward share 67, and the result is (67-33)/2=17, which
            // puts SetScorer's bound at 5.
            return (int)((offTotal - defTotal) / 2);
        }
        #endregion

        /// <summary>
        /// Truncating percentage: 2 of 7 gives 28, not 29. The charts above correct the total
        /// afterwards through their first slot.
        /// </summary>
        public int to100(int value, int total)
        {
            return (int)(((float)value / (float)total) * 100f);
        }

        /// <summary>
        /// Draws shot - score shot times in [starting, 3600). Outside overtime starting is 1. In
        /// overtime it is the lowest goal time of either team (4000 stands in for an empty list),
        /// so shots can fall as far into overtime as the earliest goal, which is the negative
        /// overtime winner.
        /// </summary>
        private List<int> SetShotsTime(int shot, int score, List<int> othertime)
        {
            int nbshot = shot - score;
            List<int> goallist = new List<int>();
            int starting = 1;

            if (OT)
            {
                starting = Math.Min(this.GoalTimeAway.Count == 0 ? 4000 : this.GoalTimeAway.Min(),
                    this.GoalTimeHome.Count == 0 ? 4000 : this.GoalTimeHome.Min());
            }


            for (int i = 0; i < nbshot; i++)
            {
                int shotTime = League.Generator.Next(starting, 3600);

                // Tries up to 36 redraws to keep a shot more than 2 seconds away from this team's
                // earlier shots and from othertime. After that the last draw is kept even if it is
                // close.
                for (int j = 0; j <= 35; j++)
                {
                    if (goallist.Count(x => shotTime >= x - 2 && shotTime <= x + 2) > 0 ||
                        (othertime != null && othertime.Count(x => shotTime >= x - 2 && shotTime <= x + 2) > 0))
                    {
                        shotTime = League.Generator.Next(starting, 3600);
                    }
                    else
                    {
                        break;
                    }
                }

                goallist.Add(shotTime);
            }

            return goallist;
        }

        /// <summary>
        /// Draws goal times in [0, 3600) that stay clear of this team's and the other team's goals.
        /// The redraw loops have no limit, so they rely on free slots being left.
        /// </summary>
        private List<int> SetGoalsTime(int score, bool winner, List<int> otherTeamTime)
        {
            List<int> goallist = new List<int>();
            if (OT & winner)
            {
                for (int i = 0; i < score - 1; i++)
                {
                    int goalTime = League.Generator.Next(0, 3600);

                    // The overtime winner's regulation goals keep more than 5 seconds from both
                    // teams' goals.
                    while (goallist.Count(x => goalTime >= x - 5 && x + 5 >= goalTime) > 0 || otherTeamTime.Count(x => goalTime >= x - 5 && x + 5 >= goalTime) > 0)
                        goalTime = League.Generator.Next(0, 3600);

                    goallist.Add(goalTime);
                }
                int nbovertime = !Playoff ? 300 : 1200;
                // The winning goal is stored as a negative value: -1 down to -299 in the regular
                // season and down to -1199 in the playoffs, so GetPeriodFromTime puts it in period
                // 4.
                goallist.Add(-League.Generator.Next(1, nbovertime));
            }
            else
            {
                for (int i = 0; i < score; i++)
                {
                    int goalTime = League.Generator.Next(0, 3600);

                    // Without an overtime win, goals keep more than 3 seconds from this team's
                    // goals and more than 5 from the other team's.
                    while (goallist.Count(x => goalTime >= x - 3 && x + 3 >= goalTime) > 0 || otherTeamTime.Count(x => goalTime >= x - 5 && x + 5 >= goalTime) > 0)
                        goalTime = League.Generator.Next(0, 3600);

                    goallist.Add(goalTime);
                }
            }
            return goallist;
        }

        #region PRIVATE METHODS
        private int GetLineOffensiveWeight(Team t, int line)
        {
            List<Skater> lst = null;

            if (line <= 3)
            {
                lst = GetLine(t, line);
            }
            else
            {
                lst = GetPair(t, line - 4);
            }

            int basepoint = lst.Where(x => x != null).Sum(x => x.Offense);
            // The average divides by the full list length, null slots included. For example, 80,
            // 78 and 82 average 80, giving a base of 10, which an all-SNP line raises to 11.
            basepoint = Math.Max(1, Convert.ToInt32(basepoint / (float)lst.Count) - 70);

            // A unit with an empty slot skips the type-mix factor, since the factor reads every
            // slot's PlayerType.
            if (lst.Any(x => x == null))
            {
                return basepoint;
            }

            if (lst.Count == 3)
            {
                int ptline = Convert.ToInt32(basepoint * GetCombinationFactor(lst[0].PlayerType, lst[1].PlayerType, lst[2].PlayerType));

                return ptline;
            }
            else
            {
                int ptline = Convert.ToInt32(basepoint * GetCombinationFactor(lst[0].PlayerType, lst[1].PlayerType));

                return ptline;
            }
        }

        /// <summary>
        /// Forward lines get 1.2, 1.1, 1.0 and 0.85 (any index from 3 up). Pairs get 1.4 for the
        /// first, 0.75 for the third and 1.0 otherwise.
        /// </summary>
        private float GetLineFactor(int line, bool offense)
        {
            float factor = 1.0f;

            if (offense)
            {
                if (line == 0)
                {
                    factor = 1.2f;
                }
                else if (line == 1)
                {
                    factor = 1.1f;
                }
                else if (line == 2)
                {
                    factor = 1.0f;
                }
                else
                {
                    factor = 0.85f;
                }
            }
            else
            {
                if (line == 0)
                {
                    factor = 1.4f;
                }
                else if (line == 2)
                {
                    factor = 0.75f;
                }
            }
            return factor;
        }
        /// <summary>
        /// Same layout as GetLineFactor, but forwards are spread wider (2, 1.4, 1.1, 0.75) when
        /// picking the partner line for an assist pool. Pair factors are the same.
        /// </summary>
        private float GetLineFactorAssist(int line, bool offense)
        {
            float factor = 1.0f;

            if (offense)
            {
                if (line == 0)
                {
                    factor = 2f;
                }
                else if (line == 1)
                {
                    factor = 1.4f;
                }
                else if (line == 2)
                {
                    factor = 1.1f;
                }
                else
                {
                    factor = 0.75f;
                }
            }
            else
            {
                if (line == 0)
                {
                    factor = 1.4f;
                }
                else if (line == 2)
                {
                    factor = 0.75f;
                }
            }
            return factor;
        }

        /// <summary>
        /// Counts the five forward types and looks up a factor for three of a kind, two plus one,
        /// or three different types. For example, SNP, SNP, PLM gives 1.2 and PLM, PLM, SNP gives
        /// 1.25. Slot order does not matter, and any mix not listed, including types outside these
        /// five, stays at 1.0.
        /// </summary>
        private float GetCombinationFactor(PlayerType lw, PlayerType c, PlayerType rw)
        {
            float factor = 1.0f;
            PlayerType[] lineup = new PlayerType[] { lw, c, rw };
            int snp = 0, plm = 0, skil = 0, power = 0, eng = 0;

            for (int i = 0; i < lineup.Length; i++)
            {
                switch (lineup[i])
                {
                    case PlayerType.SNP: snp++; break;
                    case PlayerType.PLM: plm++; break;
                    case PlayerType.SKL: skil++; break;
                    case PlayerType.PWF: power++; break;
                    case PlayerType.ENF: eng++; break;
                }
            }

            if (snp == 3)
            {
                factor = 1.1f;
            }
            else if (plm == 3)
            {
                factor = 1.1f;
            }
            else if (skil == 3)
            {
                factor = 0.95f;
            }
            else if (power == 3)
            {
                factor = 1.0f;
            }
            else if (eng == 3)
            {
                factor = 0.75f;
            }
            else if (snp == 2)
            {
                if (plm == 1)
                {
                    factor = 1.2f;
                }
                else if (skil == 1)
                {
                    factor = 1.05f;
                }
                else if (power == 1)
                {
                    factor = 1.15f;
                }
                else if (eng == 1)
                {
                    factor = 1.0f;
                }

            }
            else if (plm == 2)
            {
                if (snp == 1)
                {
                    factor = 1.25f;
                }
                else if (skil == 1)
                {
                    factor = 1.05f;
                }
                else if (power == 1)
                {
                    factor = 1.1f;
                }
                else if (eng == 1)
                {
                    factor = 0.95f;
                }
            }
            else if (skil == 2)
            {
                if (plm == 1)
                {
                    factor = 1.05f;
                }
                else if (snp == 1)
                {
                    factor = 1.05f;
                }
                else if (power == 1)
                {
                    factor = 1.0f;
                }
                else if (eng == 1)
                {
                    factor = 0.85f;
                }
            }
            else if (power == 2)
            {
                if (plm == 1)
                {
                    factor = 1.1f;
                }
                else if (skil == 1)
                {
                    factor = 1.0f;
                }
                else if (snp == 1)
                {
                    factor = 1.1f;
                }
                else if (eng == 1)
                {
                    factor = 0.9f;
                }
            }
            else if (eng == 2)
            {
                if (plm == 1)
                {
                    factor = 0.85f;
                }
                else if (skil == 1)
                {
                    factor = 0.8f;
                }
                else if (power == 1)
                {
                    factor = 0.85f;
                }
                else if (snp == 1)
                {
                    factor = 0.85f;
                }
            }
            else if (snp == 1)
            {
                if (plm == 1)
                {
                    if (skil == 1)
                    {
                        factor = 1.15f;
                    }
                    else if (power == 1)
                    {
                        factor = 1.2f;
                    }
                    else if (eng == 1)
                    {
                        factor = 1.1f;
                    }
                }
                else if (skil == 1)
                {
                    if (power == 1)
                    {
                        factor = 1.1f;
                    }
                    else if (eng == 1)
                    {
                        factor = 1.0f;
                    }
                }
                else if (power == 1)
                {
                    if (eng == 1)
                    {
                        factor = 1.05f;
                    }
                }
            }
            else if (plm == 1)
            {
                if (skil == 1)
                {
                    if (power == 1)
                    {
                        factor = 1.1f;
                    }
                    else if (eng == 1)
                    {
                        factor = 1.0f;
                    }
                }
                else if (power == 1)
                {
                    if (eng == 1)
                    {
                        factor = 1.05f;
                    }
                }
            }
            else if (skil == 1 && power == 1 && eng == 1)
            {
                factor = 1.0f;
            }

            return factor;
        }

        /// <summary>
        /// Same idea for a defense pair: two OFD gives 1.2, two DFD gives 0.8, OFD with TWD gives
        /// 1.1, TWD with DFD gives 0.9, and other mixes give 1.0.
        /// </summary>
        private float GetCombinationFactor(PlayerType ld, PlayerType rd)
        {
            float factor = 1.0f;
            PlayerType[] lineup = new PlayerType[] { ld, rd };
            int off = 0, twod = 0, def = 0;

            for (int i = 0; i < 2; i++)
            {
                switch (lineup[i])
                {
                    case PlayerType.OFD: off++; break;
                    case PlayerType.TWD: twod++; break;
                    case PlayerType.DFD: def++; break;
                }
            }

            if (off == 2)
            {
                factor = 1.2f;
            }
            else if (twod == 2)
            {
                factor = 1.0f;
            }
            else if (def == 2)
            {
                factor = 0.8f;
            }
            else if (off == 1)
            {
                if (twod == 1)
                {
                    factor = 1.1f;
                }
                else if (def == 1)
                {
                    factor = 1.0f;
                }
            }
            else if (twod == 1 && def == 1)
            {
                factor = 0.9f;
            }

            return factor;
        }
        #endregion

        private int[] SetFowardIceTime(Team team)
        {

            int[] table = new int[3601];

            int startpoint = 1;
            int endpoint = 0;

            int time1 = 0;
            int time2 = 0;
            int time3 = 0;
            int time4 = 0;

            int ot = 0;

            bool end = false;
            for (int i = 0; i <= 3600; i = startpoint)
            {
                time1 = League.Generator.Next(FowardIceTime[0][0], FowardIceTime[0][1]);
                time2 = League.Generator.Next(FowardIceTime[1][0], FowardIceTime[1][1]);
                time3 = League.Generator.Next(FowardIceTime[2][0], FowardIceTime[2][1]);
                time4 = League.Generator.Next(FowardIceTime[3][0], FowardIceTime[3][1]);

                // endpoint is one past this rotation's last second. ot holds the seconds used by
                // earlier rotations, and because startpoint begins each rotation at ot+1, the
                // cumulative thresholds below line up with it.
                endpoint = time1 + time2 + time3 + time4 + startpoint;

                while (startpoint < endpoint && !end)
                {
                    if (startpoint <= 3600)
                    {
                        if (startpoint <= time1 + ot)
                        {
                            table[startpoint] = 1;
                        }
                        else if (startpoint <= time2 + time1 + ot)
                        {
                            table[startpoint] = 2;
                        }
                        else if (startpoint <= time3 + time2 + time1 + ot)
                        {
                            table[startpoint] = 3;
                        }
                        else if (startpoint <= time4 + time3 + time2 + time1 + ot)
                        {
                            table[startpoint] = 4;
                        }
                        else
                        {
                            table[startpoint] = 10000;
                        }

                        startpoint++;
                    }
                    else
                    {
                        end = true;
                    }
                }

                ot = time1 + time2 + time3 + time4 + ot;
                end = false;
            }

            // time is the same array as table, so the zero-to-one change below also ends up in the
            // returned table.
            int[] time = table;

            int[] get = new int[4];

            for (int i = 0; i < time.Length; i++)
            {
                if (time[i] == 0)
                {
                    time[i] = 1;
                }
                get[time[i] - 1]++;
            }

            // Regular-season time goes to YearStats. Playoff time goes to YearPOStats, which is
            // created with SetStats(true) when missing.
            if (!Playoff)
            {
                foreach (Skater s in team.LineUp.FirstLine.Where(x => x != null))
                {
                    s.YearStats.TimeOnIce += get[0];
                }
                foreach (Skater s in team.LineUp.SecondLine.Where(x => x != null))
                {
                    s.YearStats.TimeOnIce += get[1];
                }
                foreach (Skater s in team.LineUp.ThirdLine.Where(x => x != null))
                {
                    s.YearStats.TimeOnIce += get[2];
                }
                foreach (Skater s in team.LineUp.ForthLine.Where(x => x != null))
                {
                    s.YearStats.TimeOnIce += get[3];
                }
            }
            else
            {
                foreach (Skater s in team.LineUp.FirstLine.Where(x => x != null))
                {
                    if (s.YearPOStats == null)
                    {
                        s.SetStats(true);
                    }
                    s.YearPOStats.TimeOnIce += get[0];
                }
                foreach (Skater s in team.LineUp.SecondLine.Where(x => x != null))
                {
                    if (s.YearPOStats == null)
                    {
                        s.SetStats(true);
                    }
                    s.YearPOStats.TimeOnIce += get[1];
                }
                foreach (Skater s in team.LineUp.ThirdLine.Where(x => x != null))
                {
                    if (s.YearPOStats == null)
                    {
                        s.SetStats(true);
                    }
                    s.YearPOStats.TimeOnIce += get[2];
                }
                foreach (Skater s in team.LineUp.ForthLine.Where(x => x != null))
                {
                    if (s.YearPOStats == null)
                    {
                        s.SetStats(true);
                    }
                    s.YearPOStats.TimeOnIce += get[3];
                }
            }

            return table;
        }

        /// <summary>
        /// Same rotation scheme as the forward table, with three pairs and the pair shift ranges,
        /// crediting TimeOnIce to the pair members.
        /// </summary>
        private int[] SetDefenseIceTime(Team team)
        {
            int[] table = new int[3601];

            int startpoint = 1;
            int endpoint = 0;

            int time1 = 0;
            int time2 = 0;
            int time3 = 0;
            int time4 = 0;

            int ot = 0;


            bool end = false;
            for (int i = 0; i <= 3600; i = startpoint)
            {
                
                time1 = League.Generator.Next(DefenseIceTime[0][0], DefenseIceTime[0][1]);
                time2 = League.Generator.Next(DefenseIceTime[1][0], DefenseIceTime[1][1]);
                time3 = League.Generator.Next(DefenseIceTime[2][0], DefenseIceTime[2][1]);

                // time4 stays 0 here, so only the three pair shifts set the rotation length.
                endpoint = time1 + time2 + time3 + time4 + startpoint;

                while (startpoint < endpoint && !end)
                {
                    if (startpoint <= 3600)
                    {
                        if (startpoint <= time1 + ot)
                        {
                            table[startpoint] = 1;
                        }
                        else if (startpoint <= time2 + time1 + ot)
                        {
                            table[startpoint] = 2;
                        }
                        else if (startpoint <= time3 + time2 + time1 + ot)
                        {
                            table[startpoint] = 3;
                        }
                        else
                        {
                            table[startpoint] = 10000;
                        }

                        startpoint++;
                    }
                    else
                    {
                        end = true;
                    }
                }

                ot = time1 + time2 + time3 + time4 + ot;
                end = false;
            }

            int[] time = table;

            int[] get = new int[3];

            for (int i = 0; i < time.Length; i++)
            {
                if (time[i] == 0)
                {
                    time[i] = 1;
                }
                get[time[i] - 1]++;
            }

            // Any failure while crediting time is rethrown as a new Exception carrying only the
            // original message behind a fixed prefix. The original exception is not attached.
            try
            {
                if (!Playoff)
                {
                    foreach (Skater s in team.LineUp.FirstPair.Where(x => x != null))
                    {
                        if (s.YearStats == null)
                        {
                            s.SetStats(false);
                        }
                        s.YearStats.TimeOnIce += get[0];
                    }

                    foreach (Skater s in team.LineUp.SecondPair.Where(x => x != null))
                    {
                        if (s.YearStats == null)
                        {
                            s.SetStats(false);
                        }
                        s.YearStats.TimeOnIce += get[1];
                    }
                    foreach (Skater s in team.LineUp.ThirdPair.Where(x => x != null))
                    {
                        if (s.YearStats == null)
                        {
                            s.SetStats(false);
                        }
                        s.YearStats.TimeOnIce += get[2];
                    }

                }
                else
                {
                    foreach (Skater s in team.LineUp.FirstPair.Where(x => x != null))
                    {
                        if (s.YearPOStats == null)
                        {
                            s.SetStats(true);
                        }
                        s.YearPOStats.TimeOnIce += get[0];
                    }
                    foreach (Skater s in team.LineUp.SecondPair.Where(x => x != null))
                    {
                        if (s.YearPOStats == null)
                        {
                            s.SetStats(true);
                        }
                        s.YearPOStats.TimeOnIce += get[1];
                    }
                    foreach (Skater s in team.LineUp.ThirdPair.Where(x => x != null))
                    {
                        if (s.YearPOStats == null)
                        {
                            s.SetStats(true);
                        }
                        s.YearPOStats.TimeOnIce += get[2];
                    }
                }
            }
            catch (Exception t)
            {
                throw new Exception("DefenseIceTime:1337 " + t.Message);
            }


            return table;
        }

        /// <summary>
        /// Returns the lineup's own list, not a copy. Callers that change the result call ToList
        /// first.
        /// </summary>
        public List<Skater> GetLine(Team team, int line)
        {
            return team.LineUp.FowardLineUp[line];
        }

        public List<Skater> GetPair(Team team, int line)
        {
            return team.LineUp.DefenseLineUp[line];
        }

        /// <summary>
        /// The starting goalie is the first entry of GoalieChart.
        /// </summary>
        public Goalie GetGoalie(Team team)
        {
            return team.LineUp.GoalieChart[0];
        }

        #endregion
    }
}
