/*
 * Builds the iOS loader, whose assets open read-only from assetFolder, and answers Folder() with
 * Path().
 */
using System.IO;

namespace Hockey_Legacy_2.Model
{
    public partial class IOS
    {
        public IOS(string assetFolder) : base(name => File.OpenRead(System.IO.Path.Combine(assetFolder, name)))
        {
        }

        protected override string Folder()
        {
            return Path();
        }
    }
}
