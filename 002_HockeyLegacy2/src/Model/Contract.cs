/*
 * Represents a player contract: its stored salary, the years remaining, flags and owning team,
 * checked against League limits (MaxSalary, MaxSalary2Way, MaxContractYear) and reporting problems
 * through Error. The paid Salary is always derived as RealSalary times the Edit multiplier, and
 * MinusYear, NewContract and most constructors reset Edit to 1.0. MinusYear counts a season down,
 * and NewContract re-signs the same object in place. Retain and Buyout rewrite this contract and
 * return a second contract with TeamID 100 for the retained or bought-out money. GetContractValue
 * grades the salary against League.SalaryCap, and Stringify flattens the fields into one separated
 * line.
 */
using System;
using System.Linq;
using Hockey_Legacy_2.Enumerable;

namespace Hockey_Legacy_2.Model
{
    [Serializable()]
    public partial class Contract
    {
        public float PointFA { get; set; }
        /// <summary>
        /// Read-only in effect: the setter discards any value, so this always reports RealSalary
        /// scaled by Edit and rounded by Convert.ToInt32.
        /// </summary>
        public int Salary {
            get {
                return this.GetSalary();
            }
            set { }
        }
        /// <summary>
        /// Base salary before the Edit multiplier; every constructor and NewContract writes salary
        /// here.
        /// </summary>
        public int RealSalary { get; set; }
        /// <summary>
        /// Years remaining. MinusYear counts it down to no lower than 0, and IsExpired is derived
        /// from it.
        /// </summary>
        public int Lenght { get; set; }
        /// <summary>
        /// Derived from Lenght (true at 0 or below); as with Salary, the setter ignores the
        /// assigned value.
        /// </summary>
        public bool IsExpired {
            get {
                return this.Lenght < 1;
            }
            set { }
        }
        /// <summary>
        /// Only the constructor that takes a signing year assigns it.
        /// </summary>
        public int YearSigned { get; set; }
        public bool OneWay { get; set; }
        private bool EntryLevel { get; set; }
        private bool BuyoutEligible { get; set; }
        public int TeamID { get; set; }
        public bool Temporary { get; set; }
        public bool NewContractTemp { get; set; }
        /// <summary>
        /// Filled by MinusYear with the scaled salary when the contract reaches 0 years.
        /// </summary>
        public int LastSalary { get; set; }
        public bool RFAContract { get; set; }
        /// <summary>
        /// Multiplier applied to RealSalary in GetSalary; 1.0 leaves the salary unchanged.
        /// </summary>
        public float Edit { get; set; }
        /// <summary>
        /// Set on the contract returned by Buyout to the player's first initial and last name.
        /// </summary>
        public string BuyoutName { get; set; }


        /// <summary>
        /// Salary above MaxSalary, or length above MaxContractYear for any team other than id 100,
        /// reports the error and returns before any field is assigned, leaving defaults. Two-way
        /// salaries are clamped to MaxSalary2Way.
        /// </summary>
        public Contract(int id, int salary, int lenght, bool oneWay)
        {
            if (salary > League.MaxSalary) {
                Error.SalaryOverLimit();
                return;
            }
            else if (oneWay == false && salary > League.MaxSalary2Way)
            {
                salary = League.MaxSalary2Way;
            }
            if (lenght > League.MaxContractYear && id != 100)
            {
                Error.YearOverMax();
                return;
            }
            this.TeamID = id;
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = oneWay;
            this.EntryLevel = false;
            this.BuyoutEligible = true;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
        }

        /// <summary>
        /// Unlike the four-argument form, there is no MaxSalary check here, and these contracts are
        /// never buyout eligible.
        /// </summary>
        public Contract(int id, int salary, int lenght, bool oneWay, bool entryLevel, bool rfa)
        {
            if (oneWay == false && salary > League.MaxSalary2Way) {
                salary = League.MaxSalary2Way;
            }
            if (lenght > League.MaxContractYear)
            {
                Error.YearOverMax();
                return;
            }
            this.TeamID = id;
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = oneWay;
            this.EntryLevel = entryLevel;
            this.BuyoutEligible = false;
            this.Temporary = false;
            this.RFAContract = rfa;
            this.Edit = 1.0f;
        }

        /// <summary>
        /// No limit checks: always one-way and buyout eligible.
        /// </summary>
        public Contract(int id, int salary, int lenght)
        {
            this.TeamID = id;
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = true;
            this.EntryLevel = false;
            this.BuyoutEligible = true;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
        }

