/*
 * Builds the contract filter panel inside the caller's layout. It holds a row with Clear and Apply
 * buttons, a row of position chips, and one or two rows of contract-status chips. Chip selections
 * live in the static bool arrays ContractActivePosition and ContractActiveCT, so a rebuilt panel
 * starts from the last choices. Click handlers keep those arrays and the chips' looks in step.
 * Apply turns the active chips into predicates over string[] rows, filters and re-sorts
 * ContractResponsiveDataTable, then scrolls ContractBackDrop. Which status chips show and which
 * row column they test depend on MainActivity.ActivePage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2;
using Hockey_Legacy_2.Model;
using Net.ArcanaStudio.ColorPicker;
using static System.Net.Mime.MediaTypeNames;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
		/// <summary>
		/// Get Contract Filter
		/// </summary>

		public static void GetContractFilter(LinearLayout layout, View view)
		{
			float density = view.Context.Resources.DisplayMetrics.Density;

			// Horizontal row that holds the Clear button on the left half and the Apply button on
			// the right half.
			LinearLayout buttonLayout = new LinearLayout(view.Context);

			buttonLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			buttonLayout.SetPadding(20, 20, 20, 20);

			buttonLayout.Orientation = Orientation.Horizontal;

			// With WeightSum 1, two children of width 0 and weight 0.5 each take half the row,
			// e.g. 540 of a 1080 px row.
			buttonLayout.WeightSum = 1f;

			// This replaces the padding set above, so the row keeps only 20 px of padding at the
			// bottom.
			buttonLayout.SetPadding(0, 0, 0, 20);

			LinearLayout ll = new LinearLayout(view.Context);

			ll.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

			MaterialButton btnClear = new MaterialButton("contractSheetClear", view.Context);

			btnClear.SetText("CLEAR");

			btnClear.SetBackgroundColor(Link.ComplementaryColor);

			btnClear.Build(ll);

			LinearLayout ll2 = new LinearLayout(view.Context);

			ll2.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.WrapContent, 0.5f);

			// Right gravity pushes the Apply button to the far edge of its half.
			ll2.SetGravity(GravityFlags.Right);

			MaterialButton btnApply = new MaterialButton("contractSheetApply", view.Context);

			btnApply.SetText("APPLY FILTERS");

			btnApply.SetBackgroundColor(Link.ComplementaryColor);

			btnApply.Build(ll2);

			buttonLayout.AddView(ll);

			buttonLayout.AddView(ll2);

			// Vertical container that stacks the headings, chip rows and divider under the button
			// row.
			LinearLayout layoutFilterWrapper = new LinearLayout(view.Context);

			layoutFilterWrapper.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

			layoutFilterWrapper.Orientation = Orientation.Vertical;

			TextView txtPosition = new TextView(view.Context);

			txtPosition.Text = "Position";

			txtPosition.SetTextColor(Color.White);

			txtPosition.SetPadding(0, 20, 0, 0);

			txtPosition.Gravity = GravityFlags.Center;

			LinearLayout layoutPosition = new LinearLayout(view.Context);

			LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

			layoutParams.SetMargins(0, 0, 5, 0);

			layoutPosition.LayoutParameters = layoutParams;

			layoutPosition.SetGravity(GravityFlags.Center);

			layoutPosition.Orientation = Orientation.Horizontal;

			// ContractActivePosition indexes are 0 ALL, 1 LW, 2 C, 3 RW, 4 D, 5 G; each chip
			// starts from its stored flag so a rebuilt panel shows the earlier choice.
			Chip chipAllPosition = new Chip(view.Context);

			chipAllPosition.SetText("ALL");

			chipAllPosition.AccentBackgroundColor = Link.ComplementaryColor;

			chipAllPosition.AccentTextColor = Color.White;

			chipAllPosition.SetActive(ContractActivePosition[0]);

			chipAllPosition.Build(layoutPosition);

			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipLW = new Chip(view.Context);

			chipLW.SetText("LW");

			chipLW.AccentBackgroundColor = Link.ComplementaryColor;

			chipLW.AccentTextColor = Color.White;

			chipLW.SetActive(ContractActivePosition[1]);

			chipLW.Build(layoutPosition);

			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipC = new Chip(view.Context);

			chipC.SetText("C");

			chipC.AccentBackgroundColor = Link.ComplementaryColor;

			chipC.AccentTextColor = Color.White;

			chipC.SetActive(ContractActivePosition[2]);

			chipC.Build(layoutPosition);

			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipRW = new Chip(view.Context);

			chipRW.SetText("RW");

			chipRW.AccentBackgroundColor = Link.ComplementaryColor;

			chipRW.AccentTextColor = Color.White;

			chipRW.SetActive(ContractActivePosition[3]);

			chipRW.Build(layoutPosition);

			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipD = new Chip(view.Context);

			chipD.SetText("D");

			chipD.AccentBackgroundColor = Link.ComplementaryColor;

			chipD.AccentTextColor = Color.White;

			chipD.SetActive(ContractActivePosition[4]);

			chipD.Build(layoutPosition);

			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipG = new Chip(view.Context);

			chipG.SetText("G");

			chipG.AccentBackgroundColor = Link.ComplementaryColor;

			chipG.AccentTextColor = Color.White;

			chipG.Build(layoutPosition);
			chipG.SetActive(ContractActivePosition[5]);
			layoutPosition.AddView(GetDivider(view, true, Link.PrimaryColor));

			// ALL toggles its own flag and clears every specific position, G included, so ALL
			// never shares the row with another choice.
			chipAllPosition.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[1] = false;
				ContractActivePosition[2] = false;
				ContractActivePosition[3] = false;
				ContractActivePosition[4] = false;
				ContractActivePosition[5] = false;
				ContractActivePosition[0] = !ContractActivePosition[0];
				chipLW.SetActive(false);
				chipRW.SetActive(false);
				chipC.SetActive(false);
				chipD.SetActive(false);
				chipG.SetActive(false);
			};

			// G works like ALL: it toggles itself and clears ALL and the four skater positions,
			// making a goalie selection exclusive.
			chipG.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[1] = false;
				ContractActivePosition[2] = false;
				ContractActivePosition[3] = false;
				ContractActivePosition[4] = false;
				ContractActivePosition[0] = false;
				ContractActivePosition[5] = !ContractActivePosition[5];
				chipLW.SetActive(false);
				chipRW.SetActive(false);
				chipC.SetActive(false);
				chipD.SetActive(false);
				chipAllPosition.SetActive(false);
			};

			// LW, RW, C and D allow several choices at once: each toggles only its own flag and
			// clears ALL and G. For example, clicking LW then D leaves {false, true, false, false,
			// true, false}.
			chipLW.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[5] = false;
				ContractActivePosition[0] = false;
				ContractActivePosition[1] = !ContractActivePosition[1];
				chipAllPosition.SetActive(false);
				chipG.SetActive(false);
			};
			chipRW.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[5] = false;
				ContractActivePosition[0] = false;
				ContractActivePosition[3] = !ContractActivePosition[3];
				chipAllPosition.SetActive(false);
				chipG.SetActive(false);
			};
			chipC.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[5] = false;
				ContractActivePosition[0] = false;
				ContractActivePosition[2] = !ContractActivePosition[2];
				chipAllPosition.SetActive(false);
				chipG.SetActive(false);
			};
			chipD.TextView.Click += (sender, e) =>
			{
				ContractActivePosition[5] = false;
				ContractActivePosition[0] = false;
				ContractActivePosition[4] = !ContractActivePosition[4];
				chipAllPosition.SetActive(false);
				chipG.SetActive(false);
			};

			layoutPosition.SetPadding(0, 20, 0, 20);

			TextView txtCS = new TextView(view.Context);

			txtCS.Text = "Contract Status";

			txtCS.SetTextColor(Color.White);

			txtCS.SetPadding(0, 20, 0, 20);

			txtCS.Gravity = GravityFlags.Center;

			// Children go in display order: position heading, position chips, a divider, status
			// heading, then the two status rows added below.
			layoutFilterWrapper.AddView(txtPosition);

			layoutFilterWrapper.AddView(layoutPosition);

			layoutFilterWrapper.AddView(GetDivider(view, false, Link.ComplementaryColor));

			layoutFilterWrapper.AddView(txtCS);

			// Status chips are split over two rows: ALL/UFA/RFA here and SIGNED/UNSIGNED/BUYOUT in
			// the next.
			LinearLayout layoutPosition2 = new LinearLayout(view.Context);

			layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

			layoutParams.SetMargins(0, 0, 5, 0);

			layoutPosition2.LayoutParameters = layoutParams;

			layoutPosition2.SetGravity(GravityFlags.Center);

			layoutPosition2.Orientation = Orientation.Horizontal;

			LinearLayout layoutPosition3 = new LinearLayout(view.Context);

			layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

			layoutParams.SetMargins(0, 0, 5, 0);

			layoutPosition3.LayoutParameters = layoutParams;

			layoutPosition3.SetGravity(GravityFlags.Center);

			layoutPosition3.Orientation = Orientation.Horizontal;

			// ContractActiveCT indexes are 0 ALL, 1 SIGNED, 2 UFA, 3 RFA, 4 UNSIGNED, 5 BUYOUT,
			// which differs from the order the chips appear on screen.
			Chip chipAllCS = new Chip(view.Context);

			chipAllCS.SetText("ALL");

			chipAllCS.AccentBackgroundColor = Link.ComplementaryColor;

			chipAllCS.AccentTextColor = Color.White;

			chipAllCS.SetActive(ContractActiveCT[0]);

			chipAllCS.Build(layoutPosition2);

			layoutPosition2.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipUFA = new Chip(view.Context);

			chipUFA.SetText("UFA");

			chipUFA.AccentBackgroundColor = Link.ComplementaryColor;

			chipUFA.AccentTextColor = Color.White;

			chipUFA.SetActive(ContractActiveCT[2]);

			chipUFA.Build(layoutPosition2);

			layoutPosition2.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipRFA = new Chip(view.Context);

			chipRFA.SetText("RFA");

			chipRFA.AccentBackgroundColor = Link.ComplementaryColor;

			chipRFA.AccentTextColor = Color.White;

			chipRFA.SetActive(ContractActiveCT[3]);

			chipRFA.Build(layoutPosition2);

			layoutPosition2.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipSigned = new Chip(view.Context);

			chipSigned.SetText("SIGNED");

			chipSigned.AccentBackgroundColor = Link.ComplementaryColor;

			chipSigned.AccentTextColor = Color.White;

			chipSigned.SetActive(ContractActiveCT[1]);

			chipSigned.Build(layoutPosition3);

			layoutPosition3.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipUnsigned = new Chip(view.Context);

			chipUnsigned.SetText("UNSIGNED");

			chipUnsigned.AccentBackgroundColor = Link.ComplementaryColor;

			chipUnsigned.AccentTextColor = Color.White;

			// UNSIGNED and BUYOUT restore their stored flag only on the Contract page; elsewhere
			// they are left in the chip's own initial state.
			if (MainActivity.ActivePage == Enum.Page.Contract)
			{
				chipUnsigned.SetActive(ContractActiveCT[4]);
			}

			chipUnsigned.Build(layoutPosition3);

			layoutPosition3.AddView(GetDivider(view, true, Link.PrimaryColor));

			Chip chipBuyout = new Chip(view.Context);

			chipBuyout.SetText("BUYOUT");

			chipBuyout.AccentBackgroundColor = Link.ComplementaryColor;

			chipBuyout.AccentTextColor = Color.White;

			if (MainActivity.ActivePage == Enum.Page.Contract)
			{
				chipBuyout.SetActive(ContractActiveCT[5]);
			}
			 
			chipBuyout.Build(layoutPosition3);

			layoutPosition3.AddView(GetDivider(view, true, Link.PrimaryColor));

			layoutPosition2.SetPadding(0, 20, 0, 20);

			layoutFilterWrapper.AddView(layoutPosition2);

			layoutPosition3.SetPadding(0, 20, 0, 20);

			layoutFilterWrapper.AddView(layoutPosition3);

			// On the FreeAgent page the second status row is hidden, so only ALL, UFA and RFA can
			// be clicked there.
			if (MainActivity.ActivePage == Enum.Page.FreeAgent)
			{
				layoutPosition3.Visibility = ViewStates.Gone;
			}

			// ALL toggles its flag and clears the five specific statuses and their chips.
			chipAllCS.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[0] = !ContractActiveCT[0];
				ContractActiveCT[1] = false;
				ContractActiveCT[2] = false;
				ContractActiveCT[3] = false;
				ContractActiveCT[4] = false;
				ContractActiveCT[5] = false;
				chipBuyout.SetActive(false);
				chipSigned.SetActive(false);
				chipUFA.SetActive(false);
				chipRFA.SetActive(false);
				chipUnsigned.SetActive(false);
			};

			// Status chips are single-choice: each toggles its own flag, clears the other four,
			// and sets ALL to the opposite of its new state. For example, turning SIGNED on gives
			// ALL false; clicking SIGNED again turns it off and turns ALL back on.
			chipSigned.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[1] = !ContractActiveCT[1];
				ContractActiveCT[2] = false;
				ContractActiveCT[3] = false;
				ContractActiveCT[4] = false;
				ContractActiveCT[5] = false;
				chipBuyout.SetActive(false);
				chipUFA.SetActive(false);
				chipRFA.SetActive(false);
				chipUnsigned.SetActive(false);
				ContractActiveCT[0] = ContractActiveCT[1] ? false : true;
				chipAllCS.SetActive(ContractActiveCT[0]);
			};

			chipUFA.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[1] = false;
				ContractActiveCT[2] = !ContractActiveCT[2];
				ContractActiveCT[3] = false;
				ContractActiveCT[4] = false;
				ContractActiveCT[5] = false;
				chipBuyout.SetActive(false);
				chipSigned.SetActive(false);
				chipRFA.SetActive(false);
				chipUnsigned.SetActive(false);
				ContractActiveCT[0] = ContractActiveCT[2] ? false : true;
				chipAllCS.SetActive(ContractActiveCT[0]);
			};

			chipRFA.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[1] = false;
				ContractActiveCT[2] = false;
				ContractActiveCT[3] = !ContractActiveCT[3];
				ContractActiveCT[4] = false;
				ContractActiveCT[5] = false;
				chipBuyout.SetActive(false);
				chipSigned.SetActive(false);
				chipUFA.SetActive(false);
				chipUnsigned.SetActive(false);
				ContractActiveCT[0] = ContractActiveCT[3] ? false : true;
				chipAllCS.SetActive(ContractActiveCT[0]);
			};

			chipUnsigned.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[1] = false;
				ContractActiveCT[2] = false;
				ContractActiveCT[3] = false;
				ContractActiveCT[4] = !ContractActiveCT[4];
				ContractActiveCT[5] = false;
				chipBuyout.SetActive(false);
				chipSigned.SetActive(false);
				chipUFA.SetActive(false);
				chipRFA.SetActive(false);
				ContractActiveCT[0] = ContractActiveCT[4] ? false : true;
				chipAllCS.SetActive(ContractActiveCT[0]);
			};

			chipBuyout.TextView.Click += (sender, e) =>
			{
				ContractActiveCT[1] = false;
				ContractActiveCT[2] = false;
				ContractActiveCT[3] = false;
				ContractActiveCT[4] = false;
				ContractActiveCT[5] = !ContractActiveCT[5];
				chipUnsigned.SetActive(false);
				chipSigned.SetActive(false);
				chipUFA.SetActive(false);
				chipRFA.SetActive(false);
				ContractActiveCT[0] = ContractActiveCT[5] ? false : true;
				chipAllCS.SetActive(ContractActiveCT[0]);
			};

			// Assembles the panel into the caller's layout: buttons, a divider, then the filter
			// wrapper.
			layout.AddView(buttonLayout);

			layout.AddView(GetDivider(view, false, Link.ComplementaryColor));

			layout.AddView(layoutFilterWrapper);

			// Clear resets the chips and replaces both arrays with {true, false, false, false,
			// false, false}. The handlers above read the static properties at click time, so they
			// work on the new arrays.
			btnClear.Button.Click += delegate
			{
				chipAllPosition.SetActive(true);
				chipLW.SetActive(false);
				chipC.SetActive(false);
				chipRW.SetActive(false);
				chipD.SetActive(false);
				chipG.SetActive(false);
				ContractActivePosition = new bool[] { true, false, false, false, false, false };
				chipAllCS.SetActive(true);
				chipSigned.SetActive(false);
				chipUFA.SetActive(false);
				chipRFA.SetActive(false);
				chipUnsigned.SetActive(false);
				chipBuyout.SetActive(false);
				ContractActiveCT = new bool[] { true, false, false, false, false, false };
			};

			// Apply builds two predicate lists from the chips' current Active state, not from the
			// arrays, and then refilters the table.
			btnApply.Button.Click += delegate
			{
				// orCriteria holds position tests on column 2 and orCriteria2 holds status tests.
				// A row passes only if it matches at least one test from each list. Any over an
				// empty list is false, so an empty list lets no row through.
				List<Predicate<string[]>> orCriteria = new List<Predicate<string[]>>();
				List<Predicate<string[]>> orCriteria2 = new List<Predicate<string[]>>();

				// Filtering runs only when IsNoItemSelected returns false for both flag arrays.
				if (!IsNoItemSelected(ContractActivePosition) && !IsNoItemSelected(ContractActiveCT))
				{
					// Requires an existing table that already holds rows; otherwise nothing
					// happens.
					if (ContractResponsiveDataTable != null && ContractResponsiveDataTable.Holder.Data.Count > 0)
					{ 
						// G is checked first and yields a lone goalie test, matching its exclusive
						// chip behavior.
						if (chipG.Active)
						{
							orCriteria.Add(x => x[2] == "G");
						}
						else
						{
							if (!chipAllPosition.Active)
							{
								if (chipLW.Active)
								{
									orCriteria.Add(x => x[2] == "LW");
								}
								if (chipC.Active)
								{
									orCriteria.Add(x => x[2] == "C");
								}
								if (chipRW.Active)
								{
									orCriteria.Add(x => x[2] == "RW");
								}
								if (chipD.Active)
								{
									orCriteria.Add(x => x[2] == "D");
								}
							}
							else
							{
								// With ALL active, every row whose position cell is not "0"
								// passes.
								orCriteria.Add(x => x[2] != "0");
							}
						}

						// On the Contract page the status is read from column 1 and the buyout
						// marker from column 5.
						if (MainActivity.ActivePage == Enum.Page.Contract)
						{
							// This is an else-if chain, so only the first active chip in the order
							// ALL, SIGNED, UFA, RFA, UNSIGNED, BUYOUT adds a test.
							if (chipAllCS.Active)
							{
								orCriteria2.Add(x => x[5] != "");
							}
							else if (chipSigned.Active)
							{
								// SIGNED accepts any status text other than RFA, UFA and Unsigned.
								orCriteria2.Add(x => x[1] != "RFA" && x[1] != "UFA" && x[1] != "Unsigned");
							}
							else if (chipUFA.Active)
							{
								orCriteria2.Add(x => x[1] == "UFA");
							}
							else if (chipRFA.Active)
							{
								// RFA also accepts the combined value "RFA | QO".
								orCriteria2.Add(x => x[1] == "RFA" || x[1] == "RFA | QO");
							}
							else if (chipUnsigned.Active)
							{
								orCriteria2.Add(x => x[1] == "Unsigned");
							}
							else if (chipBuyout.Active)
							{
								orCriteria2.Add(x => x[5] == "BUYOUT");
							}
						}
						else
						{
							// On other pages the status comes from column 6, and only the three
							// chips shown there are tested.
							if (chipAllCS.Active)
							{
								orCriteria2.Add(x => x[6] != "");
							}
							else if (chipUFA.Active)
							{
								orCriteria2.Add(x => x[6] == "UFA");
							}
							else if (chipRFA.Active)
							{
								orCriteria2.Add(x => x[6] == "RFA");
							}
						}


						// Example: with LW and C active and UFA chosen on the Contract page, a row
						// passes when x[2] is "LW" or "C" and x[1] is "UFA".
						ContractResponsiveDataTable.FilterBy(x => 
						
						orCriteria.Any(y => y(x)) 
                        && orCriteria2.Any(y => y(x)));

						// Sort key is column 4 parsed as an int and turned back to text, so "012"
						// becomes "12" and an empty cell becomes "0". Convert.ToInt32 throws
						// FormatException on non-numeric text.
						ContractResponsiveDataTable.OrderBy(x => x[4] != "" ? Convert.ToInt32(x[4]).ToString() : "0", true);

						// Scrolls the backdrop once filtering and sorting are done.
						ContractBackDrop.Scroll();
					}
				}
			};

		}

		/// <summary>
		/// Static auto-properties, so one value of each is shared by every caller across this
		/// partial class.
		/// </summary>
		static bool LotteryStarted { get; set; }
		static ListView LotteryListView { get; set; }
		static int PickRevealIndex { get; set; }
		static List<string[]> RevealList { get; set; }
		static List<Pick> LotteryResult { get; set; }
		static List<Team> OriginalPosition { get; set; }
		static MaterialButton RevealPick { get; set; }
    }
}
