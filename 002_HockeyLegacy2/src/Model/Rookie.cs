/*
 * A draft prospect: ratings and bio, a draft value, and how much of him the user's scouting has
 * revealed. Both constructors finish with Init, which sets the playing country and the draft
 * points. Each Scouted call adds a week and may raise TierLimit, and Tier, computed from both,
 * decides which Visible values show instead of -1. ToPlayer turns him into a Goalie or Skater once
 * he is drafted.
 */
using System;
using System.Collections.Generic;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Rookie
    {
        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Position Position { get; set; }
        public Handed Handed { get; set; }
        public Potential Potential { get; set; }
        public Motivation Motivation { get; set; }
        public PlayerType PlayerType { get; set; }
        public int Offense { get; set; }
        public int Defense { get; set; }
        public DateTime Birthday { get; set; }
        public int Height { get; set; }
        public int Weight { get; set; }
        public string Country { get; set; }
        public Country PlayingCountry { get; set; }
        /// <summary>
        /// DraftClass and Seed together fix PointRecrue in Init, and PointScout is that value plus
        /// random noise.
        /// </summary>
        public DraftClass DraftClass { get; set; }
        public int GeneratedDraftYear { get; set; }
        public float InjuryResistance { get; set; }
        public float PointRecrue { get; set; }
        public float PointScout { get; set; }
        public Contract Contract { get; set; }
        // Weeks a scout of the user spent on him, and the highest tier his scouts can reach in his region
        public int ScoutWeek { get; private set; }
        /// <summary>
        /// Starts at 0 and is changed only by Scouted, which never lowers it, so Tier stays 0 until
        /// a first scouting week.
        /// </summary>
        public int TierLimit { get; private set; }

        /// <summary>
        /// Used only by ToPlayer. The second constructor does not set it, so it stays 0 there.
        /// </summary>
        private int Number { get; set; }
        /// <summary>
        /// Seed fixes his rank within the draft tier and the offsets used by OffenseRange and
        /// DefenseRange.
        /// </summary>
        private int Seed { get; set; }

        public Rookie(int id, string firstName, string lastName, Position position, Handed handed, Potential potential, Motivation motivation, PlayerType playerType, int offense, int defense, int number, Contract contract, DateTime birthday, int height, int weight, string country, DraftClass draftClass, float injuryResistance, int seed)
        {
            ID = id;
            FirstName = firstName;
            LastName = lastName;
            Position = position;
            Handed = handed;
            Potential = potential;
            Motivation = motivation;
            PlayerType = playerType;
            Offense = offense;
            Defense = defense;
            Number = number;
            Contract = contract;
            Birthday = birthday;
            Height = height;
            Weight = weight;
            Country = country;
            DraftClass = draftClass;
            // This constructor stamps the current league year, while the other receives the year
            // as an argument.
            GeneratedDraftYear = League.Year;
            InjuryResistance = injuryResistance;
            Seed = seed;
            Init();
        }

        public Rookie(int id, string firstName, string lastName, Position position, Handed handed, Potential potential, Motivation motivation, PlayerType playerType, int height, int weight, int offense, int generatedDraftYear, string country, DraftClass draftClass, DateTime birthday, int defense, float injuryResistance, int seed)
        {
            ID = id;
            FirstName = firstName;
            LastName = lastName;
            Position = position;
            Handed = handed;
            Potential = potential;
            Motivation = motivation;
            PlayerType = playerType;
            Height = height;
            Weight = weight;
            Offense = offense;
            // A goalie's defense mirrors his single rating.
            Defense = position == Position.G ? offense : defense;
            GeneratedDraftYear = generatedDraftYear;
            Country = country;
            DraftClass = draftClass;
            Birthday = birthday;
            InjuryResistance = injuryResistance;
            Seed = seed;
            Init();
        }

        private void Init()
        {
            Country playing;
            // A country string that does not parse falls back to CAN.
            PlayingCountry = Enum.TryParse(Country, out playing) ? playing : Hockey_Legacy_2.Enumerable.Country.CAN;
            // Draft value: the draft class decides the tier, the seed (1-99) the rank inside it
            PointRecrue = (Enum.GetValues(typeof(DraftClass)).Length - (int)DraftClass) * 100 + Seed;
            // For example, with N draft classes, class 0 and seed 40 gives N × 100 + 40.
            // PointScout adds a draw from -150 to 150 and stops at 0, so 120 with a draw of -150
            // gives 0.
            PointScout = Math.Max(0, PointRecrue + League.Generator.Next(-150, 151));
        }

        /// <summary>
        /// Only the years are compared, so the birthday's position within the year has no effect.
        /// </summary>
        public int Age { get { return League.Year - Birthday.Year; } }
        public int OOffense { get { return Offense; } }
        public int ODefense { get { return Defense; } }
        /// <summary>
        /// An empty or null first name gives "".
        /// </summary>
        public string ShortFirstName { get { return string.IsNullOrEmpty(FirstName) ? "" : FirstName[0] + ". "; } }

        public int Overall
        {
            get
            {
                if (Position == Position.G)
                    return Offense;
                // For example, a forward with 80 offense and 60 defense gives 60 + 15 = 75, and a
                // defenseman with the same ratings gives 20 + 45 = 65.
                float offenseWeight = Position == Position.D ? 0.25f : 0.75f;
                return (int)Math.Round(Offense * offenseWeight + Defense * (1 - offenseWeight));
            }
        }

        public string GetPotentialString()
        {
            return Conv.ToPotentialString(Potential, Position);
        }

        #region Scouting
        // 0 (unknown) to 5: a tier every four weeks of scouting, up to what the scout's knowledge of the region allows
        public int Tier { get { return Math.Min(TierLimit, ScoutWeek / 4); } }

        // A ten points window holding the rating, the same for him every time
        public int OffenseRange { get { return Math.Max(0, Offense - Seed % 11); } }
        /// <summary>
        /// For example, seed 57 gives 57 % 11 = 2 below offense and 57 / 11 % 11 = 5 below defense,
        /// so ratings of 70 and 60 show windows starting at 68 and 55; each start is floored at 0.
        /// </summary>
        public int DefenseRange { get { return Math.Max(0, Defense - Seed / 11 % 11); } }

        // What the user's scouting shows of him, -1 while still hidden
        public int VisibleHandeness { get { return Tier >= 1 ? (int)Handed : -1; } }
        /// <summary>
        /// Tier 1 shows handedness and type, tier 2 ratings, tier 3 motivation, tier 4 injury
        /// resistance and tier 5 the projection.
        /// </summary>
        public int VisiblePlayerType { get { return Tier >= 1 ? (int)PlayerType : -1; } }
        public int VisibleOffense { get { return Tier >= 2 ? Offense : -1; } }
        public int VisibleDefense { get { return Tier >= 2 ? Defense : -1; } }
        public int VisibleMotivation { get { return Tier >= 3 ? (int)Motivation : -1; } }
        /// <summary>
        /// The cast truncates, so a resistance of 2.7 shows as 2.
        /// </summary>
        public int VisibleInjury { get { return Tier >= 4 ? (int)InjuryResistance : -1; } }

        public int VisibleProjectionOverall
        {
            get
            {
                if (Tier < 5)
                    return -1;
                int[] minimum = Player.TierMinimumOf(Position);
                // At full tier, Overall is raised to the minimum TierMinimumOf sets for his
                // potential; a potential past that table's end shows plain Overall.
                return (int)Potential < minimum.Length ? Math.Max(Overall, minimum[(int)Potential]) : Overall;
            }
        }

        // A week of scouting by a scout whose familiarity with his region is the given level
        public void Scouted(Motivation familiarity)
        {
            ScoutWeek++;
            // Compares by enum order: familiarity up to High allows tier 5, up to Low tier 4, and
            // anything else tier 3. Max keeps an earlier, better limit, so 24 weeks give Tier 5
            // only after a scout allowing 5.
            int limit = familiarity <= Motivation.High ? 5 : familiarity <= Motivation.Low ? 4 : 3;
            TierLimit = Math.Max(TierLimit, limit);
        }
        #endregion

        public Rookie Copy()
        {
            // A shallow copy: reference fields such as Contract are shared with the original.
            return (Rookie)MemberwiseClone();
        }

        public Player ToPlayer(int teamId, int[] drafted)
        {
            if (Position == Position.G)
            {
                // A goalie receives Offense as his only rating and no type, while a skater
                // receives both ratings and his type. Both start with no trophies and an edited
                // value of 0.
                return new Goalie(ID, teamId, FirstName, LastName, Position, Handed, Potential, Motivation, Offense, Number, Contract, Birthday, drafted, new List<Trophy>(), Height, Weight, Country, InjuryResistance, 0);
            }
            return new Skater(ID, teamId, FirstName, LastName, Position, Handed, Potential, Motivation, PlayerType, Offense, Defense, Number, Contract, Birthday, drafted, new List<Trophy>(), Height, Weight, Country, InjuryResistance, 0);
        }
    }
}
