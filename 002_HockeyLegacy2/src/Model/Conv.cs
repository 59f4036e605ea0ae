using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static class Conv
    {
        public static int ToInt(Enum value)
        {
            return Convert.ToInt32(value);
        }

        public static List<int> ListToIntList<T>(List<T> players, List<int> save) where T : Player
        {
            save = save ?? new List<int>();
            save.Clear();
            save.AddRange(players.Select(x => x != null ? x.ID : -1));
            return save;
        }

        public static string ToString(int money)
        {
            return "$" + (money / 1000000f).ToString("0.###", CultureInfo.InvariantCulture) + "M";
        }
    }
}