        /// <summary>
        /// The stored length counts from the signing year. For example, a 4-year deal signed in
        /// year Y-2 with League.Year = Y stores 4 + (Y-2) - Y = 2 years left. The trailing +1 - 1
        /// cancel out.
        /// </summary>
        public Contract(int id, int salary, int lenght, bool oneWay, int year)
        {
            bool isNormal = false;
            if (salary > League.MaxSalary)
            {
                Error.SalaryOverLimit();
            }
            else if (lenght > League.MaxContractYear)
            {
                Error.YearOverMax();
            }
            else {
                if (oneWay == false && salary > League.MaxSalary2Way) {
                    salary = League.MaxSalary2Way;
                }
                isNormal = true;
                this.YearSigned = year;
                this.TeamID = id;
                this.RealSalary = salary;
                this.Lenght = lenght + year - League.Year +1 - 1;

                // The 3-year cap compares the raw lenght argument, not the adjusted one. For
                // example, a 5-year deal at or under MaxSalary2Way is stored as 3 years even if
                // fewer remain.
                if (salary <= League.MaxSalary2Way && lenght > 3) {
                    this.Lenght = 3;
                }

                this.OneWay = oneWay;
                this.EntryLevel = false;
                this.BuyoutEligible = true;
                this.Temporary = false;
                this.RFAContract = false;
                this.Edit = 1.0f;
            }
            // A rejected contract keeps default fields and only logs the team's city. First throws
            // InvalidOperationException if no team has this id.
            if (!isNormal && League.TeamList != null)
            {
                Console.WriteLine(League.TeamList.Where(x => x.ID == id).First().City + " NOT GOOD");
            }
        }

        /// <summary>
        /// Always assigned to TeamID 100 and not buyout eligible; Retain and Buyout use this to
        /// build the side contract they return.
        /// </summary>
        public Contract(int salary, int lenght)
        {
            this.TeamID = 100;
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = true;
            this.EntryLevel = false;
            this.BuyoutEligible = false;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
        }

        /// <summary>
        /// Empty contract: zero salary and zero years, so IsExpired reads true at once.
        /// </summary>
        public Contract(int id)
        {
            this.TeamID = id;
            this.RealSalary = 0;
            this.Lenght = 0;
            this.OneWay = false;
            this.EntryLevel = false;
            this.BuyoutEligible = false;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
        }

        public void MinusYear()
        {
            // Guards against going below 0. A contract already at 0 still takes the expiry branch
            // below on every call.
            if (this.Lenght >= 1)
            {
                this.Lenght--;
            }
            if (this.Lenght == 0)
            {
                this.IsExpired = true;
                // Captured before Edit is reset on the following line, so LastSalary reflects the
                // edited salary.
                LastSalary = this.Salary;
                this.Salary = 0;
            }
            this.Edit = 1.0f;
        }

        public void NewContract(int salary, int lenght, bool oneWay)
        {
            // Only the first matching check in this else-if chain runs. The Error calls do not
            // stop the assignments that follow, so the passed values are stored either way.
            if (salary > League.MaxSalary)
            {
                Error.SalaryOverLimit();
            }
            else if (oneWay == false && salary > League.MaxSalary2Way)
            {
                salary = League.MaxSalary2Way;
            }
            else if (lenght > League.MaxContractYear)
            {
                Error.YearOverMax();
            }
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = oneWay;
            this.EntryLevel = false;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
            // Only this overload sets NewContractTemp. TeamID, YearSigned and BuyoutEligible are
            // left as they were.
            this.NewContractTemp = true;
        }

        /// <summary>
        /// Unchecked re-sign as a one-way deal. Buyout uses it with zeros to empty the contract.
        /// </summary>
        public void NewContract(int salary, int lenght)
        {
            this.RealSalary = salary;
            this.Lenght = lenght;
            this.OneWay = true;
            this.EntryLevel = false;
            this.Temporary = false;
            this.RFAContract = false;
            this.Edit = 1.0f;
        }

        public override string ToString()
        {
            string s = "";
            // Singular wording only for exactly one year. The figure shown is the edited Salary,
            // not RealSalary.
            if (this.Lenght == 1)
            {
                s = this.Lenght + " year at " + Conv.ToString(this.Salary);
            }
            else s = this.Lenght + " years at " + Conv.ToString(this.Salary);
			return s;
        }

