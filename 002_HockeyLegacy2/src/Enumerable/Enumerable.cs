/*
 * Defines the shared enumerations for players (position, handedness, country, type, potential,
 * draft class), contracts, injuries, motivation, team standing and results, and trades. Many enums
 * give several names to one value. An alias and its base name compare equal and convert to the
 * same integer. Two case labels with the same value cannot appear in one switch. Most values are
 * explicit, so their numbers and their order carry meaning wherever a value is stored or compared
 * as an integer.
 */
namespace Hockey_Legacy_2.Enumerable
{
    /// <summary>
    /// Values are implicit, so Unsigned is 0, RFA is 1 and UFA is 2, and inserting a member
    /// renumbers every member after it.
    /// </summary>
    public enum ContractType
    {
        Unsigned,
        RFA,
        UFA
    }

    public enum Country
    {
        CAN = 0,
        USA = 1,
        RUS = 2,
        FIN = 3,
        SWE = 4,
        CZE = 5,
        /// <summary>
        /// The full names alias the codes, so Country.Canada equals Country.CAN, and ToString on
        /// the shared value may give either name.
        /// </summary>
        Canada = CAN,
        Russia = RUS,
        Finland = FIN,
        Sweden = SWE,
        Czech = CZE
    }

    public enum DraftClass
    {
        /// <summary>
        /// Numbers rise as the tier drops, from TOP1 at 0 to R7 at 11, so a smaller value is a
        /// better slot.
        /// </summary>
        TOP1 = 0,
        TOP3 = 1,
        TOP5 = 2,
        TOP10 = 3,
        TOP20 = 4,
        R1 = 5,
        R2 = 6,
        R3 = 7,
        R4 = 8,
        R5 = 9,
        R6 = 10,
        R7 = 11
    }

    public enum Handed
    {
        L = 0,
        R = 1,
        Left = L,
        Right = R
    }

    public enum HistoryTransaction
    {
        Draft = 0,
        Trade = 1,
        Sign = 2,
        Buyout = 3,
        Retirement = 4,
        Awards = 5,
        Drafted = Draft
    }

    public enum InjuryType
    {
        LowerBody = 0,
        UpperBody = 1,
        Back = 2,
        Concussion = 3,
        Knee = 4,
        Shoulder = 5,
        Ankle = 6,
        Illness = 7,
        Hand = 8,
        Leg = 9,
        Neck = 10,
        Foot = 11,
        Head = 12,
        Pectoral = 13,
        Groin = 14,
        Achilles = 15,
        Wrist = 16,
        Hip = 17,
        Arm = 18,
        Face = 19,
        Thumb = 20,
        Eye = 21,
        Collarbone = 22,
        Ribs = 23,
        Jaw = 24,
        Finger = 25,
        Oblique = 26,
        Abdominal = 27,
        Hamstring = 28,
        Flu = 29
    }

    public enum Motivation
    {
        Exact = 0,
        Elite = 1,
        High = 2,
        Medium = 3,
        Low = 4,
        Poor = 5,
        None = 6,
        // The same levels under the other names the app gives them (a balanced player, the colour scale of its value bars and season results)
        Balanced = Medium,
        Neutral = Medium,
        /// <summary>
        /// Normal maps to Elite (1), while Balanced, Neutral, DROP and NoChance all map to Medium
        /// (3), and LOSE and FinalLoss both map to Low (4).
        /// </summary>
        Normal = Elite,
        WIN = High,
        DROP = Medium,
        LOSE = Low,
        FinalLoss = Low,
        NoChance = Medium
    }

    public enum NeedSurplus
    {
        FirstLineCenter = 0,
        SecondLineCenter = 1,
        Top6Center = 2,
        FirstLineWinger = 3,
        SecondLineWinger = 4,
        Top6Winger = 5,
        Top9Winger = 6,
        Top9Center = 7,
        FourthLine = 8,
        FirstPair = 9,
        SecondPair = 10,
        Top4Defense = 11,
        ThirdPair = 12,
        Depth = 13,
        StartingGoalie = 14,
        BackupGoalie = 15,
        /// <summary>
        /// Null (16) separates the sixteen slot values 0 to 15 from the levels VeryLow to VeryHigh
        /// (17 to 20) and Goal (21).
        /// </summary>
        Null = 16,
        VeryLow = 17,
        Low = 18,
        High = 19,
        VeryHigh = 20,
        Goal = 21
    }

    public enum PlayerType
    {
        TWF = 0,
        SNP = 1,
        PLM = 2,
        ENF = 3,
        TWD = 4,
        OFD = 5,
        DFD = 6,
        PWF = 7,
        /// <summary>
        /// Null is 8, between PWF at 7 and HYB at 9, so a range over the type values has to skip
        /// it.
        /// </summary>
        Null = 8,
        HYB = 9,
        SKL = 10
    }

    public enum Position
    {
        LW = 0,
        RW = 1,
        C = 2,
        D = 3,
        G = 4,
        /// <summary>
        /// W is its own value, 5, and is not an alias of LW or RW, so a player stored as W matches
        /// neither wing.
        /// </summary>
        W = 5,
        LeftWing = LW,
        RightWing = RW,
        Center = C,
        Defense = D,
        Defenseman = D,
        Dee = D,
        Goalie = G,
        Goalkeeper = G
    }

    public enum Potential
    {
        /// <summary>
        /// Lower numbers are better tiers, from Franchise at 0 to Minor at 6, with Unknown at 7.
        /// Starter equals Top6, so the two cannot both be case labels in one switch.
        /// </summary>
        Franchise = 0,
        Elite = 1,
        Top6 = 2,
        Top9 = 3,
        Bottom9 = 4,
        Depth = 5,
        Minor = 6,
        Unknown = 7,
        // A goalie's tiers
        Starter = Top6,
        LowStarter = Top9,
        Backup = Bottom9
    }

    public enum StandingType
    {
        League = 0,
        Wildcard = 1,
        Division = 2,
        /// <summary>
        /// Points and PointsWLOT both equal League (0).
        /// </summary>
        Points = League,
        PointsWLOT = League
    }

    public enum Status
    {
        Elite = 0,
        Contender = 1,
        Pretender = 2,
        Retooling = 3,
        Rebuilding = 4,
        Contending = Contender,
        FightingForPlayoffs = Pretender,
        /// <summary>
        /// Playoff is 7, which leaves 5 and 6 unused. Contending, FightingForPlayoffs and Rebuild
        /// reuse existing values.
        /// </summary>
        Playoff = 7,
        Rebuild = Rebuilding
    }

    public enum TeamResult
    {
        /// <summary>
        /// Values rise with how far a team went, from Null at 0 to Champion at 6, and
        /// PresidentTrophy is 7. The loser names alias the round a team reached.
        /// </summary>
        Null = 0,
        Out = 1,
        FirstRound = 2,
        SecondRound = 3,
        ThirdRound = 4,
        Final = 5,
        Champion = 6,
        PresidentTrophy = 7,
        DidNotPlayoff = Out,
        FirstRoundLoser = FirstRound,
        SecondRoundLoser = SecondRound,
        ConferenceFinalLoser = ThirdRound,
        FinalLoser = Final
    }

    public enum TeamStatus
    {
        Contender = 0,
        Pretender = 1,
        Hopeful = 2,
        Rebuilding = 3,
    }

    public enum TradeType
    {
        Selling = 0,
        Salary = 1,
        Normal = 2,
        RFA = 3,
        Minor = 4,
        Trade = 5,
    }
}
