/*
 * Simulates one game between two teams and records the result into skater, goalie and team stats.
 * Play picks each starting goalie, draws shot counts from a Poisson distribution driven by line
 * strength, rolls each shot against a goal chance, breaks a tie with one extra goal, and passes
 * the final score to PointDistribution for scorers and events. CompileStats runs Play if needed,
 * credits each side once, may injure a player, and then drops the distribution; the Simmed flag
 * stops both methods from running again. Simplify and the string constructor round-trip only the
 * date, team IDs, flags, scores and shots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using HLMCore.Model;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Game
    {
        /// <summary>
        /// SHOTS is the base mean number of shots per team, GOAL_RATE the base chance per shot
        /// before ratings and the Scoring setting apply, and INJURY_RATE the chance per team per
        /// game before InjuryFrequency scales it.
        /// </summary>
        const double SHOTS = 30;
        const double GOAL_RATE = 0.095;
        const double SHOOTOUT_RATE = 0.45;
        const double INJURY_RATE = 0.035;

        public Team Home { get; set; }
        public Team Away { get; set; }
        public DateTime Date { get; set; }
        public bool Playoff { get; set; }
        public bool Simmed { get; set; }
        public bool OT { get; set; }
        public bool SO { get; set; }
        public int ScoreHome { get; set; }
        public int ScoreAway { get; set; }
        public int ShotHome { get; set; }
        public int ShotAway { get; set; }
        public Goalie StarterHome { get; set; }
        public Goalie StarterAway { get; set; }
        public List<int> SkaterHome { get; set; }
        public List<int> SkaterAway { get; set; }
        public List<string[]> Events { get; set; }

        /// <summary>
        /// Returns null on a tied score. Once Play has run there is no tie, because a tie gets one
        /// extra goal.
        /// </summary>
        public Team Winner
        {
            get
            {
                if (ScoreHome == ScoreAway)
                    return null;
                return ScoreHome > ScoreAway ? Home : Away;
            }
        }

        /// <summary>
        /// Set only between Play and CompileStats, and Play returns early while it is set. It is
        /// not serialized, so a game that was played but not compiled before saving is played again
        /// after loading.
        /// </summary>
        [NonSerialized]
        private PointDistribution distribution;

        public Game(Team home, Team away, bool playoff, DateTime date)
        {
            Home = home;
            Away = away;
            Playoff = playoff;
            // Keeps only the day, so the stored time is midnight.
            Date = date.Date;
            SkaterHome = new List<int>();
            SkaterAway = new List<int>();
            Events = new List<string[]>();
        }

        public Game(string simplified)
        {
            // The expected format is "yyyy-MM-dd;homeId;awayId", optionally followed by eight
            // fields in Simplify's order. First throws when a team ID is missing from
            // League.TeamList, so the teams must be loaded before games are parsed.
            var parts = simplified.Split(';');
            Date = DateTime.ParseExact(parts[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Home = League.TeamList.First(x => x.ID == Convert.ToInt32(parts[1]));
            Away = League.TeamList.First(x => x.ID == Convert.ToInt32(parts[2]));
            // A line with only the first three fields becomes an unplayed game with zero scores
            // and all flags false.
            if (parts.Length >= 11)
            {
                Simmed = parts[3] == "1";
                Playoff = parts[4] == "1";
                OT = parts[5] == "1";
                SO = parts[6] == "1";
                ScoreHome = Convert.ToInt32(parts[7]);
                ScoreAway = Convert.ToInt32(parts[8]);
                ShotHome = Convert.ToInt32(parts[9]);
                ShotAway = Convert.ToInt32(parts[10]);
            }
            SkaterHome = new List<int>();
            SkaterAway = new List<int>();
            Events = new List<string[]>();
        }

        public string Simplify()
        {
            // Writes exactly the eleven fields that the string constructor reads back. Starters,
            // dressed skaters and events are not kept.
            return string.Join(";", Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Home.ID, Away.ID,
                Simmed ? 1 : 0, Playoff ? 1 : 0, OT ? 1 : 0, SO ? 1 : 0, ScoreHome, ScoreAway, ShotHome, ShotAway);
        }

        public void Play()
        {
            // Replaying is blocked both after stats are compiled and while a played result is
            // still waiting for CompileStats.
            if (Simmed || distribution != null)
                return;

            StarterHome = GetStarter(Home);
            StarterAway = GetStarter(Away);
            // With attack equal to the opposing defense, exp(0) = 1, so the means are 30 × 1.03 =
            // 30.9 shots for the home side and 29.1 for the away side. An attack 10 higher gives
            // exp(0.4) ≈ 1.49, so about 46.1 shots at home.
            ShotHome = Poisson(SHOTS * Math.Exp(0.04 * (Attack(Home) - Defense(Away))) * 1.03);
            ShotAway = Poisson(SHOTS * Math.Exp(0.04 * (Attack(Away) - Defense(Home))) * 0.97);
            // Each chance is rated against the opposing starter; homeChance is how often a home
            // shot beats StarterAway.
            var homeChance = GoalChance(Home, StarterAway);
            var awayChance = GoalChance(Away, StarterHome);
            ScoreHome = Goals(ShotHome, homeChance);
            ScoreAway = Goals(ShotAway, awayChance);
            OT = SO = false;

            // A tie gets exactly one extra goal and shot, and the side is chosen in proportion to
            // goal chance, e.g. 0.10 against 0.05 gives the home side two chances in three. SO can
            // be set only outside the playoffs, with probability SHOOTOUT_RATE.
            if (ScoreHome == ScoreAway)
            {
                OT = true;
                SO = !Playoff && League.Generator.NextDouble() < SHOOTOUT_RATE;
                if (League.Generator.NextDouble() < homeChance / (homeChance + awayChance))
                {
                    ScoreHome++;
                    ShotHome++;
                }
                else
                {
                    ScoreAway++;
                    ShotAway++;
                }
            }

            // Records the IDs of everyone dressed now, because CompileStats credits the same
            // Dressed set.
            SkaterHome = Dressed(Home).Select(x => x.ID).ToList();
            SkaterAway = Dressed(Away).Select(x => x.ID).ToList();
            // The distribution receives the final scores, including any tie-break goal, so the
            // goals it assigns add up to them.
            distribution = new PointDistribution(ScoreHome, ScoreAway, ShotHome, ShotAway, Home, Away, Playoff, OT);
            distribution.Calculate();
            Events = distribution.Events;
        }

        public void CompileStats()
        {
            // Play returns immediately when the game is already played, so the stored result is
            // used instead of a new one. Setting Simmed before crediting makes a second call do
            // nothing.
            if (Simmed)
                return;
            Play();
            Simmed = true;

            // The same helper runs for each side, with own and opposing figures swapped.
            CompileStats(Home, ScoreHome, ScoreAway, ShotHome, ShotAway, StarterHome, distribution.GoalHome, distribution.AssistHome, distribution.ShotHomeList);
            CompileStats(Away, ScoreAway, ScoreHome, ShotAway, ShotHome, StarterAway, distribution.GoalAway, distribution.AssistAway, distribution.ShotAwayList);
            distribution = null;
        }

        private void CompileStats(Team team, int goals, int goalsAgainst, int shots, int shotsAgainst, Goalie goalie, List<Skater> scorers, List<Skater[]> assists, List<Skater> shooters)
        {
            // After Play the scores always differ, so exactly one of the two calls sees won as
            // true.
            var won = goals > goalsAgainst;
            var dressed = Dressed(team);

            foreach (var skater in dressed)
            {
                // The season row for the current phase is created on first use through SetStats.
                if ((Playoff ? skater.YearPOStats : skater.YearStats) == null)
                    skater.SetStats(Playoff);
                var stats = Playoff ? skater.YearPOStats : skater.YearStats;
                // The scorer list has one entry per goal, so Count gives goals. Every goal also
                // counts as a shot, and entries in the shooter list are added on top of it.
                var goal = scorers.Count(x => x.ID == skater.ID);
                stats.GamePlayed++;
                stats.Goal += goal;
                stats.Assist += assists.Count(x => x.Any(y => y.ID == skater.ID));
                stats.Shot += goal + shooters.Count(x => x.ID == skater.ID);
                // Plus minus is the skater's count of appearances in Plus minus his count in
                // Minus.
                stats.PlusMinus += distribution.Plus.Count(x => x == skater.ID) - distribution.Minus.Count(x => x == skater.ID);
            }

            if (goalie != null)
            {
                if ((Playoff ? goalie.YearPOStats : goalie.YearStats) == null)
                    goalie.SetStats(Playoff);
                var stats = Playoff ? goalie.YearPOStats : goalie.YearStats;
                stats.GamePlayed++;
                // Adds 60, or 65 when SO is set. Otherwise it adds the most negative goal time,
                // negated and integer-divided by 60, e.g. -90 adds 1 and -30 adds 0; with no
                // negative time, DefaultIfEmpty(0) adds 0.
                stats.TOI += 60 + (SO ? 5 : -distribution.GoalTimeHome.Concat(distribution.GoalTimeAway).Where(x => x < 0).DefaultIfEmpty(0).Min() / 60);
                stats.GoalAgainst += goalsAgainst;
                stats.Save += shotsAgainst - goalsAgainst;
                // A regular-season loss with OT set counts as OTL, while a playoff loss with OT
                // set counts as a Loss.
                if (won)
                    stats.Win++;
                else if (OT && !Playoff)
                    stats.OTL++;
                else
                    stats.Loss++;
                // A shutout needs both a win and zero goals against.
                if (won && goalsAgainst == 0)
                    stats.Shutout++;
            }

            // Team records collect regular-season games only, so there OT alone is enough to
            // decide OTL.
            if (!Playoff)
            {
                var ts = team.Stats;
                ts.GamePlayed++;
                ts.GF += goals;
                ts.GA += goalsAgainst;
                ts.ShotFor += shots;
                ts.ShotAgainst += shotsAgainst;
                if (won)
                    ts.Win++;
                else if (OT)
                    ts.OTL++;
                else
                    ts.Loss++;
            }

            // Rolled once for each team per game, e.g. InjuryFrequency 1 gives a 3.5% chance.
            if (League.GameConfig.Injury && League.Generator.NextDouble() < INJURY_RATE * League.GameConfig.InjuryFrequency)
                Injure(team, goalie, dressed);
        }

        private void Injure(Team team, Goalie goalie, List<Skater> dressed)
        {
            // A team with no dressed skaters suffers no injury, even when it has a goalie.
            if (dressed.Count == 0)
                return;
            // When a goalie is given, he is the one hurt one time in 30; otherwise a dressed
            // skater is picked uniformly.
            Player player = goalie != null && League.Generator.Next(30) == 0 ? (Player)goalie : dressed[League.Generator.Next(dressed.Count)];
            var roll = League.Generator.Next(100);
            // Rolls 0-54 give Low (55%), 55-87 give Medium (33%) and 88-99 give High (12%). Next's
            // upper bound is exclusive, so recovery is 1-7, 8-24 or 25-79.
            var gravity = roll < 55 ? Motivation.Low : roll < 88 ? Motivation.Medium : Motivation.High;
            var recovery = gravity == Motivation.Low ? League.Generator.Next(1, 8) : gravity == Motivation.Medium ? League.Generator.Next(8, 25) : League.Generator.Next(25, 80);
            // Illness and Flu are left out of game injuries.
            var types = Enum.GetValues(typeof(InjuryType)).Cast<InjuryType>().Where(x => x != InjuryType.Illness && x != InjuryType.Flu).ToList();
            var injury = new Injury(types[League.Generator.Next(types.Count)], gravity, recovery, Date);

            player.Injuries.Add(injury);
            player.OnInjuryReserve = true;
            // Other teams only flag their lineup for rebuilding. The user's team gets an alert on
            // the next day, wrapping to day 0 at the end of DayList, and its lineup is adjusted
            // right here.
            if (team.ID != League.USER_TEAM)
                team.LineUp.ForceUpdate = true;
            else
            {
                var j = League.Today.ID + 1;
                if (j >= League.DayList.Count)
                    j = 0;
                League.Notifications.Add(new Alert(j, player, false));
                // He leaves the roster for the injury reserve; a skater's place in the lines goes to the best healthy scratch
                var skater = player as Skater;
                // Healthy, non-null scratches are ranked first by whether they are in the same
                // defense-or-forward group as the injured skater, then by POverall. For a goalie,
                // skater is null and so no replacement is looked for.
                var scratch = skater == null ? null : team.LineUp.Scratch.Where(x => x != null && !x.IsInjured()).OrderByDescending(x => (x.Position == Position.D) == (skater.Position == Position.D)).ThenByDescending(x => x.POverall).FirstOrDefault();
                // The swap is skipped when LineUpPosition[0] is 2. Removing a goalie from Scratch
                // passes null.
                if (scratch != null && skater.LineUpPosition[0] != 2)
                    team.LineUp.SwitchSkater(skater, scratch);
                team.LineUp.Scratch.Remove(skater);
                // Both flags are cleared once the player moves to injury reserve.
                player.OnRoster = player.OnLineUp = false;
            }
            News.AddInjury(player, injury);
        }

        // The goalie who starts: the best in the playoffs, the rotation's choice in the season
        private Goalie GetStarter(Team team)
        {
            var lineup = team.LineUp;
            // The chart keeps its order but drops empty slots and players on injury reserve.
            var chart = lineup.GoalieChart != null ? lineup.GoalieChart.Where(x => x != null && !x.OnInjuryReserve).ToList() : new List<Goalie>();
            // Rotation applies to teams other than the user's, and to the user's team when
            // AutoRotation is on, but only with at least two healthy goalies.
            var rotate = (team.ID != League.USER_TEAM || lineup.AutoRotation) && chart.Count > 1;
            if (rotate && !Playoff)
            {
                // Season rows must exist before SetTodayStarter reads them. The chart is filtered
                // again afterwards because that call can reorder GoalieChart.
                foreach (var goalie in chart.Where(x => x.YearStats == null))
                    goalie.SetStats(false);
                lineup.SetTodayStarter();
                chart = lineup.GoalieChart.Where(x => x != null && !x.OnInjuryReserve).ToList();
            }
            // In the playoffs with rotation, the highest POverall starts; otherwise the chart's
            // first goalie starts. Next comes the first healthy goalie in GoalieList, and the
            // result is null when there is none, in which case GoalChance uses 60 and no goalie
            // stats are written.
            var starter = rotate && Playoff ? chart.OrderByDescending(x => x.POverall).First() : chart.FirstOrDefault();
            return starter ?? lineup.GoalieList?.FirstOrDefault(x => !x.OnInjuryReserve);
        }

        private static List<Skater> Dressed(Team team)
        {
            // Forward and defense lines are flattened, empty slots dropped and duplicates removed,
            // so a skater on two lines is credited for one game.
            return team.LineUp.FowardLineUp.Concat(team.LineUp.DefenseLineUp).SelectMany(x => x).Where(x => x != null).Distinct().ToList();
        }

        // Line strengths of the lineup (Lineup.SetLineOverall), each line counted by its weight
        private static double Attack(Team team)
        {
            // The divisors 7.2 and 7.4 scale the summed line values before Play subtracts them as
            // rating points.
            return team.LineUp.LineOffense.Sum() / 7.2;
        }

        private static double Defense(Team team)
        {
            return team.LineUp.LineDefense.Sum() / 7.4;
        }

        private static double GoalChance(Team team, Goalie goalie)
        {
            // For example, Attack 70 against a goalie rated 60 gives 0.095 × exp(0.3) ≈ 0.128, and
            // a Scoring value of 1000 keeps it unchanged. A missing goalie is treated as rated 60.
            var chance = GOAL_RATE * Math.Exp(0.03 * (Attack(team) - (goalie != null ? goalie.POverall : 60)));
            return chance * League.GameConfig.Scoring / 1000;
        }

        private static int Goals(int shots, double chance)
        {
            // Each shot is an independent trial, so the goal count is binomial in shots and
            // chance.
            var goals = 0;
            for (var i = 0; i < shots; i++)
                if (League.Generator.NextDouble() < chance)
                    goals++;
            return goals;
        }

        private static int Poisson(double mean)
        {
            // Knuth's product-of-uniforms method: multiply uniform draws until the product falls
            // to e^-mean or below. The count starts at -1 because the first pass sees product 1.0
            // before any draw.
            var limit = Math.Exp(-mean);
            var count = -1;
            for (var product = 1.0; product > limit; product *= League.Generator.NextDouble())
                count++;
            return count;
        }
    }
}
