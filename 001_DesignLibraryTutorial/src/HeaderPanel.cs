using Android.Graphics;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    // The header of a side of the trade screen: the team's name, its colours and its cap situation.
    public static class HeaderPanel
    {
        // A colour (0 complementary, 1 primary, 2 secondary) of the team, or of the top team while no team is picked.
        public static int GetColor(Team top, Team team, int index)
        {
            // The free-agent team counts as no team, so that side shows the top team's colours.
            Team shown = team == null || team.ID == Link.FreeAgentID ? top : team;
            return Link.GetTeamColor(shown.ID)[index];
        }

        /// <summary>
        /// Shows the name, with info on a second line when given, in white on the team's index 1
        /// colour. Trim drops the leading or trailing space when city or name is empty.
        /// </summary>
        public static void SetRecordView(View view, TextView text, string info, string city, string name, int teamId)
        {
            text.Text = (city + " " + name).Trim();
            if (!string.IsNullOrEmpty(info))
            {
                text.Text += System.Environment.NewLine + info;
            }
            text.SetTextColor(Color.White);
            text.SetBackgroundColor(Link.GetTeamColor(teamId)[1]);
        }
    }
}
