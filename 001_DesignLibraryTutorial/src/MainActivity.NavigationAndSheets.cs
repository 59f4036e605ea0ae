/*
 * Part of the main activity that handles picker results, name and face pack files, the crash
 * report dialogs, the navigation drawer menu, the bottom sheets and the screen height. A picked
 * image is saved as a 150 and a 50 pixel team logo and registered with Link. A picked roster file
 * becomes the name pack, which LoadNamePack applies to league players. The drawer's menu items are
 * switched on and off from static state: the active page, the current league day in Link.Today and
 * the NavEdited flag. ResetNavVisibility first shows the full default menu and only then applies
 * the page and calendar rules, so those rules only need to hide or show the items that differ.
 */
using System;
using System.Linq;
using Android.App;
using Android.Gms.Ads;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using System.IO;
using Android.Graphics;
using Android.Content;
using Net.ArcanaStudio.ColorPicker;
using Android.Widget;
using Hockey_Legacy_2.Model;
using System.Net;
using System.Net.Mail;
using DesignLibrary_Tutorial.Fragments;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using DesignLibrary_Tutorial.Material;
using Android.Util;
using Android.Runtime;
using Android.Views;
using System.Collections.Generic;
using Android.Views.Animations;
using Android.Support.V4.App;
using Java.Lang;
using Android.Support.V7.Widget;
using Newtonsoft.Json.Linq;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Views.ViewTreeObservers;

namespace DesignLibrary_Tutorial
{
	public partial class MainActivity : AppCompatActivity, ViewTreeObserver.IOnScrollChangedListener, IOnColorChangedListener
    {

