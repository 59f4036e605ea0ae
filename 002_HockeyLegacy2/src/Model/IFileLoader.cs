/*
 * Declares the loaders that supply game data. The custom pick, player and team data, rookies,
 * players and picks come back as strings. The roster, teams, original picks and rookies, the three
 * games sources, the surname and first-name lists for each country, and stats come back as
 * streams. Path gives a string.
 */
using System.IO;

namespace Hockey_Legacy_2.Model
{
    public interface IFileLoader
    {
        string LoadCustomPick();

        string LoadCustomPlayer();

        string LoadCustomTeams();

        string LoadRookie();

        string LoadPlayers();

        Stream LoadRoster();

        Stream LoadTeams();

        string LoadPicks();

        Stream LoadOriginalPicks();

        Stream LoadOriginalRookies();

        Stream LoadGames2019();

        Stream LoadGames2018();

        Stream LoadGames2017();

        Stream LoadCanadaName();

        Stream LoadCanadaFirstname();

        Stream LoadUsaName();

        Stream LoadUsaFirstname();

        Stream LoadFinlandName();

        Stream LoadFinlandFirstname();

        Stream LoadSwedenName();

        Stream LoadSwedenFirstname();

        Stream LoadRussiaName();

        Stream LoadRussiaFirstname();

        Stream LoadCzechName();

        Stream LoadCzechFirstname();

        Stream LoadStats();

        string Path();
    }
}
