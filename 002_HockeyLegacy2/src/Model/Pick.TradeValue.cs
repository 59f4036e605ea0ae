using System;

namespace Hockey_Legacy_2.Model
{
    public partial class Pick
    {
        // A contender looks at the next seasons less than at now, the others count on their picks.
        public int GetTradeValue(bool contender)
        {
            // The cast truncates toward zero, so a Value of 100 becomes 85 for a contender.
            return (int)(Value * (contender ? 0.85 : 1.15));
        }
    }
}
