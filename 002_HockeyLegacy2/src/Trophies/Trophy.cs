/*
 * Holds each trophy's current winning team, a list of winner IDs and CSV history lines, plus a
 * static registry that builds the league's team and player trophies and awards them at season end.
 * Fill reuses any trophy already in TrophyList with a matching name and creates only the missing
 * ones, so it must run before Award, which dereferences the static properties. Award picks the
 * Presidents' Trophy, logs the team trophies that currently have a winner, then chooses player
 * winners from this season's stats. Give and Record append each result to the trophy's history and
 * to the winning player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace Hockey_Legacy_2.Trophies
{
    [Serializable]
    public class Trophy
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Team Winner { get; set; }
        /// <summary>
        /// One team ID per award that had a team; an award won by a free agent adds a history line
        /// but no ID here.
        /// </summary>
        public List<int> WinnerList { get; private set; }
        /// <summary>
        /// Each line is "year,shortCity,name,stat"; team trophies put the City in the name field
        /// and "0" as the stat.
        /// </summary>
        public List<string> History { get; private set; }

        public Team Champion
        {
            get { return Winner; }
            set { Winner = value; }
        }

        public Trophy(string name, string description)
        {
            Name = name;
            Description = description;
            WinnerList = new List<int>();
            History = new List<string>();
        }
    }

    public static class TrophyManagement
    {
        private const string LC_NAME = "Legacy Cup", ESC_NAME = "Eastern Conference Trophy", WSC_NAME = "Western Conference Trophy";
        /// <summary>
        /// Minimum games for the points-per-game award and for the goalie award, matching the texts
        /// given in Fill.
        /// </summary>
        private const int MIN_GAMES = 41, MIN_GOALIE_GAMES = 25;

        public static List<Trophy> TrophyList { get; set; }
        public static Trophy LC { get; private set; }
        public static Trophy ESC { get; private set; }
        public static Trophy WSC { get; private set; }
        public static Trophy P { get; private set; }

        // Player awards, given with the cup at the end of the season
        public static Trophy MVP { get; private set; }
        public static Trophy PMVP { get; private set; }
        public static Trophy OPA { get; private set; }
        public static Trophy PA { get; private set; }
        public static Trophy GSA { get; private set; }
        public static Trophy ODA { get; private set; }
        public static Trophy DDA { get; private set; }
        public static Trophy DFA { get; private set; }
        public static Trophy RYA { get; private set; }
        public static Trophy GYA { get; private set; }

        public static void SetUp()
        {
            // Discards any existing trophies, whereas calling Fill on its own keeps them.
            TrophyList = new List<Trophy>();
            Fill();
        }

        public static void Fill()
        {
            if (TrophyList == null)
                TrophyList = new List<Trophy>();
            LC = Find(LC_NAME, "Awarded to the league champion");
            ESC = Find(ESC_NAME, "Awarded to the Eastern Conference champion");
            WSC = Find(WSC_NAME, "Awarded to the Western Conference champion");
            P = Find("Presidents' Trophy", "Awarded to the team with the most points in the regular season");
            MVP = Find("Most Valuable Player", "Awarded to the top scorer of a playoff team");
            PMVP = Find("Playoff MVP", "Awarded to the top playoff scorer of the champion");
            OPA = Find("Outstanding Player Award", "Awarded to the skater with the most points per game (41 games or more)");
            PA = Find("Points Award", "Awarded to the skater with the most points");
            GSA = Find("Goal Scorer Award", "Awarded to the skater with the most goals");
            ODA = Find("Offensive Defenseman Award", "Awarded to the defenseman with the most points");
            DDA = Find("Defensive Defenseman Award", "Awarded to the defenseman with the best plus-minus");
            DFA = Find("Defensive Forward Award", "Awarded to the forward with the best plus-minus");
            RYA = Find("Rookie of the Year", "Awarded to the rookie with the most points");
            GYA = Find("Goalie of the Year", "Awarded to the goalie with the best save percentage (25 games or more)");
        }

        private static Trophy Find(string name, string description)
        {
            // Matches by exact Name; an existing trophy keeps its old Description even if the text
            // passed here differs.
            Trophy trophy = TrophyList.FirstOrDefault(x => x.Name == name);
            if (trophy == null)
            {
                trophy = new Trophy(name, description);
                TrophyList.Add(trophy);
            }
            return trophy;
        }

        public static void Award()
        {
            int year = League.Today.Date.Year;
            // The team with the most points wins; ties go to fewer games played, then more wins.
            // Two teams on 100 points after 80 and 82 games go to the 80-game team.
            P.Winner = League.TeamList.OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win).FirstOrDefault();
            // Award does not choose winners for LC, ESC or WSC; it only logs whichever Winner each
            // one currently holds.
            foreach (Trophy trophy in new[] { LC, ESC, WSC, P }.Where(x => x.Winner != null))
            {
                trophy.WinnerList.Add(trophy.Winner.ID);
                trophy.History.Add(year + "," + trophy.Winner.OriginalShortCity + "," + trophy.Winner.City + ",0");
            }

            // Only skaters with stats for this year and at least one game are considered; every
            // skater who is not a defenseman counts as a forward.
            List<Skater> skaters = League.SkaterList.Where(x => x.GetThisYearStats() != null && x.GetThisYearStats().GamePlayed > 0).ToList();
            List<Skater> forwards = skaters.Where(x => x.Position != Position.D).ToList();
            List<Skater> defense = skaters.Where(x => x.Position == Position.D).ToList();
            Func<Skater, int> points = x => x.GetThisYearStats().Point;
            Func<Skater, int> plusMinus = x => x.GetThisYearStats().PlusMinus;

            // MVP candidates must be on a team whose result is not Out, so free agents are
            // excluded.
            Give(year, MVP, skaters.Where(x => x.Team != null && x.Team.Stats.Result != TeamResult.Out), points);
            Give(year, PA, skaters, points);
            Give(year, GSA, skaters, x => x.GetThisYearStats().Goal);
            Give(year, ODA, defense, points);
            Give(year, DDA, defense, plusMinus);
            Give(year, DFA, forwards, plusMinus);
            Give(year, RYA, skaters.Where(x => x.Rookie), points);
            // Ranks by points per game among skaters with 41 or more games: 60 points in 50 games
            // (1.20) beats 70 in 70 (1.00), and the winner is recorded as "1.20". On a tie, the
            // skater who comes first in the list wins.
            Skater best = skaters.Where(x => x.GetThisYearStats().GamePlayed >= MIN_GAMES).OrderByDescending(x => (float)points(x) / x.GetThisYearStats().GamePlayed).FirstOrDefault();
            if (best != null)
                Record(year, OPA, best, (points(best) / (float)best.GetThisYearStats().GamePlayed).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            // Draws from the whole SkaterList on the champion's team, using only playoff stats for
            // the current League.Year, so a skater with no regular-season games can still win.
            if (LC.Winner != null)
                Give(year, PMVP, League.SkaterList.Where(x => x.TeamID == LC.Winner.ID && x.YearPOStats != null && x.YearPOStats.Year == League.Year), x => x.YearPOStats.Point);

            // Takes the best SVS among goalies with 25 or more games and records it formatted as
            // ".000", so 0.915 becomes ".915".
            Goalie goalie = League.GoalieList.Where(x => x.GetThisYearStats() != null && x.GetThisYearStats().GamePlayed >= MIN_GOALIE_GAMES)
                .OrderByDescending(x => x.GetThisYearStats().SVS).FirstOrDefault();
            if (goalie != null)
                Record(year, GYA, goalie, goalie.GetThisYearStats().SVS.ToString(".000", System.Globalization.CultureInfo.InvariantCulture));
        }

        private static void Give(int year, Trophy trophy, IEnumerable<Skater> candidates, Func<Skater, int> stat)
        {
            // The highest stat wins, with ties going to the higher Overall. With no candidates
            // there is no award, and the trophy keeps its previous Winner and gets no new history
            // line.
            Skater winner = candidates.OrderByDescending(stat).ThenByDescending(x => x.Overall).FirstOrDefault();
            if (winner != null)
                Record(year, trophy, winner, stat(winner).ToString());
        }

        private static void Record(int year, Trophy trophy, Player winner, string stat)
        {
            // The trophy's Winner is the player's team; for a free agent it is null and the
            // history line shows "FA".
            Team team = winner.Team;
            trophy.Winner = team;
            if (team != null)
                trophy.WinnerList.Add(team.ID);
            // The name field is ShortFirstName followed directly by LastName, with nothing added
            // between them.
            trophy.History.Add(year + "," + (team == null ? "FA" : team.OriginalShortCity) + "," + winner.ShortFirstName + winner.LastName + "," + stat);
            winner.AddTrophy(trophy);
        }
    }
}
