using System;

namespace Hockey_Legacy_2.Model
{
    public class IOS : IFileLoader
    {

        public string Path()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

    }
}
