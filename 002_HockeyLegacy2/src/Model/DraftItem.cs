/*
 * A serializable record pairing a draft year with a list of integer arrays; the constructor keeps
 * the caller's list without copying it.
 */
using System;
using System.Collections.Generic;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class DraftItem
    {
        public int Year { get; set; }
        public List<int[]> Info { get; set; }

        public DraftItem(int year, List<int[]> info)
        {
            Year = year;
            Info = info;
        }
    }
}
