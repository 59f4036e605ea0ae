/*
 * Supplies the platform's Personal folder as the file path, looking it up once and caching it in
 * location.
 */
using System;

namespace Hockey_Legacy_2.Model
{
    public partial class Android : AssetFileLoader, IFileLoader
    {

        private string location;
        public string Path()
        {
            if (location == null)
                location = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return location;
        }

    }
}
