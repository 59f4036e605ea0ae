/*
 * Static checks for roster and cap rules. They test team contract counts against the League
 * limits, goalie counts by contract state, roster, forward and defense sizes against fixed bounds,
 * and salaries against the cap range. The overloads with add test a count after adding players, or
 * after removing them when add is negative. All bounds are inclusive.
 */
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static class Verification
    {
        public static bool MaxContract(Team team) {
            return team.NumberContract <= League.MaxContract;
        }

        public static bool MaxContract(Team team, int add) {
            return team.NumberContract + add <= League.MaxContract;
        }

        public static bool MinContract(Team team)
        {
            return team.NumberContract >= League.MinOnRoster;
        }

        public static bool MinContract(Team team, int add)
        {
            return team.NumberContract + add >= League.MinOnRoster;
        }

        public static bool MaxGoalie(Team t, int add)
        {
            // Goalies with a null contract or a Lenght of 0 are not counted toward the limit of 8.
            return t.GoalieList.Count(x => x.Contract != null && x.Contract.Lenght > 0) + add <= 8;
        }

        /// <summary>
        /// The fixed bounds here are 20 to 23 on the roster, 12 to 14 forwards and 6 to 7
        /// defensemen, and none of them read League values.
        /// </summary>
        public static bool MaxOnRoster(int count)
        {
            return count <= 23;
        }

        public static bool MinOnRoster(int count)
        {
            return count >= 20;
        }

        public static bool MinGoalie(Team t, int add)
        {
            return t.GoalieList.Count(x => x.Contract != null) + add >= 2;
        }

        public static bool MinGoalieOnRoster(Team t, int add)
        {
            // Returns true when fewer than 2 signed goalies would be on the roster, so true marks
            // a shortfall, the reverse of MinGoalie.
            return t.GoalieList.Count(x => x.Contract != null && x.OnRoster) + add < 2;
        }

        public static bool MaxGoalieOnRoster(Team t, int add)
        {
            // Returns true when 3 or more paid goalies would be on the roster, so true means the
            // limit is already reached.
            return t.GoalieList.Count(x => x.Contract != null && x.Contract.Salary > 0 && x.OnRoster) + add >= 3;
        }

        public static bool MaxFowardOnRoster(int count)
        {
            return count <= 14;
        }

        public static bool MaxDefenseOnRoster(int count) {
            return count <= 7;
        }

        public static bool MinFowardOnRoster(int count)
        {
            return count >= 12;
        }

        public static bool MinDefenseOnRoster(int count)
        {
            return count >= 6;
        }

        /// <summary>
        /// Both ends of the cap range are inclusive. SalaryUnderUpper and SalaryOverLower each test
        /// one end alone.
        /// </summary>
        public static bool SalaryRespected(int salary)
        {
            return salary <= League.SalaryCap && salary >= League.SalaryCapMin;
        }

        public static bool SalaryUnderUpper(int salary)
        {
            return salary <= League.SalaryCap;
        }

        public static bool SalaryOverLower(int salary)
        {
            return salary >= League.SalaryCapMin;
        }
    }
}
