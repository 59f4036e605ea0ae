/*
 * Models one calendar day of a league season and decides, from its offset from September 1 of
 * League.Year, which league events run that day. The constructor derives Date and Week, then
 * Permission sets the day's flags and Notification queues the user prompts tied to the date. Sim
 * runs the day: it re-checks prompts if none were queued, then runs Games, Action and Injury in
 * that order, marks the day simmed, and can pad the run to the configured day length. Action reads
 * the flags and drives League, TradeAI, ContractAI, News and TrophyManagement, including moving
 * the playoffs from one round to the next. All shared state lives in static League members such as
 * Today, DayList, TeamList, PlayoffList and the player lists.
 */
using System;
using System.Collections.Generic;
using Hockey_Legacy_2.Enumerable;
using System.Linq;
using Hockey_Legacy_2.Trophies;
using HLMCore.Model;

namespace Hockey_Legacy_2.Model
{
    /// <summary>
    /// Most flags are computed once, by Permission during construction. Simmed is set by Sim, and
    /// Action changes Buyout and NewPlayoffRound later.
    /// </summary>
    public class Day
    {
        /// <summary>
        /// Id of the day. Number of days elapsed since the beginning of the league
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Is the day already simmed
        /// </summary>
        public bool Simmed { get; set; }

        /// <summary>
        /// True if its the first day of new season
        /// </summary>
        public bool SeasonOpener { get; set; }

        /// <summary>
        /// Date of the day
        /// </summary>
        public System.DateTime Date { get; set; }

        /// <summary>
        /// Week number since the start of the season
        /// </summary>
        public int Week { get; set; }

        /// <summary>
        /// True if the user can trade
        /// </summary>
        public bool Trade { get; set; }

        /// <summary>
        /// True if the user can modify its lineup
        /// </summary>
        public bool EditLine { get; set; }

        /// <summary>
        /// True if its Draft day
        /// </summary>
        public bool Draft { get; set; }

        /// <summary>
        /// True if the user can sign a free agent
        /// </summary>
        public bool SignUser { get; set; }

        /// <summary>
        /// True if all teams can sign a free agent
        /// </summary>
        public bool SignAll { get; set; }

        /// <summary>
        /// True if its Lottery day
        /// </summary>
        public bool Lottery { get; set; }

        /// <summary>
        /// True if playoffs are here
        /// </summary>
        public bool Playoff { get; set; }

        /// <summary>
        /// True if new playoffs matchup
        /// </summary>
        public bool PlayoffMatchup { get; set; }

        /// <summary>
        /// True if first playoff round day
        /// </summary>
        public bool PlayoffDebut { get; set; }

        /// <summary>
        /// True if month awards
        /// </summary>
        public bool Award { get; set; }

        /// <summary>
        /// True on end of the season retirement
        /// </summary>
        public bool Retirement { get; set; }

        /// <summary>
        /// True on the day of retirement
        /// </summary>
        public bool RetirementDay { get; set; }

        /// <summary>
        /// True on the day scouts are ready for assignment
        /// </summary>
        public bool ScoutingAssignement { get; set; }

        /// <summary>
        /// True on the day scouts contract will be purged
        /// </summary>
        public bool ScoutingContract { get; set; }

        /// <summary>
        /// True during the scouting period
        /// </summary>
        public bool Scouting { get; set; }

        /// <summary>
        /// True if players carnet will be updated
        /// </summary>
        public bool ScoutingDone { get; set; }

        /// <summary>
        /// True if player progression and regression will apply
        /// </summary>
        public bool Progression { get; set; }

        /// <summary>
        /// True if players will want to signed
        /// </summary>
        public bool Signing { get; set; }

        /// <summary>
        /// True when player will want to sign
        /// </summary>
        public bool FreeAgent { get; set; }

        /// <summary>
        /// True if end of season RFA to UFA
        /// </summary>
        public bool RFAtoUFA { get; set; }

        /// <summary>
        /// True on CapIncrease
        /// </summary>
        public bool CapIncrease { get; set; }

        /// <summary>
        /// True on the league cleanup day
        /// </summary>
        public bool Garbage { get; set; }

        /// <summary>
        /// True at each first of month at midnight
        /// </summary>
        public bool OnFirstOfMonth { get; set; }

        /// <summary>
        /// True on the 1st and the 14th of each month
        /// </summary>
        public bool OnTwoWeeks { get; set; }

        /// <summary>
        /// True each Sunday
        /// </summary>
        public bool OnWeeks { get; set; }

        /// <summary>
        /// True if teams will make trade
        /// </summary>
        public bool BuildTrade { get; set; }

        /// <summary>
        /// True during the trade deadline week
        /// </summary>
        public bool TradeDeadLineWeek { get; set; }

        /// <summary>
        /// True if trade day off week
        /// </summary>
        public bool TradeDay { get; set; }

        /// <summary>
        /// True if minor trades
        /// </summary>
        public bool MinorTrade { get; set; }

        /// <summary>
        /// True if one-way trades are here
        /// </summary>
        private bool OneWayTrade { get; set; }

        /// <summary>
        /// True if salary ketp trades are here
        /// </summary>
        private bool SalaryTrade { get; set; }

        /// <summary>
        /// True if RFA ketp trades are hre
        /// </summary>
        private bool RFATrade { get; set; }

        /// <summary>
        /// True on the first of October, November and December
        /// </summary>
        public bool SuperFix { get; set; }

        /// <summary>
        /// True in the second half of August
        /// </summary>
        private bool FixAHL { get; set; }

        /// <summary>
        /// True at the end of July and in the second week of August
        /// </summary>
        private bool SuperFixRfa { get; set; }

        /// <summary>
        /// True on the day free agency opens
        /// </summary>
        public bool FreeAgencyOpener { get; set; }

