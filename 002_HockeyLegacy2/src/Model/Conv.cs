/*
 * Static conversions between the game's enums, display strings and the integer codes used in
 * roster files. The small name tables serve both directions: a display method indexes into a
 * table, and the matching parse method searches the same table. Lookups that find nothing fall
 * back to a fixed value: the input itself for country names, 0 for file codes, and the enum name
 * or the last entry for display text. A table entry's text and position therefore decide both what
 * the user sees and what gets written back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    public static class Conv
    {
        // Country names the app lists and the codes the roster files hold
        private static readonly string[,] Countries =
        {
            { "AUT", "Austria" }, { "AUS", "Australia" }, { "CAN", "Canada" }, { "CZE", "Czech Republic" },
            { "DEN", "Denmark" }, { "EST", "Estonia" }, { "FIN", "Finland" }, { "FRA", "France" },
            { "GER", "Germany" }, { "ITA", "Italy" }, { "KAZ", "Kazakhstan" }, { "LAT", "Latvia" },
            { "NED", "Netherlands" }, { "NOR", "Norway" }, { "POL", "Poland" }, { "RUS", "Russia" },
            { "SVK", "Slovakia" }, { "SLO", "Slovenia" }, { "SWE", "Sweden" }, { "SUI", "Switzerland" },
            { "GBR", "United Kingdom" }, { "USA", "United States" }, { "OTH", "Other" }
        };

        /// <summary>
        /// The index in this array is the draft projection code. ToProjectionInt maps unknown text
        /// to 0 ("TOP 1"), and ToProjectionString maps any out-of-range code to the last entry.
        /// </summary>
        private static readonly string[] Projections = { "TOP 1", "TOP 3", "TOP 5", "TOP 10", "TOP 20", "ROUND 1", "ROUND 2", "ROUND 3", "ROUND 4", "ROUND 5", "ROUND 6", "ROUND 7" };
        /// <summary>
        /// Entry i is the display name for Potential value i, because ToPotentialString indexes
        /// these arrays with (int)potential. Each array holds seven names, and the goalie and
        /// defense arrays share the same layout.
        /// </summary>
        private static readonly string[] ForwardPotentials = { "Franchise", "Elite", "Top 6", "Top 9", "4th line", "Depth", "Minor" };
        private static readonly string[] DefensePotentials = { "Franchise", "Elite", "Top 4", "Top 6", "7th D", "Depth", "Minor" };
        private static readonly string[] GoaliePotentials = { "Franchise", "Elite", "Starter", "Low Starter", "Backup", "Depth", "Minor" };

        // PlayerType by the number the roster files give it (League.GetTypeFromInt), 0 being a power forward
        private static readonly PlayerType[] FileTypes = { PlayerType.PWF, PlayerType.DFD, PlayerType.OFD, PlayerType.TWD, PlayerType.ENF, PlayerType.PLM, PlayerType.SNP, PlayerType.TWF };

        /// <summary>
        /// Boxes the enum and converts its underlying value, so the result is the numeric value of
        /// the enum member, not its position in declaration order.
        /// </summary>
        public static int ToInt(Enum value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Reuses the caller's list when one is given, clearing it first, and returns that same
        /// instance. A null entry becomes -1 so that slots keep their positions, e.g. [p7, null,
        /// p3] gives [7, -1, 3].
        /// </summary>
        public static List<int> ListToIntList<T>(List<T> players, List<int> save) where T : Player
        {
            save = save ?? new List<int>();
            save.Clear();
            save.AddRange(players.Select(x => x != null ? x.ID : -1));
            return save;
        }

        /// <summary>
        /// Shows the amount in millions with up to three decimals. Invariant culture always uses
        /// '.' as the decimal separator, e.g. 1250000 gives "$1.25M" and 0 gives "$0M".
        /// </summary>
        public static string ToString(int money)
        {
            return "$" + (money / 1000000f).ToString("0.###", CultureInfo.InvariantCulture) + "M";
        }

        /// <summary>
        /// ToPlayerTypeInt compares against these exact strings, so editing a label also changes
        /// which file code that text parses to. Values without a label fall back to the enum name.
        /// </summary>
        public static string ToString(PlayerType type)
        {
            switch (type)
            {
                case PlayerType.SNP: return "Sniper";
                case PlayerType.PLM: return "Playmaker";
                case PlayerType.TWF: return "Two Way Forward";
                case PlayerType.PWF: return "Power Forward";
                case PlayerType.ENF: return "Enforcer";
                case PlayerType.OFD: return "Offensive Defensemen";
                case PlayerType.TWD: return "Two Way Defensemen";
                case PlayerType.DFD: return "Defensive Defensemen";
                case PlayerType.HYB: return "Hybrid";
                case PlayerType.SKL: return "Skilled";
                default: return type.ToString();
            }
        }

        /// <summary>
        /// Any TeamResult not listed here, including a future one, shows as "-".
        /// </summary>
        public static string ToShotTeamResult(this TeamResult result)
        {
            switch (result)
            {
                case TeamResult.Out: return "DNQ";
                case TeamResult.FirstRound: return "R1";
                case TeamResult.SecondRound: return "R2";
                case TeamResult.ThirdRound: return "CF";
                case TeamResult.Final: return "F";
                case TeamResult.Champion: return "CHAMP";
                case TeamResult.PresidentTrophy: return "PT";
                default: return "-";
            }
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive match on the code column. An unknown code
        /// comes back unchanged, so "XYZ" stays "XYZ" through both this lookup and
        /// GetCodeFromCountry.
        /// </summary>
        public static string GetCountryFromCode(string code)
        {
            for (int i = 0; i < Countries.GetLength(0); i++)
                if (Countries[i, 0] == code)
                    return Countries[i, 1];
            return code;
        }

        /// <summary>
        /// The reverse lookup of GetCodeFromCountry: it matches on the name column and returns
        /// unknown names unchanged.
        /// </summary>
        public static string GetCodeFromCountry(string country)
        {
            for (int i = 0; i < Countries.GetLength(0); i++)
                if (Countries[i, 1] == country)
                    return Countries[i, 0];
            return country;
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive here and also accepts numeric strings. A null or
        /// unmatched code falls back to CAN instead of failing.
        /// </summary>
        public static Country GetCountryFromShort(string code)
        {
            Country country;
            return System.Enum.TryParse(code, out country) ? country : Country.CAN;
        }

        // Injury resistance: 1 is high, 2 medium, 3 low
        public static string GetInjury(float resistance)
        {
            // The thresholds are inclusive: 0.5 and 1 give "High", 1.5 and 2 give "Medium", and
            // anything above 2 gives "Low".
            return resistance <= 1 ? "High" : resistance <= 2 ? "Medium" : "Low";
        }

        public static int GetInjury(string resistance)
        {
            // Any text other than "High" or "Medium", including null, maps to 3.
            return resistance == "High" ? 1 : resistance == "Medium" ? 2 : 3;
        }

        public static string GetMonthString(int month)
        {
            // GetMonthName expects 1 to 13; in the invariant culture, month 13 returns an empty
            // name.
            return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
        }

        public static int GetMonthInt(string month)
        {
            // MonthNames ends with an empty thirteenth entry, and every string starts with "", so
            // Length > 0 skips that entry. The input must begin with the full English name, e.g.
            // "March 5" gives 3, while "Mar" matches nothing and gives -1 + 1 = 0.
            return Array.FindIndex(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames, x => x.Length > 0 && month.StartsWith(x, StringComparison.OrdinalIgnoreCase)) + 1;
        }

        public static string ToPositionString(Position position)
        {
            switch (position)
            {
                case Position.C: return "Center";
                case Position.LW: return "Left Wing";
                case Position.RW: return "Right Wing";
                case Position.D: return "Defensemen";
                case Position.G: return "Goaltender";
                // Every Position not listed above displays as "Wing".
                default: return "Wing";
            }
        }

        public static string ToPotentialString(Potential potential, Position position)
        {
            // Goalies and defensemen get their own labels, and every other position uses the
            // forward labels. A potential past the end of the array shows its enum name.
            string[] names = position == Position.G ? GoaliePotentials : position == Position.D ? DefensePotentials : ForwardPotentials;
            return (int)potential < names.Length ? names[(int)potential] : potential.ToString();
        }

        // The number the roster files give the potential (League.GetPotFromInt: 0 minor .. 6 franchise)
        public static int ToPotentialInt(string potential, string position)
        {
            // The position is display text and must equal ToPositionString's "Goaltender" or
            // "Defensemen"; any other text, such as "Center", picks the forward labels. An unknown
            // label gives index -1, which ToFileInt turns into 0.
            string[] names = position == "Goaltender" ? GoaliePotentials : position == "Defensemen" ? DefensePotentials : ForwardPotentials;
            return ToFileInt(Array.IndexOf(names, potential));
        }

        public static int ToFileInt(Potential potential)
        {
            return ToFileInt((int)potential);
        }

        private static int ToFileInt(int potential)
        {
            // Reverses the order: index i becomes (int)Potential.Minor - i, so Potential.Minor
            // gives 0 and index 0 gives the highest code. A negative index gives 0, and an index
            // above Minor is clamped to Minor, which also gives 0.
            return potential < 0 ? 0 : (int)Potential.Minor - Math.Min(potential, (int)Potential.Minor);
        }

        // The number the roster files give the motivation (League.GetMotFromInt: 0 poor .. 5 exact)
        public static int ToMotivationInt(string motivation)
        {
            Motivation m;
            // Parses the enum name (case-sensitive); text that does not parse gives 0, the same
            // code as Poor.
            return System.Enum.TryParse(motivation, out m) ? ToFileInt(m) : 0;
        }

        public static int ToFileInt(Motivation motivation)
        {
            // Reverses the enum order. Poor and anything declared after it give 0, and a value k
            // places before Poor gives k.
            return (int)motivation >= (int)Motivation.Poor ? 0 : (int)Motivation.Poor - (int)motivation;
        }

        public static int ToPlayerTypeInt(string type)
        {
            // Only the eight types in FileTypes are matched, so "Hybrid", "Skilled" and unknown
            // text all give 0, which is also the code for Power Forward.
            foreach (PlayerType t in FileTypes)
                if (ToString(t) == type)
                    return ToFileInt(t);
            return 0;
        }

        public static int ToFileInt(PlayerType type)
        {
            // The position in FileTypes is the file code. Types missing from the table, such as
            // HYB and SKL, get IndexOf -1, which Math.Max raises to 0.
            return Math.Max(0, Array.IndexOf(FileTypes, type));
        }

        public static int ToProjectionInt(string projection)
        {
            // Unknown text gives IndexOf -1, which is raised to 0, the same code as "TOP 1".
            return Math.Max(0, Array.IndexOf(Projections, projection));
        }

        public static string ToProjectionString(int draftClass)
        {
            // Both -1 and 12 fall outside the array and show "ROUND 7".
            return draftClass >= 0 && draftClass < Projections.Length ? Projections[draftClass] : Projections[Projections.Length - 1];
        }
    }
}
