/*
 * Builds the Android loader around an asset opener, optionally keeps a location, and answers
 * Folder() with whatever Path() returns.
 */
using System;
using System.IO;

namespace Hockey_Legacy_2.Model
{
    public partial class Android
    {
        public Android(Func<string, Stream> openAsset) : base(openAsset)
        {
        }

        public Android(Func<string, Stream> openAsset, string location) : base(openAsset)
        {
            this.location = location;
        }

        protected override string Folder()
        {
            return Path();
        }
    }
}
