/*
 * Returns the Personal special folder as the file path, looked up again on every call.
 */
using System;

namespace Hockey_Legacy_2.Model
{
    public partial class IOS : AssetFileLoader, IFileLoader
    {

        public string Path()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

    }
}
