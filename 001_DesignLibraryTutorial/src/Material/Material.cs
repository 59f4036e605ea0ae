/*
 * Declares two plain enums: the kinds of card layout and the groupings used for team standings.
 */
using System;
using Android.Graphics;

namespace DesignLibrary_Tutorial.Material
{
    #region Enum
    public enum LayoutType
    {
        Notification, Contract, Trade, Ads, Select, Progression
    }

    public enum TeamStandingType
    {
        WildCard, Conference, League, Null, Division
    }
    #endregion
}
