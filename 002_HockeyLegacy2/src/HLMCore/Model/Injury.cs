/*
 * Holds one player injury: its type, its gravity as a Motivation grade, its recovery in days and
 * the day it happened. Description turns the type into the end of a sentence. The two date methods
 * compare calendar days only, so the time of day never matters.
 */
using System;
using Hockey_Legacy_2.Enumerable;

namespace HLMCore.Model
{
    [Serializable]
    public class Injury
    {
        public InjuryType Type { get; set; }
        public Motivation Gravity { get; set; }
        public int Recovery { get; set; }
        public DateTime Date { get; set; }

        public string Description
        {
            get
            {
                if (Type == InjuryType.Illness)
                    return "is ill";
                if (Type == InjuryType.Flu)
                    return "has the flu";
                if (Type == InjuryType.Concussion)
                    return "suffered a concussion";
                if (Type == InjuryType.LowerBody)
                    return "suffered a lower body injury";
                if (Type == InjuryType.UpperBody)
                    return "suffered an upper body injury";
                // Other types use the enum name lower-cased, with "an" before a name starting with
                // a vowel. Two-word types such as LowerBody are handled above because ToString
                // would run the words together.
                string part = Type.ToString().ToLower();
                return ("aeiou".IndexOf(part[0]) >= 0 ? "suffered an " : "suffered a ") + part + " injury";
            }
        }

        public Injury(InjuryType type, Motivation gravity, int recovery, DateTime date)
        {
            Type = type;
            Gravity = gravity;
            Recovery = recovery;
            Date = date;
        }

        // Days of the recovery gone by: Recovery - GetTimeLeft(today) is the days left before he is back
        public int GetTimeLeft(DateTime today)
        {
            return Math.Min(Recovery, Math.Max(0, (today.Date - Date.Date).Days));
        }

        public bool IsRecovered(DateTime today)
        {
            // Recovered from the day Date plus Recovery is reached, the same day GetTimeLeft
            // reaches its cap. For example, recovery 10 is met ten days later, and recovery 0 on
            // the same day.
            return today.Date >= Date.Date.AddDays(Recovery);
        }
    }
}
