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
        public DraftClass DraftClass { get; set; }
        public int GeneratedDraftYear { get; set; }
        public float InjuryResistance { get; set; }
        public float PointRecrue { get; set; }
        public float PointScout { get; set; }

        private int Number { get; set; }
        private Contract Contract { get; set; }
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
            PlayingCountry = Enum.TryParse(Country, out playing) ? playing : Hockey_Legacy_2.Enumerable.Country.CAN;
            // Draft value: the draft class decides the tier, the seed (1-99) the rank inside it
            PointRecrue = (Enum.GetValues(typeof(DraftClass)).Length - (int)DraftClass) * 100 + Seed;
            PointScout = Math.Max(0, PointRecrue + League.Generator.Next(-150, 151));
        }

        public Rookie Copy()
        {
            return (Rookie)MemberwiseClone();
        }

        public Player ToPlayer(int teamId, int[] drafted)
        {
            if (Position == Position.G)
            {
                return new Goalie(ID, teamId, FirstName, LastName, Position, Handed, Potential, Motivation, Offense, Number, Contract, Birthday, drafted, new List<Trophy>(), Height, Weight, Country, InjuryResistance, 0);
            }
            return new Skater(ID, teamId, FirstName, LastName, Position, Handed, Potential, Motivation, PlayerType, Offense, Defense, Number, Contract, Birthday, drafted, new List<Trophy>(), Height, Weight, Country, InjuryResistance, 0);
        }
    }
}