        /// <summary>
        /// True during the first days of August
        /// </summary>
        public bool FreeAgentGoodPlayer { get; set; }

        /// <summary>
        /// True if notification has been sent for this day
        /// </summary>
        private bool NotificationSent { get; set; }

        /// <summary>
        /// True if trading is permited
        /// </summary>
        private bool TradePermission { get; set; }

        /// <summary>
        /// Bool if the league is offseason
        /// </summary>
        public bool Offseason { get; set; }

        /// <summary>
        /// Bool if trade deadline day
        /// </summary>
        public bool TradeDeadLineDay { get; set; }

        /// <summary>
        /// True if extention can occur
        /// </summary>
        public bool ContractExtensionPeriod { get; set; }

        /// <summary>
        /// True if free agency day
        /// </summary>
        public bool FreeAgencyDay { get; set; }

        /// <summary>
        /// True if playoffs has a new round
        /// </summary>
        public bool NewPlayoffRound { get; set; }

        /// <summary>
        /// True if play by play is on
        /// </summary>
        public bool PlayByPlay { get; set; }

        /// <summary>
        /// List of notification for this day
        /// </summary>
        public List<Notification> Notifications { get; set; }

        /// <summary>
        /// True if low value free agents will be signed
        /// </summary>
        public bool SignLowValuePlayer { get; set; }

        /// <summary>
        /// True if rfa can sign restricted free agent
        /// </summary>
        public bool CantSignRfaQo { get; set; }

        /// <summary>
        /// True if buyout can be submited
        /// </summary>
        public bool Buyout { get; set; }

        /// <summary>
        /// Instanciation
        /// </summary>
        /// <param name="id">ID of the day</param>
        public Day(int id)
        {
            // ID is the offset in days from September 1 of League.Year, so ID 0 is September 1 and
            // ID 30 is October 1.
            ID = id;
            Date = new System.DateTime(League.Year, 9, 1).AddDays(ID);
            // Integer division groups seven IDs per week: IDs 0 to 6 give week 1, and ID 7 starts
            // week 2.
            Week = Convert.ToInt32(ID / 7) + 1;

            // Must run after Date is assigned, because every flag in Permission is derived from
            // Date.
            Permission();
            // The list has to exist before Notification appends to it. Action on the previous day
            // can also add prompts to this list.
            Notifications = new List<Notification>();
            // Notification sets this to true only when at least one date prompt matches. Sim uses
            // it to decide whether to run the check again.
            NotificationSent = false;
            Notification();
        }

        /// <summary>
        /// Runs one day. Games and Injury read League.Today rather than this instance's Date, so
        /// the caller is expected to have made this day League.Today before calling.
        /// </summary>
        public void Sim()
        {

            // The check runs again only when the constructor queued no prompt. Prompts that other
            // days push into Notifications do not set the flag.
            if (!NotificationSent)
                Notification();

            // While League.SimStop is set nothing runs, and Simmed stays false, so the same day
            // can be simmed again later.
            if (!League.SimStop)
            {
                System.Diagnostics.Stopwatch watch = null;
                // A DayTime of zero or less turns pacing off, and in that case watch stays null.
                if (League.GameConfig.DayTime > 0)
                {
                    watch = new System.Diagnostics.Stopwatch();
                    watch.Start();
                }

                
                // The order matters. Games runs first so its new injuries exist before Action.
                // Injury runs last, so players who recover today are not back until Action's
                // lineup update has already run.
                Print();
                Games();
                Action();
                Injury();

                Simmed = true;

                if (League.GameConfig.DayTime > 0)
                {
                    watch.Stop();
                    if (watch.ElapsedMilliseconds < League.GameConfig.DayTime)
                    {
                        // Sleeps only for the unused part of the budget. For example, with DayTime
                        // 500 and 120 ms elapsed it sleeps 380 ms. If the day took longer than
                        // DayTime, it does not sleep.
                        System.Threading.Thread.Sleep(League.GameConfig.DayTime - Convert.ToInt32(watch.ElapsedMilliseconds));
                    }
                }
            }
        }

