// Stand-in for Firebase (App, Analytics, Storage), Crashlytics and Fabric: initialisation succeeds, events, logs and uploads go nowhere.
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        static FirebaseApp instance;

        public static FirebaseApp InitializeApp(Context context) => instance ??= new FirebaseApp();
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static FirebaseAnalytics instance;

        public static FirebaseAnalytics GetInstance(Context context) => instance ??= new FirebaseAnalytics();

        /// <summary>
        /// Events are dropped in this stub, whereas Firebase Analytics records each event with its
        /// parameters.
        /// </summary>
        public void LogEvent(string name, Bundle parameters) { }

        public static class Event
        {
            public const string ViewItem = "view_item";
        }

        public static class Param
        {
            public const string ItemId = "item_id";
            public const string ItemName = "item_name";
        }
    }
}

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        public FirebaseStorage(string storageBucket) { StorageBucket = storageBucket; }

        public string StorageBucket { get; }

        public FirebaseStorageReference Child(string childRoot) => new FirebaseStorageReference(childRoot);
    }

    public class FirebaseStorageReference
    {
        internal FirebaseStorageReference(string path) { Path = path; }

        public string Path { get; }

        public FirebaseStorageReference Child(string name) => new FirebaseStorageReference(Path + "/" + name);

        // Holds nothing: the upload completes at once and is forgotten.
        public Task PutAsync(Stream stream) => Task.CompletedTask;
    }
}

namespace Fabric
{
    public abstract class Kit : Java.Lang.Object { }

    public class Fabric : Java.Lang.Object
    {
        public static Fabric With(Context context, params Kit[] kits) => new Fabric();
    }
}

namespace Crashlytics
{
    public class Crashlytics : global::Fabric.Kit
    {
        /// <summary>
        /// Every call here does nothing, whereas Crashlytics keeps the log lines, keys and
        /// exceptions for its crash reports.
        /// </summary>
        public static void HandleManagedExceptions(bool display) { }
        public static void Log(string message) { }
        public static void SetString(string key, string value) { }
        public static void SetBool(string key, bool value) { }
        public static void LogException(Java.Lang.Throwable throwable) { }
    }
}
