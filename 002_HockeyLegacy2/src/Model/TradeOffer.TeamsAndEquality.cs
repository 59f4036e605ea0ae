/*
 * Gives the IDs of the offer's two teams and compares two offers by those teams and by the sets of
 * player and pick IDs on each side.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public partial class TradeOffer
    {
        public int TargetTeam
        {
            get { return TeamOne.ID; }
        }

        public int SelectedTeam
        {
            get { return TeamTwo.ID; }
        }

        public bool EqualsTO(TradeOffer to)
        {
            // Sides are not swapped: an offer with TeamOne and TeamTwo exchanged, along with their
            // items, does not count as equal.
            return to.TargetTeam == TargetTeam && to.SelectedTeam == SelectedTeam
                && SameIds(to.PlayerOne.Select(x => x.ID), PlayerOne.Select(x => x.ID))
                && SameIds(to.PlayerTwo.Select(x => x.ID), PlayerTwo.Select(x => x.ID))
                && SameIds(to.PickOne.Select(x => x.ID), PickOne.Select(x => x.ID))
                && SameIds(to.PickTwo.Select(x => x.ID), PickTwo.Select(x => x.ID));
        }

        private static bool SameIds(IEnumerable<int> a, IEnumerable<int> b)
        {
            // Sorting both sequences first makes [3,1] equal to [1,3]; duplicates still count, so
            // [1,1] differs from [1].
            return a.OrderBy(x => x).SequenceEqual(b.OrderBy(x => x));
        }
    }
}
