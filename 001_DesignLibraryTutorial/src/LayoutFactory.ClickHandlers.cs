/*
 * Supplies the event handlers for the layout factory's dialogs, each held in a small scope class
 * whose fields carry the views, dialogs or team the handler needs once it fires. The
 * qualifying-offer handler finds the player for the selected contract row, changes the player's
 * contract and recolors that row in both the displayed and the unfiltered chip lists before
 * refreshing the table. The store and info handlers dispose their dialog builder, and the store
 * ones also try to open a store page. The custom-team handlers build the edit, color-picker and
 * logo dialogs in code, check that the short city is unique, and save the team through SaveUtil as
 * one semicolon-separated line.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Android.Support.V7.Widget;
using Newtonsoft.Json;
using System.Net.Http;
using Android.Support.V4.App;
using Xamarin.Essentials;
using Android.App;
using Android.Text;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Net.ArcanaStudio.ColorPicker;
using Firebase.Analytics;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        /// <summary>
        /// A market: scheme URI opened with ActionView by both store handlers; if no activity can
        /// handle it, StartActivity throws and the handler shows a toast instead.
        /// </summary>
        private const string StoreUrl = "market://details?id=com.example.app";

        private sealed partial class QualifyingOfferScope
        {
            /// <summary>
            /// Relies on the contractRow and alert fields of this partial scope; rowIndex.position
            /// indexes the rows as currently displayed, which may be a filtered subset.
            /// </summary>
            internal void OnQualifyingOfferClick(object sender2, EventArgs e2)
            {
                // Skaters are searched first and goalies only when no skater has the ID found at
                // the selected row position.
                Player player = Link.SkaterList.FirstOrDefault(x => x.ID == ContractResponsiveDataTable.Holder.Id[contractRow.rowIndex.position]);
                if (player == null)
                {
                    player = Link.GoalieList.FirstOrDefault(x => x.ID == ContractResponsiveDataTable.Holder.Id[contractRow.rowIndex.position]);
                }
                // Changes the shared model object itself, so every view that reads the Link player
                // lists sees the QA flag and the RFA contract.
                player.QA = true;
                player.Contract.SetToRFA();

                // Id holds ids in displayed order while IdOriginal holds them in unfiltered order,
                // so IndexOf maps the displayed row back to its unfiltered slot. For example, if
                // displayed row 2 holds id 57 and 57 sits at index 9 of IdOriginal, ChipFilter is
                // written at 2 and Chip at 9.
                int playerId = ContractResponsiveDataTable.Holder.Id[contractRow.rowIndex.position];
                int originalIndex = ContractResponsiveDataTable.Holder.IdOriginal.IndexOf(playerId);
                // Column 1 of the displayed row gets the new status text; both chip color lists
                // below are updated so the row keeps its color whether or not a filter is active.
                ContractResponsiveDataTable.Holder.Items[contractRow.rowIndex.position][1] = "RFA | QO";
                ((List<Color>)ContractResponsiveDataTable.Holder.ChipFilter[1][1])[contractRow.rowIndex.position] = Color.ParseColor("#FFA726");
                ((List<Color>)ContractResponsiveDataTable.Holder.Chip[1][1])[originalIndex] = Color.ParseColor("#FFA726");
                // Runs after the text and both color lists are written, so the redraw picks up all
                // three changes.
                ContractResponsiveDataTable.Update();
                alert.Dismiss();
            }

            /// <summary>
            /// Closes the dialog without touching the player or the table.
            /// </summary>
            internal void OnCancelClick(object sender2, EventArgs e2)
            {
                alert.Dismiss();
            }
        }

        /// <summary>
        /// Shared by the store dialogs: the builder is disposed by every button handler, and alert
        /// is a separate FlatDialog closed by OnAlertClose.
        /// </summary>
        private sealed class StoreDialogHandlers
        {
            public AlertDialog.Builder alertDialog2;
            public FlatDialog alert;

            /// <summary>
            /// Disposes the builder first, then starts the view intent from a ContextWrapper around
            /// MainActivity.Instance; any exception from StartActivity is caught and reported in a
            /// short toast on the current activity.
            /// </summary>
            internal void OnOpenStoreClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog2.Dispose();
                try
                {
                    new ContextWrapper(MainActivity.Instance).StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(StoreUrl)));
                }
                catch (Exception)
                {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show();
                }
            }

            internal void OnDismissClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog2.Dispose();
            }

            /// <summary>
            /// alert may be unset, so it is only dismissed when it has a value.
            /// </summary>
            internal void OnAlertClose(object sender, EventArgs e)
            {
                if (alert != null)
                {
                    alert.Dismiss();
                }
            }

            /// <summary>
            /// Runs the same steps as OnOpenStoreClick and is attached to a second store dialog.
            /// </summary>
            internal void OnOpenStoreClick2(object sender2, DialogClickEventArgs args)
            {
                alertDialog2.Dispose();
                try
                {
                    new ContextWrapper(MainActivity.Instance).StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(StoreUrl)));
                }
                catch (Exception)
                {
                    Toast.MakeText(CrossCurrentActivity.Current.Activity, "Can't open the Google Play Store", ToastLength.Short).Show();
                }
            }

            /// <summary>
            /// Closes the second store dialog by disposing its builder without opening anything.
            /// </summary>
            internal void OnDismissClick2(object sender2, DialogClickEventArgs args)
            {
                alertDialog2.Dispose();
            }
        }

        /// <summary>
        /// Each info handler class keeps one builder and disposes it when OK is pressed, so every
        /// info dialog has its own handler object.
        /// </summary>
        private sealed class InfoDialogHandler1
        {
            public AlertDialog.Builder alertDialog;

            internal void OnOkClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog.Dispose();
            }
        }

        private sealed class InfoDialogHandler2
        {
            public AlertDialog.Builder alertDialog;

            internal void OnOkClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog.Dispose();
            }
        }

        private sealed class InfoDialogHandler3
        {
            public AlertDialog.Builder alertDialog;

            internal void OnOkClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog.Dispose();
            }
        }

        private sealed class InfoDialogHandler4
        {
            public AlertDialog.Builder alertDialog;

            internal void OnOkClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog.Dispose();
            }
        }

        private sealed class InfoDialogHandler5
        {
            public AlertDialog.Builder alertDialog;

            internal void OnOkClick(object sender2, DialogClickEventArgs args)
            {
                alertDialog.Dispose();
            }
        }

        /// <summary>
        /// Holds the view whose Context every custom-team dialog is built from; row scopes reach it
        /// through CustomTeamScope.parent.
        /// </summary>
        private sealed class CustomTeamsScope
        {
            public View view;

            /// <summary>
            /// Asks for confirmation first; the NO handler is created once and cached in
            /// CloseDialogHandler.Handler, so later dialogs reuse the same delegate.
            /// </summary>
            internal void OnDeleteAllClick(object s, EventArgs e)
            {
                new AlertDialog.Builder(view.Context)
                    .SetTitle("Are you sure?")
                    .SetPositiveButton("YES", OnDeleteAllConfirmed)
                    .SetNegativeButton("NO", CloseDialogHandler.Handler ?? (CloseDialogHandler.Handler = CloseDialogHandler.Instance.OnNoClick))
                    .Show();
            }

            /// <summary>
            /// Deletes the saved custom teams and then rebuilds the team list into the same view
            /// through GetCustomTeam.
            /// </summary>
            internal void OnDeleteAllConfirmed(object sender2, DialogClickEventArgs args2)
            {
                SaveUtil.DeleteCustomTeams();
                GetCustomTeam(view);
            }
        }

        /// <summary>
        /// Ties one team to the list scope so each row's handlers can reach both the team and the
        /// dialog context.
        /// </summary>
        private sealed class CustomTeamScope
        {
            public Team team;
            public CustomTeamsScope parent;
        }

        /// <summary>
        /// Keeps the row's own views so that edits and logo changes can update that row in place.
        /// </summary>
        private sealed class CustomTeamRowScope
        {
            public TextView name;
            public LinearLayout namecontainer;
            public LinearLayout addLogo;
            public ImageView newLogo;
            public CustomTeamScope teamScope;

            /// <summary>
            /// Builds the edit form in code from three text fields, a row of three color buttons
            /// and a Save button. The dialog only closes when the entered short city is unique.
            /// </summary>
            internal void OnEditTeamClick(object s, EventArgs e)
            {
                Context context = teamScope.parent.view.Context;
                Team team = teamScope.team;

                TextInputLayout cityLayout = new TextInputLayout(context);
                EditText teamCity = new EditText(context);
                teamCity.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                teamCity.Hint = "City";
                teamCity.Text = team.City;
                teamCity.SetSingleLine(true);
                teamCity.ClearFocus();
                cityLayout.ClearFocus();
                cityLayout.AddView(teamCity);
                cityLayout.SetPadding(0, 0, 0, 5);

                TextInputLayout shortCityLayout = new TextInputLayout(context);
                EditText shortcity = new EditText(context);
                shortcity.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                shortcity.Hint = "Shortcity";
                shortcity.Text = team.ShortCity;
                shortcity.SetSingleLine(true);
                shortcity.ClearFocus();
                shortCityLayout.ClearFocus();
                shortCityLayout.AddView(shortcity);
                shortCityLayout.SetPadding(0, 0, 0, 5);

                TextInputLayout nameLayout = new TextInputLayout(context);
                EditText nameet = new EditText(context);
                nameet.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                nameet.Hint = "Team name";
                // A name stored as a single space is shown as an empty field.
                nameet.Text = team.Name == " " ? "" : team.Name;
                nameet.SetSingleLine(true);
                nameet.ClearFocus();
                nameLayout.ClearFocus();
                nameLayout.AddView(nameet);
                nameLayout.SetPadding(0, 0, 0, 5);

                LinearLayout content = new LinearLayout(context);
                content.SetPadding(40, 40, 40, 40);
                content.Orientation = Android.Widget.Orientation.Vertical;
                content.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                content.AddView(cityLayout);
                content.AddView(shortCityLayout);
                content.AddView(nameLayout);

                // COLOR 1 uses team color index 1 and sets CustomPrimaryColor, COLOR 2 uses index
                // 2 and sets CustomSecondaryColor, and COLOR 3 uses index 0 and sets
                // CustomComplementaryColor. The index picks both the button background and the
                // picker's starting color.
                Button btn1 = CreateColorButton(context, "COLOR 1", 1);
                btn1.Click += (s2, e2) => PickColor(btn1, 1, rgb => team.CustomPrimaryColor = rgb);

                Button btn2 = CreateColorButton(context, "COLOR 2", 2);
                btn2.Click += (s2, e2) => PickColor(btn2, 2, rgb => team.CustomSecondaryColor = rgb);

                Button btn3 = CreateColorButton(context, "COLOR 3", 0);
                btn3.Click += (s2, e2) => PickColor(btn3, 0, rgb => team.CustomComplementaryColor = rgb);

                LinearLayout colorRow = new LinearLayout(context);
                colorRow.Orientation = Android.Widget.Orientation.Horizontal;
                colorRow.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                // Each button has width 0 and weight 1, so a weight sum of 3 splits the row into
                // equal thirds.
                colorRow.WeightSum = 3f;
                colorRow.AddView(btn1);
                colorRow.AddView(btn2);
                colorRow.AddView(btn3);
                content.AddView(colorRow);

                // Assigned only once the dialog is shown; the Save lambda captures the variable,
                // so it holds the shown dialog by the time Save can be tapped.
                AlertDialog dialog = null;
                Button saveButton = new Button(context);
                saveButton.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                saveButton.SetTextColor(Color.White);
                saveButton.Text = "SAVE";
                saveButton.SetPadding(5, 5, 5, 5);
                saveButton.Click += (s3, e3) =>
                {
                    // Semicolons are removed because the saved record uses ';' as its field
                    // separator.
                    string shortCity = shortcity.Text.Replace(";", "");
                    // Compares uppercased short cities against every other team and skips this
                    // team by ID, so keeping its own value passes, but "mtl" clashes with another
                    // team's "MTL".
                    bool isUnique = League.TeamList
                        .Where(x => x.ID != team.ID)
                        .Count(x => x.ShortCity.ToUpper() == shortCity.ToUpper()) == 0;
                    if (isUnique)
                    {
                        team.ShortCity = shortCity.ToUpper();
                        // City also drops parentheses and slashes, while the name only drops
                        // semicolons.
                        team.City = teamCity.Text.Replace(";", "").Replace("(", "").Replace(")", "").Replace("/", "");
                        team.Name = nameet.Text.Replace(";", "");
                        name.Text = team.City + " " + team.Name;
                        // Writes ID;City;ShortCity;Name followed by three r,g,b groups taken from
                        // PrimaryColor, SecondaryColor and ComplementaryColor.
                        string line = string.Concat(new object[]
                        {
                            team.ID, ";", team.City, ";", team.ShortCity, ";", team.Name, ";",
                            team.PrimaryColor[0], ",", team.PrimaryColor[1], ",", team.PrimaryColor[2], ";",
                            team.SecondaryColor[0], ",", team.SecondaryColor[1], ",", team.SecondaryColor[2], ";",
                            team.ComplementaryColor[0], ",", team.ComplementaryColor[1], ",", team.ComplementaryColor[2]
                        });
                        // Recolors the row header from team color index 1 after the edit.
                        namecontainer.SetBackgroundColor(Link.GetTeamColor(team.ID)[1]);
                        SaveUtil.WriteCustomTeam(line);
                        dialog.Dismiss();
                        return;
                    }
                    // When the short city clashes, the dialog stays open and the error is shown
                    // under the field.
                    shortcity.Error = "Shortcity must be unique";
                };

                LinearLayout spacer = new LinearLayout(context);
                spacer.Orientation = Android.Widget.Orientation.Horizontal;
                spacer.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 10);
                content.AddView(spacer);
                content.AddView(saveButton);

                dialog = new AlertDialog.Builder(context).SetTitle("Team information").SetView(content).SetCancelable(true).Show();
            }

            /// <summary>
            /// A width of 0 with weight 1 lets the parent row's WeightSum decide the button's
            /// width.
            /// </summary>
            private Button CreateColorButton(Context context, string text, int colorIndex)
            {
                Button button = new Button(context);
                button.SetBackgroundColor(Link.GetTeamColor(teamScope.team.ID)[colorIndex]);
                button.Text = text;
                button.SetTextColor(Color.White);
                button.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
                return button;
            }

            /// <summary>
            /// The storeColor callback decides which team field receives the picked RGB, so one
            /// picker serves all three buttons; on Save the button also takes the new color.
            /// </summary>
            private void PickColor(Button button, int colorIndex, Action<int[]> storeColor)
            {
                Context context = teamScope.parent.view.Context;
                Color current = Link.GetTeamColor(teamScope.team.ID)[colorIndex];

                LinearLayout layout = new LinearLayout(context);
                layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                layout.Orientation = Android.Widget.Orientation.Vertical;

                ColorPickerView cp = new ColorPickerView(context);
                // MainActivity.Instance receives the picker's color-change events.
                cp.SetOnColorChangedListener(MainActivity.Instance);
                cp.SetColor(current.ToArgb());
                cp.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                layout.AddView(cp);

                EditText hex = new EditText(context);
                hex.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                // Starts the hex field from the current color, so R=255, G=167, B=38 gives
                // "#FFA726".
                hex.Text = "#" + current.R.ToString("X2") + current.G.ToString("X2") + current.B.ToString("X2");
                hex.SetSingleLine(true);
                hex.ClearFocus();
                // Records this field in MainActivity as the most recently touched text field.
                MainActivity.LastTouchedEditText = hex;
                // The text is parsed on every edit; ParseColor throws on partial input such as
                // "#FF", and the empty catch leaves the picker unchanged until the text is a valid
                // color such as "#00FF00".
                hex.AfterTextChanged += (s3, e3) =>
                {
                    try
                    {
                        Color parsed = Color.ParseColor(hex.Text);
                        cp.SetColor(parsed.ToArgb());
                    }
                    catch (Exception)
                    {
                    }
                };
                layout.AddView(hex);

                new AlertDialog.Builder(context)
                    .SetTitle("Color")
                    .SetView(layout)
                    .SetCancelable(false)
                    .SetPositiveButton("SAVE", (sender2, args2) =>
                    {
                        // Stores only the R, G and B values of the picked color, without its
                        // alpha.
                        storeColor(new int[] { cp.GetColor().R, cp.GetColor().G, cp.GetColor().B });
                        button.SetBackgroundColor(cp.GetColor());
                    })
                    .SetNegativeButton("CANCEL", (sender2, args2) => { })
                    .Show();
            }

            /// <summary>
            /// The static fields record which row's views and which team the image picker result
            /// belongs to; they are set before LoadImagePicker because the result arrives later.
            /// </summary>
            internal void OnAddLogoClick(object sender, EventArgs e)
            {
                LatestAddLayout = addLogo;
                LatestImageView = newLogo;
                // OriginalShortCity is used, so logo files follow the team's original short city
                // even after ShortCity is edited.
                LastCustomTeam = teamScope.team.OriginalShortCity;
                MainActivity.LoadImagePicker();
            }

            /// <summary>
            /// Shows an edit, delete or cancel menu for an existing logo, after recording this
            /// row's views for a later picker result or for the refresh after a delete.
            /// </summary>
            internal void OnLogoClick(object sender, EventArgs e)
            {
                LatestAddLayout = addLogo;
                LatestImageView = newLogo;
                Context context = teamScope.parent.view.Context;
                List<Button> buttons = new List<Button>();

                Button cancelButton = new Button(context);
                cancelButton.Text = "CANCEL";
                cancelButton.SetTextColor(Link.PrimaryColor);
                cancelButton.SetBackgroundColor(Color.White);

                // Edit and Delete are drawn as rounded rectangles with a 45-pixel radius in the
                // primary color, while Cancel uses a plain white background.
                GradientDrawable shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Link.PrimaryColor.ToArgb());
                shape.SetCornerRadius(45f);
                Button editButton = new Button(context);
                editButton.Text = "EDIT";
                editButton.SetTextColor(Color.White);
                editButton.Background = shape;

                shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(Link.PrimaryColor.ToArgb());
                shape.SetCornerRadius(45f);
                Button deleteButton = new Button(context);
                deleteButton.Text = "DELETE";
                deleteButton.SetTextColor(Color.White);
                deleteButton.Background = shape;

                buttons.Add(editButton);
                buttons.Add(deleteButton);
                buttons.Add(cancelButton);

                // The buttons are added in the order edit, delete, cancel; their click handlers
                // are attached after Show and reach the dialog through the captured alert.
                FlatDialog alert = new FlatDialog(MainActivity.Instance, teamScope.parent.view, buttons, "What would you like to do?", "");
                alert.NoTeam = true;
                alert.Show();

                cancelButton.Click += (sender2, e2) =>
                {
                    alert.Dismiss();
                };
                editButton.Click += (sender2, e2) =>
                {
                    LastCustomTeam = teamScope.team.OriginalShortCity;
                    MainActivity.LoadImagePicker();
                    alert.Dismiss();
                };
                deleteButton.Click += (sender2, e2) =>
                {
                    // Deletes the full-size image and its "50" variant, named from the lowercased
                    // original short city, so "MTL" maps to img/mtl.png and img/mtl50.png;
                    // File.Delete does not throw when a file is already missing.
                    System.IO.File.Delete(Link.FileSystem.GetPath() + "/img/" + teamScope.team.OriginalShortCity.ToLower() + ".png");
                    System.IO.File.Delete(Link.FileSystem.GetPath() + "/img/" + teamScope.team.OriginalShortCity.ToLower() + "50.png");
                    Link.RemoveCustomLogo(teamScope.team.OriginalShortCity);
                    // Called after the logo is removed from Link; this row's views were stored in
                    // LatestAddLayout and LatestImageView at the start of this method.
                    UpdateLatestLayout(false);
                    alert.Dismiss();
                };
            }
        }
    }
}
