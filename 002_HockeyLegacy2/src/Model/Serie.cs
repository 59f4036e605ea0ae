/*
 * A best-of-seven playoff series between two teams. The constructor schedules all seven games two
 * days apart. PlayGame plays the earliest unplayed game, and CompileWinner then recounts the wins
 * from the game list. Once one side has four wins, CompileWinner sets Winner and Looser, marks the
 * series over and drops the games still unplayed. The game list is not serialized: Save turns it
 * into simplified strings, and Load or SetSeries rebuild Game objects from those strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Serie
    {
        /// <summary>
        /// Seven games, four wins to take the series, and a two-day gap between games.
        /// </summary>
        private const int GAMES = 7, WINS_NEEDED = 4, DAYS_BETWEEN_GAMES = 2;

        public Team Higher { get; set; }
        public Team Lower { get; set; }
        public int Round { get; set; }
        public DateTime Start { get; set; }
        public bool Over { get; set; }
        public int[] Win { get; set; }
        public Team Winner { get; set; }
        public Team Looser { get; set; }

        [NonSerialized]
        private List<Game> _Games;
        /// <summary>
        /// The backing field is not serialized, so after deserialization Games is null until Load
        /// or SetSeries rebuilds it.
        /// </summary>
        public List<Game> Games { get { return _Games; } set { _Games = value; } }
        /// <summary>
        /// Holds the simplified game strings that Save writes and Load reads back.
        /// </summary>
        private List<string> SavedGames { get; set; }

        public Serie(Team higher, Team lower, bool over, DateTime start, int round)
        {
            Higher = higher;
            Lower = lower;
            Over = over;
            Start = start.Date;
            Round = round;
            Win = new int[2];
            Games = new List<Game>();
            for (int i = 0; i < GAMES; i++)
            {
                // Game indices 2, 3 and 5 (games 3, 4 and 6) go to the lower team's rink, which
                // gives the higher team games 1, 2, 5 and 7.
                bool higherHome = i != 2 && i != 3 && i != 5;
                // Game i is played on Start plus 2·i days, so the seventh game falls twelve days
                // after the first.
                Games.Add(new Game(higherHome ? Higher : Lower, higherHome ? Lower : Higher, true, Start.AddDays(i * DAYS_BETWEEN_GAMES)));
            }
            // The result is set Round steps past TeamResult.Out; for example, round 2 stores Out +
            // 2 for both teams.
            Higher.Stats.Result = TeamResult.Out + Round;
            Lower.Stats.Result = TeamResult.Out + Round;
        }

        public Game HasGame(DateTime date)
        {
            // Only the calendar date is compared; it returns null when no game falls on that day,
            // including games removed once the series is decided.
            return Games.FirstOrDefault(x => x.Date == date.Date);
        }

        public bool HasWinner()
        {
            return Winner != null;
        }

        public void PlayGame()
        {
            Game game = Games.Where(x => !x.Simmed).OrderBy(x => x.Date).FirstOrDefault();
            // Nothing happens once every game is simmed or a winner is known.
            if (game == null || HasWinner())
                return;
            game.Play();
            game.CompileStats();
            CompileWinner();
        }

        public int GameSum()
        {
            return Win[0] + Win[1];
        }

        public void CompileWinner()
        {
            // Wins are recounted from scratch on each call, so repeated calls give the same
            // result; simmed games with no winner count for neither side.
            Win[0] = Games.Count(x => x.Simmed && x.Winner != null && x.Winner.ID == Higher.ID);
            Win[1] = Games.Count(x => x.Simmed && x.Winner != null && x.Winner.ID == Lower.ID);
            if (Win.Max() < WINS_NEEDED)
                return;
            // Only one side can reach four wins out of seven, so checking Win[0] first is enough;
            // for example, a 4-2 count gives the higher team.
            Winner = Win[0] >= WINS_NEEDED ? Higher : Lower;
            Looser = Winner == Higher ? Lower : Higher;
            Over = true;
            // Unplayed games are dropped, so a 4-1 series keeps exactly five games.
            Games.RemoveAll(x => !x.Simmed);
        }

        public void SetSeries(List<string> games, List<List<string[]>> events, List<Goalie[]> starters, List<List<int>[]> skaters)
        {
            Games = new List<Game>();
            int userGame = 0;
            foreach (string simplified in games)
            {
                Game game = new Game(simplified);
                // Detailed events, starters and skater lists are consumed in order, one entry per
                // game involving the user team, so the three lists must line up with those games
                // and be at least as long as events.
                if ((game.Home.ID == League.USER_TEAM || game.Away.ID == League.USER_TEAM) && events != null && userGame < events.Count)
                {
                    game.Events = events[userGame];
                    game.StarterHome = starters[userGame][0];
                    game.StarterAway = starters[userGame][1];
                    game.SkaterHome = skaters[userGame][0];
                    game.SkaterAway = skaters[userGame][1];
                    userGame++;
                }
                Games.Add(game);
            }
            CompileWinner();
        }

        public void Save()
        {
            // When Games is null, the previously saved strings are kept.
            SavedGames = Games == null ? SavedGames : Games.Select(x => x.Simplify()).ToList();
        }

        public void Load()
        {
            // Games is rebuilt only when it is null, as it is after deserialization; it stays
            // empty if nothing was saved.
            if (Games == null)
                Games = SavedGames == null ? new List<Game>() : SavedGames.Select(x => new Game(x)).ToList();
            CompileWinner();
        }
    }
}
