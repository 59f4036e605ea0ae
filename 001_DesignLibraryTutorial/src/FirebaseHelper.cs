/*
 * Sends save files, roster files and error reports to Firebase Storage, and records crash context
 * and analytics events through Crashlytics and Firebase Analytics. The constructor must run first:
 * it sets up the Firebase app, the analytics instance and the storage client that every upload
 * uses. Each upload call creates a new Guid so that its files share one folder, and failures are
 * logged as non-fatal Crashlytics exceptions rather than thrown. The Crashlytics setters attach
 * custom keys to later crash reports.
 */
using System;
using Android.Widget;
using Firebase;
using Firebase.Storage;
using System.Threading.Tasks;
using Android.Content;
using System.IO;
using System.Linq;
using static Hockey_Legacy_2.Model.League;
using System.Text;
using Android.OS;
using Hockey_Legacy_2.Model;
using Firebase.Analytics;
using Crashlytics;

namespace DesignLibrary_Tutorial
{
    public class FirebaseHelper
    {
        private FirebaseStorage FirebaseStorage { get; set; }
        private FirebaseAnalytics FirebaseAnalytics { get; set; }

       
        public FirebaseHelper(Android.Content.Context ctx)
        {
            // Firebase is initialised before the analytics and storage objects, which rely on the
            // app being set up.
            FirebaseApp.InitializeApp(ctx);
            FirebaseAnalytics = FirebaseAnalytics.GetInstance(ctx);
            // The static Link.CrashlyticsInit flag limits Fabric and Crashlytics setup to the
            // first helper built in the process, so later instances skip it.
            if (!Link.CrashlyticsInit)
            {
                Fabric.Fabric.With(ctx, new Fabric.Kit[] { new Crashlytics.Crashlytics() });
                Crashlytics.Crashlytics.HandleManagedExceptions(true);
            }
            FirebaseStorage = new FirebaseStorage("your-firebase-bucket.appspot.com");
            if (!Link.CrashlyticsInit)
            {
                Link.CrashlyticsInit = true;
            }            
        }

       
        public void Store()
        {
        }

        public async Task UploadRoster()
        {
            try
            {
                // One Guid and one date are used for both files, so both land in the same
                // rosters/year-month-day-guid folder; month and day have no leading zero.
                Guid g = Guid.NewGuid();
                var day = DateTime.Now.Day;
                var month = DateTime.Now.Month;
                var year = DateTime.Now.Year;
                // Each roster file is uploaded only if it exists, and the success toast still
                // appears when neither file exists.
                if (File.Exists(FileLoad.LoadCustomPick()))
                {
                    using (FileStream stream = File.Open(FileLoad.LoadCustomPick(), FileMode.Open))
                    {
                        await FirebaseStorage.Child("rosters").Child(year + "-" + month + "-" + day + "-" + g.ToString()).Child("custompicks.txt").PutAsync(stream);
                        stream.Close();
                        stream.Dispose();
                    }
                }
                if (File.Exists(FileLoad.LoadCustomPlayer()))
                {
                    using (FileStream stream = File.Open(FileLoad.LoadCustomPlayer(), FileMode.Open))
                    {
                        await FirebaseStorage.Child("rosters").Child(year + "-" + month + "-" + day + "-" + g.ToString()).Child("customplayers.txt").PutAsync(stream);
                        stream.Close();
                        stream.Dispose();
                    }
                }
                var toast = Toast.MakeText(MainActivity.Instance, "Success!", ToastLength.Long);
                toast.Show();
            }
            catch (Exception e)
            {
                var toast = Toast.MakeText(MainActivity.Instance, "An error occured while sending your roster", ToastLength.Long);
                toast.Show();
                LogException("Upload file: " + e.Message);
            }
        }


