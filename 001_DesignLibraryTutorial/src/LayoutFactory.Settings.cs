/*
 * Builds the Options screen as one scrollable set of views: a vertical menu of setting categories
 * plus one hidden panel per category, all filled from a single Config object. On the
 * team-selection page the Config is the general game config and the menu also offers a New Career
 * button. On the Options page it is the league's live GameConfig, and the menu offers Change Team
 * instead of Performance and Roster. Tapping a menu row hides the menu and shows that category's
 * panel. Each switch or seek bar writes straight into the shared Config when it changes, so
 * nothing needs saving when the screen closes, except that New Career writes the general config to
 * disk before starting the save.
 */
using System;
using Android.Graphics;
using System.Linq;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Util;
using DesignLibrary_Tutorial.Material;
using Android.Graphics.Drawables;
using Hockey_Legacy_2.Model;
using Android.Content;
using Java.IO;
using Android.Support.V7.Widget;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// Rebuilds the whole settings UI inside the mfragment3Container of view; team is the team
        /// id used for colours and for the new save, and only matters on the team-selection page.
        /// ActivePage must be TeamSelection or Options, otherwise config stays null and the first
        /// config read below throws.
        /// </summary>
        public static void GetSettings(View view, int team)
        {
            ClearFragment1(view);
            // Resets the main activity chrome before building: no secondary page is open yet, the
            // search bar is hidden, and the floating action button is marked hidden, set Gone and
            // scaled to zero over 200 ms.
            MainActivity.SecondaryPageOpen = false;
            MainActivity.SetSearchBarVisibility(false);
            MainActivity.FabVisible = false;
            MainActivity.SetFABVisibility(ViewStates.Gone);
            MainActivity.FAB.Animate().ScaleX(0).ScaleY(0).SetDuration(200).Start();
            LinearLayout linearLayout = view.FindViewById<LinearLayout>(Resource.Id.mfragment3Container);
            MainActivity.SetToolbarText("Options");

            // Density converts dp to pixels; for example on a 3.0 density screen the 40 dp menu
            // circle below becomes 120 px.
            var d = view.Context.Resources.DisplayMetrics.Density;
            Config config = null;

            // Picks which Config the controls edit. Every handler below closes over this one
            // local, so the choice made here decides whether edits go to the new-career defaults
            // or to the running league.
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                // GetTeamColor returns three colours in the order complementary, primary,
                // secondary; SetColor then repaints the activity with them before the screen is
                // drawn.
                var teamProperties = Link.GetTeamColor(Link.GetTeam(team).ID);
                Link.ComplementaryColor = teamProperties[0];
                Link.PrimaryColor = teamProperties[1];
                Link.SecondaryColor = teamProperties[2];
                MainActivity.SetColor();

                // Loads the general config on demand so the controls below never read a null
                // config on the team-selection page.
                if(Link.GeneralGameConfig == null)
                {
                    Link.EmergencyLoadConfig();
                }
                config = Link.GeneralGameConfig;
            }
            else if (MainActivity.ActivePage == Enum.Page.Options)
            {
                config = Hockey_Legacy_2.Model.League.GameConfig;
            }

            // New panel objects replace the previous ones in the shared static fields each time
            // the screen is built, so handlers from earlier builds no longer touch the views that
            // are shown.
            GeneralSettings = new LinearLayout(view.Context);
            PerformanceSettings = new LinearLayout(view.Context);
            RosterSettings = new LinearLayout(view.Context);
            NotificationSettings = new LinearLayout(view.Context);
            TradeSettings = new LinearLayout(view.Context);
            FreeAgentSettings = new LinearLayout(view.Context);
            InjuriesSettings = new LinearLayout(view.Context);
            ChangeTeamSettings = new LinearLayout(view.Context);

            MenuContainer = new LinearLayout(view.Context);
            MenuContainer.Orientation = Android.Widget.Orientation.Vertical;

            // These strings are matched literally by the icon chooser and by the row click handler
            // below, so any rename must be made in all three places.
            string[] menus = { "General", "Performance", "Roster", "Notification", "Trade", "Free Agency", "Injuries" };

            // Outside team selection, Performance and Roster are left out of the menu and Change
            // Team is added, so those two panels can't be opened there.
            if (MainActivity.ActivePage != Enum.Page.TeamSelection)
            {
                menus = new[] { "General", "Notification", "Trade", "Free Agency", "Injuries", "Change Team" };
            }

            foreach (var m in menus)
            {
                Drawable menuIcon;

                // Chooses the row icon by label; "Injuries" has no branch of its own and takes the
                // final else icon.
                if (m == "General")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_dashboard_black_24dp);
                }
                else if (m == "Performance")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_speed_black_24dp);
                }
                else if (m == "Roster")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_perm_contact_calendar_black_24dp);
                }
                else if (m == "Notification")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_notifications_black_24dp);
                }
                else if (m == "Trade")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_swap_horizontal_circle_black_24dp);
                }
                else if (m == "Free Agency")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_gavel_black_24dp);
                }
                else if (m == "Change Team")
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_loop_black_24dp);
                }
                else
                {
                    menuIcon = view.Resources.GetDrawable(Resource.Drawable.ic_layers_clear_black_24dp);
                }

                var container = new LinearLayout(view.Context);
                container.Orientation = Android.Widget.Orientation.Horizontal;
                container.SetPadding(0, 10, 0, 10);
                container.SetGravity(GravityFlags.Center);

                var circle2 = new LinearLayout(view.Context);
                // Each row is a 40 dp white circle holding a 20 dp icon, followed by the label.
                circle2.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(d * 40), Convert.ToInt32(d * 40));
                circle2.SetGravity(GravityFlags.Center);
                GradientDrawable backgroundGradient = new GradientDrawable();
                backgroundGradient.SetShape(ShapeType.Rectangle);
                backgroundGradient.SetColor(Android.Graphics.Color.White);
                // A 100 px radius is more than half the 40 dp side at densities up to 5.0, so the
                // rounded rectangle draws as a full circle; the stroke is 1 dp of black at alpha
                // 12, a very faint outline.
                backgroundGradient.SetCornerRadius(100);
                backgroundGradient.SetStroke(Convert.ToInt32(1 * d), Android.Content.Res.ColorStateList.ValueOf(new Android.Graphics.Color(0, 0, 0, 12)));
                circle2.SetBackgroundDrawable(backgroundGradient);

                var logo2 = new SquareLayout(view.Context);
                logo2.LayoutParameters = new LinearLayout.LayoutParams(Convert.ToInt32(d * 20), Convert.ToInt32(d * 20));
                logo2.SetBackgroundDrawable(menuIcon);
                circle2.AddView(logo2);

                var final2 = new LinearLayout(view.Context);
                // -1 and -2 are MATCH_PARENT and WRAP_CONTENT, so the label column fills the rest
                // of the row and is only as tall as its text.
                final2.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                final2.Orientation = Android.Widget.Orientation.Vertical;
                final2.SetGravity(GravityFlags.CenterVertical);
                final2.SetPadding(20, 0, 0, 0);

                var leagueName2 = new TextView(view.Context);
                leagueName2.Text = m;
                leagueName2.SetTextSize(ComplexUnitType.Sp, 18);
                leagueName2.SetTextColor(Android.Graphics.Color.Black);
                final2.AddView(leagueName2);

                container.AddView(circle2);
                container.AddView(final2);

                var line = new LinearLayout(view.Context);
                // A 2 px faint line is added after every row as a divider.
                line.LayoutParameters = new LinearLayout.LayoutParams(-1, 2);
                line.SetBackgroundColor(new Android.Graphics.Color(0, 0, 0, 12));

                MenuContainer.AddView(container);
                MenuContainer.AddView(line);

                // The foreach variable m is captured by this handler and is a fresh variable on
                // each pass, so each row opens its own panel. The handler marks a secondary page
                // open and hides the menu before showing the chosen panel.
                container.Click += delegate
                {
                    MainActivity.SecondaryPageOpen = true;
                    MenuContainer.Visibility = ViewStates.Gone;
                    if (m == "General")
                    {
                        GeneralSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Performance")
                    {
                        PerformanceSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Roster")
                    {
                        RosterSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Notification")
                    {
                        NotificationSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Trade")
                    {
                        TradeSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Free Agency")
                    {
                        FreeAgentSettings.Visibility = ViewStates.Visible;
                    }
                    else if (m == "Injuries")
                    {
                        InjuriesSettings.Visibility = ViewStates.Visible;
                    }
                    else if(m == "Change Team")
                    {
                        // Change Team has no panel, so it undoes the two steps above: the menu
                        // stays visible and no secondary page counts as open.
                        MainActivity.SecondaryPageOpen = false;
                        MenuContainer.Visibility = ViewStates.Visible;

                        // Teams can only be changed when the league date is in August or September
                        // (months 8 and 9); at any other time a toast explains this and nothing
                        // changes.
                        if (Link.Today.Date.Month == 8 || Link.Today.Date.Month == 9)
                        {
                            var cities = new List<string>();
                            // Lists every team except the user's, sorted by city, with each entry
                            // labelled "City Name"; the click handler finds the team again by
                            // rebuilding that same label.
                            foreach (var otherTeam in Link.TeamList.Where(x => x.ID != Link.UserTeamID).OrderBy(x => x.City))
                            {
                                cities.Add(otherTeam.City + " " + otherTeam.Name);
                            }

                            Android.Support.V7.Widget.PopupMenu menu = new Android.Support.V7.Widget.PopupMenu(view.Context, container);
                            foreach (var city in cities)
                            {
                                menu.Menu.Add(city);
                            }
                            menu.Show();

                            menu.MenuItemClick += (s2, e2) =>
                            {
                                // The old team is read before USER_TEAM is reassigned, since its
                                // OriginalCity is still needed below to rename the save.
                                var oldTeam = Link.UserTeam;
                                // First throws if no team's "City Name" matches the tapped item,
                                // and if two teams share a label the first one in TeamList wins.
                                var newTeam = Link.TeamList.First(x => x.City + " " + x.Name == e2.Item.TitleFormatted.ToString());
                                Hockey_Legacy_2.Model.League.USER_TEAM = newTeam.ID;
                                // Team colours are stored as RGB triples (index 0, 1, 2) and are
                                // turned into Android colours here, then applied by SetColor.
                                // Pending notifications are cleared so none from the old team
                                // carry over.
                                Link.ComplementaryColor = new Android.Graphics.Color(newTeam.ComplementaryColor[0], newTeam.ComplementaryColor[1], newTeam.ComplementaryColor[2]);
                                Link.PrimaryColor = new Android.Graphics.Color(newTeam.PrimaryColor[0], newTeam.PrimaryColor[1], newTeam.PrimaryColor[2]);
                                Link.SecondaryColor = new Android.Graphics.Color(newTeam.SecondaryColor[0], newTeam.SecondaryColor[1], newTeam.SecondaryColor[2]);
                                MainActivity.SetColor();
                                Link.Notifications.Clear();

                                // The save name is rewritten by replacing every occurrence of the
                                // old team's OriginalCity with the new one's, for example
                                // "Boston_1" becomes "Denver_1" when moving from Boston to Denver.
                                League.SAVE_NAME = League.SAVE_NAME.Replace(oldTeam.OriginalCity, newTeam.OriginalCity);
                            };
                        }
                        else
                        {
                            Toast.MakeText(view.Context, "You can only change team in august or september", ToastLength.Long).Show();
                        }
                    }
                };
            }

            //New Career Button
            var btl = new LinearLayout(view.Context);
            btl.SetPadding(30, 30, 30, 30);

            var newStart = new MaterialButton("newCareer", view.Context);
            newStart.SetLayoutParams(new LinearLayout.LayoutParams(-1, -2));
            newStart.SetText("NEW CAREER");
            newStart.SetTextColor(Android.Graphics.Color.White);
            newStart.SetBackgroundColor(Link.PrimaryColor);

            // The button is built and shown only on the team-selection page; elsewhere it is never
            // added to the menu, so its click handler can't fire.
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                newStart.Build(btl);
                MenuContainer.AddView(btl);
            }

            newStart.Button.Click += async delegate
            {
                // The button is disabled first so a second tap can't start another save while this
                // one runs.
                newStart.Disable();
                ProgressDialogShow("Loading in Progress...");
                // The short await yields the UI thread so the progress dialog can draw before
                // NewSave, which runs on the same thread, blocks it.
                await System.Threading.Tasks.Task.Delay(100);

                // Any failure while writing the general config to disk is ignored, so a new career
                // still starts even if the defaults were not saved.
                try
                {
                    SaveUtil.SaveConfig(Link.GeneralGameConfig, Link.FileSystem.GetPath());
                } catch(Exception)
                {

                }

                // Starts the career with the config chosen at the top, which on this page is the
                // same general config saved just above.
                Link.NewSave(team, config);

                MainActivity.PageSwitch(Enum.Page.Office, "Office");
                MainActivity.ResetNavVisibility();
                ProgressDialogHide();

                GetNewGameNotification(view);
            };


            // Pro-only settings get " (PRO)" added to their titles for non-Pro users; Pro users
            // see the titles unchanged.
            var suffix = MainActivity.Pro ? "" : " (PRO)";

            //General
            var general1Params = new LinearLayout.LayoutParams(-1, -2);
            GeneralSettings.LayoutParameters = general1Params;
            GeneralSettings.WeightSum = 1;
            GeneralSettings.Orientation = Android.Widget.Orientation.Vertical;

            // Menu labels are compared word for word in the handler below, and the drop-down shows
            // them upper-cased.
            var autoSaves = new string[]
            {
                "Disabled",
                "Every 4 Month",
                "Every 3 Month",
                "Every 2 Month",
                "Every Month",
            };
            var autoSave = new SettingItem(view, "Autosave", "Automatic backup of your career", autoSaves);


            autoSave.Build(GeneralSettings, false);

            // Shows the stored state: when autosave is off the frequency is ignored, otherwise
            // frequency 1 to 4 picks the matching label.
            if (!config.AutoSave)
            {
                autoSave.DropDown.Text = "DISABLED";
            }
            else
            {
                // An enabled autosave with frequency 0 is upgraded to every 4 months, and that
                // upgrade is written back into the config. A frequency above 4 matches no branch,
                // so the drop-down keeps whatever text Build gave it.
                if(config.AutoSaveFrequency == 0)
                {
                    config.AutoSaveFrequency = 4;
                }

                if (config.AutoSaveFrequency == 1)
                {
                    autoSave.DropDown.Text = "Every Month".ToUpper();
                }
                else if(config.AutoSaveFrequency == 2)
                {
                    autoSave.DropDown.Text = "Every 2 Month".ToUpper();
                }
                else if (config.AutoSaveFrequency == 3)
                {
                    autoSave.DropDown.Text = "Every 3 Month".ToUpper();
                }
                else if (config.AutoSaveFrequency == 4)
                {
                    autoSave.DropDown.Text = "Every 4 Month".ToUpper();
                }
            }
            // Picking an item sets the displayed text, then maps the label to the config:
            // "Disabled" only clears AutoSave and keeps the old frequency, and each other label
            // turns AutoSave on with its month count, for example "Every 2 Month" gives frequency
            // 2.
            autoSave.PopupMenu.MenuItemClick += (sender, e) => 
            {
                autoSave.DropDown.Text = e.Item.ToString().ToUpper();
                if (e.Item.ToString() == "Disabled")
                {
                    config.AutoSave = false;
                } else if(e.Item.ToString() == "Every 4 Month")
                {
                    config.AutoSave = true;
                    config.AutoSaveFrequency = 4;
                } else if (e.Item.ToString() == "Every 3 Month")
                {
                    config.AutoSave = true;
                    config.AutoSaveFrequency = 3;
                } else if (e.Item.ToString() == "Every 2 Month")
                {
                    config.AutoSave = true;
                    config.AutoSaveFrequency = 2;
                } else if (e.Item.ToString() == "Every Month")
                {
                    config.AutoSave = true;
                    config.AutoSaveFrequency = 1;
                }
            };

            //General Abbreviation
            SettingItem abbreviation = new SettingItem(view, "Abbreviation", "Replace player names with their abbreviation", true);
            // Abbreviation and Generated Names are only built on the team-selection page, so they
            // can't be changed in a running league.
            if(MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                abbreviation.Build(GeneralSettings, config.Abbreviation);
                // Pattern used by every switch below: the click flips the config flag, then sets
                // Checked from the config. A direct tap has already toggled the switch, so this
                // only keeps the two in step. A row tap reaches this code through CallOnClick,
                // which does not toggle the switch, so this assignment is what updates the switch
                // there.
                abbreviation.Switch.Click += (sender, e) =>
                {
                    config.Abbreviation = !config.Abbreviation;
                    abbreviation.Switch.Checked = config.Abbreviation;
                };
                // Tapping anywhere on the row acts like tapping the switch itself.
                abbreviation.Layout.Click += (sender, e) =>
                {
                    abbreviation.Switch.CallOnClick();
                };
            }

            //General Names
            SettingItem generatedNames = new SettingItem(view, "Generated Names", "Use random names", true);
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                generatedNames.Build(GeneralSettings, config.GeneratedNames);
                generatedNames.Switch.Click += (sender, e) =>
                {
                    config.GeneratedNames = !config.GeneratedNames;
                    generatedNames.Switch.Checked = config.GeneratedNames;
                };
                generatedNames.Layout.Click += (sender, e) =>
                {
                    generatedNames.Switch.CallOnClick();
                };
            }

            //General Scout Salary
            var scoutCap = new SettingItem(view, "Staff Salary Cap" + suffix, "Enable or disable scouting staff salary cap", true);
            // This switch shows the opposite of StaffCapDisabled, so it appears on while the cap
            // is in force.
            scoutCap.Build(GeneralSettings, !config.StaffCapDisabled);
            scoutCap.Switch.Enabled = MainActivity.Pro;
            scoutCap.Switch.Click += (sender, e) =>
            {
                // A disabled switch ignores touches, but the row still reaches this handler
                // through CallOnClick, which calls the listener even when the view is disabled.
                // This Pro check is what keeps non-Pro users from changing the value; the same
                // check guards each Pro-only switch below.
                if (MainActivity.Pro)
                {
                    config.StaffCapDisabled = !config.StaffCapDisabled;
                    scoutCap.Switch.Checked = !config.StaffCapDisabled;
                    // The change is also applied to the league at once: the scout cap becomes
                    // 8,000,000 when the cap is disabled and 2,000,000 when it is enabled.
                    if (config.StaffCapDisabled)
                    {
                        League.MAX_SCOUT_CAP = 8000000;
                    } else
                    {
                        League.MAX_SCOUT_CAP = 2000000;
                    }
                }
            };
            scoutCap.Layout.Click += (sender, e) =>
            {
                scoutCap.Switch.CallOnClick();
            };


            //General Limited Season
            var limited = new SettingItem(view, "Unlimited Season" + suffix, "HLM PRO lets you play an unlimited number of seasons", true);
            // For Pro users this item is never built; non-Pro users see it as a disabled switch
            // that is off and has no handler.
            if (!MainActivity.Pro)
            {
                limited.Build(GeneralSettings, false);
                limited.Switch.Enabled = false;
            }

            //General Speed
            var sbSpeed = SeekBarFactory(view, GeneralSettings, "Simulation Speed" + suffix, "Slow", "Fast", 4);
            // The speed bar works in steps of 100 for DayTime, where a higher bar position means a
            // smaller DayTime.
            sbSpeed.Enabled = MainActivity.Pro;

            // Non-Pro users are held at DayTime 200, which is written into the config every time
            // the screen is built.
            if (!MainActivity.Pro)
            {
                config.DayTime = 200;
                
            }
            // Example: DayTime 200 gives position 4 - 2 = 2. Integer division drops remainders, so
            // 250 also lands on 2.
            sbSpeed.Progress = 4 - (config.DayTime / 100);

            sbSpeed.ProgressChanged += (sender, e) =>
            {
                // The inverse mapping: position 0 gives DayTime 400 and position 4 gives 0, so the
                // right end is fastest.
                config.DayTime = (4 - sbSpeed.Progress) * 100;
            };

            //General Scoring
            var sbScoring = SeekBarFactory(view, GeneralSettings, "League Scoring" + suffix, "Normal", "High", 4);
            sbScoring.Enabled = MainActivity.Pro;

            // Non-Pro users are held at Scoring 1000, the bar's left end.
            if (!MainActivity.Pro)
            {
                config.Scoring = 1000;
            }
            // Each bar step is worth 10 scoring points, for example 1020 shows as position 2; the
            // handler maps back with 1000 + 10 × position, so positions 0 to 4 give 1000 to 1040.
            sbScoring.Progress = (config.Scoring - 1000) / 10;
            sbScoring.ProgressChanged += (sender, e) =>
            {
                config.Scoring = 1000 + (10 * sbScoring.Progress);
            };


            //General Salary
            var sbSalary = SeekBarFactory(view, GeneralSettings, "Salary Cap Increase" + suffix, "Low", "High", 2);
            sbSalary.Enabled = MainActivity.Pro;

            // Non-Pro users are held at a salary increase factor of 1.0, the middle position.
            if (!MainActivity.Pro)
            {
                config.SalaryIncrease = 1.0f;
            }
            // Convert.ToInt32 rounds to the nearest whole number rather than cutting off, so a
            // float result such as 0.9999 for 1.0 still gives position 1. Positions 0, 1 and 2
            // stand for factors 0.7, 1.0 and 1.3.
            sbSalary.Progress = Convert.ToInt32((config.SalaryIncrease - 0.7f) / 0.3f);
            sbSalary.ProgressChanged += (sender, e) =>
            {
                config.SalaryIncrease = 0.7f + (0.3f * sbSalary.Progress);

            };

            // All panels start hidden; only the menu is visible until a row is tapped.
            GeneralSettings.Visibility = ViewStates.Gone;

            //General End

            //Performance Start
            var general2Params = new LinearLayout.LayoutParams(-1, -2);
            PerformanceSettings.LayoutParameters = general2Params;
            PerformanceSettings.WeightSum = 1;
            PerformanceSettings.Orientation = Android.Widget.Orientation.Vertical;
            PerformanceSettings.Visibility = ViewStates.Gone;


            SettingItem news = new SettingItem(view, "Enable News", "Enable or disable news", true);
            // Performance settings are filled only on the team-selection page, which is also the
            // only page whose menu lists Performance.
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                news.Build(PerformanceSettings, config.EnableNews);
                news.Switch.Click += (sender, e) =>
                {
                    config.EnableNews = !config.EnableNews;
                    news.Switch.Checked = config.EnableNews;
                };
                news.Layout.Click += (sender, e) =>
                {
                    news.Switch.CallOnClick();
                };
            }

            //Performance Stats
            SettingItem stats = new SettingItem(view, "Enable Existing Stats", "Enable or disable existing player statistics", true);
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                stats.Build(PerformanceSettings, config.EnableStats);
                stats.Switch.Click += (sender, e) =>
                {
                    config.EnableStats = !config.EnableStats;
                    stats.Switch.Checked = config.EnableStats;
                };
                stats.Layout.Click += (sender, e) =>
                {
                    stats.Switch.CallOnClick();
                };
            }



            //Performance End

            //Roster Start
            var roster1Params = new LinearLayout.LayoutParams(-1, -2);
            RosterSettings.LayoutParameters = roster1Params;
            RosterSettings.WeightSum = 1;
            RosterSettings.Orientation = Android.Widget.Orientation.Vertical;
            RosterSettings.Visibility = ViewStates.Gone;


            //Roster Default
            var defRoster = new SettingItem(view, "Default Roster" + suffix, "Use the default roster", true);
            // Roster settings, like Performance, are built only on the team-selection page and are
            // also Pro-gated.
            if (MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                defRoster.Build(RosterSettings, config.DefaultRoster);
                defRoster.Switch.Enabled = MainActivity.Pro;
                defRoster.Switch.Click += (sender, e) =>
                {
                    if (MainActivity.Pro)
                    {
                        config.DefaultRoster = !config.DefaultRoster;
                        defRoster.Switch.Checked = config.DefaultRoster;
                    }
                };
                defRoster.Layout.Click += (sender, e) =>
                {
                    defRoster.Switch.CallOnClick();
                };
            }


            //Roster Create
            var createPlayer = new SettingItem(view, "Created Players" + suffix, "Use created players", true);
            if(MainActivity.ActivePage == Enum.Page.TeamSelection)
            {
                createPlayer.Build(RosterSettings, config.CustomPlayer);
                createPlayer.Switch.Enabled = MainActivity.Pro;
                createPlayer.Switch.Click += (sender, e) =>
                {
                    if (MainActivity.Pro)
                    {
                        config.CustomPlayer = !config.CustomPlayer;
                        createPlayer.Switch.Checked = config.CustomPlayer;
                    }
                };
                createPlayer.Layout.Click += (sender, e) =>
                {
                    createPlayer.Switch.CallOnClick();
                };
            }



            //Roster End

            //Free Agent Start
            var freeParams = new LinearLayout.LayoutParams(-1, -2);
            FreeAgentSettings.LayoutParameters = freeParams;
            FreeAgentSettings.WeightSum = 1;
            FreeAgentSettings.Orientation = Android.Widget.Orientation.Vertical;
            FreeAgentSettings.Visibility = ViewStates.Gone;

            //Free Agent User
            SettingItem autoSignUserPlayer = new SettingItem(view, "Auto Sign User Player", "Let your assistant gm sign your players", true);
            // Free agent, injury, trade and notification settings are built on both pages, so they
            // can be changed mid-career.
            autoSignUserPlayer.Build(FreeAgentSettings, config.AutoSignOwnFreeAgent);
            autoSignUserPlayer.Switch.Click += (sender, e) =>
            {
                config.AutoSignOwnFreeAgent = !config.AutoSignOwnFreeAgent;
                autoSignUserPlayer.Switch.Checked = config.AutoSignOwnFreeAgent;
            };
            autoSignUserPlayer.Layout.Click += (sender, e) =>
            {
                autoSignUserPlayer.Switch.CallOnClick();
            };

            //Free Agent Auto Sign
            SettingItem autoSignFreeAgent = new SettingItem(view, "Auto Sign Free Agent", "Let your assistant gm sign free agents", true);
            autoSignFreeAgent.Build(FreeAgentSettings, config.AutoSignFreeAgent);
            autoSignFreeAgent.Switch.Click += (sender, e) =>
            {
                config.AutoSignFreeAgent = !config.AutoSignFreeAgent;
                autoSignFreeAgent.Switch.Checked = config.AutoSignFreeAgent;
            };
            autoSignFreeAgent.Layout.Click += (sender, e) =>
            {
                autoSignFreeAgent.Switch.CallOnClick();
            };

            //Free Agent Force
            SettingItem forceSign = new SettingItem(view, "Force Sign" + suffix, "Force players to accept your contract offer", true);
            forceSign.Build(FreeAgentSettings, config.ForceSign);
            forceSign.Switch.Enabled = MainActivity.Pro;
            forceSign.Switch.Click += (sender, e) =>
            {
                if (MainActivity.Pro)
                {
                    config.ForceSign = !config.ForceSign;
                    forceSign.Switch.Checked = config.ForceSign;
                }
            };
            forceSign.Layout.Click += (sender, e) =>
            {
                forceSign.Switch.CallOnClick();
            };

            //Free Agent End
            //Injuries Start
            var injuriesParams = new LinearLayout.LayoutParams(-1, -2);
            InjuriesSettings.LayoutParameters = injuriesParams;
            InjuriesSettings.WeightSum = 1;
            InjuriesSettings.Orientation = Android.Widget.Orientation.Vertical;
            InjuriesSettings.Visibility = ViewStates.Gone;


            //Injuries On
            var injuryOn = new SettingItem(view, "Enable Injuries" + suffix, "Enable or disable players injuries", true);
            // Unlike the speed, scoring and salary settings, the injury values are not reset for
            // non-Pro users; the controls are only disabled.
            injuryOn.Build(InjuriesSettings, config.Injury);
            injuryOn.Switch.Enabled = MainActivity.Pro;
            injuryOn.Switch.Click += (sender, e) =>
            {
                if (MainActivity.Pro)
                {
                    config.Injury = !config.Injury;
                    injuryOn.Switch.Checked = config.Injury;
                }
            };
            injuryOn.Layout.Click += (sender, e) =>
            {
                injuryOn.Switch.CallOnClick();
            };

            //Injuries Frequency
            var sbInjury = SeekBarFactory(view, InjuriesSettings, "Injury Frequency" + suffix, "Low", "High", 4);
            // InjuryFrequency runs from 1 to 5 and bar positions from 0 to 4, so frequency 3 shows
            // as position 2.
            var frequency = config.InjuryFrequency - 1;
            sbInjury.Progress = frequency;
            sbInjury.Enabled = MainActivity.Pro;
            sbInjury.ProgressChanged += (sender, e) =>
            {
                // Writes back position + 1, spelled out case by case; any other position leaves
                // the frequency unchanged.
                if (sbInjury.Progress == 0)
                {
                    config.InjuryFrequency = 1;
                }
                else if (sbInjury.Progress == 1)
                {
                    config.InjuryFrequency = 2;
                }
                else if (sbInjury.Progress == 2)
                {
                    config.InjuryFrequency = 3;
                }
                else if (sbInjury.Progress == 3)
                {
                    config.InjuryFrequency = 4;
                }
                else if (sbInjury.Progress == 4)
                {
                    config.InjuryFrequency = 5;
                }
            };

            //Injuries End

            //Trade Start
            var tradeParams = new LinearLayout.LayoutParams(-1, -2);
            TradeSettings.LayoutParameters = tradeParams;
            TradeSettings.WeightSum = 1;
            TradeSettings.Orientation = Android.Widget.Orientation.Vertical;
            TradeSettings.Visibility = ViewStates.Gone;

            //Trade Alert
            var trade = new SettingItem(view, "Trade Alert", "Enable or disable AI trade offer", true);
            trade.Build(TradeSettings, config.TradeAlert);
            trade.Switch.Click += (sender, e) =>
            {
                config.TradeAlert = !config.TradeAlert;
                trade.Switch.Checked = config.TradeAlert;
            };
            trade.Layout.Click += (sender, e) =>
            {
                trade.Switch.CallOnClick();
            };

            //Trade Force
            var forceTrade = new SettingItem(view, "Force Trade" + suffix, "Allow the AI to accept any trade", true);
            forceTrade.Build(TradeSettings, config.ForceTrade);
            forceTrade.Switch.Enabled = MainActivity.Pro;
            forceTrade.Switch.Click += (sender, e) =>
            {
                if (MainActivity.Pro)
                {
                    config.ForceTrade = !config.ForceTrade;
                    forceTrade.Switch.Checked = config.ForceTrade;
                }
            };
            forceTrade.Layout.Click += (sender, e) =>
            {
                forceTrade.Switch.CallOnClick();
            };

            //Trade Value
            var tradeValue = new SettingItem(view, "Hide Value" + suffix, "Hide player's trade value", true);
            tradeValue.Build(TradeSettings, config.HideTradeValue);
            tradeValue.Switch.Enabled = MainActivity.Pro;
            tradeValue.Switch.Click += (sender, e) =>
            {
                if (MainActivity.Pro)
                {
                    config.HideTradeValue = !config.HideTradeValue;
                    tradeValue.Switch.Checked = config.HideTradeValue;
                }
            };
            tradeValue.Layout.Click += (sender, e) =>
            {
                tradeValue.Switch.CallOnClick();
            };

            //Trade Difficulty
            var sbTrade = SeekBarFactory(view, TradeSettings, "Trade Difficulty" + suffix, "Easy", "Hard", 2);
            // TradeDifficulty is a multiplier: 1.2 is Easy at position 0, 1.1 is position 1, and
            // any other value, including 1.0, shows as Hard at position 2.
            var difficulty = 2;
            // These are exact float comparisons; they match because the handler below stores the
            // same float literals.
            if (config.TradeDifficulty == 1.1f)
            {
                difficulty = 1;
            }
            else if (config.TradeDifficulty == 1.2f)
            {
                difficulty = 0;
            }
            sbTrade.Progress = difficulty;
            sbTrade.Enabled = MainActivity.Pro;

            // Writes the multiplier back: moving toward Hard lowers it from 1.2 to 1.0.
            sbTrade.ProgressChanged += (sender, e) =>
            {
                if (sbTrade.Progress == 0)
                {
                    config.TradeDifficulty = 1.2f;
                }
                else if (sbTrade.Progress == 1)
                {
                    config.TradeDifficulty = 1.1f;
                }
                else if (sbTrade.Progress == 2)
                {
                    config.TradeDifficulty = 1.0f;
                }
            };
            //Trade End

            //Notification Start
            var notificationParams = new LinearLayout.LayoutParams(-1, -2);
            NotificationSettings.LayoutParameters = notificationParams;
            NotificationSettings.WeightSum = 1;
            NotificationSettings.Orientation = Android.Widget.Orientation.Vertical;
            NotificationSettings.Visibility = ViewStates.Gone;

            //Notification Reminder
            var reminder = new SettingItem(view, "Reminder Notification", "Enable or disable reminder notifications", true);
            // Each notification switch toggles its own config flag in the same way as the switches
            // above, and none of them are Pro-gated.
            reminder.Build(NotificationSettings, config.Notification);
            reminder.Switch.Click += (sender, e) =>
            {
                config.Notification = !config.Notification;
                reminder.Switch.Checked = config.Notification;
            };
            reminder.Layout.Click += (sender, e) =>
            {
                reminder.Switch.CallOnClick();
            };

            //Notification Contract
            var contract = new SettingItem(view, "Contract Notification", "Enable or disable contract answer notifications", true);
            contract.Build(NotificationSettings, config.ContractNotification);
            contract.Switch.Click += (sender, e) =>
            {
                config.ContractNotification = !config.ContractNotification;
                contract.Switch.Checked = config.ContractNotification;
            };
            contract.Layout.Click += (sender, e) =>
            {
                contract.Switch.CallOnClick();
            };

            //Notification Injury
            var injury = new SettingItem(view, "Injury Notification", "Enable or disable injury notifications", true);
            injury.Build(NotificationSettings, config.InjuryNotification);
            injury.Switch.Click += (sender, e) =>
            {
                config.InjuryNotification = !config.InjuryNotification;
                injury.Switch.Checked = config.InjuryNotification;
            };
            injury.Layout.Click += (sender, e) =>
            {
                injury.Switch.CallOnClick();
            };

            //Notification Recovery
            var recovery = new SettingItem(view, "Recovery Notification", "Enable or disable injury recovery notifications", true);
            recovery.Build(NotificationSettings, config.RecoveryNotification);
            recovery.Switch.Click += (sender, e) =>
            {
                config.RecoveryNotification = !config.RecoveryNotification;
                recovery.Switch.Checked = config.RecoveryNotification;
            };
            recovery.Layout.Click += (sender, e) =>
            {
                recovery.Switch.CallOnClick();
            };

            //Notification Champion
            var champion = new SettingItem(view, "Champion Notification", "Get notified when a team wins the championship", true);
            champion.Build(NotificationSettings, config.ChampionNotification);
            champion.Switch.Click += (sender, e) =>
            {
                config.ChampionNotification = !config.ChampionNotification;
                champion.Switch.Checked = config.ChampionNotification;
            };
            champion.Layout.Click += (sender, e) =>
            {
                champion.Switch.CallOnClick();
            };

            //Notification End

            linearLayout.AddView(MenuContainer);
            // Adds the menu first and then every panel; because only one of them is visible at a
            // time, the order of the panels doesn't affect what the user sees. The Performance and
            // Roster panels are added even when they are empty.
            linearLayout.AddView(GeneralSettings);
            linearLayout.AddView(PerformanceSettings);
            linearLayout.AddView(NotificationSettings);
            linearLayout.AddView(InjuriesSettings);
            linearLayout.AddView(FreeAgentSettings);
            linearLayout.AddView(TradeSettings);
            linearLayout.AddView(RosterSettings);
        }

    }
}
