/*
 * Models a scout through Generate, Hire, SetAssignement, Week and Fire. Generate builds him with a
 * familiarity value for each of six regions, highest in his home region. Hire signs him to the
 * user team, and SetAssignement and SetProspectList give him a region and rookies to follow. Each
 * Week raises his familiarity with the assigned region and moves the rookies' scouted points
 * toward their true points, until the assignment runs out. Fire keeps his salary as a dead
 * contract and prices him again as a free agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace HLMCore.Model
{
    [Serializable]
    public class Scout
    {
        /// <summary>
        /// Region[i] is familiarity with RegionOrder[i], and every index lookup here relies on that
        /// pairing. A country outside this list gives index -1.
        /// </summary>
        private static readonly Country[] RegionOrder = { Country.CAN, Country.USA, Country.SWE, Country.FIN, Country.RUS, Country.CZE };

        public int Id { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public int Salary { get; set; }
        public int Lenght { get; set; }
        public int AskingSalary { get; set; }
        public float[] Region { get; set; }
        /// <summary>
        /// IDs of rookies followed on the current assignment; SetProspectList removes duplicates
        /// and caps the count.
        /// </summary>
        public List<int> Prospect { get; set; }
        // Where he comes from, the region he knows best when hired
        public Country Country { get; private set; }
        public Country? AssignementRegion { get; private set; }
        public int AssignementLenght { get; private set; }

        /// <summary>
        /// Age is League.Year minus this, so it grows as the league year advances.
        /// </summary>
        private int BirthYear { get; set; }

        public int Age
        {
            get { return League.Year - BirthYear; }
        }

        public bool Employed
        {
            // Fire zeroes both values, so a fired scout is never Employed.
            get { return Salary > 0 && Lenght > 0; }
        }

        private Scout(int id, string firstname, string lastname, int birthYear, float[] region)
        {
            Id = id;
            Firstname = firstname;
            Lastname = lastname;
            BirthYear = birthYear;
            Region = region;
            Prospect = new List<int>();
        }

        public static Scout Generate(int id, Motivation quality, Country favoriteRegion, bool freeAgent)
        {
            // The name lists are loaded the first time they are needed. A country with no names
            // gives an empty first and last name.
            if (RookieFactory.ListePrénomC.Count == 0)
                RookieFactory.NameFileInit();
            string[] names = RookieFactory.NameFromCountry(favoriteRegion) ?? new string[] { string.Empty, string.Empty };

            float[] region = new float[RegionOrder.Length];
            float best = RandomInRange(quality);
            for (int i = 0; i < region.Length; i++)
            {
                // Other regions fall between 0.05 and 0.05 + 0.8 × (best − 0.05), never above
                // best. For example, best 0.95 gives others below 0.77.
                region[i] = 0.05f + (float)League.Generator.NextDouble() * (best - 0.05f) * 0.8f;
            }
            // The favourite slot, also filled by the loop, is overwritten with best;
            // favoriteRegion must be in RegionOrder.
            region[Array.IndexOf(RegionOrder, favoriteRegion)] = best;

            // Next's upper bound is exclusive, so he starts 30 to 65 years old.
            Scout scout = new Scout(id, names[0], names[1], League.Year - League.Generator.Next(30, 66), region);
            scout.Country = favoriteRegion;
            // Only free agents get an asking salary at creation.
            if (freeAgent)
                scout.GetAskingSalary();
            return scout;
        }

        private static float RandomInRange(Motivation m)
        {
            // Exact or Elite give 0.9–1, High 0.75–0.9, Medium 0.5–0.75, Low 0.25–0.5, and any
            // other grade 0.05–0.25. These match the thresholds in GetRegionEnum.
            float min = 0.05f, max = 0.25f;
            if (m == Motivation.Exact || m == Motivation.Elite)
            {
                min = 0.9f;
                max = 1f;
            }
            else if (m == Motivation.High)
            {
                min = 0.75f;
                max = 0.9f;
            }
            else if (m == Motivation.Medium)
            {
                min = 0.5f;
                max = 0.75f;
            }
            else if (m == Motivation.Low)
            {
                min = 0.25f;
                max = 0.5f;
            }
            return min + (float)League.Generator.NextDouble() * (max - min);
        }

        public Motivation GetRegionEnum(float familiarity)
        {
            // Thresholds are inclusive: 0.75 is High and 0.8999 is High. Exact is never returned.
            if (familiarity >= 0.9f)
                return Motivation.Elite;
            if (familiarity >= 0.75f)
                return Motivation.High;
            if (familiarity >= 0.5f)
                return Motivation.Medium;
            if (familiarity >= 0.25f)
                return Motivation.Low;
            return Motivation.Poor;
        }

        public int GetRegionIndex(Country c)
        {
            return Array.IndexOf(RegionOrder, c);
        }

        public Country GetCountryFromIndex(int index)
        {
            return RegionOrder[index];
        }

        public List<Country> GetOrderedRegionFamiliarity()
        {
            // OrderByDescending is stable, so tied regions keep RegionOrder's order. After Week
            // boosts, the favourite region can differ from Country.
            return RegionOrder.OrderByDescending(x => Region[GetRegionIndex(x)]).ToList();
        }

        public Country GetFavoriteRegion()
        {
            return GetOrderedRegionFamiliarity()[0];
        }

        public float Value()
        {
            // Weighted toward his best region: max 0.9 and average 0.5 give 0.63 + 0.15 = 0.78.
            return Region.Max() * 0.7f + Region.Average() * 0.3f;
        }

        public int GetAskingSalary()
        {
            if (AskingSalary == 0)
            {
                // Computed only while AskingSalary is 0 and then kept. Value is squared, so 0.78
                // asks for about 61% of the range between the minimum and maximum scout salaries.
                float ask = League.MIN_SCOUT_SALARY + (League.MAX_SCOUT_SALARY - League.MIN_SCOUT_SALARY) * Value() * Value();
                // Next(90, 111) scales the ask by 90% to 110%.
                ask *= League.Generator.Next(90, 111) / 100f;
                // Rounded down to a multiple of 5000 (e.g. 123456 gives 120000), then clamped to
                // the salary bounds.
                AskingSalary = Math.Max(League.MIN_SCOUT_SALARY, Math.Min(League.MAX_SCOUT_SALARY, (int)(ask / 5000) * 5000));
            }
            return AskingSalary;
        }

        public int GetAskingLenght()
        {
            // At 60 or older he signs for one year. Otherwise Value of 0.75 or more gives three
            // years, 0.5 or more gives two, and anything lower gives one.
            if (Age >= 60)
                return 1;
            if (Value() >= 0.75f)
                return 3;
            if (Value() >= 0.5f)
                return 2;
            return 1;
        }

        // The user's offer: he signs for his asking length when paid at least what he asks
        public bool Hire(int salary)
        {
            // GetAskingSalary computes the ask first if it isn't set yet.
            if (salary < GetAskingSalary())
                return false;
            Team team = League.TeamList.First(x => x.ID == League.USER_TEAM);
            Salary = salary;
            Lenght = GetAskingLenght();
            // Zeroing the ask makes the next GetAskingSalary, such as the one in Fire, compute a
            // new one.
            AskingSalary = 0;
            // A rehire doesn't add him to the list a second time.
            if (!team.ScoutList.Contains(this))
                team.AddScout(this);
            return true;
        }

        // Let go: his salary stays on the books until his contract runs out
        public void Fire()
        {
            Team team = League.TeamList.First(x => x.ID == League.USER_TEAM);
            // A dead contract is recorded only while he is still under contract.
            if (Salary > 0 && Lenght > 0)
                team.DeadScoutContract.Add(new Contract(team.ID, Salary, Lenght));
            team.ScoutList.Remove(this);
            Salary = 0;
            Lenght = 0;
            ClearAssignement();
            // Hire zeroed the ask, so this sets a new one for his return to the market.
            GetAskingSalary();
        }

        public bool IsRetiring()
        {
            // At 70 or older he always retires. From 60 to 69 the chance is (Age − 59) × 10%: 10%
            // at 60, 60% at 65, and certain at 69.
            if (Age >= 70)
                return true;
            if (Age >= 60)
                return League.Generator.Next(0, 100) < (Age - 59) * 10;
            return false;
        }

        public void SetAssignement(Country region, int lenght, bool clearProspect)
        {
            AssignementRegion = region;
            AssignementLenght = lenght;
            // Passing false keeps the current prospects, so an assignment can be extended without
            // losing them.
            if (clearProspect)
                Prospect.Clear();
        }

        public void SetProspectList(List<int> prospects)
        {
            // Duplicates are removed before the cap, and the first occurrences keep their order.
            Prospect = prospects.Distinct().Take(League.MAX_SCOUT_PROSPECT).ToList();
        }

        public void ClearAssignement()
        {
            AssignementRegion = null;
            AssignementLenght = 0;
            Prospect.Clear();
        }

        public void Week()
        {
            // Without an assignment nothing changes, not even familiarity.
            if (AssignementLenght <= 0)
                return;

            int index = GetRegionIndex(AssignementRegion.Value);
            Region[index] = Math.Min(1f, Region[index] + League.SCOUT_WEEK_BOOST);

            // Accuracy runs from 0.05 to 0.2. At familiarity 0.5 it is 0.125, so a gap of 20
            // between true and scouted points closes by 2.5 this week.
            float accuracy = 0.05f + 0.15f * Region[index];
            foreach (int id in Prospect)
            {
                // Rookies no longer in RookieList are skipped.
                Rookie rookie = League.RookieList.FirstOrDefault(x => x.ID == id);
                if (rookie != null)
                {
                    rookie.PointScout += (rookie.PointRecrue - rookie.PointScout) * accuracy;
                    // The grade comes from familiarity with the rookie's playing country, not with
                    // the assigned region.
                    rookie.Scouted(GetRegionEnum(Region[GetRegionIndex(rookie.PlayingCountry)]));
                }
            }

            AssignementLenght--;
            // The last week also clears the region and the prospect list.
            if (AssignementLenght == 0)
                ClearAssignement();
        }
    }
}
