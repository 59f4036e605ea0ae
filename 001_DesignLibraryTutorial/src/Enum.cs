/*
 * Groups the game's enumerations for table kinds, news kinds, sort orders and app pages as nested
 * types of a holder class named Enum. Inside this namespace that name resolves to the holder class
 * before System.Enum, so code here that needs System.Enum has to qualify it.
 */
using System;

namespace DesignLibrary_Tutorial
{
    public class Enum
    {
        public Enum()
        {
    }
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering one
        /// renumbers every later member; for example, Retirement is 0 and Team is 1.
        /// </summary>
        public enum DataTableType
        {
            Retirement,
            Team,
            Player,
            Goalie,
            PlayerHistory,       
            TeamHistory, 
            Scouting,
            FreeAgent,
            Trade,
            RosterMove,
            WildCard,
            Division,
            ContractResult,
            Draft,
            DraftSummary,
            DraftBoard
        };

        public enum NewsType
        {
            Trade,
            FA,
            Draft,
            News,
            Game,
            Retirement,
            Trophy
        };
        public enum Order
        {
            Name,
            String,
            Potential,
            Number,
            Round,
            Salary,
            SalaryYear,
            PlusMinus,
            Projection,
            Motivation,
            Overall,
            Position
        }
        /// <summary>
        /// Page has 42 members, from Office = 0 through CustomTeam = 41, with the same implicit
        /// numbering.
        /// </summary>
        public enum Page
        {
            Office,
            Calendar,
            Lineup,
            RosterMove,
            Trade,
            Scouting,
            TeamStanding,
            PlayerStats,
            Trophy,
            Contract,
            FreeAgent,
            Draft,
            Retirement,
            Lottery,
            PlayoffStats,
            Playoffs,
            News,
            Partners,
            Options,
            Menu,
            TeamSelection,
            MenuOptions,
            LoadSave,
            Pro,
            About,
            Debug,
            Search,
            CreatePlayer,
            RosterEdit,
            RosterManagement,
            MyScout,
            PlayerNumber,
            InjuryReserve,
            PlayByPlay,
            RosterEdition,
            InGameRosterEdition,
            InGameCreatePlayer,
            DraftHistory,
            Records,
            Watchlist,
            Prospect,
            CustomTeam
        };
    }
}
