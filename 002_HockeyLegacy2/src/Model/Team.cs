/*
 * A team: its skater and goalie lists, picks, scouts, dead contracts and lineup, plus ratings, cap
 * figures and trade needs computed from them. Most figures go through Signed, which keeps players
 * whose TeamID matches this team and whose contract exists, has not expired and is not temporary.
 * SetStock first calls SetNeeds, which walks the depth-chart tiers to build the need and surplus
 * lists, and then ranks the team's Status against the league. The offer-sheet methods tie together
 * League.Notifications, the offering team's compensation picks and the player's contract. Save and
 * Load pass through to the lineup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;
using HLMCore.Model;

namespace Hockey_Legacy_2.Model
{
    [Serializable]
    public class Team
    {
        /// <summary>
        /// These are the overalls at which a signed skater or goalie counts toward the NhlReady
        /// totals.
        /// </summary>
        private const int NHL_SKATER = 77, NHL_GOALIE = 76;

        /// <summary>
        /// Tiers are listed from the top of the depth chart down; Cascade walks them in this order.
        /// </summary>
        private static readonly NeedSurplus[] Centers = { NeedSurplus.FirstLineCenter, NeedSurplus.SecondLineCenter, NeedSurplus.Top9Center };
        private static readonly NeedSurplus[] Wingers = { NeedSurplus.FirstLineWinger, NeedSurplus.SecondLineWinger, NeedSurplus.Top9Winger };
        private static readonly NeedSurplus[] FourthLine = { NeedSurplus.FourthLine };
        private static readonly NeedSurplus[] Pairs = { NeedSurplus.FirstPair, NeedSurplus.SecondPair, NeedSurplus.ThirdPair };
        private static readonly NeedSurplus[] Goalies = { NeedSurplus.StartingGoalie, NeedSurplus.BackupGoalie };
        /// <summary>
        /// Forward tiers from the bottom up, so surplus is taken from the lowest tiers first.
        /// </summary>
        private static readonly NeedSurplus[] ForwardsFromBottom = { NeedSurplus.FourthLine, NeedSurplus.Top9Winger, NeedSurplus.Top9Center, NeedSurplus.SecondLineWinger, NeedSurplus.SecondLineCenter, NeedSurplus.FirstLineWinger, NeedSurplus.FirstLineCenter };
        /// <summary>
        /// Slots per tier: one center and two wingers on each of the top three lines, three
        /// fourth-liners, two defensemen per pair, and one starting and one backup goalie.
        /// </summary>
        private static readonly Dictionary<NeedSurplus, int> Slots = new Dictionary<NeedSurplus, int>
        {
            { NeedSurplus.FirstLineCenter, 1 }, { NeedSurplus.SecondLineCenter, 1 }, { NeedSurplus.Top9Center, 1 },
            { NeedSurplus.FirstLineWinger, 2 }, { NeedSurplus.SecondLineWinger, 2 }, { NeedSurplus.Top9Winger, 2 },
            { NeedSurplus.FourthLine, 3 },
            { NeedSurplus.FirstPair, 2 }, { NeedSurplus.SecondPair, 2 }, { NeedSurplus.ThirdPair, 2 },
            { NeedSurplus.StartingGoalie, 1 }, { NeedSurplus.BackupGoalie, 1 }
        };

        /// <summary>
        /// A value of -1 means no explicit division; the Division getter then derives one.
        /// </summary>
        private int division = -1;

        public int ID { get; set; }
        public string City { get; set; }
        public string ShortCity { get; set; }
        public string Name { get; set; }
        public string OriginalCity { get; set; }
        public string OriginalShortCity { get; set; }
        public string Color { get; set; }
        public int[] CustomPrimaryColor { get; set; }
        public int[] CustomSecondaryColor { get; set; }
        public int[] CustomComplementaryColor { get; set; }
        public int CapSpaceInf { get; set; }
        public int Budget { get; set; }
        public bool Playoff { get; set; }
        public TeamStats Stats { get; set; }
        public List<TeamStats> StatsList { get; set; }
        public List<Trophy> Trophies { get; set; }

        public List<Skater> SkaterList { get; set; }
        public List<Goalie> GoalieList { get; set; }
        public List<Pick> PickList { get; set; }
        public List<Scout> ScoutList { get; set; }
        public List<Contract> DeadCapSpace { get; set; }
        public List<Contract> DeadScoutContract { get; set; }
        public Lineup LineUp { get; set; }

        public Status Status { get; set; }
        public List<TradeItem> ListNeed { get; set; }
        public List<TradeItem> ListSurplus { get; set; }
        public ContractAI.CapSituation CapSituation { get; set; }

        // Player IDs wearing the C and the two A, -1 when none is named
        public int Captain { get; set; }
        public int AlternateOne { get; set; }
        public int AlternateTwo { get; set; }

        public Team(int id, string city, string shortCity, string color, bool playoff, List<Skater> skaters, List<Goalie> goalies,
            TeamStats stats, List<Trophy> trophies, int capSpaceInf, int budget)
        {
            ID = id;
            City = OriginalCity = city;
            ShortCity = OriginalShortCity = shortCity;
            Name = string.Empty;
            Color = color;
            Playoff = playoff;
            SkaterList = skaters;
            GoalieList = goalies;
            Stats = stats;
            StatsList = new List<TeamStats>();
            Trophies = trophies;
            CapSpaceInf = capSpaceInf;
            Budget = budget;
            PickList = new List<Pick>();
            ScoutList = new List<Scout>();
            DeadCapSpace = new List<Contract>();
            DeadScoutContract = new List<Contract>();
            ListNeed = new List<TradeItem>();
            ListSurplus = new List<TradeItem>();
            Status = Status.Pretender;
            CapSituation = ContractAI.CapSituation.Medium;
            LineUp = new Lineup(id, false);
            Captain = AlternateOne = AlternateTwo = -1;
        }

        // Without an explicit division the teams are split in four equal divisions in loading order.
        public int Division
        {
            get
            {
                // An explicit division wins; a team outside the league list gets 0.
                if (division >= 0 || League.TeamList == null || !League.TeamList.Contains(this))
                    return Math.Max(division, 0);
                // With 32 teams, index 10 gives 40/32 = 1 and index 31 gives 3; Conference then
                // puts divisions 0 and 1 in conference 0.
                return League.TeamList.IndexOf(this) * 4 / League.TeamList.Count;
            }
            set { division = value; }
        }

        public int Conference { get { return Division / 2; } }
        public int DivisionID { get { return Division; } }
        public bool IsUser { get { return ID == League.USER_TEAM; } }
        /// <summary>
        /// Each read draws a new number from the shared generator.
        /// </summary>
        public int Random { get { return League.Generator.Next(); } }

        // A player sent down still counts for the part of his salary that can't be buried in the minors.
        public int CapSpend { get { return Signed().Sum(x => x.OnRoster ? x.Contract.Salary : x.Contract.Salary - x.SimulatedCapHit) + DeadCapSpace.Sum(x => x.Salary); } }
        public int CapSpace { get { return League.SalaryCap - CapSpend; } }
        /// <summary>
        /// True when less than 5% of the cap is left.
        /// </summary>
        public bool CloseToMaxCap { get { return CapSpace < League.SalaryCap * 0.05f; } }
        public int NumberContract { get { return Signed().Count(); } }
        public int NumberOnRoster { get { return Signed().Count(x => x.OnRoster); } }
        public int RosterValue { get { return Signed().Sum(x => x.Value); } }
        public List<Player> Roster { get { return Signed().Where(x => x.OnRoster).ToList(); } }

        // Cap hit already committed for next season
        public int ProjectedCap { get { return Signed().Where(x => x.Contract.Lenght > 1).Sum(x => x.Contract.Salary) + DeadCapSpace.Where(x => x.Lenght > 1).Sum(x => x.Salary); } }
        public int LastCapSpend { get { return CapSpend; } }
        /// <summary>
        /// Budget is in millions.
        /// </summary>
        public int Money { get { return Budget * 1000000; } }
        // What the budget leaves once players and scouts are paid
        public int Office { get { return Money - CapSpend - ScoutSalary(); } }
        public TeamSettings Settings { get { return new TeamSettings(); } }

        public int[] PrimaryColor { get { return CustomPrimaryColor ?? BaseColor(); } }
        /// <summary>
        /// Without custom colors, the secondary color is 70% of each channel and the complementary
        /// color is its inverse; for example, #FF8000 gives [178, 89, 0] and [0, 127, 255].
        /// </summary>
        public int[] SecondaryColor { get { return CustomSecondaryColor ?? BaseColor().Select(x => x * 7 / 10).ToArray(); } }
        public int[] ComplementaryColor { get { return CustomComplementaryColor ?? BaseColor().Select(x => 255 - x).ToArray(); } }

        public int Offense
        {
            get
            {
                // Uses the four lineup lines when the fourth line is set, and otherwise all signed
                // forwards; the best MIN_FOWARD offense ratings are averaged and truncated.
                List<int> best = (LineUp?.ForthLine != null ? new[] { LineUp.FirstLine, LineUp.SecondLine, LineUp.ThirdLine, LineUp.ForthLine }.SelectMany(x => x).Where(x => x != null).Cast<Player>() : Signed().Where(x => x.Position != Position.D && x.Position != Position.G)).Select(x => x.Offense).OrderByDescending(x => x).Take(League.MIN_FOWARD).ToList();
                return best.Count == 0 ? 0 : (int)best.Average();
            }
        }

        public int Defense
        {
            get
            {
                // Same approach for defense: the three pairs when the third pair is set, and
                // otherwise signed defensemen, with the top MIN_DEFENSE averaged.
                List<int> best = (LineUp?.ThirdPair != null ? new[] { LineUp.FirstPair, LineUp.SecondPair, LineUp.ThirdPair }.SelectMany(x => x).Where(x => x != null).Cast<Player>() : Signed().Where(x => x.Position == Position.D)).Select(x => x.Defense).OrderByDescending(x => x).Take(League.MIN_DEFENSE).ToList();
                return best.Count == 0 ? 0 : (int)best.Average();
            }
        }

        public int Goaltending
        {
            // Takes the first goalie in the chart, and without a chart the best signed goalie, or
            // 0 when there is none.
            get { return LineUp?.GoalieChart?.FirstOrDefault()?.Overall ?? Signed().Where(x => x.Position == Position.G).Select(x => x.Overall).DefaultIfEmpty(0).Max(); }
        }

        // Clinched: its magic number to a playoff spot is down to zero; once every game of the season is played, a playoff spot is clinched
        public bool Clinch
        {
            get
            {
                // A team with no games played never counts as clinched.
                if (League.TeamList == null || Stats == null || Stats.GamePlayed == 0)
                    return false;
                // Eighty-two games means the regular season is complete for every team.
                if (League.TeamList.All(x => x.Stats.GamePlayed == 82))
                    return IsPlayoffSpot();
                return League.GetMagicNumber(this) == 0;
            }
        }

        /// <summary>
        /// This is the count of NHL-ready forwards minus the minimum; a negative value is the
        /// shortfall, so 10 ready forwards against a minimum of 12 gives -2 and NbAHLFoward gives
        /// 2.
        /// </summary>
        public int UntilAHLFoward { get { return NhlReady(x => x.Position != Position.D && x.Position != Position.G, NHL_SKATER) - League.MIN_FOWARD; } }
        public int UntilAHLDefense { get { return NhlReady(x => x.Position == Position.D, NHL_SKATER) - League.MIN_DEFENSE; } }
        public int NbAHLFoward { get { return Math.Max(0, -UntilAHLFoward); } }
        public int NbAHLDefense { get { return Math.Max(0, -UntilAHLDefense); } }
        public int NbAHLGoalie { get { return Math.Max(0, League.MinGoalieOnRoster - NhlReady(x => x.Position == Position.G, NHL_GOALIE)); } }

        /// <summary>
        /// Distinct is applied because SetNeeds adds one item per missing slot.
        /// </summary>
        public List<NeedSurplus> Needs { get { return ListNeed.Select(x => x.Item).Distinct().ToList(); } }
        public List<NeedSurplus> Surplus { get { return ListSurplus.Select(x => x.Item).Distinct().ToList(); } }

        public int Overall
        {
            get
            {
                // Takes the best MIN_FOWARD forwards, the best MIN_DEFENSE defensemen and the best
                // goalie by overall, and averages them with the result truncated.
                List<Player> signed = Signed().OrderByDescending(x => x.Overall).ToList();
                List<Player> top = signed.Where(x => x.Position != Position.D && x.Position != Position.G).Take(League.MIN_FOWARD)
                    .Concat(signed.Where(x => x.Position == Position.D).Take(League.MIN_DEFENSE))
                    .Concat(signed.Where(x => x.Position == Position.G).Take(1)).ToList();
                return top.Count == 0 ? 0 : (int)top.Average(x => x.Overall);
            }
        }

        private IEnumerable<Player> Signed()
        {
            return SkaterList.Cast<Player>().Concat(GoalieList)
                .Where(x => x.TeamID == ID && x.Contract != null && !x.Contract.IsExpired && !x.Contract.Temporary);
        }

        private int[] BaseColor()
        {
            string hex = (Color ?? string.Empty).TrimStart('#');
            int rgb;
            // Anything that is not six hex digits falls back to mid grey.
            if (hex.Length != 6 || !int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out rgb))
                rgb = 0x808080;
            return new[] { (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF };
        }

        public static int GetCapRoom(Team t)
        {
            return t.CapSpace;
        }

        public static List<Player> GetFilteredList(List<Player> players, ViewMode mode)
        {
            if (mode == ViewMode.SC)
                return players.Where(x => x.Contract != null && x.Contract.Signed).ToList();
            return players.ToList();
        }

        private int NhlReady(Func<Player, bool> position, int overall)
        {
            return Signed().Count(x => position(x) && x.Overall >= overall);
        }

        public void Add(Player p, bool update = true)
        {
            // The player is removed from every team, this one included, before being added, so he
            // never appears twice; update refreshes this lineup.
            p.TeamID = ID;
            foreach (Team t in League.TeamList)
                t.Drop(p);
            if (p is Goalie goalie)
                GoalieList.Add(goalie);
            else if (p is Skater skater)
                SkaterList.Add(skater);
            if (update)
                LineUp.Update(true);
        }

        public void Remove(Player p, bool update = true)
        {
            Drop(p);
            if (update)
                LineUp.Update(true);
        }

        private void Drop(Player p)
        {
            SkaterList.RemoveAll(x => x.ID == p.ID);
            GoalieList.RemoveAll(x => x.ID == p.ID);
        }

        public void Add(Pick p)
        {
            p.Owner = ID;
            // Removing first keeps a single copy when the pick already belongs here.
            Remove(p);
            PickList.Add(p);
        }

        public void Remove(Pick p)
        {
            PickList.RemoveAll(x => x.ID == p.ID);
        }

        public void Update()
        {
            // Rebuilds both lists from the league lists by TeamID.
            SkaterList = League.SkaterList.Where(x => x.TeamID == ID).ToList();
            GoalieList = League.GoalieList.Where(x => x.TeamID == ID).ToList();
        }

        public void UpdatePick()
        {
            PickList = League.PickList.Where(x => x.Owner == ID).ToList();
        }

        public void UpdateDeadSpace()
        {
            // Dead contracts with no years or no salary left are dropped, and the rest are tagged
            // with this team.
            DeadCapSpace.RemoveAll(x => x.Lenght <= 0 || x.RealSalary <= 0);
            foreach (Contract c in DeadCapSpace)
                c.TeamID = ID;
        }

        public void AddStats()
        {
            StatsList.Add(Stats);
        }

        public void AddScout(Scout s)
        {
            ScoutList.Add(s);
        }

        // Scouts scouting a region
        public int NbScout(Country region)
        {
            return ScoutList.Count(x => x.Employed && x.AssignementRegion == region);
        }

        // Scout payroll, with the contracts of fired scouts still paid
        public int ScoutSalary()
        {
            return ScoutList.Where(x => x.Employed).Sum(x => x.Salary) + DeadScoutContract.Sum(x => x.Salary);
        }

        public void GenerateNumber()
        {
            foreach (Player p in Signed().ToList())
                p.SetNumber();
        }

        public int GetInjuriesCount()
        {
            // Counts only players whose TeamID still matches this team.
            return SkaterList.Count(x => x.TeamID == ID && x.Injuries.Count > 0) + GoalieList.Count(x => x.TeamID == ID && x.Injuries.Count > 0);
        }

        // Status ranks the team in the league, on roster overall early in the season and more and more on points pace.
        public void SetStock()
        {
            // Needs are refreshed even when the status ranking below is skipped.
            SetNeeds();
            if (League.TeamList == null || League.TeamList.Count < 2 || !League.TeamList.Contains(this))
                return;
            // Weight goes from 0 to 1 over an 82-game season; at 41 games, roster overall and
            // points pace count half each.
            float weight = Math.Min(Stats.GamePlayed / 82f, 1f);
            int overall = Overall;
            float pace = PointsPace(this);
            float rank = (1 - weight) * League.TeamList.Count(x => x.Overall < overall) + weight * League.TeamList.Count(x => PointsPace(x) < pace);
            // Rank counts teams below this one, so with 32 teams a rank of 24 gives 24/31 ≈ 0.77,
            // which maps to Status.Playoff.
            float position = rank / (League.TeamList.Count - 1);
            Status = position < 0.25f ? Status.Rebuilding : position < 0.4f ? Status.Retooling : position < 0.55f ? Status.Pretender : position < 0.75f ? Status.Contender : Status.Playoff;
        }

        private static float PointsPace(Team t)
        {
            return t.Stats.GamePlayed > 0 ? (float)t.Stats.Points / t.Stats.GamePlayed : 0;
        }

        // A need for each depth-chart slot the signed players can't fill (a better player fills a lower slot);
        // a surplus for each player left over, taken from the lowest tiers holding more players than slots.
        private void SetNeeds()
        {
            List<Player> signed = Signed().ToList();
            ListNeed = new List<TradeItem>();
            ListSurplus = new List<TradeItem>();
            // Centers and wingers beyond their slots carry down to the fourth line, so two extra
            // top-line wingers can fill fourth-line slots.
            int extraForwards = Cascade(Centers, 0, signed) + Cascade(Wingers, 0, signed);
            AddSurplus(Cascade(FourthLine, extraForwards, signed), ForwardsFromBottom, signed);
            // Defense surplus is taken from the third pair up, and goalie surplus from the backup
            // first.
            AddSurplus(Cascade(Pairs, 0, signed), Pairs.Reverse().ToArray(), signed);
            AddSurplus(Cascade(Goalies, 0, signed), Goalies.Reverse().ToArray(), signed);
        }

        private int Cascade(NeedSurplus[] tiers, int carry, List<Player> signed)
        {
            foreach (NeedSurplus tier in tiers)
            {
                // A tier is filled by its own players plus the extras carried from the tier above;
                // each empty slot becomes one need, and the excess carries on down.
                int available = signed.Count(x => x.Correspondance == tier) + carry;
                for (int i = available; i < Slots[tier]; i++)
                    ListNeed.Add(new TradeItem(tier, this) { Need = TradeItem.Level(available, Slots[tier]) });
                carry = Math.Max(0, available - Slots[tier]);
            }
            return carry;
        }

        private void AddSurplus(int leftover, NeedSurplus[] tiersFromBottom, List<Player> signed)
        {
            foreach (NeedSurplus tier in tiersFromBottom)
            {
                // Extra goes negative when a tier is short; Math.Max keeps that from adding to
                // what is left over, and leftover caps the total surplus.
                int extra = Math.Min(leftover, signed.Count(x => x.Correspondance == tier) - Slots[tier]);
                for (int i = 0; i < extra; i++)
                    ListSurplus.Add(new TradeItem(tier, this) { Surplus = TradeItem.Level(extra, Slots[tier]) });
                leftover -= Math.Max(extra, 0);
            }
        }

        public int NeedOrNot(Player p)
        {
            // A need takes priority over a surplus for the same tier.
            if (ListNeed.Any(x => x.Item == p.Correspondance))
                return 1;
            return ListSurplus.Any(x => x.Item == p.Correspondance) ? -1 : 0;
        }

        public bool IsPlayoffSpot()
        {
            List<Team> conference = League.TeamList.Where(x => x.Conference == Conference).ToList();
            // The top three of each division in the conference make it, plus the two best of the
            // remaining conference teams.
            List<Team> leaders = conference.GroupBy(x => x.Division).SelectMany(x => Standing(x).Take(3)).ToList();
            return leaders.Contains(this) || Standing(conference.Except(leaders)).Take(2).Contains(this);
        }

        private static List<Team> Standing(IEnumerable<Team> teams)
        {
            // Tiebreaks are points, then fewer games played, then wins, goal differential and shot
            // differential.
            return teams.OrderByDescending(x => x.Stats.Points).ThenBy(x => x.Stats.GamePlayed).ThenByDescending(x => x.Stats.Win)
                .ThenByDescending(x => x.Stats.GF - x.Stats.GA).ThenByDescending(x => x.Stats.ShotFor - x.Stats.ShotAgainst).ToList();
        }

        public List<Player> GetPlayerToSign()
        {
            // Lists players of this team, not generated automatically, whose contract is missing
            // or expired.
            return SkaterList.Cast<Player>().Concat(GoalieList)
                .Where(x => x.TeamID == ID && !x.AutoGenerated && (x.Contract == null || x.Contract.IsExpired)).ToList();
        }

        public void SetAskingContract(List<Player> players)
        {
            foreach (Player p in players)
                p.GetAskContract();
        }

        public int GetSumOfAsk()
        {
            return GetPlayerToSign().Where(x => x.AskingContract != null).Sum(x => x.AskingContract.Salary);
        }

        public void SetCapSituation(int projectedSpend)
        {
            // With an 80M cap, a projected 72M is Easy, 80M is Medium and anything above is Hard.
            if (projectedSpend <= League.SalaryCap * 0.9f)
                CapSituation = ContractAI.CapSituation.Easy;
            else if (projectedSpend <= League.SalaryCap)
                CapSituation = ContractAI.CapSituation.Medium;
            else
                CapSituation = ContractAI.CapSituation.Hard;
        }

        public bool CanOfferSheet(Player p)
        {
            // A player can be targeted only if he belongs to this team and no contract alert is
            // pending for him.
            return p.TeamID == ID && !League.Notifications.Any(x => x.IsContract && x.Player.ID == p.ID);
        }

        // The user decides on the offer sheet the next day; the offering team's compensation picks are frozen meanwhile.
        public void AddOfferSheet(Player p, Contract offer)
        {
            // The decision alert is set for the next day, or wraps to day 0 when today is the last
            // day in the list.
            int day = League.Today.ID + 1 >= League.DayList.Count ? 0 : League.Today.ID + 1;
            League.Notifications.Add(new Alert(day, p, offer));
            Team offering = League.TeamList.FirstOrDefault(x => x.ID == offer.TeamID);
            List<Pick> compensation = offering == null ? null : League.RFACompensation(offer.Salary, offer.Lenght, offering);
            foreach (Pick pick in compensation ?? new List<Pick>())
                pick.Tradeable = false;
            // If he asks to be reminded the decision is due a week later
            int recall = Math.Min(day + 7, League.DayList.Count - 1);
            // The reminder is added only when it lands after the decision day.
            if (recall > day)
                League.Notifications.Add(new Alert(recall, p, offer) { Recall = true });
        }

        // Keep the player at the offered terms, or let him go for the compensation picks
        public void MatchOfferSheet(bool match, Player p)
        {
            Alert alert = League.Notifications.FirstOrDefault(x => x.IsContract && x.Player.ID == p.ID);
            // Without a pending contract alert nothing happens.
            if (alert == null)
                return;
            Contract offer = alert.Contract;
            // Clears every contract alert for the player, the reminder included, and his offers
            // from other teams.
            RemoveOfferSheet(p);
            Team offering = League.TeamList.FirstOrDefault(x => x.ID == offer.TeamID);
            List<Pick> compensation = offering == null ? null : League.RFACompensation(offer.Salary, offer.Lenght, offering);
            // The offering team's compensation picks become tradeable again.
            foreach (Pick pick in compensation ?? new List<Pick>())
                pick.Tradeable = true;
            if (match || offering == null)
            {
                // Matching, or an offering team that no longer exists, keeps the player here on a
                // new contract at the offered salary and length.
                p.Contract = new Contract(ID, offer.RealSalary, offer.Lenght) { YearSigned = League.Year, OneWay = offer.OneWay };
                p.SetHadContract();
                LineUp.Update(true);
                return;
            }
            p.Contract = offer;
            p.SetHadContract();
            // Otherwise the compensation picks move to this team and the player joins the offering
            // team on the offered contract.
            foreach (Pick pick in compensation ?? new List<Pick>())
            {
                offering.Remove(pick);
                Add(pick);
            }
            offering.Add(p);
            LineUp.Update(true);
        }

        public void RemoveOfferSheet(Player p)
        {
            League.Notifications.RemoveAll(x => x.IsContract && x.Player.ID == p.ID);
            p.Offers.RemoveAll(x => x.TeamID != ID);
        }

        public void Save()
        {
            LineUp.Save();
        }

        public enum ViewMode
        {
            All,
            SC
        }

        public class TeamSettings
        {
            /// <summary>
            /// Each read builds new objects whose limits come from League.
            /// </summary>
            public RosterLimit RosterLimits { get { return new RosterLimit(); } }
        }

        public class RosterLimit
        {
            public int MinForward { get { return League.MIN_FOWARD; } }
            public int MaxForward { get { return League.MaxOnRoster; } }
        }

        public void Load()
        {
            LineUp.Load();
        }
    }
}
