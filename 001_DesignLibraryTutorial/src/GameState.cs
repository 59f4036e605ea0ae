using System.IO;
using Android.Graphics;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial
{
    // What MainActivity keeps in its saved instance state (as JSON) to come back where the user was
    // after Android recreated it, even in a new process.
    public class GameState
    {
        public string LastLoadSave { get; set; }
        public int PrimaryColor { get; set; }
        public int SecondaryColor { get; set; }
        public int ComplementaryColor { get; set; }

        /// <summary>
        /// Colours are kept as ARGB ints so they survive the JSON round trip.
        /// </summary>
        public GameState()
        {
            LastLoadSave = Link.LastLoadSave;
            PrimaryColor = Link.PrimaryColor.ToArgb();
            SecondaryColor = Link.SecondaryColor.ToArgb();
            ComplementaryColor = Link.ComplementaryColor.ToArgb();
        }

        /// <summary>
        /// Reloads the league only when TeamList is null, which happens after a new process.
        /// Otherwise the data in memory is kept. Colours are applied after any load, so the saved
        /// colours win.
        /// </summary>
        public void Out()
        {
            if (League.TeamList == null)
            {
                Link.Init(MainActivity.Instance.Assets);
                // The save is reloaded only if its file still exists. Otherwise Init leaves a
                // fresh league.
                if (LastLoadSave != null && File.Exists(LastLoadSave))
                {
                    SaveUtil.Load(LastLoadSave);
                }
            }
            Link.LastLoadSave = LastLoadSave;
            Link.PrimaryColor = new Color(PrimaryColor);
            Link.SecondaryColor = new Color(SecondaryColor);
            Link.ComplementaryColor = new Color(ComplementaryColor);
            MainActivity.SetColor();
        }
    }
}
