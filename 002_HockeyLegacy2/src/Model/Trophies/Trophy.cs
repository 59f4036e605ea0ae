using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Model;

namespace Hockey_Legacy_2.Trophies
{
    [Serializable]
    public class Trophy
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Team Winner { get; set; }
        public List<int> WinnerList { get; private set; }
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

        public static List<Trophy> TrophyList { get; set; }
        public static Trophy LC { get; private set; }
        public static Trophy ESC { get; private set; }
        public static Trophy WSC { get; private set; }

        public static void SetUp()
        {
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
        }

        private static Trophy Find(string name, string description)
        {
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
            foreach (Trophy trophy in TrophyList.Where(x => x.Winner != null))
            {
                trophy.WinnerList.Add(trophy.Winner.ID);
                trophy.History.Add(year + "," + trophy.Winner.OriginalShortCity + "," + trophy.Winner.City + ",0");
            }
        }
    }
}