        /// <summary>
        /// For percent up to 0.5, this contract keeps (1 - percent) of the salary and the returned
        /// one carries the rest. For example, Salary 4,000,000 at 0.25 leaves 3,000,000 here and
        /// returns 1,000,000 for the same length.
        /// </summary>
        public Contract Retain(float percent) {
            int original = 0;
            if (percent <= 0.5f) {
                // Read before NewContract rewrites RealSalary and Edit, so the split is based on
                // the salary as it stood.
                original = this.Salary;
                this.NewContract(System.Convert.ToInt32((1.0f - percent) * this.Salary), this.Lenght, true);
                
			}
			else
			{
				// When rejected, original stays 0, so the returned contract has zero salary but
				// the current length.
				Error.RetainOver50();
			}
			return new Contract(System.Convert.ToInt32(original * percent), this.Lenght);
        }

        /// <summary>
        /// The order matters here. The payout is computed before NewContract(0, 0) zeroes salary
        /// and length, and the old team is looked up by slave.TeamID before TeamID is set to 100.
        /// </summary>
        public Contract Buyout(Player slave) {
            int buyoutAmount = GetBuyoutSalary(slave.Age);
            // The buyout money is spread over twice the remaining years.
            int buyoutYears = (this.Lenght * 2);
			slave.GetAskContract();
			// First throws InvalidOperationException if no team matches the player's current
			// TeamID.
			Team oldTeam = League.TeamList.First(x => x.ID == slave.TeamID);

			// Records the old team's id together with the following league year.
			slave.TeamBuyout.Add(new int[] { oldTeam.ID, League.Year+1 });

			this.NewContract(0, 0);

            slave.TeamID = 100;
            oldTeam.Remove(slave, true);
			slave.AddHistory(HistoryTransaction.Buyout, League.Today.Date, "Bought out by "+oldTeam.City);

			News.AddBuyout(oldTeam, slave);

			// The returned contract has TeamID 100 through the two-argument constructor and
			// carries the player's initial and last name for display.
			return new Contract(buyoutAmount, buyoutYears)
            {
                BuyoutName = slave.FirstName[0] + ". " + slave.LastName
            };
        }

        /// <summary>
        /// Works out to Salary times the factor, halved per year, over twice the years. For
        /// example, Salary 3,000,000, Lenght 2 and age 30 gives 3,000,000 * 2 * 0.66 / 4 = 990,000
        /// a year for 4 years. With Lenght 0 the division yields NaN, which Convert.ToInt32 rejects
        /// with OverflowException.
        /// </summary>
        public int GetBuyoutSalary(int age) {
            float salary;
            if (age <= 25)
            {
                salary = this.Salary * this.Lenght * 0.33f / (this.Lenght * 2);
            }
            else
            {
                salary = this.Salary * this.Lenght * 0.66f / (this.Lenght * 2);
            }
            return Convert.ToInt32(salary);
        }