        /// <summary>
        /// Handles picker results for two request codes and passes every other result, including
        /// cancelled or data-less picks for those codes, to the in-app billing plugin.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Image branch: the picked image is decoded, fitted into 150x150 and saved as the
            // custom team's logo, then shrunk again to 50x50 for the small logo.
            if ((requestCode == PickImageId) && (resultCode == Result.Ok) && (data != null))
            {
                var path = data.Data;
                // The content URI is read through the ContentResolver, so both file and provider
                // URIs can be decoded into a Bitmap.
                var imageStream = ContentResolver.OpenInputStream(path);
                byte[] buffer;
                Bitmap bm = BitmapFactory.DecodeStream(imageStream);

                // If the stream does not decode, bm is null, GetResizedBitmap throws on bm.Width
                // and the user gets a toast before anything is written.
                try
                {
                    bm = GetResizedBitmap(bm, 150, 150);
                }
                catch (System.Exception)
                {
                    Toast.MakeText(this, "Can't load image", ToastLength.Long).Show();
                    return;
                }

                using (MemoryStream ms = new MemoryStream())
                {
                    // PNG is lossless, so the quality argument of 0 has no effect on the output.
                    bm.Compress(Bitmap.CompressFormat.Png, 0, ms);
                    buffer = ms.ToArray();
                }
                // The img folder under the app's personal folder is created on first use; later
                // picks reuse it.
                if (!Directory.Exists(System.Environment.GetFolderPath(
                                Environment.SpecialFolder.Personal) + "/img"))
                {
                    Directory.CreateDirectory(System.Environment.GetFolderPath(
                                    Environment.SpecialFolder.Personal) + "/img");
                }
                // FileMode.Open below throws if the file is missing, so SaveUtil.CreateFile runs
                // first on the same path.
                SaveUtil.CreateFile(System.Environment.GetFolderPath(
                                Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + ".png");
                // The file name is the team key in lower case, while Link gets the key in upper
                // case.
                using (var stream = new FileStream(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + ".png", FileMode.Open))
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
                // Registers the saved 150-pixel logo path under the team's upper-case key.
                Link.AddCustomLogo(LayoutFactory.LastCustomTeam.ToUpper(), System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + ".png");


                // Small logo
                try
                {
                    // The small logo is scaled from the 150-pixel bitmap, not from the decoded
                    // original; for example, 150x100 becomes 50x33 because ScaleToFit.Center keeps
                    // the aspect ratio.
                    bm = GetResizedBitmap(bm, 50, 50);
                }
                catch (System.Exception)
                {
                    Toast.MakeText(this, "Can't load image", ToastLength.Long).Show();
                    return;
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bm.Compress(Bitmap.CompressFormat.Png, 0, ms);
                    buffer = ms.ToArray();
                }

                // Same save sequence as the large logo, with a "50" suffix before the extension.
                SaveUtil.CreateFile(System.Environment.GetFolderPath(
                                Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + "50.png");
                using (var stream = new FileStream(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + "50.png", FileMode.Open))
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
                Link.AddCustomSmallLogo(LayoutFactory.LastCustomTeam.ToUpper(), System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/img/" + LayoutFactory.LastCustomTeam.ToLower() + "50.png");

                // Runs only after both logo files are written and registered.
                LayoutFactory.UpdateLatestLayout(true);
            }
            else if (requestCode == PickRosterId && resultCode == Result.Ok && data != null)
            {
                // Roster branch: the picked file replaces name/namepack.txt, the previous pack
                // being kept as namepack-2.txt until the new one has been parsed.
                var path = data.Data;
                if(!Directory.Exists(System.Environment.GetFolderPath(
                                Environment.SpecialFolder.Personal) + "/name"))
                {
                    Directory.CreateDirectory(System.Environment.GetFolderPath(
                                    Environment.SpecialFolder.Personal) + "/name");
                }
                // Any existing pack is copied aside first, because File.Create below truncates
                // namepack.txt.
                if (File.Exists(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack.txt"))
                {
                    File.Copy(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack.txt",
                                        System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack-2.txt");
                }
                    // Copies the picked file byte for byte, whatever its format; LoadNamePack
                    // checks the content.
                    using (Stream inputStream = ContentResolver.OpenInputStream(path))
                    {
                        using (var fileStream = File.Create(System.Environment.GetFolderPath(
                                            Environment.SpecialFolder.Personal) + "/name/namepack.txt"))
                        {
                            inputStream.CopyTo(fileStream);
                        }
                       
                    }

                // On a parse error LoadNamePack deletes namepack.txt, which makes room for the
                // backup to be moved back below.
                LoadNamePack();

                // A successful load drops the backup; otherwise the backup is renamed back to
                // namepack.txt so the earlier pack file is restored.
                if (File.Exists(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack-2.txt"))
                {
                    if (NamePackLoaded)
                        File.Delete(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack-2.txt");
                    else
                        File.Move(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack-2.txt",
                                        System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack.txt");
                }

                // Frag1.Push runs whether or not the pack loaded; the success toast is
                // conditional.
                Frag1.Push();
                if (NamePackLoaded)
                    Toast.MakeText(Context, "Namepack loaded!", ToastLength.Long).Show();
            }
            else
            {
                // Every result not handled above, including any with a non-OK result code, goes to
                // the billing plugin.
                Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
            }
            

        }


        /// <summary>
        /// Applies name/namepack.txt to the league's players; it does nothing if the file is
        /// absent.
        /// </summary>
        public static void LoadNamePack()
        {
            if (File.Exists(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack.txt"))
            {
                StreamReader reader = new StreamReader(System.Environment.GetFolderPath(
                                        Environment.SpecialFolder.Personal) + "/name/namepack.txt");
                try
                {
                    // Each line must be "id;first;last", split on ';'. For example,
                    // "17;First;Last" renames the player whose ID is 17.
                    int npcount = 0;
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        string[] tmp = line.Split(';');
                        // A non-numeric id or a line with fewer than three fields throws here,
                        // which jumps to the catch and abandons the rest of the file.
                        int id = Convert.ToInt32(tmp[0]);
                        string firstname = tmp[1];
                        string lastname = tmp[2];

                        // Skaters are searched first, then goalies; IDs that match neither list
                        // are skipped silently.
                        Player player = League.SkaterList.FirstOrDefault(x => x.ID == id);
                        if(player == null)
                        {
                            player = League.GoalieList.FirstOrDefault(x => x.ID == id);
                        }
                        if (player != null)
                        {
                            // Only players still carrying their original names are renamed, so
                            // names the user edited survive a pack load.
                            if(player.OriginalFirstName == player.FirstName && player.OriginalLastName == player.LastName)
                            {
                                player.FirstName = firstname;
                                player.LastName = lastname;
                            }
                        }

                        npcount++;
                    }
                    reader.Close();
                    reader.Dispose();
                    // NamePackLoaded is set to true only after every line is processed; the
                    // failure path leaves it unchanged.
                    NamePackLoaded = true;
                }
                catch (System.Exception)
                {
                    // Names already changed by lines before the bad one are not rolled back; only
                    // the file is removed.
                    reader.Close();
                    reader.Dispose();
                    Toast.MakeText(Context, "Can't load namepack", ToastLength.Long).Show();
                    try
                    {
                        // Deleting the bad file lets OnActivityResult restore the backup and keeps
                        // the next LoadNamePack from reading the same bad pack again.
                        File.Delete(System.Environment.GetFolderPath(
                                    Environment.SpecialFolder.Personal) + "/name/namepack.txt");
                    }
                    catch (System.Exception)
                    {
                        
                    }
                }
            }
        }

        /// <summary>
        /// Clears the face pack: the size counter, the face folder and its contents, and
        /// Link.CustomFace; any exception is swallowed.
        /// </summary>
        public static void DeleteFacePack()
        {
            try
            {
                // The size is reset before the deletion is tried, so it reads 0 even if the folder
                // delete fails.
                FacePackSize = 0;
                if (Directory.Exists(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/face"))
                {
                    // The recursive flag removes the folder together with all its files and
                    // subfolders.
                    Directory.Delete(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/face", true);
                }

                // Runs only if the directory step did not throw, since both steps share one try.
                Link.CustomFace.Clear();
            }
            catch (System.Exception)
            {
                

            }
        }

        /// <summary>
        /// Removes the name pack and then calls League.LoadPlayers2; errors in any step are
        /// swallowed.
        /// </summary>
        public static void DeleteNamePack()
        {
            try
            {
                // The flag is cleared first, so it stays false even if the file delete or the
                // reload throws.
                NamePackLoaded = false;
                if (File.Exists(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/name/namepack.txt"))
                {
                    File.Delete(System.Environment.GetFolderPath(
                        Environment.SpecialFolder.Personal) + "/name/namepack.txt");
                }

                League.LoadPlayers2();
            }
            catch (System.Exception)
            {


            }
        }

        /// <summary>
        /// Fits bm inside newWidth x newHeight while keeping its aspect ratio, and recycles the
        /// source whenever a new bitmap is made.
        /// </summary>
        public Bitmap GetResizedBitmap(Bitmap bm, int newWidth, int newHeight)
        {
            int width = bm.Width;
            int height = bm.Height;
            // A bitmap already at the exact target size is returned as is. A mismatch in either
            // dimension triggers a rescale.
            if(width != newWidth || height != newHeight)
            {
                // CREATE A MATRIX FOR THE MANIPULATION
                Matrix matrix = new Matrix();
                // RESIZE THE BIT MAP
                matrix.SetRectToRect(new RectF(0, 0, width, height), new RectF(0,0,newWidth, newHeight), Matrix.ScaleToFit.Center);

                // "RECREATE" THE NEW BITMAP
                Bitmap resizedBitmap = Bitmap.CreateBitmap(
                    bm, 0, 0, width, height, matrix, false);
                // Callers must not touch the bitmap they passed in after this, because it has been
                // recycled; OnActivityResult reassigns bm to the return value for this reason.
                bm.Recycle();
                return resizedBitmap;
            }
            return bm;

        }

        /// <summary>
        /// Shows a crash-report prompt when Fatal.log exists in the personal folder and emails the
        /// report if the user agrees.
        /// </summary>
        public void DisplayCrashReport()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string errorFilePath = System.IO.Path.Combine(path, "Fatal.log");

            if (!File.Exists(errorFilePath))
            {
                return;
            }

            // The log text is kept in ErrorMessage and is read later inside the button callbacks.
            // Its text before the first '*' is used as an attachment file path and the text after
            // it as the mail body.
            string errorMessage = File.ReadAllText(errorFilePath);
            ErrorMessage = errorMessage.ToString();

            // The dialog cannot be cancelled: CLOSE deletes the log without sending, and SEND
            // opens a second dialog that asks for a contact email.
            new Android.Support.V7.App.AlertDialog.Builder(this)
                .SetTitle("Crash Report")
                .SetMessage("HLM 20 has encoutered a problem. You can send the error report to prevent recurrence.")
                .SetCancelable(false)
                .SetNegativeButton("CLOSE", delegate { File.Delete(errorFilePath); })
                .SetPositiveButton("SEND", delegate {


                    EditText et = new EditText(this);
                    et.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    LinearLayout ll = new LinearLayout(this);
                    ll.SetPadding(40, 40, 40, 40);
                    ll.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    ll.AddView(et);

                    try
                    {
                        // Blocks on ReadEmail to prefill the field with a stored address; an empty
                        // result or any exception leaves the field blank.
                        string email = ReadEmail().GetAwaiter().GetResult();
                        if (email != "")
                        {
                            et.Text = email;
                        }
                    }
                    catch (System.Exception)
                    {
                        
                    }
                    

                    Android.App.AlertDialog.Builder scdialog = new Android.App.AlertDialog.Builder(this);
                    scdialog.SetTitle("Contact Method");
                    scdialog.SetMessage("Enter your email so we can contact you when the issue is fixed");
                    scdialog.SetView(ll);
                    scdialog.SetCancelable(false);
                    // Saves the typed address, then emails the report with the attachment; if
                    // anything throws, it retries once without the attachment.
                    scdialog.SetPositiveButton("SEND", delegate {
                        try
                        {
                            // The address is saved before sending, so it is kept even if every
                            // send attempt fails.
                            WriteEmail(et.Text);
                            using (MailMessage mail = new MailMessage())
                            {
                                mail.From = new MailAddress("crashreports@mail.example");
                                mail.To.Add("crashreports@mail.example");
                                Attachment attachment;
                                // Split('*')[0] is used as a file path. If that file cannot be
                                // opened, this throws and control moves to the attachment-free
                                // retry.
                                attachment = new Attachment(ErrorMessage.Split('*')[0]);
                                mail.Attachments.Add(attachment);
                                mail.Subject = "HLM Error Report";
                                mail.Body = ErrorMessage.Split('*')[1] + " contact back : " + et.Text;
                                mail.IsBodyHtml = true;
                                // Sends over SMTP on port 587 with SSL switched on.
                                using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                                {
                                    smtp.Credentials = new NetworkCredential("crashreports@mail.example", Link.Decrypt(""));
                                    smtp.EnableSsl = true;
                                    smtp.Send(mail);
                                    attachment.Dispose();
                                }
                            }

                            // The log is deleted only after a successful send. If both attempts
                            // fail, Fatal.log stays and the prompt appears again on the next call.
                            File.Delete(errorFilePath);
                        } catch (System.Exception)
                        {
                            try
                            {
                                using (MailMessage mail = new MailMessage())
                                {
                                    mail.From = new MailAddress("crashreports@mail.example");
                                    mail.To.Add("crashreports@mail.example");
                                    // If the log contains no '*', index 1 throws here as well, so
                                    // both attempts fail and the log is kept.
                                    var body = ErrorMessage.Split('*')[1] + " contact back : " + et.Text;
                                    mail.Subject = "HLM Error Report";
                                    mail.Body = body;
                                    mail.IsBodyHtml = true;
                                    using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                                    {
                                        smtp.Credentials = new NetworkCredential("crashreports@mail.example", Link.Decrypt(""));
                                        smtp.EnableSsl = true;
                                        smtp.Send(mail);
                                    }
                                }

                                File.Delete(errorFilePath);
                            }
                            catch (System.Exception)
                            {
                                
                            }
                        }
                        
                    });
                    // CLOSE in the contact dialog still sends the report, only without the contact
                    // address, using the same retry without the attachment.
                    scdialog.SetNegativeButton("CLOSE", delegate {


                        try
                        {
                            using (MailMessage mail = new MailMessage())
                            {
                                mail.From = new MailAddress("crashreports@mail.example");
                                mail.To.Add("crashreports@mail.example");
                                Attachment attachment;
                                attachment = new Attachment(ErrorMessage.Split('*')[0]);
                                mail.Attachments.Add(attachment);
                                mail.Subject = "HLM Error Report";
                                mail.Body = ErrorMessage.Split('*')[1];
                                mail.IsBodyHtml = true;
                                using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                                {
                                    smtp.Credentials = new NetworkCredential("crashreports@mail.example", Link.Decrypt(""));
                                    smtp.EnableSsl = true;
                                    smtp.Send(mail);
                                    attachment.Dispose();
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                            try
                            {
                                using (MailMessage mail = new MailMessage())
                                {
                                    mail.From = new MailAddress("crashreports@mail.example");
                                    mail.To.Add("crashreports@mail.example");
                                    var body = ErrorMessage.Split('*')[1];
                                    mail.Subject = "HLM Error Report";
                                    mail.Body = body;
                                    mail.IsBodyHtml = true;
                                    using (SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587))
                                    {
                                        smtp.Credentials = new NetworkCredential("crashreports@mail.example", Link.Decrypt(""));
                                        smtp.EnableSsl = true;
                                        smtp.Send(mail);
                                    }
                                }
                            }
                            catch (System.Exception)
                            {

                            }
                        }
                        // Unlike the SEND button, this button deletes the log whether or not
                        // either send succeeded.
                        try
                        {
                            File.Delete(errorFilePath);
                        }
                        catch (System.Exception)
                        {
                            
                        }
                        
                       


                    });
                    scdialog.Show();



                }).Show();
        }

        /// <summary>
        /// The view is focused before ShowSoftInput is called; flags of 0 request the keyboard
        /// without forcing it.
        /// </summary>
        public void ShowSoftKeyboard(View view)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            view.RequestFocus();
            inputMethodManager.ShowSoftInput(view, 0);
        }

        public static void SetFABVisibility(ViewStates vs)
        {
            FAB.Visibility = vs;
        }

        /// <summary>
        /// Filters a data table by a case-insensitive substring match on column index, using the
        /// text in SearchBar.
        /// </summary>
        static void Search(ResponsiveDataTable mdt, int index)
        {
            // Does nothing when the table or its adapter is null, so calling it before the table
            // is bound has no effect.
            if (mdt != null && mdt.Adapter != null)
            {
                string search = SearchBar.Text;
                // An empty search string calls FilterBy with no criteria instead of matching every
                // row. For example, "ott" matches a row whose column holds "Ottawa".
                if(search != "")
                {
                    // Each row arrives as a string array; an index past the end of a row would
                    // throw inside the predicate.
                    mdt.Search((string[] x) => x[index].ToUpper().Contains(search.ToUpper()));
                }
                else
                {
                    mdt.FilterBy();
                }
            }
        }

        /// <summary>
        /// Hides the five phase-dependent items (tryout, rosters, lottery, draft, retirement)
        /// without touching the others.
        /// </summary>
        public static void InitNavVisibility()
        {
            //Navigation
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
        }

        /// <summary>
        /// Hides the lottery, retirement, draft and exit items and shows the reset-team drawer
        /// item.
        /// </summary>
        public static void SetNavBase()
        {
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reset_team).SetVisible(true);
        }

        /// <summary>
        /// Full default menu: every regular item is shown and the phase items draft, lottery and
        /// retirement are hidden.
        /// </summary>
        public static void DefaultNavVisibility()
        {
            //Navigation
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_save).SetVisible(true);
            // News is shown only when GameConfig is loaded and has EnableNews set, so a null
            // config hides it.
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_news).SetVisible(Hockey_Legacy_2.Model.League.GameConfig != null && Hockey_Legacy_2.Model.League.GameConfig.EnableNews);
            NavigationView.Menu.FindItem(Resource.Id.nav_transfer).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_media).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_sponsor).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_reports).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setteams).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tournament).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingScorers).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingGoalies).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingDefenders).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_trade).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_registers).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_FA).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_teams).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_schedule).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_players).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_staff).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_hof).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reporthistory).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_etl).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_etl_schedule).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_reset_team).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_reset_team_open).SetVisible(true);
            // Exit is hidden and then shown again two lines later, so the net result is visible.
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(false);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reset_team).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(true);
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_about).SetVisible(true);
        }

        /// <summary>
        /// Restores the defaults first, because SetNavVisibility's calendar branch changes only a
        /// subset of items and relies on the rest being in their default state.
        /// </summary>
        public static void ResetNavVisibility()
        {
            DefaultNavVisibility();
            SetNavVisibility();
        }

        /// <summary>
        /// Applies page and calendar rules to the drawer menu: the lottery page, an illegal page or
        /// the play-by-play page hide almost everything; any other page adjusts items to the league
        /// day.
        /// </summary>
        public static void SetNavVisibility()
        {
            // IsIllegalPage is evaluated once, before any change, and is used in both the first
            // condition and the About item below.
            var illegalpage = IsIllegalPage();

            //Navigation
            NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(true);
            if (ActivePage == Enum.Page.Lottery || illegalpage)
            {
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_save).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_news).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingScorers).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingGoalies).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingDefenders).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_trade).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_registers).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_FA).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_teams).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_schedule).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_players).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_staff).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reporthistory).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_etl).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_etl_schedule).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reset_team).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reset_team_open).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_transfer).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_media).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_sponsor).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tournament).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reports).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setteams).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_hof).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reset_team).SetVisible(false);
                // On the lottery page (not illegal) About stays visible; on an illegal page it is
                // hidden as well, leaving the menu empty of these items.
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_about).SetVisible(!illegalpage);
            }
            else if (ActivePage == Enum.Page.PlayByPlay)
            {
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_save).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_news).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingScorers).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingGoalies).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingDefenders).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_trade).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_registers).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_FA).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_teams).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_schedule).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_players).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_staff).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reporthistory).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_etl).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_etl_schedule).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reset_team).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_transfer).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_media).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_sponsor).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reset_team_open).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tournament).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_hof).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_reports).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setteams).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_exit).SetVisible(false);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_reset_team).SetVisible(false);
                // illegalpage is always false in this branch because the first branch catches it,
                // so About is always visible on the play-by-play page.
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_about).SetVisible(!illegalpage);
            }
            else
            {
                // The draft, contract-extension and lottery checks are exclusive, with draft
                // taking priority if several flags are set on the same day.
                if (Link.Today.Draft)
                {
                    // The draft item stays visible on draft day until League.DraftDone is set.
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(!Hockey_Legacy_2.Model.League.DraftDone);
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
                    // NavEdited records that phase items were changed, so the first ordinary day
                    // afterward hides them again.
                    NavEdited = true;
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_registers).SetVisible(false);
                }
                else if (Link.Today.ContractExtensionPeriod)
                {
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_registers).SetVisible(true);
                }
                else if (Link.Today.Lottery)
                {
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(!Hockey_Legacy_2.Model.League.LotteryDone);
                    NavEdited = true;
                }
                else
                {
                    // The phase items are hidden only once after a draft or lottery day; the flag
                    // is then cleared so later ordinary days skip this.
                    if (NavEdited)
                    {
                        NavEdited = false;
                        NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(false);
                        NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(false);
                        NavigationView.Menu.FindItem(Resource.Id.nav_drawer_lottery).SetVisible(false);
                        NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(false);
                        NavigationView.Menu.FindItem(Resource.Id.nav_drawer_draft).SetVisible(false);
                    }
                }

                // Rosters and tryouts are shown during playoffs or from May through August, and
                // this overrides the hiding just above. For example, a date in June (month 6)
                // shows them, while a regular-season date in October (month 10) hides them.
                if(Link.Today.Playoff || (Link.Today.Date.Month >= 5 && Link.Today.Date.Month <= 8))
                {
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(true);
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(true);
                }
                else
                {
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_setRosters).SetVisible(false);
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_tryout).SetVisible(false);
                }

                // Retirement follows RetirementDay here, which overrides any hide set above on the
                // same call.
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_retirement).SetVisible(Link.Today.RetirementDay);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_trade).SetVisible(Link.Today.Trade);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_FA).SetVisible(Link.Today.Trade);
                NavigationView.Menu.FindItem(Resource.Id.nav_drawer_leadingDefenders).SetVisible(!Link.Today.Offseason);
                // Checked last so that it wins over the Trade flag: once the game is over, trading
                // is closed unless Pro is set. The free-agent item is not affected.
                if (League.GameOver && !Pro)
                    NavigationView.Menu.FindItem(Resource.Id.nav_drawer_trade).SetVisible(false);

            }

        } 

        /// <summary>
        /// Unlocked lets the drawer be opened by swiping; LockedClosed closes it and keeps it
        /// closed. DrawerEnabled mirrors the chosen state.
        /// </summary>
        public static void SetDrawerState(bool enabled)
        {
            if (enabled)
            {
                mDrawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
            }
            else
            {
                mDrawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            }

            DrawerEnabled = enabled;
        }

        /// <summary>
        /// Each call creates a fresh BottomSheetFragment and replaces the static field, so
        /// DismissBottomSheet acts only on the most recent sheet.
        /// </summary>
        public static void ShowBottomSheet()
        {
            BottomSheetFragment = new BottomSheetFragment(false);
            BottomSheetFragment.Show(SupportFrag,
                  BottomSheetFragment.Tag);

        }

        /// <summary>
        /// Same as ShowBottomSheet, except that true is passed to the fragment's constructor.
        /// </summary>
        public static void ShowTextBottomSheet()
        {
            BottomSheetFragment = new BottomSheetFragment(true);
            BottomSheetFragment.Show(SupportFrag,
                  BottomSheetFragment.Tag);

        }

        public static void DismissBottomSheet()
        {
            BottomSheetFragment.Dismiss();
        }

        /// <summary>
        /// Sets ScreenHeight to FullHeight, minus a 48 dp tab strip when Tabs is not Gone.
        /// </summary>
        static void GetHeight()
        {
            ScreenHeight = FullHeight;
            if (Tabs.Visibility != ViewStates.Gone)
            {
                DisplayMetrics displayMetrics = new DisplayMetrics();
                Android.App.Application.Context.GetSystemService("window").JavaCast<IWindowManager>().DefaultDisplay.GetMetrics(displayMetrics);
                // The dp-to-pixel factor is dpi / 160, using Xdpi in portrait and Ydpi in
                // landscape. For example, 420 dpi gives 2.625, and Round(48 * 2.625) = 126 pixels
                // are subtracted.
                var densityDpi = IsVertical() ? displayMetrics.Xdpi : displayMetrics.Ydpi;
                var density = densityDpi / 160f;
                ScreenHeight -= (int)System.Math.Round(48 * density);
            }
        }

        /// <summary>
        /// Rotation is measured from the device's natural orientation, so 0 and 180 degrees count
        /// as vertical and 90 or 270 degrees do not.
        /// </summary>
        public static bool IsVertical()
        {
            SurfaceOrientation orientation = Android.App.Application.Context.GetSystemService("window").JavaCast<IWindowManager>().DefaultDisplay.Rotation;
            return !(orientation == SurfaceOrientation.Rotation90 || orientation == SurfaceOrientation.Rotation270);
        }
    }
}
