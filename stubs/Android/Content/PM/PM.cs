// Stand-in for Mono.Android's Android.Content.PM: the package manager answers with the app's own package (name/version) and grants every permission.
using System;

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly Func<PackageInfo> info;

        internal PackageManager(Func<PackageInfo> info) { this.info = info; }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var own = info();
            if (packageName != own.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return own;
        }

        /// <summary>
        /// Every name gives Granted in this stub, whereas Android answers Denied for a permission
        /// the package does not hold.
        /// </summary>
        public Permission CheckPermission(string permName, string pkgName) => Permission.Granted;

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