        /// <summary>
        /// Grades value for money, where lower means paid more for the Overall rating and 4 means
        /// cheap. Forwards and defencemen use separate tables of SalaryCap fractions. Any Overall,
        /// age or salary that falls in no band, including a salary of 0, keeps the default 2.
        /// </summary>
        public int GetContractValue(Player p)
        {
            int rating = 2;
            int age = p.Age;
            int stat = p.Overall;

            if (p.Position != Position.D)
            {
                // For example, with SalaryCap 80,000,000 a forward rated 89 earning 6,000,000 sits
                // between 5,360,000 (0.067) and 6,400,000 (0.08), giving 3. At 9,000,000 the
                // salary is below 12,800,000 (0.16) and above 0.08, so it stays 2.
                if (stat >= 88 && stat <= 91)
                {
                    if (Salary >= 0.160 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0670 * League.SalaryCap && Salary < 0.080 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0670 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat < 88 && stat >= 86)
                {
                    if (Salary >= 0.0930 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0470 * League.SalaryCap && Salary < 0.060 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0470 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat < 86 && stat >= 84 && age >= 23)
                {
                    if (Salary >= 0.0870 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.067 * League.SalaryCap && Salary < 0.0870 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.020 * League.SalaryCap && Salary < 0.040 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0200 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat == 83 && age >= 23)
                {
                    if (Salary >= 0.075 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0620 * League.SalaryCap && Salary < 0.075 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0130 * League.SalaryCap && Salary < 0.027 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0130 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat >= 81 && stat <= 82 && age >= 23)
                {
                    if (Salary >= 0.0630 * League.SalaryCap)
                    {
                        rating = -1;
                    }
                    else if (Salary >= 0.0570 * League.SalaryCap && Salary < 0.0630 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >=  0.0500 * League.SalaryCap && Salary < 0.0570 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                }
                else if (stat <= 80 && age >= 23)
                {
                    if (Salary >= 0.0600 * League.SalaryCap)
                    {
                        rating = -1;
                    }
                    else if (Salary >=  0.0400 * League.SalaryCap && Salary < 0.060 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0270 * League.SalaryCap && Salary < 0.040 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                }
            }
            else if (p.Position == Position.D)
            {
                if (stat >= 87 && stat <= 90)
                {
                    if (Salary >= 0.160 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0530 * League.SalaryCap && Salary < 0.080 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0530 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat < 86 && stat >= 85)
                {
                    if (Salary >= 0.1070 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0870 * League.SalaryCap && Salary < 0.107 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0430 * League.SalaryCap && Salary < 0.053 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0430 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat == 84)
                {
                    if (Salary >= 0.080 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0750 * League.SalaryCap && Salary < 0.080 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0400 * League.SalaryCap && Salary < 0.047 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0400 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat == 83)
                {
                    if (Salary >= 0.080 * League.SalaryCap)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0600 * League.SalaryCap && Salary < 0.080 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                    else if (Salary >= 0.0400 * League.SalaryCap && Salary < 0.047 * League.SalaryCap)
                    {
                        rating = 3;
                    }
                    else if (Salary < 0.0400 * League.SalaryCap && Salary > 0)
                    {
                        rating = 4;
                    }
                }
                else if (stat == 82)
                {
                    if (Salary >= League.SalaryCap * 0.073)
                    {
                        rating = -1;
                    }
                    else if (Salary >= 0.0500 * League.SalaryCap && Salary < League.SalaryCap * 0.073)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0380 * League.SalaryCap && Salary < 0.050 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                }
                else if (stat <= 81 && age >= 23)
                {
                    if (Salary >= League.SalaryCap * 0.060)
                    {
                        rating = -1;
                    }
                    else if (Salary >= 0.040 * League.SalaryCap && Salary < League.SalaryCap * 0.079)
                    {
                        rating = 0;
                    }
                    else if (Salary >= 0.0330 * League.SalaryCap && Salary < 0.040 * League.SalaryCap)
                    {
                        rating = 1;
                    }
                }
            }
            return rating;
        }

       
        /// <summary>
        /// Assigns the fields straight from the arguments with none of the limit checks or clamping
        /// done by the other constructors.
        /// </summary>
        public Contract(int s, int l, bool ow, bool elc, bool be, bool fc, int yfc, int t, bool temp, bool rfa)
        {
            this.RealSalary = s;
            this.Lenght = l;
            this.OneWay = ow;
            this.EntryLevel = elc;
            this.BuyoutEligible = be;
            this.TeamID = t;
            this.Temporary = temp;
            this.RFAContract = rfa;
        }

        /// <summary>
        /// Leaves one season with no salary, so the contract is not expired until the next
        /// MinusYear.
        /// </summary>
        public void SetToRFA() {
            this.Temporary = true;
            this.RealSalary = 0;
            this.Lenght = 1;
        }

        private int GetSalary()
        {
            // The int-by-float product is a float. Convert.ToInt32 rounds it to the nearest
            // integer, with halves going to the even one.
            return Convert.ToInt32(this.RealSalary * this.Edit);
        }

        //Make contract into string
        public string Stringify(string sep = ";")
        {
            // The output starts with the literal "2", and the values then follow in the order
            // listed below.
            string csv = "2";
            foreach (Object o in new System.Collections.Generic.List<Object> { PointFA, RealSalary, Lenght, YearSigned, OneWay, EntryLevel, BuyoutEligible, TeamID, Temporary, NewContractTemp, LastSalary, RFAContract, Edit, BuyoutName })
            {
                // A null value, such as an unset BuyoutName, adds an empty string before the
                // separator.
                csv += o?.ToString() + sep;
            }
            // Drops the separator left after the last value.
            return csv.Substring(0, csv.Length - 1);
        }
    }
}
