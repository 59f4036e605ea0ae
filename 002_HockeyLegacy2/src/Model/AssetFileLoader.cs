/*
 * Turns fixed asset names into streams through an opener the subclass supplies, and keeps writable
 * copies of roster, pick, rookie and custom files under the subclass's Folder(). Each stream
 * method passes one relative name to openAsset and hands the open stream to the caller, who must
 * dispose it. The methods that return strings go through CopyOf, which creates the file on first
 * use and returns its path. Later calls return the existing file untouched, so edits to it
 * persist. Folder() must already give a usable base when any of these path methods runs.
 */
using System;
using System.IO;

namespace Hockey_Legacy_2.Model
{
    public abstract class AssetFileLoader
    {
        /// <summary>
        /// Takes a name relative to the asset root, such as "Rookie/SuedeNom.txt", and returns an
        /// open stream for it.
        /// </summary>
        private readonly Func<string, Stream> openAsset;

        protected AssetFileLoader(Func<string, Stream> openAsset)
        {
            this.openAsset = openAsset;
        }

        /// <summary>
        /// The base of every path CopyOf builds; it is joined by plain concatenation, so the result
        /// is Folder() followed by a name such as "/Roster/picks.txt".
        /// </summary>
        protected abstract string Folder();

        public Stream LoadRoster()
        {
            return openAsset("roster.txt");
        }

        public Stream LoadTeams()
        {
            return openAsset("teams.txt");
        }

        public Stream LoadOriginalPicks()
        {
            return openAsset("picks.txt");
        }

        public Stream LoadOriginalRookies()
        {
            return openAsset("rookies.txt");
        }

        public Stream LoadStats()
        {
            return openAsset("stats.txt");
        }

        public Stream LoadGames2019()
        {
            return openAsset("games2019.txt");
        }

        public Stream LoadGames2018()
        {
            return openAsset("games2018.txt");
        }

        public Stream LoadGames2017()
        {
            return openAsset("games2017.txt");
        }

        public Stream LoadCanadaName()
        {
            return openAsset("Rookie/CanadaNom.txt");
        }

        public Stream LoadCanadaFirstname()
        {
            return openAsset("Rookie/CanadaPrenom.txt");
        }

        public Stream LoadUsaName()
        {
            return openAsset("Rookie/AmeriqueNom.txt");
        }

        public Stream LoadUsaFirstname()
        {
            return openAsset("Rookie/AmeriquePrenom.txt");
        }

        public Stream LoadFinlandName()
        {
            return openAsset("Rookie/FinlandeNom.txt");
        }

        public Stream LoadFinlandFirstname()
        {
            return openAsset("Rookie/FinlandePrenom.txt");
        }

        public Stream LoadSwedenName()
        {
            return openAsset("Rookie/SuedeNom.txt");
        }

        public Stream LoadSwedenFirstname()
        {
            return openAsset("Rookie/SuedePrenom.txt");
        }

        public Stream LoadRussiaName()
        {
            return openAsset("Rookie/RussieNom.txt");
        }

        public Stream LoadRussiaFirstname()
        {
            return openAsset("Rookie/RussiePrenom.txt");
        }

        public Stream LoadCzechName()
        {
            return openAsset("Rookie/TchequeNom.txt");
        }

        public Stream LoadCzechFirstname()
        {
            return openAsset("Rookie/TchequePrenom.txt");
        }

        public string LoadPlayers()
        {
            // The copy's name follows League.RosterVersion, so a version of 3 gives Folder() +
            // "/Roster/3.txt". A new version therefore gets a fresh copy seeded from roster.txt
            // rather than reusing the old file.
            return CopyOf("/Roster/" + League.RosterVersion + ".txt", LoadRoster);
        }

        public string LoadPicks()
        {
            return CopyOf("/Roster/picks.txt", LoadOriginalPicks);
        }

        public string LoadRookie()
        {
            return CopyOf("/Roster/rookie.txt", LoadOriginalRookies);
        }

        public string LoadCustomPlayer()
        {
            // With no asset to seed it, the first call creates an empty file, and every later call
            // returns that same file.
            return CopyOf("/Custom/player.txt", null);
        }

        public string LoadCustomTeams()
        {
            return CopyOf("/Custom/team.txt", null);
        }

        public string LoadCustomPick()
        {
            return CopyOf("/Custom/pick.txt", null);
        }

        // The file in the app's folder; created from the asset (or empty) when missing, as FileSystem.CopyRoster would have
        private string CopyOf(string file, Func<Stream> asset)
        {
            string path = Folder() + file;
            // An existing file is never overwritten, so a changed asset does not reach a copy that
            // was already made.
            if (!File.Exists(path))
            {
                // Creates the Roster or Custom subfolder first, because File.Create fails when the
                // directory does not exist; the call does nothing if the folder is already there.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                using (Stream output = File.Create(path))
                {
                    if (asset != null)
                    {
                        using (Stream input = asset())
                        {
                            // Copies the whole asset into the new file; both streams are closed by
                            // their using blocks before the path is returned.
                            input.CopyTo(output);
                        }
                    }
                }
            }
            // Only the path is returned, so the caller must open the file itself.
            return path;
        }
    }
}
