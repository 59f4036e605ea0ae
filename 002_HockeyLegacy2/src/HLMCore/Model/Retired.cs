/*
 * Snapshot of a player's career kept after he retires, with regular season and playoff totals held
 * apart. Points and PoPoints add goals and assists, and ShortName gives the first initial and last
 * name.
 */
using System;
using Hockey_Legacy_2.Enumerable;

namespace HLMCore.Model
{
    // Career totals; for goalies Goal holds wins and Assist holds shutouts
    [Serializable]
    public class Retired
    {
        public int Id { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public Position Position { get; set; }
        public string Country { get; set; }
        public int GamePlayed { get; set; }
        public int Goal { get; set; }
        public int Assist { get; set; }
        public int PoGamePlayed { get; set; }
        public int PoGoal { get; set; }
        public int PoAssist { get; set; }

        public int Points { get { return Goal + Assist; } }
        public int PoPoints { get { return PoGoal + PoAssist; } }
        /// <summary>
        /// "Jean" and "Roy" give "J. Roy"; a null or empty first name leaves the last name alone.
        /// </summary>
        public string ShortName { get { return (string.IsNullOrEmpty(Firstname) ? "" : Firstname[0] + ". ") + Lastname; } }

        public Retired(int id, string firstname, string lastname, Position position, string country, int gamePlayed, int goal, int assist, int poGamePlayed, int poGoal, int poAssist)
        {
            Id = id;
            Firstname = firstname;
            Lastname = lastname;
            Position = position;
            Country = country;
            GamePlayed = gamePlayed;
            Goal = goal;
            Assist = assist;
            PoGamePlayed = poGamePlayed;
            PoGoal = poGoal;
            PoAssist = poAssist;
        }
    }
}
