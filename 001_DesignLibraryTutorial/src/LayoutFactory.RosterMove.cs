/*
 * Builds the roster-move screen: eight tappable player slots backed by the shared PlayerArray,
 * with four under a "Send Down" block (indices 0–3) and four under a "Call Up" block (indices
 * 4–7), plus a bottom bar with money and roster readouts and a Confirm button. Each slot's tap and
 * long-press go to RosterMoveButtonClick and RosterMoveButtonLongClick with the slot index, so
 * those methods and PlayerArray must agree on the 0–7 numbering. Confirm splits the filled slots
 * into two lists by index and hands them to the team lineup. It then refreshes the slot labels and
 * readouts and offers a dialog that opens the Lineup page.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using DesignLibrary_Tutorial.Material;

using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        #region RosterMove

        /// <summary>
        /// Rebuilds the whole page into ForegroundHolder1 on every call, reading whatever is in
        /// PlayerArray at that moment. Event handlers are attached to freshly created views each
        /// time, so earlier views and their handlers are only dropped because the holders are
        /// emptied first.
        /// </summary>
        public static void GetRosterMove(View view)
        {
            // On the error path nothing else runs: the FAB, search bar and holders are left as
            // they were.
            if (ShouldShowErrorActivity(view))
            {
                InitialiseErrorActivity();
                return;
            }

            // Runs only on the normal path, before any of the page is built.
            ResetErrorActivity();

            int ScreenHeightRemaining = Convert.ToInt32(MainActivity.ScreenHeight);

            // These flags and the 200 ms scale-to-zero animation below put the FAB and search bar
            // into the hidden state this page expects, regardless of what the previous page
            // showed.
            MainActivity.FabVisible = false;
            MainActivity.SecondaryPageOpen = false;

            MainActivity.SetSearchBarVisibility(false);

            // Hide FAB
            MainActivity.FAB.Animate()
                .ScaleX(0)
                .ScaleY(0)
                .SetDuration(200)
                .Start();

            // Lazily created once with eight slots. A null slot means "empty" and shows the ADD
            // PLAYER label. Because the array is shared and not cleared here, selections survive
            // leaving and re-entering the page.
            if (PlayerArray == null)
            {
                PlayerArray = new Hockey_Legacy_2.Model.Player[8];
            }

            // Load Page
            view.FindViewById<LinearLayout>(Resource.Id.ForegroundHolder).RemoveAllViews();
            // Both holders are emptied, but only ForegroundHolder1 receives the new content.
            view.FindViewById<LinearLayout>(Resource.Id.ForegroundHolder1).RemoveAllViews();
            LinearLayout ForegroundHolder = view.FindViewById<LinearLayout>(Resource.Id.ForegroundHolder1);
            // Converts dp to pixels. Every size below is written as "n * Density"; for example, at
            // Density 2.0 the 15 dp top padding becomes 30 px.
            float Density = view.Context.Resources.DisplayMetrics.Density;

            #region Main Page

            #region Forwards Column
            LinearLayout Page = new LinearLayout(view.Context);
            // -1 is MATCH_PARENT and -2 is WRAP_CONTENT, so the page spans the full width and
            // grows with its rows.
            LinearLayout.LayoutParams LL_params = new LinearLayout.LayoutParams(-1, -2) { };
            Page.LayoutParameters = LL_params;
            Page.Orientation = Orientation.Vertical;

            // The Block is created for its effect on Page (a titled section header); the SendDown
            // reference itself is not read again.
            Block SendDown = new Block(view.Context, Page, "Send Down", Link.SecondaryColor, Color.White);

            LinearLayout rowOneF = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Horizontal
            };
            LL_params = new LinearLayout.LayoutParams(-1, -2);
            rowOneF.LayoutParameters = LL_params;
            // WeightSum 1 matches the child weights 0.45 + 0.1 + 0.45. With zero widths, a row of
            // 1000 px inner width gives 450 px per box and a 100 px gap.
            rowOneF.WeightSum = 1;
            rowOneF.SetPadding(Convert.ToInt32(5 * Density), Convert.ToInt32(15 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(10 * Density));

            TextView boxOneh1 = new TextView(view.Context); //player 1
            // Slot 0 is the first of the four "Send Down" slots. A filled slot shows
            // ShortFirstName and LastName joined with no separator between them.
            if (PlayerArray[0] == null)
            {
                boxOneh1.Text = "ADD PLAYER";
            }
            else
            {
                boxOneh1.Text = PlayerArray[0].ShortFirstName + PlayerArray[0].LastName;
            }
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxOneh1.LayoutParameters = LL_params;
            boxOneh1.Gravity = GravityFlags.Center;
            boxOneh1.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            // The flat grey set here is replaced by the rounded drawable assigned a few lines
            // below, so the box appears white with a thin outline.
            boxOneh1.SetBackgroundColor(new Color(224, 224, 224));
            boxOneh1.SetTextColor(new Color(117, 117, 117));
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            // A 1 dp stroke in black at alpha 12 of 255 gives a very faint border.
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxOneh1.SetBackgroundDrawable(shape);
            // The index is captured as a literal, so each box always reports its own slot no
            // matter how the list or array changes later.
            boxOneh1.Click += delegate { RosterMoveButtonClick(0, view); };
            // Long-press writes the returned string straight into this box's label, so
            // RosterMoveButtonLongClick must return display text for that slot.
            boxOneh1.LongClick += delegate { boxOneh1.Text = RosterMoveButtonLongClick(0); };
            // Boxes are appended in slot order 0 to 7. Slot 6 is added before its styling, but
            // still after slot 5 and before slot 7.
            AddPlayerList.Add(boxOneh1);

            // An empty spacer that only takes the 0.1 weight share between the two boxes of a row.
            LinearLayout boxOne = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.1f);
            boxOne.LayoutParameters = LL_params;

            TextView boxTwoh1 = new TextView(view.Context); //player 2
            if (PlayerArray[1] == null)
            {
                boxTwoh1.Text = "ADD PLAYER";
            }
            else
            {
                boxTwoh1.Text = PlayerArray[1].ShortFirstName + PlayerArray[1].LastName;
            }
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxTwoh1.LayoutParameters = LL_params;
            boxTwoh1.Gravity = GravityFlags.Center;
            boxTwoh1.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxTwoh1.SetBackgroundColor(new Color(224, 224, 224));
            boxTwoh1.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxTwoh1.SetBackgroundDrawable(shape);
            boxTwoh1.Click += delegate { RosterMoveButtonClick(1, view); };
            boxTwoh1.LongClick += delegate { boxTwoh1.Text = RosterMoveButtonLongClick(1); };
            AddPlayerList.Add(boxTwoh1);

            rowOneF.AddView(boxOneh1);
            rowOneF.AddView(boxOne);
            rowOneF.AddView(boxTwoh1);
            Page.AddView(rowOneF);

            LinearLayout rowTwoF = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Horizontal
            };
            LL_params = new LinearLayout.LayoutParams(-1, -2);
            rowTwoF.LayoutParameters = LL_params;
            rowTwoF.WeightSum = 1;
            // The second row uses 5 dp top padding instead of 15 dp, so the two rows in a section
            // sit closer together than the section sits to its header.
            rowTwoF.SetPadding(Convert.ToInt32(5 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(10 * Density));

            TextView boxOneh2 = new TextView(view.Context);// player 3
            if (PlayerArray[2] == null)
            {
                boxOneh2.Text = "ADD PLAYER";
            }
            else
            {
                boxOneh2.Text = PlayerArray[2].ShortFirstName + PlayerArray[2].LastName;
            }
            boxOneh2.Gravity = GravityFlags.Center;
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxOneh2.LayoutParameters = LL_params;
            boxOneh2.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxOneh2.SetBackgroundColor(new Color(224, 224, 224));
            boxOneh2.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxOneh2.SetBackgroundDrawable(shape);
            boxOneh2.Click += delegate { RosterMoveButtonClick(2, view); };
            boxOneh2.LongClick += delegate { boxOneh2.Text = RosterMoveButtonLongClick(2); };
            AddPlayerList.Add(boxOneh2);

            boxOne = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.1f);
            boxOne.LayoutParameters = LL_params;

            TextView boxTwoh2 = new TextView(view.Context);// player 4
            if (PlayerArray[3] == null)
            {
                boxTwoh2.Text = "ADD PLAYER";
            }
            else
            {
                boxTwoh2.Text = PlayerArray[3].ShortFirstName + PlayerArray[3].LastName;
            }
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxTwoh2.LayoutParameters = LL_params;
            boxTwoh2.Gravity = GravityFlags.Center;
            boxTwoh2.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxTwoh2.SetBackgroundColor(new Color(224, 224, 224));
            boxTwoh2.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxTwoh2.SetBackgroundDrawable(shape);
            boxTwoh2.Click += delegate { RosterMoveButtonClick(3, view); };
            boxTwoh2.LongClick += delegate { boxTwoh2.Text = RosterMoveButtonLongClick(3); };
            AddPlayerList.Add(boxTwoh2);

            rowTwoF.AddView(boxOneh2);
            rowTwoF.AddView(boxOne);
            rowTwoF.AddView(boxTwoh2);
            Page.AddView(rowTwoF);
            #endregion
            #region Banner1
            // The banner sits between the "Send Down" and "Call Up" sections.
            GetBanner(view.Context,Page);
            #endregion
            // Pro users get an extra Block constructed against Page at this point. Non-Pro users
            // get only the banner.
            if (MainActivity.Pro)
            {
                new Block(view.Context, Page);
            }
            #region Defense Column
            // Slots 4–7 follow under this header. The Confirm handler relies on this split: any
            // index above 3 goes to the second list.
            Block CallUp = new Block(view.Context, Page, "Call Up", Link.SecondaryColor, Color.White);
            LinearLayout rowOned = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Horizontal
            };
            LL_params = new LinearLayout.LayoutParams(-1, -2);
            rowOned.LayoutParameters = LL_params;
            rowOned.WeightSum = 1;
            rowOned.SetPadding(Convert.ToInt32(5 * Density), Convert.ToInt32(15 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(10 * Density));

            TextView boxOneh1d = new TextView(view.Context); //player 1
            // Slot 4 is the first "Call Up" slot. The labelling, styling and handlers repeat the
            // forward slots exactly, with indices 4–7.
            if (PlayerArray[4] == null)
            {
                boxOneh1d.Text = "ADD PLAYER";
            }
            else 
            {
                boxOneh1d.Text = PlayerArray[4].ShortFirstName + PlayerArray[4].LastName;
            }
            
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxOneh1d.LayoutParameters = LL_params;
            boxOneh1d.Gravity = GravityFlags.Center;
            boxOneh1d.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxOneh1d.SetBackgroundColor(new Color(224, 224, 224));
            boxOneh1d.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxOneh1d.SetBackgroundDrawable(shape);
            boxOneh1d.Click += delegate { RosterMoveButtonClick(4, view); };
            boxOneh1d.LongClick += delegate { boxOneh1d.Text = RosterMoveButtonLongClick(4); };
            AddPlayerList.Add(boxOneh1d);

            boxOne = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.1f);
            boxOne.LayoutParameters = LL_params;

            TextView boxTwoh1d = new TextView(view.Context); //player 2
            if (PlayerArray[5] == null)
            {
                boxTwoh1d.Text = "ADD PLAYER";
            }
            else
            {
                boxTwoh1d.Text = PlayerArray[5].ShortFirstName + PlayerArray[5].LastName;
            }
            
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxTwoh1d.LayoutParameters = LL_params;
            boxTwoh1d.Gravity = GravityFlags.Center;
            boxTwoh1d.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxTwoh1d.SetBackgroundColor(new Color(224, 224, 224));
            boxTwoh1d.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxTwoh1d.SetBackgroundDrawable(shape);
            boxTwoh1d.Click += delegate { RosterMoveButtonClick(5, view); };
            boxTwoh1d.LongClick += delegate { boxTwoh1d.Text = RosterMoveButtonLongClick(5); };
            AddPlayerList.Add(boxTwoh1d);
            
            rowOned.AddView(boxOneh1d);
            rowOned.AddView(boxOne);
            rowOned.AddView(boxTwoh1d);
            Page.AddView(rowOned);

            LinearLayout rowTwod = new LinearLayout(view.Context)
            {
                Orientation = Orientation.Horizontal
            };
            LL_params = new LinearLayout.LayoutParams(-1, -2);
            rowTwod.LayoutParameters = LL_params;
            rowTwod.WeightSum = 1;
            rowTwod.SetPadding(Convert.ToInt32(5 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(5 * Density), Convert.ToInt32(10 * Density));

            TextView boxOneh2d = new TextView(view.Context);// player 3
            if (PlayerArray[6] == null)
            {
                boxOneh2d.Text = "ADD PLAYER";
            }
            else
            {
                boxOneh2d.Text = PlayerArray[6].ShortFirstName + PlayerArray[6].LastName;
            }
            AddPlayerList.Add(boxOneh2d);

            boxOneh2d.Gravity = GravityFlags.Center;
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxOneh2d.LayoutParameters = LL_params;
            boxOneh2d.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxOneh2d.SetBackgroundColor(new Color(224, 224, 224));
            boxOneh2d.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxOneh2d.SetBackgroundDrawable(shape);
            boxOneh2d.Click += delegate { RosterMoveButtonClick(6, view); };
            boxOneh2d.LongClick += delegate { boxOneh2d.Text = RosterMoveButtonLongClick(6); };

            boxOne = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.1f);
            boxOne.LayoutParameters = LL_params;

            TextView boxTwoh2d = new TextView(view.Context);// player 4
            if (PlayerArray[7] == null)
            {
                boxTwoh2d.Text = "ADD PLAYER";
            }
            else
            {
                boxTwoh2d.Text = PlayerArray[7].ShortFirstName + PlayerArray[7].LastName;
            }
            LL_params = new LinearLayout.LayoutParams(0, -2, 0.45f);
            boxTwoh2d.LayoutParameters = LL_params;
            boxTwoh2d.Gravity = GravityFlags.Center;
            boxTwoh2d.SetPadding(0, Convert.ToInt32(10 * Density), 0, Convert.ToInt32(10 * Density));
            boxTwoh2d.SetBackgroundColor(new Color(224, 224, 224));
            boxTwoh2d.SetTextColor(new Color(117, 117, 117));
            shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.White);
            shape.SetCornerRadius(4 * Density);
            shape.SetStroke(Convert.ToInt32(1 * Density), ColorStateList.ValueOf(new Color(0, 0, 0, 12)));
            boxTwoh2d.SetBackgroundDrawable(shape);
            boxTwoh2d.Click += delegate { RosterMoveButtonClick(7, view); };
            boxTwoh2d.LongClick += delegate { boxTwoh2d.Text = RosterMoveButtonLongClick(7); };
            AddPlayerList.Add(boxTwoh2d);

            rowTwod.AddView(boxOneh2d);
            rowTwod.AddView(boxOne);
            rowTwod.AddView(boxTwoh2d);
            Page.AddView(rowTwod);
            #endregion
            #endregion

            // A Block is constructed against Page after the last row, closing the scrollable
            // content.
            new Block(view.Context, Page);
            #region Bottom Bar

            // Horizontal strip with a dark background. The readouts take 0.7 of its width and the
            // Confirm button takes 0.3, which adds up to the WeightSum of 1.
            LinearLayout BottomMoneyBarView = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(-1, -2) { Gravity = GravityFlags.Left };
            BottomMoneyBarView.WeightSum = 1;
            BottomMoneyBarView.LayoutParameters = LL_params;
            BottomMoneyBarView.Orientation = Orientation.Horizontal;
            BottomMoneyBarView.SetPadding(Convert.ToInt32(15 * Density), Convert.ToInt32(10 * Density), Convert.ToInt32(15 * Density), Convert.ToInt32(10 * Density));
            BottomMoneyBarView.SetBackgroundColor(new Color(38, 38, 38));
            BottomMoneyBarView.SetGravity(GravityFlags.CenterVertical);

            LinearLayout MoneyRosterView = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(0, -1, 0.7f);
            MoneyRosterView.LayoutParameters = LL_params;
            MoneyRosterView.SetGravity(GravityFlags.Left | GravityFlags.CenterVertical);

            // These four views are stored in shared fields rather than locals, so
            // RosterMoveUpdateInfo can reach them. The two value views get no text here.
            MoneyIconRoster = new TextView(view.Context);
            // The text is a glyph name, drawn as an icon by the MainActivity.IconFont typeface set
            // below. The same applies to "group".
            MoneyIconRoster.Text = "attach_money";
            MoneyIconRoster.SetTextColor(Color.Green);
            MoneyIconRoster.SetPadding(0, 0, Convert.ToInt32(5 * Density), 0);
            MoneyIconRoster.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            MoneyRoster = new TextView(view.Context);
            MoneyRoster.SetTextColor(Color.White);
            MoneyRoster.SetPadding(0, 0, Convert.ToInt32(15 * Density), 0);
            MoneyRoster.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);

            RosterIconRoster = new TextView(view.Context);
            RosterIconRoster.Text = "group";
            RosterIconRoster.SetTextColor(Color.Green);
            RosterIconRoster.SetPadding(0, 0, Convert.ToInt32(5 * Density), 0);
            RosterIconRoster.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);

            RosterRoster = new TextView(view.Context);
            RosterRoster.SetTextColor(Color.White);
            RosterRoster.SetTextSize(Android.Util.ComplexUnitType.Sp, 10);
            RosterRoster.SetPadding(0, 0, Convert.ToInt32(15 * Density), 0);

            // The confirm button is configured first and then attached by Build to
            // BottomMoneyBarView. That is why its layout params are set before the Build call.
            MaterialButton confirmButton = new MaterialButton("rosterMoveConfirm", view.Context);
            confirmButton.SetText("Confirm");
            confirmButton.SetBackgroundColor(Link.PrimaryColor);
            confirmButton.SetTextColor(Color.White);

            LL_params = new LinearLayout.LayoutParams(0, -2, .3f);
            LL_params.Gravity = GravityFlags.Right;
            confirmButton.SetLayoutParams(LL_params);

            MoneyRosterView.AddView(MoneyIconRoster);
            MoneyRosterView.AddView(MoneyRoster);
            MoneyRosterView.AddView(RosterIconRoster);
            MoneyRosterView.AddView(RosterRoster);
            BottomMoneyBarView.AddView(MoneyRosterView);
            confirmButton.Build(BottomMoneyBarView);

            // Despite its name, BottomBar wraps the scrollable Page content; the dark strip lives
            // in BottomView.
            LinearLayout BottomBar = new LinearLayout(view.Context);
            LL_params = new LinearLayout.LayoutParams(-1, -2);
            BottomBar.LayoutParameters = LL_params;
            BottomBar.WeightSum = 1;
            BottomBar.Orientation = Orientation.Vertical;

            BottomBar.AddView(Page);

            LinearLayout BottomView = new LinearLayout(view.Context);
            // Fixed height of 75 dp, with the money bar centred vertically inside it.
            LL_params = new LinearLayout.LayoutParams(-1, Convert.ToInt32(75 * Density));
            BottomView.LayoutParameters = LL_params;
            BottomView.WeightSum = 1;
            BottomView.SetGravity(GravityFlags.Center);
            BottomView.Orientation = Orientation.Vertical;
            BottomView.SetBackgroundColor(new Color(38, 38, 38));

            BottomView.AddView(BottomMoneyBarView);
            // The strip is added to ForegroundHolder before the Block and the page content, so it
            // comes first among them.
            ForegroundHolder.AddView(BottomView);
            #endregion

            new Block(view.Context, ForegroundHolder);
            ForegroundHolder.AddView(BottomBar);

            // Called after the readout fields have been assigned to the new views, so the
            // refreshed values land on the views now on screen.
            RosterMoveUpdateInfo();

            // Dialog buttons in display order: "Go to Lineup" first, then "Cancel".
            List<Button> MD = new List<Button>();
            Button cancel = new Button(view.Context)
            {
                Text = "Cancel"
            };
            cancel.SetTextColor(Link.PrimaryColor);
            cancel.SetBackgroundColor(Color.White);
            GradientDrawable buttonFrame = new GradientDrawable();
            buttonFrame.SetShape(ShapeType.Rectangle);
            buttonFrame.SetColor(Link.PrimaryColor);
            // This radius is in raw pixels, not scaled by Density, unlike the other sizes on the
            // page.
            buttonFrame.SetCornerRadius(45);
            Button approved = new Button(view.Context)
            {
                Text = "Go to Lineup"
            };
            approved.SetTextColor(Color.White);
            approved.Background = buttonFrame;
            MD.Add(approved);
            MD.Add(cancel);
            // Built once per page build, but shown only after a successful confirm. Its owner is
            // whichever activity is current at build time.
            FlatDialog alert = new FlatDialog(CrossCurrentActivity.Current.Activity, view, MD, "Lineup Updated", "Your lineup has been updated, do you want to review it?");
            cancel.Click += delegate { alert.Dismiss(); };
            approved.Click += delegate
            {
                alert.Dismiss();
                // Leaves the roster page for the Lineup page, with its three tabs, after closing
                // the dialog.
                MainActivity.PageSwitch(Enum.Page.Lineup, "Lineup", ViewStates.Visible, new string[] { "Offense", "Defense", "View Line" }, ViewStates.Gone);
            };

            // The confirm flow has four steps: validate, split the slots, apply the move, then
            // refresh the UI and show the dialog. If the validation check fails, or every slot is
            // empty, nothing happens and no dialog appears.
            confirmButton.Button.Click += delegate
            {
                // This check is given the fragment's LaView rather than the view passed to
                // GetRosterMove. A true result lets the move proceed.
                if(RosterMoveError(Fragments.Fragment1.LaView))
                {
                    // Needs at least one filled slot. With all eight null, Count returns 0 and the
                    // tap does nothing.
                    if (PlayerArray.Count(x => x != null) > 0)
                    {
                        List<Hockey_Legacy_2.Model.Player> tmpFLines = new List<Hockey_Legacy_2.Model.Player>();
                        List<Hockey_Legacy_2.Model.Player> tmpDLines = new List<Hockey_Legacy_2.Model.Player>();
                        // Splits by index and skips nulls, keeping slot order inside each list.
                        // For example, [A, null, B, null, null, C, null, null] gives tmpFLines [A,
                        // B] and tmpDLines [C].
                        for (int i = 0; i < PlayerArray.Length; i++)
                        {
                            if (i <= 3)
                            {
                                if (PlayerArray[i] != null)
                                {
                                    tmpFLines.Add(PlayerArray[i]);
                                }
                            }
                            else
                            {
                                if (PlayerArray[i] != null)
                                {
                                    tmpDLines.Add(PlayerArray[i]);
                                }
                            }
                        }
                        try
                        {
                            // The second-section list is passed first and the first-section list
                            // second, matching this method's parameter order.
                            Link.UserTeam.LineUp.MouvementNoUpdate(tmpDLines, tmpFLines);
                        }
                        catch (Exception e)
                        {
                            // Logs and reports to Firebase with the last loaded save before
                            // rethrowing. On failure, the labels, readouts and dialog below are
                            // never reached.
                            Link.FirebaseHelper.Log("In Storage: RosterMove.Mouvement.Oor");
                            Link.FirebaseHelper.UploadError(Link.LastLoadSave, "", "RosterMove.Mouvement.Oor");

                            throw e;
                        }
                        // Every label is reset through the same call that long-press uses, so all
                        // eight boxes end up showing whatever it returns for each slot after the
                        // move.
                        boxOneh1.Text = RosterMoveButtonLongClick(0);
                        boxTwoh1.Text = RosterMoveButtonLongClick(1);
                        boxOneh2.Text = RosterMoveButtonLongClick(2);
                        boxTwoh2.Text = RosterMoveButtonLongClick(3);
                        boxOneh1d.Text = RosterMoveButtonLongClick(4);
                        boxTwoh1d.Text = RosterMoveButtonLongClick(5);
                        boxOneh2d.Text = RosterMoveButtonLongClick(6);
                        boxTwoh2d.Text = RosterMoveButtonLongClick(7);
                        // Refreshes the money and roster readouts to reflect the move just
                        // applied, before the dialog covers the page.
                        RosterMoveUpdateInfo();
                        alert.Show();
                    }
                }
            };
        }


        #endregion
    }
}