        /// <summary>
        /// Heals recovered injuries for skaters and then for goalies. Recovered injuries are first
        /// gathered as (player ID, injury) pairs and removed in a second pass, because removing
        /// from Injuries while enumerating a Where over it would throw.
        /// </summary>
        private void Injury()
        {
            var current = new List<object[]>();
            // ToList takes a snapshot, so the set of skaters does not change while their injury
            // lists are edited below.
            var injured = League.SkaterList.Where(x => x.Injuries.Count > 0).ToList();


            foreach (var skater in injured)
            {
                //Si l'injury est recovered on stop l'injury
                foreach (var injury in skater.Injuries.Where(x => x.IsRecovered(League.Today.Date)))
                {
                    current.Add(new object[2] { skater.ID, injury });
                }
            }

            // Each recorded pair is matched back to its skater by ID, so a skater loses only the
            // injuries found recovered in the first pass.
            foreach (var skater in injured)
            {
                foreach (var cu in current)
                {
                    var skaterid = (int)cu[0];
                    var injuri = (HLMCore.Model.Injury)cu[1];

                    if (skater.ID == skaterid)
                        skater.Injuries.Remove(injuri);
                }

                // A skater in the snapshot who now has no injuries is taken off injured reserve
                // and put back in a lineup.
                if (skater.Injuries.Count == 0)
                {
                    skater.OnInjuryReserve = false;
                    if (skater.TeamID == League.USER_TEAM)
                    {
                        // The alert is scheduled for the next day's ID and wraps to 0 past the
                        // last day. For example, with 365 days in DayList, day 364 schedules it
                        // for day 0.
                        var j = League.Today.ID + 1;
                        if (j >= League.DayList.Count)
                            j = 0;

                        League.Notifications.Add(new Alert(j, skater, true));
                        Lineup usertm = League.TeamList.First(x => x.ID == League.USER_TEAM).LineUp;
                        // For the user team, only the returning player is reinserted. For other
                        // teams, below, the whole lineup is rebuilt with SetLineUp(true).
                        usertm.ReturnFromInjury(skater);
                    }
                    else
                    {
                        skater.OnRoster = true;
                        Lineup newteam = League.TeamList.First(x => x.ID == skater.TeamID).LineUp;
                        newteam.SetLineUp(true);
                    }
                    

                }
            }
            // The pair list is reused for goalies, so it is emptied first to avoid matching skater
            // IDs.
            current.Clear();

            var goalies = League.GoalieList.Where(x=> x.Injuries.Count>0).ToList();
            foreach (var goalie in goalies)
            {
                //Si recovered
                foreach (var injury in goalie.Injuries.Where(x => x.IsRecovered(League.Today.Date)))
                {
                    current.Add(new object[2] { goalie.ID, injury });

                }
            }
            foreach (var goalie in goalies)
            {
                foreach (var cu in current)
                {
                    var goalieid = (int)cu[0];
                    var injuri = (HLMCore.Model.Injury)cu[1];
                    if (goalie.ID == goalieid)
                        goalie.Injuries.Remove(injuri);
                }

                if (goalie.Injuries.Count == 0)
                {
                    goalie.OnInjuryReserve = false;
                    // A goalie is put back on the roster for both the user and other teams,
                    // whereas a skater's OnRoster is set only in the non-user branch.
                    goalie.OnRoster = true;
                    if(goalie.TeamID == League.USER_TEAM)
                    {
                        var j = League.Today.ID + 1;
                        if (j >= League.DayList.Count)
                            j = 0;

                        League.Notifications.Add(new Alert(j, goalie, true));
                        Lineup usertm = League.TeamList.First(x => x.ID == League.USER_TEAM).LineUp;
                        usertm.ReturnFromInjury(goalie);
                    }
                    else
                    {
                        Lineup newteam = League.TeamList.First(x => x.ID == goalie.TeamID).LineUp;
                        newteam.SetLineUp(true);
                    }
                }
            }
        }

