// Stand-in for Mono.Android's framework resource ids (Android.Resource: android.R) and permission names (Android.Manifest).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int ActionBarSize = 16843499;
            public const int StateChecked = 16842912;
            public const int StateEnabled = 16842910;
        }

        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