        /// <summary>
        /// The save file at path and an info.txt holding message go into a new
        /// saves/year-month-day-guid folder; any failure shows an error toast and is logged rather
        /// than thrown.
        /// </summary>
        public async Task Upload(string path, string message)
        {
            try
            {
                // If the email cannot be read, the exception is swallowed and message is sent
                // without it.
                try
                {
                    var email = MainActivity.ReadEmail().GetAwaiter().GetResult();
                    // The email goes on a new line after a single space.
                    message = message + System.Environment.NewLine + " " + email;
                }
                catch(Exception e)
                {

                }
                Guid g = Guid.NewGuid();
                byte[] byteArray = Encoding.ASCII.GetBytes(message);
                MemoryStream streamInfo = new MemoryStream(byteArray);
                using (FileStream stream = File.Open(path, FileMode.Open))
                {
                    var day = DateTime.Now.Day;
                    var month = DateTime.Now.Month;
                    var year = DateTime.Now.Year;
                    // The stored name is the text after the last '/', so "a/b/career.sav" becomes
                    // "career.sav". The save file is awaited first, so info.txt is not uploaded if
                    // this upload fails.
                    await FirebaseStorage.Child("saves").Child(year + "-" + month + "-" + day + "-" + g.ToString()).Child(path.Split('/').Last()).PutAsync(stream);
                    await FirebaseStorage.Child("saves").Child(year + "-" + month + "-" + day + "-" + g.ToString()).Child("info.txt").PutAsync(streamInfo);
                    stream.Close();
                    stream.Dispose();
                }
                streamInfo.Close();
                streamInfo.Dispose();
                var toast = Toast.MakeText(MainActivity.Instance, "Success!", ToastLength.Long);
                toast.Show();
            }
            catch (Exception e)
            {
                var toast = Toast.MakeText(MainActivity.Instance, "An error occured while sending your career", ToastLength.Long);
                toast.Show();
                LogException("Upload file: " + e.Message);
            }
        }

        /// <summary>
        /// Works like Upload, but the top folder is errorName and the subfolder is only the Guid,
        /// with no date. No toast is shown, so the user sees nothing on success or failure.
        /// </summary>
        public async Task UploadError(string path, string message, string errorName)
        {
            try
            {
                try
                {
                    var email = MainActivity.ReadEmail().GetAwaiter().GetResult();
                    message = message + System.Environment.NewLine + " " + email;
                }
                catch (Exception e)
                {

                }
                Guid g = Guid.NewGuid();
                byte[] byteArray = Encoding.ASCII.GetBytes(message);
                MemoryStream streamInfo = new MemoryStream(byteArray);             
                using (FileStream stream = File.Open(path, FileMode.Open))
                {
                    await FirebaseStorage.Child(errorName).Child(g.ToString()).Child(path.Split('/').Last()).PutAsync(stream);
                    await FirebaseStorage.Child(errorName).Child(g.ToString()).Child("info.txt").PutAsync(streamInfo);
                    stream.Close();
                    stream.Dispose();
                }
                streamInfo.Close();
                streamInfo.Dispose();
            }
            catch (Exception e)
            {               
                LogException("Upload file: " + e.Message);
            }
        }

       

        /// <summary>
        /// Writes a line such as "Page - code: message" to the Crashlytics log, which is sent with
        /// the next crash or non-fatal report.
        /// </summary>
        public void Log(Enum.Page page, string code, string message)
        {
            Crashlytics.Crashlytics.Log(page.ToString() + " - " + code + ": " + message);
        }
        public void Log(string message)
        {
            Crashlytics.Crashlytics.Log(message);
        }
        /// <summary>
        /// These setters overwrite a Crashlytics custom key each time they are called, so a report
        /// holds only the latest value.
        /// </summary>
        public void SetActivePage(string page)
        {
            Crashlytics.Crashlytics.SetString("ActivePage", page);
        }
        public void SetLastTouchedButton(string buttonID)
        {
            Crashlytics.Crashlytics.SetString("LastTouchedButton", buttonID);
        }
        public void SetPro(bool pro)
        {
            Crashlytics.Crashlytics.SetBool("IsPro", pro);
        }
        public void SetDay(DateTime date)
        {
            Crashlytics.Crashlytics.SetString("Day", date.ToString());
        }
        public void SetTeam(Team team)
        {
            // Only the team's City is recorded as the team key.
            Crashlytics.Crashlytics.SetString("Team", team.City);
        }

        public void LogException(string message)
        {
            // Wrapping the message in a Java Throwable lets Crashlytics record it as a non-fatal
            // exception without the app crashing.
            Crashlytics.Crashlytics.LogException(new Java.Lang.Throwable(message));
        }

        public void Crash()
        {
        }


        /// <summary>
        /// Logs every event as a ViewItem, with the enum's numeric value as the item id and its
        /// name as the item name. Exceptions are swallowed, so analytics failures never reach the
        /// caller.
        /// </summary>
        public void LogEvent(FirebaseAnalyticsEvent e)
        {
            try
            {
                Bundle bundle = new Bundle();
                bundle.PutString(FirebaseAnalytics.Param.ItemId, System.Convert.ToInt32(e).ToString());
                bundle.PutString(FirebaseAnalytics.Param.ItemName, e.ToString());
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ViewItem, bundle);
            }
            catch (Exception exp)
            {
            }
        }
    }
}
