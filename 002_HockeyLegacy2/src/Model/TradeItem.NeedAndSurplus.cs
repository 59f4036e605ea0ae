using System;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    using Hockey_Legacy_2.Enumerable;

    public partial class TradeItem
    {
        // How well the team is stocked where it has this need: VeryLow when nobody fills the tier.
        public NeedSurplus Need { get; set; } = NeedSurplus.Null;

        // How many players the team has too many at this tier: VeryHigh when the extras fill a whole tier.
        public NeedSurplus Surplus { get; set; } = NeedSurplus.Null;

        public int Overall
        {
            // Average throws on an empty list, so a tier with no players reports 0. The mean is
            // truncated: 78 and 81 give 79.
            get { return Players.Count == 0 ? 0 : (int)Players.Average(x => x.Overall); }
        }

        public Player Player
        {
            get { return Players.OrderByDescending(x => x.Overall).FirstOrDefault(); }
        }

        public Team NsTeam
        {
            get { return Team; }
        }

        // Where a count of players stands against the slots of a tier: none, half or less, less than all, all or more.
        public static NeedSurplus Level(int count, int slots)
        {
            if (count <= 0)
                return NeedSurplus.VeryLow;
            // With 4 slots, 1 or 2 players give Low, 3 gives High, and 4 or more give VeryHigh.
            if (count * 2 <= slots)
                return NeedSurplus.Low;
            return count < slots ? NeedSurplus.High : NeedSurplus.VeryHigh;
        }
    }
}
