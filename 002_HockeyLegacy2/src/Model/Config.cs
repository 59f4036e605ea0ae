/*
 * Holds the game options saved with a career or as the general config. The full constructor sets
 * every option except four: SalaryIncrease, FullCalendar, SeenFullCalendar and SeenUpdate. Those
 * keep their defaults unless the copy constructor brings them over. TradeModifiers is rebuilt from
 * TradeDifficulty on each read, and LuxuryTireC reads League rather than the config.
 */
using System;
using System.Collections.Generic;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Config
    {
        public float TradeDifficulty { get; set; }
        public bool AutoSave { get; set; }
        public int AutoSaveFrequency { get; set; }
        public bool EnableNews { get; set; }
        public bool EnableStats { get; set; }
        public bool Abbreviation { get; set; }
        public bool GeneratedNames { get; set; }
        public bool StaffCapDisabled { get; set; }
        public bool Injury { get; set; }
        public int InjuryFrequency { get; set; }
        public bool Notification { get; set; }
        public bool TradeAlert { get; set; }
        public bool ContractNotification { get; set; }
        public bool ForceTrade { get; set; }
        public bool HideTradeValue { get; set; }
        public bool InjuryNotification { get; set; }
        public bool RecoveryNotification { get; set; }
        public bool ChampionNotification { get; set; }
        public int Scoring { get; set; }
        public bool AutoSignOwnFreeAgent { get; set; }
        public bool AutoSignFreeAgent { get; set; }
        public bool DefaultRoster { get; set; }
        public bool CustomPlayer { get; set; }
        public int DayTime { get; set; }
        public bool ForceSign { get; set; }
        /// <summary>
        /// Not a parameter of the full constructor, so a new Config starts at 1.0.
        /// </summary>
        public float SalaryIncrease { get; set; } = 1.0f;
        public bool FullCalendar { get; set; }
        public bool SeenFullCalendar { get; set; }
        public string SeenUpdate { get; set; }

        // Payroll past which a team can't take on salary (the hard cap)
        public int LuxuryTireC { get { return League.HardCap; } }

        // Trade cost taken off by the value a side puts in: the first bracket at or above the value applies
        public Dictionary<int, int> TradeModifiers
        {
            get
            {
                // TradeDifficulty 1.0 gives step 0 and brackets {10: 0, 25: 2, 50: 5, max: 8}.
                // TradeDifficulty 1.5 gives step 5 and {10: −5, 25: −3, 50: 0, max: 3}. Math.Round
                // rounds halves to even, so 1.25 gives 12 and step 2.
                int step = (int)Math.Round(TradeDifficulty * 10) - 10;
                // A new dictionary on every read, so changing it has no effect on the config.
                return new Dictionary<int, int> { { 10, -step }, { 25, 2 - step }, { 50, 5 - step }, { int.MaxValue, 8 - step } };
            }
        }

        /// <summary>
        /// Parameters follow the property order above. The four options outside this list stay at
        /// their defaults: 1.0, false, false and null.
        /// </summary>
        public Config(float tradeDifficulty, bool autoSave, int autoSaveFrequency, bool enableNews, bool enableStats,
            bool abbreviation, bool generatedNames, bool staffCapDisabled, bool injury, int injuryFrequency,
            bool notification, bool tradeAlert, bool contractNotification, bool forceTrade, bool hideTradeValue,
            bool injuryNotification, bool recoveryNotification, bool championNotification, int scoring,
            bool autoSignOwnFreeAgent, bool autoSignFreeAgent, bool defaultRoster, bool customPlayer, int dayTime, bool forceSign)
        {
            TradeDifficulty = tradeDifficulty;
            AutoSave = autoSave;
            AutoSaveFrequency = autoSaveFrequency;
            EnableNews = enableNews;
            EnableStats = enableStats;
            Abbreviation = abbreviation;
            GeneratedNames = generatedNames;
            StaffCapDisabled = staffCapDisabled;
            Injury = injury;
            InjuryFrequency = injuryFrequency;
            Notification = notification;
            TradeAlert = tradeAlert;
            ContractNotification = contractNotification;
            ForceTrade = forceTrade;
            HideTradeValue = hideTradeValue;
            InjuryNotification = injuryNotification;
            RecoveryNotification = recoveryNotification;
            ChampionNotification = championNotification;
            Scoring = scoring;
            AutoSignOwnFreeAgent = autoSignOwnFreeAgent;
            AutoSignFreeAgent = autoSignFreeAgent;
            DefaultRoster = defaultRoster;
            CustomPlayer = customPlayer;
            DayTime = dayTime;
            ForceSign = forceSign;
        }

        /// <summary>
        /// Every option is a value type or a string, so the copy shares nothing changeable with the
        /// source. The assignments below carry over the four options the chained constructor
        /// doesn't take.
        /// </summary>
        public Config(Config c)
            : this(c.TradeDifficulty, c.AutoSave, c.AutoSaveFrequency, c.EnableNews, c.EnableStats,
                  c.Abbreviation, c.GeneratedNames, c.StaffCapDisabled, c.Injury, c.InjuryFrequency,
                  c.Notification, c.TradeAlert, c.ContractNotification, c.ForceTrade, c.HideTradeValue,
                  c.InjuryNotification, c.RecoveryNotification, c.ChampionNotification, c.Scoring,
                  c.AutoSignOwnFreeAgent, c.AutoSignFreeAgent, c.DefaultRoster, c.CustomPlayer, c.DayTime, c.ForceSign)
        {
            SalaryIncrease = c.SalaryIncrease;
            FullCalendar = c.FullCalendar;
            SeenFullCalendar = c.SeenFullCalendar;
            SeenUpdate = c.SeenUpdate;
        }
    }
}
