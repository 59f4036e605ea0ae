/*
 * Builds the roster-management screens inside the main fragment's primary layout. Build draws the
 * roster menu as a column of white cards whose click handlers lead to other pages, or to the
 * upgrade page when MainActivity.Pro is false. The name-pack card carries its own import, delete
 * and export buttons, and a pro-only reset action sits at the bottom. Build2 draws the
 * created-players table, whose row dialog reads the LastPlayerId property set by the row click.
 * The update flow and the reset flow both rebuild the Roster folder from CopyRoster and reload
 * team assets. The update flow then clears Link.NewUpdate and calls Frag1.Push.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DesignLibrary_Tutorial.Material;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Hockey_Legacy_2.Model;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Net;
using DesignLibrary_Tutorial.Fragments;
using Plugin.CurrentActivity;
using DesignLibrary_Tutorial.Helpers;

namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// Holds the host view, its context and the screen density, and appends the screens it builds
    /// to the primary coordinator layout found in that view.
    /// </summary>
    public class RosterManagement
    {
        /// <summary>
        /// Screen density scale from the display metrics, used to turn dp values into pixels, for
        /// example 4 * DP with a density of 2.0 gives an 8 px corner radius.
        /// </summary>
        float DP { get; set; }
        /// <summary>
        /// Outer vertical container that Build fills with cards and then adds to the target layout.
        /// Build2 declares its own local of the same name, so this property keeps what Build
        /// created.
        /// </summary>
        LinearLayout Layout { get; set; }
        Context Context { get; set; }
        View View { get; set; }

        /// <summary>
        /// Takes the context and density from the given view, so that view must already be attached
        /// to a context when the object is created.
        /// </summary>
        public RosterManagement(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        public static void Reset()
        {
            
        }

        /// <summary>
        /// Creates the roster menu page. It marks the primary page as open, clears the fragment,
        /// sets the toolbar title and rebuilds every card. The argument is replaced by the primary
        /// coordinator layout looked up from View, and that layout also goes to the CREATE handler.
        /// </summary>
        public void Build(LinearLayout layout)
        {
            // Records that this is a top-level page rather than a secondary one; Build2 sets the
            // same flag to true.
            MainActivity.SecondaryPageOpen = false;
            LayoutFactory.ClearFragment1(View);
            layout = View.FindViewById<LinearLayout>(Resource.Id.primaryCoordinatorLayout);
            MainActivity.SetToolbarText("Roster");

            // Left and right padding here are raw pixels, while the reset row below converts its
            // padding through DP.
            Layout = new LinearLayout(Context);
            Layout.Orientation = Android.Widget.Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Layout.SetPadding(50, 0, 50, 20);

            // The UPDATE card appears only for pro users while a new roster update is pending.
            // Otherwise the list starts at CREATE, which shifts every later index by one.
            string[] menuEntry;
            if(MainActivity.Pro && Link.NewUpdate)
            {
                menuEntry = new string[] { "UPDATE", "CREATE", "EDIT", "TRADE", "CUSTOM TEAMS", "NAME PACK" };
            }
            else
            {
                menuEntry = new string[] { "CREATE", "EDIT", "TRADE", "CUSTOM TEAMS", "NAME PACK" };
            }
            // Must stay parallel to menuEntry, with the same length and order, because each card
            // reads its description by the same index i. The last, empty entry belongs to NAME
            // PACK and is overwritten further down.
            string[] menuEntryDescription;
            if (MainActivity.Pro && Link.NewUpdate)
            {
                menuEntryDescription = new string[] { "Keep your roster up to date!", "Create and edit your custom players!", "Edit existing players!", "Move picks and players to another team!", "Edit teams!", "" };
            }
            else
            {
                menuEntryDescription = new string[] { "Create and edit your custom players!", "Edit existing players!", "Trade picks and players!", "Edit teams!", "" };
            }

            // Adds a Block with empty text before the first card; each card is then followed by
            // another one.
            new Block(Context, Layout, "");

            // Builds one card per menu entry, and the card's behaviour is chosen afterwards by
            // comparing its title string. Renaming an entry in the arrays therefore also requires
            // changing the matching comparisons below.
            for (int i=0; i<menuEntry.Length; i++)
            {
                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Color.White);
                shape.SetCornerRadius(4 * DP);
                // The stroke width is rounded by Convert.ToInt32, which rounds halves to even, so
                // a density of 1.5 gives 2 px and a density of 2.5 also gives 2 px. The border
                // colour is black with alpha 12 out of 255.
                shape.SetStroke(Convert.ToInt32(1 * DP), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));

                LinearLayout menuDecision = new LinearLayout(Context);
                menuDecision.SetPadding(20, 20, 20, 20);
                menuDecision.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                menuDecision.SetBackgroundDrawable(shape);
                menuDecision.Orientation = Android.Widget.Orientation.Vertical;
                menuDecision.SetGravity(GravityFlags.Center);

                TextView menuCardTitle = new TextView(Context);
                menuCardTitle.Text = menuEntry[i];
                menuCardTitle.Gravity = GravityFlags.Center;
                menuCardTitle.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                menuCardTitle.SetTextSize(ComplexUnitType.Sp, 25);
                menuCardTitle.SetTextColor(Color.Black);
                menuCardTitle.SetPadding(0, 20, 0, 20);

                LinearLayout menuSep = new LinearLayout(Context);
                // Short accent bar under the card title, 100 by 10 raw pixels, in the app's
                // primary colour.
                menuSep.LayoutParameters = new LinearLayout.LayoutParams(100, 10);
                menuSep.SetBackgroundColor(Link.PrimaryColor);
                TextView menuCardDescription = new TextView(Context);
                menuCardDescription.Gravity = GravityFlags.Center;
                menuCardDescription.Text = menuEntryDescription[i];
                menuCardDescription.SetTextSize(ComplexUnitType.Sp, 15);
                menuCardDescription.SetPadding(0, 20, 0, 20);

                menuDecision.AddView(menuCardTitle);
                menuDecision.AddView(menuSep);
                menuDecision.AddView(menuCardDescription);

                // The name-pack card gets no card-level click handler. Instead it adds an
                // information link and a row with two buttons, and its description reflects
                // whether a pack is loaded.
                if(menuEntry[i] == "NAME PACK")
                {
                    menuCardDescription.Text = MainActivity.NamePackLoaded ? "Name pack loaded" : "Import or export a name pack";

                    TextView application = new TextView(Context);
                    application.Gravity = GravityFlags.Center;
                    application.Text = "Click here for more information";
                    application.SetTextColor(Color.Black);
                    application.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                    application.SetTextSize(ComplexUnitType.Sp, 15);
                    application.SetPadding(0, 20, 0, 40);
                    // Opens the information page in whatever app handles ACTION_VIEW for that URI.
                    application.Click += delegate (object sender, EventArgs e)
                    {
                        Android.Net.Uri uri = Android.Net.Uri.Parse("https://links.example/namepack");
                        Intent intent = new Intent(Intent.ActionView, uri);
                        MainActivity.Instance.StartActivity(intent);

                    };
                    menuDecision.AddView(application);

                    LinearLayout srcButn = new LinearLayout(Context);
                    srcButn.Orientation = Android.Widget.Orientation.Horizontal;
                    srcButn.SetPadding(0, 10, 0, 10);
                    srcButn.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    srcButn.SetGravity(GravityFlags.Center);

                    // One button serves two purposes: it shows DELETE while a pack is loaded and
                    // IMPORT otherwise. Its label is refreshed after a delete but is not changed
                    // here after an import.
                    MaterialButton import = new MaterialButton("import", Context);
                    import.SetText(MainActivity.NamePackLoaded ? "DELETE" : "IMPORT");
                    import.SetBackgroundColor(Link.PrimaryColor);
                    import.SetTextColor(Color.White);
                    import.Button.Click += delegate (object sender, EventArgs e)
                    {
                        // Non-pro users are sent to the upgrade page instead, with ProFromMainMenu
                        // set before the page switch.
                        if (!MainActivity.Pro)
                        {
                            LayoutFactory.ProFromMainMenu = true;
                            MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
                        }
                        else
                        {
                            // Deleting updates this card's button label and description in place
                            // without rebuilding the page. Importing is handed to
                            // LoadRosterArchive.
                            if (MainActivity.NamePackLoaded)
                            {
                                MainActivity.DeleteNamePack();
                                import.SetText("IMPORT");
                                menuCardDescription.Text = "Import or export a name pack";
                            }
                            else
                                MainActivity.LoadRosterArchive();
                        }
                    };
                    import.Build(srcButn);

                    // Fixed 20 px spacer between the import and export buttons inside the
                    // horizontal row.
                    LinearLayout separator = new LinearLayout(Context);
                    separator.LayoutParameters = new LinearLayout.LayoutParams(20, ViewGroup.LayoutParams.MatchParent);
                    srcButn.AddView(separator);

                    MaterialButton exportBtn = new MaterialButton("export", Context);
                    exportBtn.SetText("EXPORT");
                    exportBtn.SetBackgroundColor(Link.PrimaryColor);
                    exportBtn.SetTextColor(Color.White);
                    exportBtn.Button.Click += delegate (object sender, EventArgs e)
                    {
                        if (!MainActivity.Pro)
                        {
                            LayoutFactory.ProFromMainMenu = true;
                            MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
                        }
                        else
                        {
                            // On API level 23 and above, runtime permissions are requested before
                            // any file access. The export continues straight on in the same
                            // handler whatever the result of that request.
                            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                                MainActivity.Instance.CheckPermissions();
                            try
                            {
                                // Creates a name folder under the app path and removes any earlier
                                // name-pack file there. The new file itself is written to the
                                // public Downloads directory.
                                if (!Directory.Exists(Link.FileSystem.GetPath() + "/name"))
                                    Directory.CreateDirectory(Link.FileSystem.GetPath() + "/name");
                                if (File.Exists(Link.FileSystem.GetPath() + "/name/hlm20-namepack.txt"))
                                    File.Delete(Link.FileSystem.GetPath() + "/name/hlm20-namepack.txt");
                                // Passing false to StreamWriter overwrites any existing file in
                                // Downloads rather than appending to it.
                                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).ToString(), "hlm20-namepack.txt"), false))
                                {
                                    // Writes one line per non-custom skater and then per
                                    // non-custom goalie, as ID;FirstName;LastName. If the ID is
                                    // present in League.EditedPlayer, the edited names replace the
                                    // stored ones. For example, an edited player with ID 42 is
                                    // written with the edited first and last name after "42;".
                                    foreach (Skater player in League.SkaterList.Where(x => !x.Custom))
                                    {
                                        if (League.EditedPlayer.Count(x => x.ID == player.ID) > 0)
                                        {
                                            Player ply = League.EditedPlayer.First(x => x.ID == player.ID);
                                            sw.WriteLine(player.ID + ";" + ply.FirstName + ";" + ply.LastName);
                                        }
                                        else
                                            sw.WriteLine(player.ID + ";" + player.FirstName + ";" + player.LastName);
                                    }
                                    foreach (Goalie player in League.GoalieList.Where(x => !x.Custom))
                                    {
                                        if (League.EditedPlayer.Count(x => x.ID == player.ID) > 0)
                                        {
                                            Player ply = League.EditedPlayer.First(x => x.ID == player.ID);
                                            sw.WriteLine(player.ID + ";" + ply.FirstName + ";" + ply.LastName);
                                        }
                                        else
                                            sw.WriteLine(player.ID + ";" + player.FirstName + ";" + player.LastName);
                                    }
                                }
                                // The file is shared through a FileProvider content URI rather
                                // than a direct file path. The authority string must match the
                                // provider declared for the app, or GetUriForFile throws.
                                Java.IO.File file = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads), "hlm20-namepack.txt");
                                Android.Net.Uri contentUri = FileProvider.GetUriForFile(Context, "calribex.hockeylegacymanager.x20.provider", file);
                                // Sends the file as an email-style attachment. The read-URI grant
                                // lets the receiving app open the content URI.
                                Intent emailIntent = new Intent(Intent.ActionSend);
                                emailIntent.PutExtra(Intent.ExtraSubject, "HLM20 NamePack");
                                emailIntent.SetType("message/rfc822");
                                emailIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                                emailIntent.PutExtra(Intent.ExtraStream, contentUri);
                                this.Context.StartActivity(emailIntent);
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the directory, file or intent steps is logged by
                                // message only, and the user sees a long "Export failed" toast.
                                Link.FirebaseHelper.LogException(ex.Message);
                                Toast.MakeText(Context, "Export failed", ToastLength.Long).Show();
                            }
                        }
                    };
                    exportBtn.Build(srcButn);

                    menuDecision.AddView(srcButn);
                }
                // Adds the finished card followed by a Block, so Blocks alternate with cards down
                // the column.
                Layout.AddView(menuDecision);
                new Block(Context, Layout, "");

                // Attaches the page handler that matches the card title. CREATE goes through a
                // lambda so that it can also pass the resolved layout, and NAME PACK matches no
                // branch here.
                if (menuEntry[i] == "CREATE")
                {
                    menuDecision.Click += delegate (object sender, EventArgs e) { CreateButton_Click(sender, e, layout); };
                }
                else if (menuEntry[i] == "EDIT")
                {
                    menuDecision.Click += EditButton_Click;
                }
                else if(menuEntry[i] == "UPDATE")
                {
                    menuDecision.Click += UpdateButton_Click;
                }
                else if (menuEntry[i] == "TRADE")
                {
                    menuDecision.Click += TradeButton_Click;
                }
                else if(menuEntry[i] == "CUSTOM TEAMS")
                {
                    menuDecision.Click += LogoButton_Click;
                }
            }

            // Bottom row holding the reset action, with its padding converted from dp and its text
            // right-aligned.
            LinearLayout resetLayout = new LinearLayout(Context);
            resetLayout.Orientation = Android.Widget.Orientation.Horizontal;
            resetLayout.WeightSum = 1;
            resetLayout.SetPadding(Convert.ToInt32(5 * DP), Convert.ToInt32(10 * DP), Convert.ToInt32(7 * DP), Convert.ToInt32(12 * DP));
            resetLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            TextView resetRoster = new TextView(Context);
            resetRoster.Text = "RESET ROSTER";
            resetRoster.SetTextColor(Link.PrimaryColor);
            resetRoster.SetTypeface(resetRoster.Typeface, TypefaceStyle.Bold);
            resetRoster.Gravity = GravityFlags.Right;
            resetRoster.SetPadding(0, 15, 0, 0);
            // The reset action is hidden completely for non-pro users instead of redirecting them
            // like the cards do.
            resetRoster.Visibility = MainActivity.Pro ? ViewStates.Visible : ViewStates.Gone;
            resetRoster.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // Asks for confirmation before resetting. Only YES changes anything; NO just disposes
            // the builder.
            resetRoster.Click += delegate (object sender, EventArgs e)
            {
                Android.App.AlertDialog.Builder alertDialog = new Android.App.AlertDialog.Builder(MainActivity.Instance);
                alertDialog.SetTitle("Are you sure?");
                alertDialog.SetMessage("Any modifications made to any player will be lost. Your created players won't be affected. Do you want to continue?");
                alertDialog.SetPositiveButton("YES", (sender2, args) =>
                {
                    // Keeps the custom players flagged Custom before the custom-player save file
                    // and all edit lists are cleared. They are rewritten one by one with a "1;"
                    // prefix and re-added, so created players survive the reset.
                    var backUp = League.CustomPlayer.Where(x => x.Custom).ToList();
                    SaveUtil.DeleteCustomPlayer();
                    League.EditedPick.Clear();
                    League.EditedPlayer.Clear();
                    League.CustomPlayer.Clear();

                    foreach (Player player in backUp)
                    {
                        // Goalies and skaters are serialized through their own ToText methods,
                        // chosen by position, so each player must actually be an instance of the
                        // matching subclass.
                        if (player.Position == Hockey_Legacy_2.Enumerable.Position.Goalie)
                            SaveUtil.WriteCustomPlayer("1;" + ((Goalie)player).ToText());
                        else
                            SaveUtil.WriteCustomPlayer("1;" + ((Skater)player).ToText());
                        League.CustomPlayer.Add(player);
                    }

                    // Replaces the Roster folder with a fresh copy from CopyRoster and reloads the
                    // team assets. Delete with recursive true removes all of the folder's contents
                    // first.
                    Directory.Delete(Link.FileSystem.GetPath() + "/Roster", true);
                    Directory.CreateDirectory(Link.FileSystem.GetPath() + "/Roster");
                    Link.FileSystem.CopyRoster();
                    League.LoadTeamAssets();
                    // Reloads the name pack after the roster copy.
                    MainActivity.LoadNamePack();

                    alertDialog.Dispose();
                });
                alertDialog.SetNegativeButton("NO", (sender2, args) =>
                {
                    alertDialog.Dispose();
                });
                alertDialog.Show();
            };

            resetLayout.AddView(resetRoster);
            Layout.AddView(resetLayout);
            new Block(Context, Layout, "");
            // The finished page is added to the layout that was looked up from View at the start
            // of Build.
            layout.AddView(Layout);
        }

        /// <summary>
        /// ID of the row last tapped in the created-players table. It is set before the action
        /// dialog opens and read by the Edit and Delete handlers.
        /// </summary>
        int LastPlayerId { get; set; }
        /// <summary>
        /// Shows created players and custom rookies in one sortable table, with an action dialog
        /// per row and an ADD header that opens the create-player page. It calls itself again after
        /// a delete to redraw the list.
        /// </summary>
        public void Build2(LinearLayout layout)
        {
            // Falls back to Link.EmergencyLoad when the custom-player list has not been loaded
            // yet.
            if (League.CustomPlayer == null)
                Link.EmergencyLoad();
            MainActivity.SecondaryPageOpen = true;
            LayoutFactory.ClearFragment1(View);
            MainActivity.SetToolbarText("Create A Player");
            layout = View.FindViewById<LinearLayout>(Resource.Id.primaryCoordinatorLayout);

            // Local container that hides the Layout property; the table is built into this one.
            LinearLayout Layout = new LinearLayout(Context);

            // items, ids and chip are filled together, one entry per row, so that row index e maps
            // to holder.Id[e] and to its colour.
            List<string[]> items = new List<string[]>();
            List<int> ids = new List<int>();
            List<Color> chip = new List<Color>();

            ResponsiveDataTable rdt = new ResponsiveDataTable(Context);
            rdt.TextSize = 12;

            foreach (Player ply in League.CustomPlayer)
            {
                // Row cells follow the eight header columns. The name is shortened to the first
                // initial, a period and a space, then the last name. Players without a contract
                // show length "0" and salary "$0M".
                items.Add(new string[] { ply.FirstName[0].ToString() + ". " + ply.LastName, ply.Age.ToString(), ply.Position.ToString(), ply.Overall.ToString(), ply.PlayerType.ToString(), ply.GetPotentialString(), ply.Contract != null ? ply.Contract.Lenght.ToString() : "0", ply.Contract != null ? Conv.ToString(ply.Contract.Salary) : "$0M" });
                ids.Add(ply.ID);
                chip.Add(Link.GetMotivationColor(ply.Motivation));
            }
            // Custom rookies are appended after all custom players, so the row order is players
            // first and rookies second until a header sort is applied.
            foreach (Rookie rky in League.CustomRookie)
            {
                items.Add(new string[] { rky.FirstName[0].ToString() + ". " + rky.LastName, rky.Age.ToString(), rky.Position.ToString(), rky.Overall.ToString(), rky.PlayerType.ToString(), rky.GetPotentialString(), rky.Contract != null ? rky.Contract.Lenght.ToString() : "0", rky.Contract != null ? Conv.ToString(rky.Contract.Salary) : "$0M" });
                ids.Add(rky.ID);
                chip.Add(Link.GetMotivationColor(rky.Motivation));
            }
            // Attaches the ID list to the rows so that a clicked row can be resolved to a player
            // ID.
            DesignLibrary_Tutorial.Helpers.StringList holder = new DesignLibrary_Tutorial.Helpers.StringList(items);
            holder.SetId(ids);
            rdt.Holder = holder;
            // Colour list built from each player's motivation, parallel to the rows.
            rdt.AddChip(5, chip);
            rdt.HeaderGravity = new GravityFlags[]{GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.ContentGravity = new GravityFlags[] { GravityFlags.Left, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center, GravityFlags.Center };
            rdt.Header = new string[] { "NAME", "AGE", "POS", "OVR", "TYPE", "POTENTIAL", "YL", "SALARY" };
            // Eight column widths, one per header and per gravity entry; all of these arrays must
            // keep the same length as each row array.
            rdt.Width = new int[] { 110, 35, 35, 35, 40, 100, 35, 75 };
            List<Button> buttons = new List<Button>();
            Button cancelButton = new Button(View.Context);
            cancelButton.Text = "Cancel";
            cancelButton.SetTextColor(Link.PrimaryColor);
            cancelButton.SetBackgroundColor(Color.White);
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45);

            Button modifyBtn = new Button(View.Context);
            modifyBtn.Text = "Edit";
            modifyBtn.SetTextColor(Color.White);
            modifyBtn.Background = shape;

            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Link.PrimaryColor);
            shape.SetCornerRadius(45);

            Button deleteBtn = new Button(View.Context);
            deleteBtn.Text = "Delete";
            deleteBtn.SetTextColor(Color.White);
            deleteBtn.Background = shape;

            buttons.Add(modifyBtn);
            buttons.Add(deleteBtn);
            buttons.Add(cancelButton);
            // A single dialog is created for the whole table and reused for every row tap; its
            // three buttons are Edit, Delete and Cancel.
            FlatDialog alert = new FlatDialog(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, View, buttons, "What would you like to do?");
            alert.NoTeam = true;

            cancelButton.Click += delegate (object sender, EventArgs e)
            {
                alert.Dismiss();
            };

            deleteBtn.Click += delegate (object sender, EventArgs e)
            {
                // Rookies are checked first. If the ID is not among the custom rookies, it is
                // removed from the custom players instead.
                if(League.CustomRookie.Count(x => x.ID == LastPlayerId) > 0)
                    League.CustomRookie.RemoveAll(x => x.ID == LastPlayerId);
                else
                    League.CustomPlayer.RemoveAll(x => x.ID == LastPlayerId);
                // After removing the entry in memory and from the save data, the page is rebuilt
                // with Build2 so that rows and IDs match again.
                rdt.Update();
                SaveUtil.DeleteCustomPlayer(LastPlayerId);
                Build2(layout);
                alert.Dismiss();
            };

            modifyBtn.Click += delegate (object sender, EventArgs e)
            {

                // If exactly one custom rookie has this ID, it opens in the create-player page as
                // a rookie. Otherwise First looks the ID up among custom players and throws if it
                // is not there.
                if (League.CustomRookie.Count(x => x.ID == LastPlayerId) == 1)
                {
                    var rky = League.CustomRookie.First(x => x.ID == LastPlayerId);
                    MainActivity.ActivePage = Enum.Page.CreatePlayer;
                    LayoutFactory.GetCreatePlayer(View, null, rky);
                }
                else
                {
                    Player player = League.CustomPlayer.First(x => x.ID == LastPlayerId);
                    MainActivity.ActivePage = Enum.Page.CreatePlayer;
                    LayoutFactory.GetCreatePlayer(View, player);
                }

                alert.Dismiss();
            };

            // Maps the tapped row index to its player ID through the holder, then shows the action
            // dialog.
            rdt.ItemClick += delegate (object sender, int e)
            {
                LastPlayerId = holder.Id[e];
                alert.Show();
            };

            rdt.Build(Layout);

            // Sort handlers are attached after Build, because they use the header views that Build
            // creates.
            SetCreatedPlayerOrder(rdt);
            
            // Wraps the table in a backdrop titled Created Players with a dark grey header.
            // Tapping that header switches to an empty create-player page.
            Backdrop rw = new Backdrop(Context, Layout, null, null);
            rw.Title = "Created Players";
            rw.SetHeaderColor(new Color(38, 38, 38));
            rw.FrontTitle.SetTextColor(Color.White);
            rw.CustomFrontIcon = "ADD";
            rw.Build(layout);

            rw.HeaderContainer.Click += delegate (object sender, EventArgs e)
            {
                MainActivity.PageSwitch(Enum.Page.CreatePlayer, "Create A Player", ViewStates.Gone);
            };
        }

        /// <summary>
        /// Attaches a click handler to each of the eight header cells, sorting its column with the
        /// comparison mode suited to its data. The child indices must match the column order in the
        /// Header array.
        /// </summary>
        static void SetCreatedPlayerOrder(ResponsiveDataTable rdt)
        {
            // Initial sort-direction flags per column; the name column starts at false and all the
            // others at true.
            rdt.OrderArray = new bool[] { false, true, true, true, true, true, true, true};
            rdt.HeaderLayout.GetChildAt(0).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Name, 0);
            };
            rdt.HeaderLayout.GetChildAt(1).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Number, 1);
            };
            rdt.HeaderLayout.GetChildAt(2).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.String, 2);
            };
            rdt.HeaderLayout.GetChildAt(3).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Number, 3);
            };     
            rdt.HeaderLayout.GetChildAt(4).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.String, 4);
            };   
            rdt.HeaderLayout.GetChildAt(5).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Potential, 5);
            };
            rdt.HeaderLayout.GetChildAt(6).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Number, 6);
            };            
            rdt.HeaderLayout.GetChildAt(7).Click += delegate (object sender, EventArgs e)
            {
                rdt.OrderBy(Enum.Order.Salary, 7);
            };
        }

        /// <summary>
        /// Opens the created-players page for pro users and sends others to the upgrade page, using
        /// the layout resolved in Build.
        /// </summary>
        private void CreateButton_Click(object sender, EventArgs e, LinearLayout layout)
        {
            if (MainActivity.Pro)
            {
                Build2(layout);
            }
            else
            {
                LayoutFactory.ProFromMainMenu = true;
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
            }
        }

        /// <summary>
        /// Pro users go to the player-edit page; everyone else goes to the upgrade page.
        /// </summary>
        private void EditButton_Click(object sender, EventArgs e)
        {
            if (MainActivity.Pro)
            {
                MainActivity.PageSwitch(Enum.Page.RosterEdition, "Edit A Player", ViewStates.Gone);
            }
            else
            {
                LayoutFactory.ProFromMainMenu = true;
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
            }
        }

        /// <summary>
        /// Applies a pending roster update. If any edited picks, edited players or custom players
        /// exist, a dialog that cannot be dismissed by touch asks whether to keep or discard the
        /// changes. With all three counts at zero, the update runs directly with a null dialog.
        /// </summary>
        private void UpdateButton_Click(object sender, EventArgs e)
        {
            if (League.EditedPick.Count + League.EditedPlayer.Count + League.CustomPlayer.Count > 0)
            {
                FlatDialog alert = null;
                List<Button> buttons = new List<Button>();
                // All three buttons use the context of Fragment1.LaView rather than this object's
                // View.
                Button negativeButton = new Button(Fragment1.LaView.Context);
                negativeButton.Text = "CANCEL";
                negativeButton.SetTextColor(Link.PrimaryColor);
                negativeButton.SetBackgroundColor(Color.White);
                // The handlers read the alert variable when the button is clicked, after it has
                // been assigned below, not at the time the handler is created.
                negativeButton.Click += delegate (object sender2, EventArgs e2)
                {
                    NegativeButton_Click(sender2, e2, alert);
                };

                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Link.PrimaryColor);
                shape.SetCornerRadius(45);

                Button positiveButton = new Button(Fragment1.LaView.Context);
                positiveButton.Text = "KEEP MY CHANGES";
                positiveButton.SetTextColor(Color.White);
                positiveButton.Background = shape;
                positiveButton.Click += delegate (object sender2, EventArgs e2)
                {
                    PositiveButton_Click(sender2, e2, alert);
                };

                Button neutralButton = new Button(Fragment1.LaView.Context);
                neutralButton.Text = "DISCARD MY CHANGES";
                neutralButton.SetTextColor(Color.White);
                // KEEP and DISCARD share the same GradientDrawable instance as their background.
                neutralButton.Background = shape;
                neutralButton.Click += delegate (object sender2, EventArgs e2)
                {
                    MiddleButton_Click(sender2, e2, alert);
                };

                buttons.Add(positiveButton);
                buttons.Add(neutralButton);
                buttons.Add(negativeButton);

                alert = new FlatDialog(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity, Fragment1.LaView, buttons, "Warning!", "You have made changes to players that are not compatible with the update. You must decide whether you want to keep your changes or discard them. This only affects your modified players");
                // SetCancelable and SetCanceledOnTouchOutside both set to false, so the dialog
                // closes only through one of its three buttons.
                alert.SetCancelable(false);
                alert.NoTeam = true;
                alert.SetCanceledOnTouchOutside(false);
                alert.Show();
            }
            else
                PositiveButton_Click(null, null, null);
        }

        /// <summary>
        /// Keeps the current edits and replaces the Roster folder with the fresh copy. It then
        /// clears the pending-update flag, so the UPDATE card disappears the next time Build runs,
        /// and calls Frag1.Push.
        /// </summary>
        private void PositiveButton_Click(object sender, EventArgs e, FlatDialog alert)
        {
            Directory.Delete(Link.FileSystem.GetPath() + "/Roster", true);
            Directory.CreateDirectory(Link.FileSystem.GetPath() + "/Roster");
            Link.FileSystem.CopyRoster();
            League.LoadTeamAssets();
            Link.NewUpdate = false;
            MainActivity.Frag1.Push();
            // The alert is null when UpdateButton_Click found no changes and called this method
            // directly.
            if (alert != null)
                alert.Dismiss();
        }

        /// <summary>
        /// Asks a second confirmation before discarding. YES runs the same backup, clear and
        /// rewrite steps as the reset action, then applies the update. NO only closes both dialogs
        /// and leaves the update pending.
        /// </summary>
        private void MiddleButton_Click(object sender, EventArgs e, FlatDialog alert)
        {
            Android.App.AlertDialog.Builder alertDialog = new Android.App.AlertDialog.Builder(MainActivity.Instance);
            alertDialog.SetTitle("Are you sure?");
            alertDialog.SetMessage("Any modifications made to any player will be lost. Your created players won't be affected. Do you want to continue?");
            alertDialog.SetPositiveButton("YES", (sender2, args) =>
            {
                // Only players flagged Custom are saved again; every edited pick and player is
                // dropped.
                var backUp = League.CustomPlayer.Where(x => x.Custom).ToList();
                SaveUtil.DeleteCustomPlayer();
                League.EditedPick.Clear();
                League.EditedPlayer.Clear();
                League.CustomPlayer.Clear();

                foreach (Player player in backUp)
                {
                    if (player.Position == Hockey_Legacy_2.Enumerable.Position.Goalie)
                        SaveUtil.WriteCustomPlayer("1;" + ((Goalie)player).ToText());
                    else
                        SaveUtil.WriteCustomPlayer("1;" + ((Skater)player).ToText());
                    League.CustomPlayer.Add(player);
                }

                Directory.Delete(Link.FileSystem.GetPath() + "/Roster", true);
                Directory.CreateDirectory(Link.FileSystem.GetPath() + "/Roster");
                Link.FileSystem.CopyRoster();
                League.LoadTeamAssets();

                // The update is marked done and Frag1.Push is called only after the roster copy
                // and the asset reload have finished.
                alertDialog.Dispose();
                alert.Dismiss();
                Link.NewUpdate = false;
                MainActivity.Frag1.Push();
            });
            alertDialog.SetNegativeButton("NO", (sender2, args) =>
            {
                alertDialog.Dispose();
                alert.Dismiss();
            });
            alertDialog.Show();
        }

        /// <summary>
        /// Closes the update dialog without changing anything.
        /// </summary>
        private void NegativeButton_Click(object sender, EventArgs e, FlatDialog alert)
        {
            alert.Dismiss();
        }

        /// <summary>
        /// Trade pages start with team index 0 at the top and index 1 as the selected team before
        /// the page switch; non-pro users go to the upgrade page.
        /// </summary>
        private void TradeButton_Click(object sender, EventArgs e)
        {
            if (MainActivity.Pro)
            {
                LayoutFactory.TopSelectedTeamIndex = 0;
                LayoutFactory.selectedTeamIndex = 1;
                MainActivity.PageSwitch(Enum.Page.RosterEdit, "Trade", ViewStates.Gone);
            }
            else
            {
                LayoutFactory.ProFromMainMenu = true;
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
            }
        }

        /// <summary>
        /// Opens the custom-team page for pro users, otherwise the upgrade page.
        /// </summary>
        private void LogoButton_Click(object sender, EventArgs e)
        {
            if (MainActivity.Pro)
            {
                MainActivity.PageSwitch(Enum.Page.CustomTeam, "Custom Team", ViewStates.Gone);
            }
            else
            {
                LayoutFactory.ProFromMainMenu = true;
                MainActivity.PageSwitch(Enum.Page.Pro, "HLM Pro", ViewStates.Gone);
            }
        }
    }
}
