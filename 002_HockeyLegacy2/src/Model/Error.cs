/*
 * Groups calls for roster size, goalie, forward and defense counts, salary limits, two-way salary,
 * contract length, retention and movement cases in one static class; as written, none of them
 * changes any state.
 */
namespace Hockey_Legacy_2.Model
{
    public static class Error
    {
        public static void RetainOver50()
        {

        }

        public static void SalaryOverLimit()
        {

        }

        /// <summary>
        /// The only salary case that takes an argument, an int.
        /// </summary>
        public static void SalaryUnderLimit(int s)
        {

        }

        public static void SalaryOver2WayLimit()
        {

        }

        public static void YearOverMax()
        {

        }

        public static void RosterOverLimit()
        { 
            
        }
        
        public static void RosterUnderLimit()
        { 

        }

        public static void GoalieOverLimit()
        {

        }
        
        public static void GoalieUnderLimit()
        {

        }

        public static void NoMouvementSet()
        {

        }
        
        public static void FowardUnderMin()
        {

        }
        
        public static void DefenseUnderMin()
        {

        }

        public static void New(string s)
        {

        }
    }
}