        /// <summary>
        /// Queues prompts with fixed IDs 1 to 9 by date or flag. IDs 0, 10 and 11 are queued by
        /// Action onto the next day instead. It reads flags, so it must run after Permission.
        /// </summary>
        private void Notification()
        {
            if(TradeDeadLineDay)
            {
                NotificationSent = true;
                var n = new Notification(1, "Today is trade deadline day, do you want to make some last minute trades?", "Yes", "No", NotifType.Alert);
                Notifications.Add(n);
            }
            // June 21 is also the day Permission sets Lottery.
            if(Date.Month == 6)
            {
                if(Date.Day == 21)
                {
                    NotificationSent = true;
                    var n = new Notification(2, "Today is the Draft Lottery, do you want to stop the sim and start the lottery?", "Yes", "No", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            if (Date.Month == 6)
            {
                if (Date.Day == 26)
                {
                    NotificationSent = true;
                    // {CAP_INCREASE} is left in the text as given; nothing here replaces it. The
                    // cap itself rises on June 18 in Action.
                    var n = new Notification(3, "The contract extension period starts today! The salary cap has increased by {CAP_INCREASE}", "Go to contract", "Cancel", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            if (Date.Month == 6)
            {
                if (Date.Day == 30)
                {
                    NotificationSent = true;
                    // The answers are ordered "No" then "Yes", the reverse of the other prompts,
                    // so the first answer means stopping.
                    var n = new Notification(4, "Today is the last day to sign your players without a contract. Any player from your team with no contract will be available to the entire league. Do you want to continue?", "No", "Yes", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            // Draft is set by Permission for June 24.
            if (Draft)
            {
                NotificationSent = true;
                var n = new Notification(5, "Today is Draft day, do you want to stop the sim and start the draft?", "Yes", "No", NotifType.Alert);
                Notifications.Add(n);
            }

            // October 2 is the day before SeasonOpener, which falls on October 3.
            if (Date.Month == 10)
            {
                if (Date.Day == 2)
                {
                    NotificationSent = true;
                    var n = new Notification(6, "The new season is starting soon! Check your lineup to see if you are ready!", "Go to lineup", "Cancel", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            // June 19 matches RetirementDay. The retirements themselves run in Action on June 18.
            if(Date.Day == 19)
            {
                if(Date.Month ==6)
                {
                    NotificationSent = true;
                    var n = new Notification(7, "Some players have retired. Do you want to see them?", "Yes", "No", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            // April 10 is the day before PlayoffMatchup is set on April 11.
            if (Date.Day == 10)
            {
                if (Date.Month == 4)
                {
                    NotificationSent = true;
                    var n = new Notification(8, "The regular season has ended.", "", "Dismiss", NotifType.Alert);
                    Notifications.Add(n);
                }
            }

            // ScoutingAssignement is set for September 7.
            if (ScoutingAssignement)
            {
                NotificationSent = true;
                var n = new Notification(9, "Your scouting staff are ready for assignment!", "Go to scouting staff", "Dismiss", NotifType.Alert); ;
                Notifications.Add(n);
            }
        }

        /// <summary>
        /// First resets a group of flags to their defaults, then turns flags on by date. Flags not
        /// in the reset group keep the false default of a new instance, which holds because this
        /// runs only from the constructor. Month-only checks are unambiguous because a season spans
        /// from September 1 of League.Year to the following summer.
        /// </summary>
        private void Permission()
        {
            Trade = true;
            SignAll = true;
            SignUser = true;
            Draft = false;
            Lottery = false;
            EditLine = true;
            Playoff = false;
            PlayoffMatchup = false;
            PlayoffDebut = false;
            Award = false;
            Retirement = false;
            Progression = false;
            Signing = false;
            FreeAgent = false;
            RFAtoUFA = false;
            CapIncrease = false;
            Garbage = false;
            TradeDay = false;
            TradeDeadLineWeek = false;
            MinorTrade = false;
            BuildTrade = false;
            OnFirstOfMonth = false;
            OnTwoWeeks = false;
            SuperFix = false;
            OneWayTrade = false;
            RFATrade = false;
            FreeAgencyOpener = false;
            OnWeeks = false;
            PlayByPlay = true;

            // March 1 is deadline day, and trading is still open on it; the window below closes
            // only after it.
            if (Date.Month == 3)
            {
                if (Date.Day == 1)
                    TradeDeadLineDay = true;
            }

            if (Date.Month == 6)
            {
                if(Date.Day>=26 && Date.Day <= 30)
                    ContractExtensionPeriod = true;
            }

            if(Date.Month == 7)
            {
                if (Date.Day == 1)
                    FreeAgencyDay = true;
            }


            if (Date.Day == 1)
                OnFirstOfMonth = true;

            if (Date.Day == 1 || Date.Day == 14)
                OnTwoWeeks = true;

            if (Date.DayOfWeek == System.DayOfWeek.Sunday)
                OnWeeks = true;

            // RFA qualifying-offer signing is blocked from December 1 through June 23. It stays
            // open from September to November and from June 24 to August.
            if(Date.Month == 12 || Date.Month <= 5 || (Date.Month == 6 && Date.Day < 24))
            {
                CantSignRfaQo = true;
            }

            // The comparison uses day offsets, so the window crosses the year boundary correctly.
            // Trading and AI signing close strictly after March 1 and before July 1: March 2 is
            // closed and July 1 is open again.
            if (GetDayID(Date) > GetDayID(League.Year + 1, 3, 1) && GetDayID(Date) < GetDayID(League.Year + 1, 7, 1))
            {
                Trade = false;
                SignAll = false;
            }

            // User signing closes from March 1 through June 25 and reopens when the extension
            // period starts on June 26.
            if (GetDayID(Date) >= GetDayID(League.Year + 1, 3, 1) && GetDayID(Date) < GetDayID(League.Year + 1, 6, 26))
                SignUser = false;

            if (Date.Day == 24)
            {
                if (Date.Month == 6)
                    Draft = true;
            }

            if (Date.Day == 21)
            {
                if (Date.Month == 6)
                    Lottery = true;
            }

            if (Date.Day == 11)
            {
                if (Date.Month == 4)
                {
                    PlayoffMatchup = true;
                    // Building this day's instance resets League.PlayoffOver as a side effect of
                    // construction, not when the day is simmed.
                    League.PlayoffOver = false;
                }
            }

            // Playoff stays true on every later day of the list, including the summer. This is why
            // Action also checks Offseason and PlayoffOver.
            if (GetDayID(Date) >= GetDayID(League.Year + 1, 4, 12))
                Playoff = true;

            // PlayoffDebut is true only on April 12, the first day Playoff is true.
            if (GetDayID(Date) == GetDayID(League.Year + 1, 4, 12))
                PlayoffDebut = true;

            if (Date.Day == 20)
            {
                if (Date.Month == 6)
                    Award = true;
            }

            if (Date.Day == 18)
            {
                if (Date.Month == 6)
                    Retirement = true;
            }

            if (Date.Day == 19)
            {
                if (Date.Month == 6)
                    RetirementDay = true;
            }

            // Play-by-play is off from June 19 through the end of August.
            if((Date.Day>=19 && Date.Month == 6) || (Date.Month ==7 || Date.Month == 8))
            {
                PlayByPlay = false;
            }

            if (Date.Day == 7)
            {
                if (Date.Month == 9)
                    ScoutingAssignement = true;
            }

            // Scouting is true from September 7 through June 20. It is false from June 21 to
            // September 6.
            if ((Date.Day >= 7 && Date.Month == 9) || (Date.Month >= 10 || (Date.Month >= 1 && Date.Month <= 5) || (Date.Month == 6 && Date.Day < 21)))
                Scouting = true;

            if (Date.Month == 7)
            {
                if (Date.Day == 15)
                    ScoutingDone = true;
            }

            if (Date.Month == 8)
            {
                if (Date.Day == 21)
                    ScoutingContract = true;
            }

            if(Date.Day == 20)
            {
                if (Date.Month == 8)
                    Progression = true;
            }

            if(Date.Day == 25)
            {
                if (Date.Month == 6)
                    Signing = true;
            }

            if (Date.Month == 7)
            {
                if (Date.Day >= 3 && Date.Day <= 21)
                    FreeAgent = true;
            }

            if(Date.Day == 1)
            {
                if (Date.Month == 12)
                    RFAtoUFA = true;
            }

            if(Date.Month == 6)
            {
                if (Date.Day == 18)
                    CapIncrease = true;
            }

            // From September to February, the 7th, 14th, 21st and 28th are trade days.
            if (Date.Month >= 9 || Date.Month <= 2)
            {
                if(Date.Day ==7 || Date.Day==14 || Date.Day==21 ||Date.Day==28)
                {
                    TradeDay = true;
                }
            }

            if(Date.Month == 8)
            {
                if (Date.Day <=5)
                    FreeAgentGoodPlayer = true;
            }

            // The RFA fix runs from July 22 to 31 and again from August 7 to 14.
            if((Date.Month == 7 && Date.Day>=22) || (Date.Month == 8 && Date.Day >=7 && Date.Day<=14))
            {
                SuperFixRfa = true;
            }

            if(Date.Month == 8)
            {
                if (Date.Day > 14)
                    FixAHL = true;
            }

            if(Date.Month == 8)
            {
                if (Date.Day == 6)
                    SignLowValuePlayer = true;
            }

            if(Date.Month == 2 && Date.Day >= 20)
            {
                TradeDeadLineWeek = true;
            }

            if(Date.Month == 8 || Date.Month == 9)
            {
                MinorTrade = true;
            }

            if(Date.Month == 2 || Date.Month == 1)
            {
                OneWayTrade = true;
            }

            // Salary trades run on July 1 and from June 20 to 24.
            if ((Date.Month == 7 && Date.Day == 1) || (Date.Month == 6 && Date.Day >= 20 && Date.Day <= 24))
                SalaryTrade = true;

            if(Date.Month == 10)
            {
                if(Date.Day!=1)
                    RFATrade = true;
            }

            if (Date.Month == 8)
            {
                if (Date.Day == 30)
                    Garbage = true;
            }

            // AI team trades are built on June 1, July 1, September 2 and February 14.
            if ((Date.Month == 6 && Date.Day==1) || (Date.Month == 7 && Date.Day == 1) || (Date.Month == 9 && Date.Day == 2) || (Date.Month == 2 && Date.Day == 14))
                BuildTrade = true;

            if (Date.Month == 10 || Date.Month == 11 || Date.Month == 12)
            {
                if (Date.Day == 1)
                    SuperFix = true;
            }

            if(Date.Month == 10)
            {
                if (Date.Day == 3)
                    SeasonOpener = true;
            }

            if(Date.Month == 6)
            {
                if (Date.Day == 30)
                    FreeAgencyOpener = true;
            }

            // TradePermission starts true and is false from March 2 to June 23.
            TradePermission = true;
            if ((Date.Month == 3 && Date.Day > 1) || Date.Month == 4 || Date.Month == 5 || (Date.Month == 6 && Date.Day < 24))
                TradePermission = false;

            // Offseason covers June 16 through August 31, which overlaps the end of the playoffs.
            if ((Date.Month == 6 && Date.Day > 15) || Date.Month == 7 || Date.Month == 8)
                Offseason = true;
        }

        /// <summary>
        /// Plays every unsimmed game scheduled for League.Today.Date.
        /// </summary>
        private void Games()
        {
            var games = League.GameList.Where(x => x.Date == League.Today.Date && x.Simmed == false).ToList();

            foreach(var Game in games)
            {
                // Injury counts are taken before Play so they can be compared afterwards. For
                // example, if the home team had 2 injuries before and 3 after,
                // TradeAI.SuperFixInjury runs for it, but only on days when Trade is allowed.
                var HisInjuries = Game.Home.GetInjuriesCount();
                var AwayInjuries = Game.Away.GetInjuriesCount();

                Game.Play();
                Game.CompileStats();

                if (Trade)
                {
                    if (HisInjuries < Game.Home.GetInjuriesCount())
                    {
                        TradeAI.SuperFixInjury(Game.Home);
                    }
                    if (AwayInjuries < Game.Away.GetInjuriesCount())
                    {
                        TradeAI.SuperFixInjury(Game.Away);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the offset in days of a date from September 1 of League.Year, on the same scale
        /// as ID. For example, March 1 of the next year is 181 in a non-leap year and 182 in a leap
        /// year.
        /// </summary>
        private int GetDayID(int y, int m, int d)
        {
            var date = new System.DateTime(y, m, d);
            return (date - new System.DateTime(League.Year, 9, 1)).Days;
        }

        private int GetDayID(System.DateTime d)
        {
            return (d - new System.DateTime(League.Year, 9, 1)).Days;
        }

        public void Print()
        {

        }

        /// <summary>
        /// Runs each region whose flag or date check matches, in fixed order. Later regions see
        /// changes made by earlier ones on the same day.
        /// </summary>
        public void Action()
        {
            #region Free Agency Opener
            // June 30 is when free agency opens. The pick is also added below on the same day,
            // after this block.
            if (FreeAgencyOpener)
            {
                ContractAI.SuperFixQA();
                League.RemoveOverUFAOnTeam();
                News.AddInformation("Free Agency starts today! Head over the Free Agent section!");
                League.ClearRetired();
            }
            #endregion
            if (Date.Month == 6)
            {
                if (Date.Day == 30)
                {
                    League.AddPick();
                }
            }
            #region Reorganize team goals
            // On the 1st and 14th, every team's SetStock runs.
            if (OnTwoWeeks)
            {
                foreach(var tm in League.TeamList)
                {
                    tm.SetStock();
                }
            }
            #endregion
            #region Scouting day
            // On July 15 every scout's assignment is cleared and retiring scouts are collected.
            // They are removed from League.ScoutList after the loop, because removing them during
            // the foreach would throw.
            if (ScoutingDone)
            {
                var name = "";
                var retiredscout = new List<HLMCore.Model.Scout>();
                foreach (var scout in League.ScoutList)
                {
                    scout.ClearAssignement();
                    if (scout.IsRetiring())
                    {
                        retiredscout.Add(scout);
                        // Only the user team's retiring scouts are named in the prompt. They are
                        // removed from that team's list at once, which is safe because that list
                        // is not the one being enumerated.
                        if (League.TeamList.First( x=> x.ID == League.USER_TEAM).ScoutList.Count(x=> x.Id == scout.Id) > 0)
                        {
                            name += scout.Firstname + " " + scout.Lastname + System.Environment.NewLine;
                            League.TeamList.First(x => x.ID == League.USER_TEAM).ScoutList.Remove(scout);
                        }
                    }
                        
                }
                foreach (var s in retiredscout)
                    League.ScoutList.Remove(s);

                retiredscout.Clear();

                // New scouts are generated after the retirees are removed.
                League.GenerateLeagueScout();

                if (name != "")
                {
                    name = "Some of your scouts have retired" + System.Environment.NewLine + name;

                    var n = new Notification(10, name, "", "Dismiss", NotifType.Alert);
                    // A day with ID + 1 must exist in DayList, because First throws otherwise. The
                    // same holds for the other next-day prompts below.
                    League.DayList.First(x => x.ID == ID + 1).Notifications.Add(n);
                }
            }
            #endregion
            #region Super Fix
            if (SuperFix)
            {
                TradeAI.SuperFix();
                TradeAI.SuperFixSalary();
            }
            #endregion
            #region Super Fix RFA
            if (SuperFixRfa)
            {
                TradeAI.SuperFixRFASign();
            }
            #endregion
            #region Fix AHL
            if(FixAHL)
            {
                ContractAI.FixAHL();
            }
            #endregion
            #region Draft
            if (Draft)
            {
                // The draft is labelled with League.Year + 1, the calendar year of the June the
                // draft falls in.
                News.AddInformation("The {year} Draft is today! Get your shiny new prospect on the draft section!".Replace("{year}", (League.Year + 1).ToString()));
                foreach (var scout in League.TeamList.First(x => x.ID == League.USER_TEAM).ScoutList)
                {
                    scout.ClearAssignement();
                }
            }

            // DraftDone keeps the automatic draft from running a second time if the user already
            // ran it.
            if (Draft && !League.DraftDone)
                League.Draft(0);
            #endregion
            #region Lottery
            // LotteryDone keeps the lottery from running twice in the same way.
            if (Lottery && !League.LotteryDone)
                League.Lottery();
            #endregion
            #region Retirement
            // Retirement runs on June 18, and the user's scouts lose their assignments.
            if (Retirement)
            {
                League.Retirement();

                foreach (var scout in League.TeamList.First(x => x.ID == League.USER_TEAM).ScoutList)
                {
                    scout.ClearAssignement();
                }
            }

            #endregion
            #region Progression
            if (Progression)
                League.Progression();
            #endregion
            #region Signing
            // Signing falls on June 25, so Initialise runs the day before Analyse starts running
            // daily during the June 26 to 30 extension period.
            if (Signing)
                ContractAI.Initialise();
            #endregion
            #region Contract Extension Period
            if (ContractExtensionPeriod)
            {
                ContractAI.Analyse();
            }
            #endregion
            #region Scouting Contract
            if (ScoutingContract)
            {
                // The next-day prompt is queued only when ScoutContract returns true.
                if (League.ScoutContract())
                {
                    var n = new Notification(11, "The contract of one or more of your scouts has expired. You have two weeks to extend them before they leave your team.", "GO TO SCOUTING STAFF", "Dismiss", NotifType.Alert);
                    League.DayList.First(x => x.ID == ID + 1).Notifications.Add(n);
                }
            }
            #endregion
            #region Free Agent
            // From July 3 to 21, AI teams sign free agents each day, goalies before skaters.
            if (FreeAgent)
            {
                ContractAI.SignGoalies();
                ContractAI.SignPlayer();
            }
               
            #endregion
            #region Super Fix
            // In September, RFA signing runs on days 1 to 7 and RFA trades run on days 8 to 14.
            if (Date.Month == 9)
            {
                if (Date.Day <= 7)
                {
                    TradeAI.SuperFixRFASign();
                }
                else if (Date.Day > 7 && Date.Day <= 14)
                {
                    TradeAI.SuperFixRFATrade();
                }
            }
            #endregion
            #region Team Organize
            if (OnWeeks)
            {
                foreach (var scout in League.TeamList.First(x => x.ID == League.USER_TEAM).ScoutList)
                {
                    scout.Week();
                }
            }
            #endregion
            // RFA signing also runs from June 29 to July 3.
            if ((Date.Month == 6 && Date.Day >= 29) || (Date.Month == 7 && Date.Day <= 3))
                TradeAI.SuperFixRFASign();

            if (Date.Month == 9 && Date.Day == 7)
            {
                if (League.Notifications != null)
                {
                    // On September 7, league alerts scheduled for day IDs 0 to 6, the first week
                    // of the season, are dropped.
                    League.Notifications.RemoveAll(x => x.DayID <= 6);
                }

                League.RemoveExpiredScout();
            }



            #region Free Agent
            if (FreeAgentGoodPlayer)
            {
                ContractAI.SignGoodGoalies();
                ContractAI.SignGoodPlayer();
            }
            #endregion
            #region Low value
            if (SignLowValuePlayer)
            {
                ContractAI.SignLowValuePlayer();
            }
            #endregion
            if (Date.Month == 2)
            {
                // DaysInMonth finds the last day of February for both leap and non-leap years.
                if (Date.Day == System.DateTime.DaysInMonth(Date.Year, 2))
                {
                    News.AddInformation("The Trade Deadline is today! Your last chance to make a trade before the playoffs is now!");
                }
            }

            if (RFAtoUFA)
            {
                League.RFAtoUFA();
            }

            #region Playoff Matchup
            if (PlayoffMatchup)
            {
                League.GetPlayoffsMatchup();
                // Setting LastNumberRound to -1 ensures it differs from any real series count, so
                // SetPlayoffState records the first round.
                League.LastNumberRound = -1;
                SetPlayoffState();

                // Teams still without a result after matchups are made are marked Out.
                foreach (var tm in League.TeamList.Where(x => x.Stats.Result == Hockey_Legacy_2.Enumerable.TeamResult.Null))
                {
                    tm.Stats.Result = Hockey_Legacy_2.Enumerable.TeamResult.Out;
                }
                foreach (var s in League.PlayoffList)
                {
                    foreach (var skater in League.SkaterList.Where(x => x.TeamID == s.Higher.ID).ToList())
                    {
                        skater.SetPlayoffStats();
                    }
                    foreach (var skater in League.SkaterList.Where(x => x.TeamID == s.Lower.ID).ToList())
                    {
                        skater.SetPlayoffStats();
                    }

                    foreach (var goalie in League.GoalieList.Where(x => x.TeamID == s.Higher.ID).ToList())
                    {
                        goalie.SetPlayoffStats();
                    }
                    foreach (var goalie in League.GoalieList.Where(x => x.TeamID == s.Lower.ID).ToList())
                    {
                        goalie.SetPlayoffStats();
                    }
                }
            }
            #endregion
            #region CapIncrease
            if (CapIncrease)
            {
                // The old cap is kept before the increase from League.CapIncrease() is added.
                // SalaryCapMin is reset to 0.
                League.LastYearSalaryCap = League.SalaryCap;
                League.SalaryCap += League.CapIncrease();
                League.SalaryCapMin = 0;
            }
            #endregion
            #region First of month
            if (OnFirstOfMonth)
                League.ClearTradeOffer();
            #endregion
            #region Trade day of the year
            // From July onward, the user gets trade offers on the day matching the month: July 7,
            // August 8 and so on up to December 12.
            if (Date.Month >= 7 && Date.Day == Date.Month)
                TradeAI.GenerateUserTeamTradeOffer();

            #endregion
            #region
            // In January, offers arrive on the 2nd. In February, they arrive on the 2nd and every
            // day from the 25th on.
            if (Date.Month <= 2)
            {
                if (Date.Month == 2)
                {
                    if (Date.Day == Date.Month || Date.Day >=25)
                    {
                        TradeAI.GenerateUserTeamTradeOffer();
                    }
                }
                else
                {
                    if (Date.Day == 2)
                        TradeAI.GenerateUserTeamTradeOffer();
                }
            }
            #endregion
            #region BuyOut
            if (Date.Month == 6)
            {
                // Buyout is set while the day is simmed, not in Permission, and only from June 21
                // to 30.
                if (Date.Day >= 21)
                    Buyout = true;
            }

            if (Date.Day == 1 && Date.Month == 6)
            {
                foreach(var skater in League.SkaterList.Where(x => x.TeamBuyout.Count() > 0))
                {
                    // On June 1, buyout entries whose second element is at most League.YEAR are
                    // pruned for every skater and goalie.
                    skater.TeamBuyout.RemoveAll(x => x[1] <= League.YEAR);
                }
                foreach (var goalie in League.GoalieList.Where(x => x.TeamBuyout.Count() > 0))
                {
                    goalie.TeamBuyout.RemoveAll(x => x[1] <= League.YEAR);
                }
            }
            #endregion
            #region Trade AI
            if (RFATrade || SalaryTrade || OneWayTrade || MinorTrade)
            {
                // One TradeAI pass handles every trade mode active today, with each flag passed
                // through.
                TradeAI.Start(OneWayTrade, RFATrade, SalaryTrade, MinorTrade);
            }
            #endregion
            #region Traded RFA choose contract
            if (Date.Month >= 8 || Date.Month <= 2)
                League.FAChooseContract(true);
            #endregion
            #region Playoff Round
            // simover is the AND of HasWinner over the current round, evaluated before today's
            // game is played. A series decided today therefore closes the round only on the next
            // day.
            if (Playoff && !League.PlayoffOver)
            {
                var simover = true;
                foreach (var serie in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
                {
                    simover = simover && serie.HasWinner();

                    var game = serie.HasGame(Date);
                    if (game != null && game.Simmed == false && serie.HasWinner() == false)
                        serie.PlayGame();


                }

                if (simover)
                {
                    // When a round of 8 series ends, all 16 teams in it are flagged as playoff
                    // teams.
                    if(League.PlayoffList.Count(x => x.Round == League.PlayoffRound) == 8)
                    {
                        foreach (Serie s in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
                        {
                            s.Higher.Playoff = true;
                            s.Lower.Playoff = true;
                        }
                    }

                    if (League.PlayoffList.Count(x => x.Round == League.PlayoffRound) == 2)
                    {
                        // Clearing FinalFour first means a repeat run does not duplicate entries.
                        if(League.FinalFour.Count != 0)
                        {
                            League.FinalFour.Clear();
                        }
                        // The semifinal loser with fewer points is added first. On a tie, series
                        // [1]'s loser goes first.
                        if(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Looser.Stats.Points >= League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[1].Looser.Stats.Points)
                        {
                            League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[1].Looser);
                            League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Looser);
                        }
                        else
                        {
                            League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Looser);
                            League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[1].Looser);
                        }
                        
                    }

                    if (League.PlayoffList.Count(x => x.Round == League.PlayoffRound) == 1)
                    {
                        // If the finalist Higher is in conference 0, it takes ESC and Lower takes
                        // WSC; otherwise the two are swapped. The final loser and then the winner
                        // are appended, so FinalFour ends as two semifinal losers, the runner-up
                        // and the champion.
                        if(League.PlayoffList.Where(x=> x.Round == League.PlayoffRound).ToList()[0].Higher.Conference == 0)
                        {
                            TrophyManagement.ESC.Winner = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Higher;
                            TrophyManagement.WSC.Winner = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Lower;
                        }
                        else
                        {
                            TrophyManagement.ESC.Winner = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Lower;
                            TrophyManagement.WSC.Winner = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Higher;
                        }
                        League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Looser);
                        League.FinalFour.Add(League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList()[0].Winner);
                    }

                    var nextRound = new List<Team>();
                    foreach (var serie in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
                    {
                        nextRound.Add(serie.Winner);
                        
                    }

                    // More than one winner means a new round is built from them. Exactly one
                    // winner means the playoffs end.
                    if (nextRound.Count > 1)
                    {
                        League.GetPlayoffsMatchup(nextRound);

                    }
                    else if (nextRound.Count == 1)
                    {
                        TrophyManagement.LC.Champion = nextRound[0];

                        League.PlayoffOver = true;

                        // Only skaters on the lineup get the trophy. Goalies get it from the
                        // team's goalie chart.
                        foreach (var skater in League.SkaterList.Where(x => x.TeamID == nextRound[0].ID && x.OnLineUp))
                        {
                            skater.AddTrophy(TrophyManagement.LC);
                            skater.AddHistory(HistoryTransaction.Awards, League.Today.Date, "Legacy Champion");
                        }
                        foreach (var goalie in nextRound[0].LineUp.GoalieChart)
                        {
                            goalie.AddTrophy(TrophyManagement.LC);
                            goalie.AddHistory(HistoryTransaction.Awards, League.Today.Date, "Legacy Champion");
                        }

                        TrophyManagement.Award();

                        var champ = nextRound[0];
                        champ.Stats.Result = TeamResult.Champion;

                        //News
                        var n = new Notification(0, champ.ShortCity, "", "Dismiss", NotifType.Alert);
                        n.Team = champ;
                        League.DayList.First(x => x.ID == ID + 1).Notifications.Add(n);

                        League.ClearInjury();
                    }
                    System.Console.WriteLine();
                }
            }


            #endregion
            #region Salary Reset
            if (Date.Month == 9)
            {
                // On September 1, the salary fix runs before the new season.
                if (Date.Day == 1)
                    TradeAI.SuperFixSalary();
            }
            #endregion
            #region Garbage
            if (Garbage)
            {
                // The league cleanup runs on August 30.
                League.Garbage();
            }
            #endregion
            #region Season Opener
            // On the October 3 opener, lineup flags are cleared and contracts are edited.
            if (SeasonOpener)
            {
                League.RemoveOnLineup();
                TradeAI.ContractEdit();
                News.AddInformation("The new season starts now! Set your lineup to be sure your are ready!");
            }
            #endregion
            if(Date.Month == 10)
            {
                if (Date.Day == 2)
                {
                    TradeAI.SuperFixPlayer();
                }
            }
            #region Auto save
            if (League.GameConfig.AutoSave)
            {
                var save = false;
                // Frequency 4 saves on February, June and September 1. Frequency 3 saves on March,
                // June, September and December 1. Frequency 2 saves on the 1st of odd months.
                // Frequency 1 saves on every 1st. Any other value never saves.
                if (League.GameConfig.AutoSaveFrequency == 4) //3 times a year
                {
                    if (Date.Day == 1 && (Date.Month == 2 || Date.Month == 6 || Date.Month == 9))
                    {
                        save = true;
                    }
                }
                if (League.GameConfig.AutoSaveFrequency == 3) //4 times a year
                {
                    if (Date.Day == 1 && (Date.Month == 3 || Date.Month == 6 || Date.Month == 9 || Date.Month == 12))
                    {
                        save = true;
                    }
                }
                if (League.GameConfig.AutoSaveFrequency == 2) //6 times a year
                {
                    if (Date.Day == 1 && (Date.Month == 1 || Date.Month == 3 || Date.Month == 5 || Date.Month == 7 || Date.Month == 9 || Date.Month == 11))
                    {
                        save = true;
                    }
                }
                if (League.GameConfig.AutoSaveFrequency == 1) //every month
                {
                    if (Date.Day == 1)
                    {
                        save = true;
                    }
                }
                if (save)
                    League.Save(League.SAVE_NAME + "-AutoSave");
            }
            #endregion
            #region Activation FA UFA
            if (Date.Day >= 26 && Date.Month == 6)
            {
                League.FAChooseContract(false);
            }
            #endregion

            // A new round is recorded when the current round's series count differs from
            // LastNumberRound. For example, after an 8-series round the count becomes 4. The
            // Offseason check excludes summer days, when Playoff stays true.
            if(!Offseason && Playoff && League.PlayoffList.Count(x => x.Round == League.PlayoffRound) != League.LastNumberRound)
            {
                SetPlayoffState();
            }
            else
            {
                NewPlayoffRound = false;
            }

            // Lineups are updated last, after all moves made this day.
            League.UpdateLineups();
        }

        /// <summary>
        /// Stores the current round's series in the slot for its size: 8 series go to slot 0, 4 to
        /// slot 1, 2 to slot 2 and 1 to slot 3. Any other count leaves PlayoffsState unchanged.
        /// </summary>
        private void SetPlayoffState()
        {
            League.LastNumberRound = League.PlayoffList.Count(x => x.Round == League.PlayoffRound);
            NewPlayoffRound = true;
            //La propriete doit avoir x nombres enregistrements
            var nbmatchup = League.PlayoffList.Count(x => x.Round == League.PlayoffRound);

            if (nbmatchup == 8)
                League.PlayoffsState[0] = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList();
            else if (nbmatchup == 4)
                League.PlayoffsState[1] = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList();
            else if (nbmatchup == 2)
                League.PlayoffsState[2] = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList();
            else if (nbmatchup == 1)
                League.PlayoffsState[3] = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).ToList();

        }

        public string[] GetQuickNaviguation()
        {
            string[] retval = null;

            // The first matching branch wins. September, July and August are tested before Playoff
            // because Playoff stays true on every day after April 12.
            if (Date.Month == 9)
                retval = new[] { "CALENDAR", "SCOUTS", "SEARCH", "ROSTER MOVE" };
            else if (Date.Month == 7 || Date.Month == 8)
                retval = new[] { "CALENDAR", "CONTRACT", "FREE AGENCY", "AWARDS" };
            else if (Playoff)
                retval = new[] { "CALENDAR", "LINEUP", "PLAYOFFS", "PLAYOFFS STATS" };
            else if (TradeDeadLineDay)
                retval = new[] { "TRADE", "TEAM STANDING", "PLAYER STATS", "LINEUP" };
            else
                retval = new[] { "CALENDAR", "LINEUP", "TEAM STANDING", "PLAYER STATS" };
            return retval;
        }
    }
}
