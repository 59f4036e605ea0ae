using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        // Toolbox currency spent in this league
        public static bool GoldSpent { get; set; }
        public static bool PlatinumSpent { get; set; }

        // The team the league was started with; the toolbox can hand the user another one
        public static int GeneratedTeamID { get; private set; } = -1;

        public static Team TeamControlled
        {
            get { return TeamList.FirstOrDefault(x => x.ID == USER_TEAM); }
        }

        public static Team GenerateTeam()
        {
            int id = GeneratedTeamID < 0 ? USER_TEAM : GeneratedTeamID;
            return TeamList.FirstOrDefault(x => x.ID == id);
        }
    }
}
