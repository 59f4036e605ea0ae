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
        const double SHOT_RATE = 30.5 / 3600;
        const double PENALTY_RATE = 3.2 / 3600;
        const double GOAL_RATE = 0.083;
        const double INJURY_RATE = 0.07;
        static readonly double[] EvenLines = { 0.32, 0.28, 0.23, 0.17 }, EvenPairs = { 0.40, 0.34, 0.26 };
        static readonly double[] PPLines = { 0.62, 0.38, 0, 0 }, PPPairs = { 0.6, 0.4, 0 };
        static readonly double[] PKLines = { 0.1, 0.3, 0.4, 0.2 }, PKPairs = { 0.45, 0.4, 0.15 };
        static readonly double[] OTLines = { 0.45, 0.35, 0.2, 0 };

        static DateTime averageDate;
        static double averageOffense, averageGoalie;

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

        public Team Winner
        {
            get
            {
                if (ScoreHome == ScoreAway)
                    return null;
                return ScoreHome > ScoreAway ? Home : Away;
            }
        }

        [NonSerialized]
        private Side homeSide;
        [NonSerialized]
        private Side awaySide;

        public Game(Team home, Team away, bool playoff, DateTime date)
        {
            Home = home;
            Away = away;
            Playoff = playoff;
            Date = date.Date;
            SkaterHome = new List<int>();
            SkaterAway = new List<int>();
            Events = new List<string[]>();
        }

        public Game(string simplified)
        {
            var parts = simplified.Split(';');
            Date = DateTime.ParseExact(parts[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Home = League.TeamList.First(x => x.ID == Convert.ToInt32(parts[1]));
            Away = League.TeamList.First(x => x.ID == Convert.ToInt32(parts[2]));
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
            return string.Join(";", Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Home.ID, Away.ID,
                Simmed ? 1 : 0, Playoff ? 1 : 0, OT ? 1 : 0, SO ? 1 : 0, ScoreHome, ScoreAway, ShotHome, ShotAway);
        }

        public void Play()
        {
            if (Simmed || homeSide != null)
                return;

            SetAverages(Date);
            homeSide = new Side(Home, true, Playoff);
            awaySide = new Side(Away, false, Playoff);
            Events = new List<string[]>();
            ScoreHome = ScoreAway = ShotHome = ShotAway = 0;
            OT = SO = false;

            for (var period = 1; period <= 3; period++)
                PlayPeriod(period, 1200);

            if (homeSide.Goals == awaySide.Goals)
            {
                OT = true;
                for (var i = 0; i < (Playoff ? 8 : 1) && homeSide.Goals == awaySide.Goals; i++)
                    PlayPeriod(4, Playoff ? 1200 : 300);
                if (homeSide.Goals == awaySide.Goals)
                    Shootout();
            }

            ScoreHome = homeSide.Goals;
            ScoreAway = awaySide.Goals;
            ShotHome = homeSide.Shots;
            ShotAway = awaySide.Shots;
            StarterHome = homeSide.Goalie;
            StarterAway = awaySide.Goalie;
            SkaterHome = homeSide.Dressed.Select(x => x.ID).ToList();
            SkaterAway = awaySide.Dressed.Select(x => x.ID).ToList();
        }

        public void CompileStats()
        {
            if (Simmed)
                return;
            Play();
            Simmed = true;

            foreach (var side in new[] { homeSide, awaySide })
            {
                var other = side == homeSide ? awaySide : homeSide;
                var won = side.Goals > other.Goals;

                foreach (var skater in side.Dressed)
                {
                    if ((Playoff ? skater.YearPOStats : skater.YearStats) == null)
                        skater.SetStats(Playoff);
                    var stats = Playoff ? skater.YearPOStats : skater.YearStats;
                    var line = side.Line(skater);
                    stats.GamePlayed++;
                    stats.Goal += line[0];
                    stats.Assist += line[1];
                    stats.Shot += line[2];
                    stats.PlusMinus += line[3];
                    stats.PIM += line[4];
                    stats.TimeOnIce += line[5];
                }

                if (side.Goalie != null)
                {
                    if ((Playoff ? side.Goalie.YearPOStats : side.Goalie.YearStats) == null)
                        side.Goalie.SetStats(Playoff);
                    var stats = Playoff ? side.Goalie.YearPOStats : side.Goalie.YearStats;
                    stats.GamePlayed++;
                    stats.TOI += 60 + side.OvertimeSeconds / 60;
                    stats.GoalAgainst += side.GoalieGoalAgainst;
                    stats.Save += side.GoalieSave;
                    if (won)
                        stats.Win++;
                    else if (OT && !Playoff)
                        stats.OTL++;
                    else
                        stats.Loss++;
                    if (won && side.GoalieGoalAgainst == 0)
                        stats.Shutout++;
                }

                if (!Playoff)
                {
                    var ts = side.Team.Stats;
                    ts.GamePlayed++;
                    ts.GF += side.Goals;
                    ts.GA += other.Goals;
                    ts.ShotFor += side.Shots;
                    ts.ShotAgainst += other.Shots;
                    if (won)
                        ts.Win++;
                    else if (OT)
                        ts.OTL++;
                    else
                        ts.Loss++;
                }

                if (League.Generator.NextDouble() < INJURY_RATE)
                    Injure(side);
            }

            if (!Playoff && Home.ID != League.USER_TEAM && Away.ID != League.USER_TEAM)
                Events = new List<string[]>();
            homeSide = null;
            awaySide = null;
        }

        private void Injure(Side side)
        {
            if (side.Dressed.Count == 0)
                return;
            Player player = side.Goalie != null && League.Generator.Next(30) == 0 ? (Player)side.Goalie : Pick(side.Dressed, x => side.Line(x)[5] + 1.0);
            var roll = League.Generator.Next(100);
            var gravity = roll < 55 ? Motivation.Low : roll < 88 ? Motivation.Medium : Motivation.High;
            var recovery = gravity == Motivation.Low ? League.Generator.Next(1, 8) : gravity == Motivation.Medium ? League.Generator.Next(8, 25) : League.Generator.Next(25, 80);
            var types = Enum.GetValues(typeof(InjuryType)).Cast<InjuryType>().Where(x => x != InjuryType.Illness && x != InjuryType.Flu).ToList();
            var injury = new Injury(types[League.Generator.Next(types.Count)], gravity, recovery, Date);

            player.Injuries.Add(injury);
            player.OnInjuryReserve = true;
            if (side.Team.ID != League.USER_TEAM)
                side.Team.LineUp.ForceUpdate = true;
            News.AddInjury(player, injury);
        }

        private void PlayPeriod(int period, int length)
        {
            var overtime = period > 3;
            var threeOnThree = overtime && !Playoff;
            var shiftStart = 0;
            var shiftEnd = 0;
            var second = 1;

            for (; second <= length; second++)
            {
                if (overtime && homeSide.Goals != awaySide.Goals)
                    break;

                foreach (var side in new[] { homeSide, awaySide })
                {
                    if (side.PenaltyEnd == second)
                    {
                        side.Penalized = null;
                        shiftEnd = second;
                    }
                    var trailing = (side == homeSide ? awaySide.Goals - homeSide.Goals : homeSide.Goals - awaySide.Goals);
                    side.Pulled = period == 3 && length - second < side.PullTime && trailing >= 1 && trailing <= 2 && side.Goalie != null;
                }

                if (second >= shiftEnd)
                {
                    Credit(second - shiftStart);
                    homeSide.Change(awaySide, threeOnThree);
                    awaySide.Change(homeSide, threeOnThree);
                    shiftStart = second;
                    shiftEnd = second + League.Generator.Next(35, 56);
                }

                foreach (var side in new[] { homeSide, awaySide })
                {
                    var other = side == homeSide ? awaySide : homeSide;
                    if (side.OnIce.Count == 0 || (overtime && homeSide.Goals != awaySide.Goals))
                        continue;

                    var edge = side.Strength - other.Strength;
                    var manpower = (side.Skaters + (side.Pulled ? 1 : 0)) / (double)other.Skaters;
                    var rate = SHOT_RATE * Math.Exp(0.035 * edge) * Math.Pow(manpower, 2) * (side.IsHome ? 1.03 : 0.97) * (threeOnThree ? 1.3 : 1);
                    if (League.Generator.NextDouble() < rate && Shot(side, other, period, second, manpower, threeOnThree))
                        shiftEnd = second + 1;

                    if (!overtime && side.Penalized == null && other.Penalized == null && League.Generator.NextDouble() < PENALTY_RATE)
                    {
                        side.Penalized = side.OnIce[League.Generator.Next(side.OnIce.Count)];
                        side.Line(side.Penalized)[4] += 2;
                        side.PenaltyEnd = Math.Min(second + 120, length);
                        shiftEnd = second + 1;
                    }
                }
            }
            second = Math.Min(second - 1, length);
            Credit(second - shiftStart);
            homeSide.Penalized = awaySide.Penalized = null;
            homeSide.PenaltyEnd = awaySide.PenaltyEnd = 0;
            if (overtime)
            {
                homeSide.OvertimeSeconds += second;
                awaySide.OvertimeSeconds += second;
            }
        }

        private void Credit(int seconds)
        {
            if (seconds <= 0)
                return;
            foreach (var skater in homeSide.OnIce)
                homeSide.Line(skater)[5] += seconds;
            foreach (var skater in awaySide.OnIce)
                awaySide.Line(skater)[5] += seconds;
        }

        private bool Shot(Side side, Side other, int period, int second, double manpower, bool threeOnThree)
        {
            var shooter = Pick(side.OnIce, x => Math.Pow(Math.Max(5, Off(x) - 30), 1.2) * (x.Position == Position.D ? 1.1 : 1));
            var emptyNet = other.Pulled;
            double chance;
            if (emptyNet)
                chance = 0.45;
            else
            {
                var goalie = other.Goalie != null ? Rating(other.Goalie) : averageGoalie - 10;
                chance = GOAL_RATE * Math.Exp(0.025 * (Off(shooter) - averageOffense) - 0.025 * (goalie - averageGoalie));
                chance *= shooter.Position == Position.D ? 0.6 : 1.1;
                chance *= Math.Min(1.6, 1 + 1.6 * (manpower - 1)) * (threeOnThree ? 1.25 : 1);
                chance = Math.Max(0.02, Math.Min(0.3, chance));
            }

            var goal = League.Generator.NextDouble() < chance;
            if (!goal && emptyNet)
                return false;

            side.Shots++;
            side.Line(shooter)[2]++;

            if (!goal)
            {
                other.GoalieSave++;
                AddEvent("0", period, second, side, shooter.ID.ToString());
                return false;
            }

            side.Goals++;
            if (!emptyNet)
                other.GoalieGoalAgainst++;
            side.Line(shooter)[0]++;

            var ids = shooter.ID.ToString();
            var mates = side.OnIce.Where(x => x != shooter).ToList();
            var roll = League.Generator.Next(100);
            var assists = Math.Min(mates.Count, roll < 6 ? 0 : roll < 30 ? 1 : 2);
            for (var i = 0; i < assists; i++)
            {
                var mate = Pick(mates, x => Math.Max(5, Off(x) - 30) * (x.Position == Position.D ? 1.05 : 1));
                mates.Remove(mate);
                side.Line(mate)[1]++;
                ids += ";" + mate.ID;
            }

            var powerPlay = side.Skaters > other.Skaters;
            var label = emptyNet ? "Empty Net" : powerPlay ? "Power Play" : side.Skaters < other.Skaters ? "Short Handed" : "";
            if (!powerPlay)
            {
                foreach (var skater in side.OnIce)
                    side.Line(skater)[3]++;
                foreach (var skater in other.OnIce)
                    other.Line(skater)[3]--;
            }
            else
            {
                other.Penalized = null;
                other.PenaltyEnd = 0;
            }
            AddEvent("1", period, second, side, ids, label);
            return powerPlay;
        }

        private void Shootout()
        {
            SO = true;
            var homeShooters = homeSide.Dressed.Where(x => x.Position != Position.D).OrderByDescending(Off).Take(5).ToList();
            var awayShooters = awaySide.Dressed.Where(x => x.Position != Position.D).OrderByDescending(Off).Take(5).ToList();
            int homeGoals = 0, awayGoals = 0;
            Skater homeLast = homeShooters.FirstOrDefault(), awayLast = awayShooters.FirstOrDefault();

            for (var round = 0; round < 30 && (round < 3 || homeGoals == awayGoals); round++)
            {
                if (homeShooters.Count > 0 && Attempt(homeShooters[round % homeShooters.Count], awaySide.Goalie))
                {
                    homeGoals++;
                    homeLast = homeShooters[round % homeShooters.Count];
                }
                if (awayShooters.Count > 0 && Attempt(awayShooters[round % awayShooters.Count], homeSide.Goalie))
                {
                    awayGoals++;
                    awayLast = awayShooters[round % awayShooters.Count];
                }
            }

            var homeWins = homeGoals != awayGoals ? homeGoals > awayGoals : League.Generator.Next(2) == 0;
            var winner = homeWins ? homeSide : awaySide;
            var scorer = homeWins ? homeLast : awayLast;
            winner.Goals++;
            if (scorer != null)
                AddEvent("1", 4, 300, winner, scorer.ID.ToString(), "Shootout");
        }

        private bool Attempt(Skater shooter, Goalie goalie)
        {
            var g = goalie != null ? Rating(goalie) : averageGoalie - 10;
            return League.Generator.NextDouble() < 0.32 * Math.Exp(0.03 * (Off(shooter) - averageOffense) - 0.025 * (g - averageGoalie));
        }

        private void AddEvent(string type, int period, int second, Side side, string ids, string label = null)
        {
            var time = period <= 3 ? 3600 - ((period - 1) * 1200 + second) : -second;
            var gameEvent = label == null
                ? new[] { type, period.ToString(), time.ToString(), side.Team.ID.ToString(), ids }
                : new[] { type, period.ToString(), time.ToString(), side.Team.ID.ToString(), ids, label };
            Events.Add(gameEvent);
        }

        private static T Pick<T>(List<T> list, Func<T, double> weight)
        {
            var total = list.Sum(weight);
            var roll = League.Generator.NextDouble() * total;
            foreach (var item in list)
            {
                roll -= weight(item);
                if (roll <= 0)
                    return item;
            }
            return list[list.Count - 1];
        }

        private static int Pick(double[] weights)
        {
            var roll = League.Generator.NextDouble() * weights.Sum();
            for (var i = 0; i < weights.Length; i++)
            {
                roll -= weights[i];
                if (roll < 0)
                    return i;
            }
            return 0;
        }

        private static double Off(Skater s)
        {
            return s.POffense;
        }

        private static double Def(Skater s)
        {
            return s.PDefense;
        }

        private static double Rating(Goalie g)
        {
            return g.POverall;
        }

        private static void SetAverages(DateTime date)
        {
            if (averageDate == date && averageOffense > 0)
                return;
            var skaters = new List<Skater>();
            var goalies = new List<Goalie>();
            foreach (var team in League.TeamList.Where(x => x.LineUp != null))
            {
                var side = new Side(team, false, false, false);
                skaters.AddRange(side.Dressed);
                if (side.Goalie != null)
                    goalies.Add(side.Goalie);
            }
            averageDate = date;
            averageOffense = skaters.Count > 0 ? skaters.Average(Off) : 75;
            averageGoalie = goalies.Count > 0 ? goalies.Average(Rating) : 75;
        }

        private class Side
        {
            public Team Team { get; }
            public bool IsHome { get; }
            public Goalie Goalie { get; }
            public List<Skater>[] Lines { get; }
            public List<Skater>[] Pairs { get; }
            public List<Skater> Dressed { get; }
            public List<Skater> OnIce { get; private set; }
            public Skater Penalized { get; set; }
            public int PenaltyEnd { get; set; }
            public bool Pulled { get; set; }
            public int PullTime { get; }
            public int Goals { get; set; }
            public int Shots { get; set; }
            public int GoalieSave { get; set; }
            public int GoalieGoalAgainst { get; set; }
            public int OvertimeSeconds { get; set; }
            public int Skaters { get { return OnIce.Count; } }

            private readonly Dictionary<int, int[]> lines = new Dictionary<int, int[]>();

            public Side(Team team, bool home, bool playoff, bool setStarter = true)
            {
                Team = team;
                IsHome = home;
                var lineup = team.LineUp;
                Lines = new[] { lineup.FirstLine, lineup.SecondLine, lineup.ThirdLine, lineup.ForthLine }.Select(Clean).ToArray();
                Pairs = new[] { lineup.FirstPair, lineup.SecondPair, lineup.ThirdPair }.Select(Clean).ToArray();
                Dressed = Lines.Concat(Pairs).SelectMany(x => x).Distinct().ToList();
                OnIce = new List<Skater>();
                PullTime = 50 + League.Generator.Next(0, 60);

                var chart = lineup.GoalieChart != null ? lineup.GoalieChart.Where(x => x != null && !x.OnInjuryReserve).ToList() : new List<Goalie>();
                var rotate = setStarter && (team.ID != League.USER_TEAM || lineup.AutoRotation) && chart.Count > 1;
                if (rotate && !playoff)
                {
                    foreach (var goalie in chart.Where(x => x.YearStats == null))
                        goalie.SetStats(false);
                    lineup.SetTodayStarter();
                    chart = lineup.GoalieChart.Where(x => x != null && !x.OnInjuryReserve).ToList();
                }
                Goalie = rotate && playoff ? chart.OrderByDescending(Rating).First() : chart.FirstOrDefault();
                if (Goalie == null && lineup.GoalieList != null)
                    Goalie = lineup.GoalieList.FirstOrDefault(x => !x.OnInjuryReserve);
            }

            private static List<Skater> Clean(List<Skater> line)
            {
                return line == null ? new List<Skater>() : line.Where(x => x != null && !x.OnInjuryReserve).ToList();
            }

            public int[] Line(Skater skater)
            {
                if (!lines.TryGetValue(skater.ID, out var line))
                {
                    line = new int[6];
                    lines[skater.ID] = line;
                }
                return line;
            }

            public void Change(Side other, bool threeOnThree)
            {
                var shortHanded = Penalized != null && other.Penalized == null;
                var powerPlay = other.Penalized != null && Penalized == null;
                var lineWeights = threeOnThree ? OTLines : powerPlay ? PPLines : shortHanded ? PKLines : EvenLines;
                var pairWeights = powerPlay ? PPPairs : shortHanded ? PKPairs : EvenPairs;

                var forwards = Available(Lines, lineWeights);
                var defense = Available(Pairs, pairWeights);
                var skaters = threeOnThree ? 3 : shortHanded ? 4 : 5;
                var forwardCount = threeOnThree ? 2 : shortHanded ? 2 : 3;

                OnIce = forwards.Take(forwardCount).Concat(defense.Take(skaters - Math.Min(forwardCount, forwards.Count))).Distinct().ToList();
                if (OnIce.Count < skaters)
                    OnIce.AddRange(Dressed.Where(x => x != Penalized && !OnIce.Contains(x)).Take(skaters - OnIce.Count));
                Strength = OnIce.Count > 0 ? (OnIce.Average(Off) + OnIce.Average(Def)) / 2 : 0;
            }

            private List<Skater> Available(List<Skater>[] units, double[] weights)
            {
                var unit = units[Pick(weights)].Where(x => x != Penalized).ToList();
                if (unit.Count == 0)
                    unit = units.SelectMany(x => x).Where(x => x != Penalized).ToList();
                return unit;
            }

            public double Strength { get; private set; }
        }
    }
}
