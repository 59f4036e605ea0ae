/*
 * Supplies language-dependent text for ordinal suffixes and short country codes, both keyed on the
 * shared static ActiveLang field.
 */
using d = System.Diagnostics.Debug;

namespace DesignLibrary_Tutorial
{
    static class Lang
    {
        public static Language ActiveLang;
        /// <summary>
        /// Only English picks a suffix by value: 1 gives "st", 2 gives "nd", 3 gives "rd", and
        /// every other number, including 0, 11 and 21, gives "th". Any other language always gets
        /// "st".
        /// </summary>
        static public string GetNumberSuffix(int number)
        {
            string result = "st";
            if(ActiveLang == Language.English)
            {
                if (number == 2)
                {
                    result = "nd";
                }
                else if (number == 3)
                {
                    result = "rd";
                }
                else if (number != 1)
                {
                    result = "th";
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the three-letter code for six country names, matched exactly and
        /// case-sensitively. Any other name, or any language other than English, yields an empty
        /// string.
        /// </summary>
        static public string GetShortCountry(string country)
        {
            var result = "";
            if (ActiveLang == Language.English)
            {
                if (country == "Canada")
                {
                    result = "CAN";
                }
                else if (country == "United States")
                {
                    result = "USA";
                }
                else if (country == "Sweden")
                {
                    result = "SWE";
                }
                else if (country == "Russia")
                {
                    result = "RUS";
                }
                else if (country == "Finland")
                {
                    result = "FIN";
                }
                else if (country == "Czech Republic")
                {
                    result = "CZE";
                }
            }
            return result;
        }
    }
}
