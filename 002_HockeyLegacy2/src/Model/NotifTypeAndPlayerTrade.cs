/*
 * Defines the notification kinds and the trade categories, all numbered explicitly from zero.
 */
namespace Hockey_Legacy_2.Model
{
    public enum NotifType
    {
        Alert = 0,
        Trade = 1,
        Default = 2
    }

    public enum PlayerTrade
    {
        Contract = 0,
        Salary = 1,
        Prospect = 2,
        Player = 3,
        Draft = 4
    }
}
