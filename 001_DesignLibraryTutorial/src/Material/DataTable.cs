/*
 * Builds a card holding a coloured header bar and a horizontally scrollable ListView of string
 * rows, and adds it to the given layout. The constructor assembles the header title, optional
 * popup-menu icons and, outside a scroll view, a grey column-title row whose widths depend on the
 * table type. It then installs a new ResponsibleListView adapter over the rows. Later methods
 * change what is shown by rewriting the adapter's mItems, clearing Initialised and reassigning the
 * adapter, so they need the adapter the constructor installed. OrderBy keeps a toggle for each
 * column in orderedArray, so repeated calls on one column alternate between ascending and
 * descending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using static DesignLibrary_Tutorial.Enum;
using DesignLibrary_Tutorial.ListViews;
using Hockey_Legacy_2.Model;
using static Hockey_Legacy_2.Model.Skater;
using Object = Java.Lang.Object;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace DesignLibrary_Tutorial.Material
{
    public class DataTable : Component
    {
        #region Properties
        public TextView Menu;
        TextView Menu2;
        TextView HeaderTextView { get; set; }
        public ListView Listview { get; set; }
        private string HeaderText { get; set; }

        /// <summary>
        /// Created only when popupMenuItem has at least one entry; otherwise it stays null.
        /// </summary>
        public PopupMenu FirstPopUpMenu { get; set; }

        /// <summary>
        /// Column-title views in listItem order. The constructor sets this to null when the table
        /// sits inside a scroll view.
        /// </summary>
        public List<TextView> TextViewList { get; set; }
        #endregion


        /// <summary>
        /// The listview and adapter arguments are not kept. The constructor builds its own ListView
        /// and ResponsibleListView, and the list is reachable afterwards only through Listview.
        /// </summary>
        public DataTable(Context context,LinearLayout layout,ListView listview,ResponsibleListView adapter,List<string[]> item,string headerText,Android.Graphics.Color headerBackground,Android.Graphics.Color headerTextColor,bool insideScrollView,
                         TeamStandingType type, List<string> popupMenuItem, List<string> popupMenuItem2, string[] listItem, bool clickable,DataTableType tableType,View view)
            : base(context,layout)
        {

            HeaderText = headerText;
            Listview = listview;
            // One sort toggle per column of the first row. With no rows the array is empty, so no
            // column can be sorted.
            if (item.Count > 0)
            {
                orderedArray = new bool[item[0].Length];
            }
            else
            {
                orderedArray = new bool[0];
            }

            for (int i = 0; i < orderedArray.Length; i++)
            {
                orderedArray[i] = false;
            }

            // Erstelle CardView
            CardView cv = new CardView(Context);
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            lp.Gravity = GravityFlags.Left;
            cv.LayoutParameters = lp;
            // A bottom padding of 10 dp separates stacked cards inside a scroll view.
            if (insideScrollView) { cv.SetPadding(0, 0, 0, Convert.ToInt32(10*Component.DP)); }

            //Höhe der Header-View
            int headerHeight = Convert.ToInt32(64*Component.DP);

            // Erstelle Header-TextView
            HeaderTextView = new TextView(Context);
            lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            HeaderTextView.LayoutParameters = lp;
            HeaderTextView.Text = HeaderText;
            HeaderTextView.Gravity = GravityFlags.CenterVertical;
            HeaderTextView.SetTextSize(ComplexUnitType.Sp, 20);
            HeaderTextView.SetPadding(Convert.ToInt32(5*Component.DP), 0, 0, 0);
            HeaderTextView.SetTextColor(headerTextColor);

            // Erstelle Space
            Space space = new Space(Context);
            lp = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent);
            lp.Weight = 1f;
            space.LayoutParameters = lp;

            // Erstelle das Menu, für die Auswahloptionen der Ansicht
            Menu2 = new TextView(Context);

            // Menu2 is always created but is configured, wired and added to the header only when
            // popupMenuItem2 is given. Its popup is rebuilt from that list on each click, so later
            // changes to the list appear on the next click.
            if (popupMenuItem2 != null)
            {
                lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
                Menu2.LayoutParameters = lp;
                Menu2.Text = "people";
                Menu2.Gravity = GravityFlags.CenterVertical;
                Menu2.SetTextSize(ComplexUnitType.Sp, 25);
                Menu2.SetPadding(0, 0,Convert.ToInt32(15*Component.DP), 0);
                // The word is drawn in MainActivity.IconFont rather than as plain text.
                Menu2.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
                Menu2.SetTextColor(headerTextColor);

                Menu2.Click += delegate
                {
                    PopupMenu popup = new PopupMenu(Context, Menu2);
                    foreach (string s in popupMenuItem2)
                    {
                        popup.Menu.Add(s);
                    }


                    popup.Show();

                };
            }



            Menu = new TextView(Context);
            // Unlike Menu2, this popup is built once and kept in FirstPopUpMenu. If popupMenuItem
            // is empty, the icon is shown but has no click action.
            if (popupMenuItem != null)
            {
                lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
                Menu.LayoutParameters = lp;
                Menu.Text = "filter_list";
                Menu.Gravity = GravityFlags.CenterVertical;
                Menu.SetTextSize(ComplexUnitType.Sp, 25);
                Menu.SetPadding(0, 0, Convert.ToInt32(5*Component.DP), 0);
                Menu.SetTypeface(MainActivity.IconFont, TypefaceStyle.Normal);
                Menu.SetTextColor(headerTextColor);

                if (popupMenuItem.Count > 0)
                {

                    FirstPopUpMenu = new PopupMenu(Context, Menu);
                    foreach (string s in popupMenuItem)
                    {
                        FirstPopUpMenu.Menu.Add(s);
                    }

                    Menu.Click += delegate
                    {
                        FirstPopUpMenu.Show();

                    };
                }

            }

            // Erstelle Header-Layout, das Header-TextView, Space und Menu enthält
            LinearLayout header = new LinearLayout(Context);
            lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, headerHeight);
            header.Orientation = Android.Widget.Orientation.Horizontal;
            header.LayoutParameters = lp;
            header.SetBackgroundColor(headerBackground);
            header.AddView(HeaderTextView);
            header.AddView(space);
            if (popupMenuItem2 != null)
            {
                header.AddView(Menu2);
            }
            if (popupMenuItem != null)
            {
                header.AddView(Menu);
            }

            // Erstelle horizontaler Scroll-View
            HorizontalScrollView hv = new HorizontalScrollView(Context);
            lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            hv.LayoutParameters = lp;
            hv.FillViewport = true;
            // Erstelle Liste, die alle Spielerdaten anzeigt
            ListView list = new ListView(Context);
            // Inside a scroll view the list is sized for every row plus one at 40 dp each, so 10
            // rows at density 2 give 11 * 80 = 880 px. Otherwise lp is replaced with the column
            // row's parameters, and that same object is later given to the list as well.
            lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            lp.Weight = 1f;
            LinearLayout tableName = null;
            TextViewList = null;
            if (insideScrollView)
            {
                lp.Height = (item.Count + 1) * Convert.ToInt32(40*Component.DP);
            }
            else
            {
                // The per-type code below indexes fixed positions, so listItem needs at least 2
                // entries, 3 for Scouting, 5 for RosterMove, 6 for FreeAgent and 7 for Trade.
                TextViewList = new List<TextView>();
                tableName = new LinearLayout(Context);
                lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                tableName.LayoutParameters = lp;
                tableName.SetBackgroundColor(new Color(224,224,224));
                
                tableName.Orientation = Android.Widget.Orientation.Horizontal;
                foreach (string s in listItem)
                {
                    TextView tv = new TextView(Context);
                    tv.Text = s;
                    tv.SetTypeface(null, TypefaceStyle.Bold);


                    TextViewList.Add(tv);

                }

                // Column widths are fractions of the full screen width in pixels, not of the card.
                // Convert.ToInt16 rounds to the nearest integer and throws OverflowException above
                // 32767.
                float width = context.Resources.DisplayMetrics.WidthPixels;
                
                TextViewList[0].SetPadding(0,(int)Convert.ToInt16(10*Component.DP), 0,(int)Convert.ToInt16(10*Component.DP));
                TextViewList[1].SetPadding(0,(int)Convert.ToInt16(10*Component.DP), 0,(int)Convert.ToInt16(10*Component.DP));
                TextViewList[0].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;

                float n = 0f;

                // The first column takes 5% of the width and the second 25%. The remaining 70% is
                // split evenly as minimum widths over the other columns, so 9 titles give n = 10
                // and each of the 7 remaining columns gets at least 10% of the screen.
                if(tableType==DataTableType.Goalie||tableType==DataTableType.Player||tableType==DataTableType.PlayerHistory || tableType == DataTableType.Team || tableType == DataTableType.TeamHistory)
                {
                    n= 70f / (listItem.Length - 2);
                    TextViewList[0].SetWidth((int)(Convert.ToInt16(width * 0.05f)));
                    TextViewList[1].SetWidth((int)(Convert.ToInt16(width * 0.25f)));

                    for (int i = 2; i < TextViewList.Count; i++)
                    {
                        TextViewList[i].SetMinWidth(Convert.ToInt32((width * n) / 100));
                        TextViewList[i].SetPadding(0, (int)Convert.ToInt16(10*Component.DP), (int)Convert.ToInt16(18 * Component.DP), (int)Convert.ToInt16(10 * Component.DP));
                        TextViewList[i].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    }

                }

                // Fixed shares of 20, 10, 10, 20, 15 and 25 percent of the screen, with every
                // column centred.
                if (tableType == DataTableType.FreeAgent)
                {
                    TextViewList[0].SetWidth((int)(Convert.ToInt16(width * 0.2f)));
                    TextViewList[1].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[2].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[3].SetWidth((int)(Convert.ToInt16(width * 0.2f)));
                    TextViewList[4].SetWidth((int)(Convert.ToInt16(width * 0.15f)));
                    TextViewList[5].SetWidth((int)(Convert.ToInt16(width * 0.25f)));
                    TextViewList[0].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    for (int i=0;i<TextViewList.Count;i++)
                    {
                        TextViewList[i].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    }
                }

                // The first three columns take 10%, 30% and 10%, with the third left-aligned. The
                // remaining 50% is split as minimum widths over the rest, so 8 titles give n = 10
                // per column.
                if (tableType == DataTableType.Scouting)
                {
                    n = 50f / (listItem.Length-3);
                    TextViewList[0].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[1].SetWidth((int)(Convert.ToInt16(width * 0.3f)));
                    TextViewList[2].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[2].Gravity = GravityFlags.Left;

                    for (int i = 3; i < TextViewList.Count; i++)
                    {
                        TextViewList[i].SetMinWidth(Convert.ToInt32((width * n) / 100));
                        TextViewList[i].SetPadding(0, (int)Convert.ToInt16(10 * Component.DP), (int)Convert.ToInt16(18 * Component.DP), (int)Convert.ToInt16(10 * Component.DP));
                        TextViewList[i].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    }

                }

                // The first column is a fixed 55 dp plus 10 px, and the other six share the
                // remaining width in 10/10/10/30/10/30 percent. At a width of 1080 and density 2,
                // the first column is 120 px and the others are 96 px or 288 px.
                if (tableType == DataTableType.Trade)
                {
                    float firstColumnWidth = 55 * Component.DP + 10;
                    TextViewList[0].SetWidth((int)(Convert.ToInt16(firstColumnWidth)));
                    TextViewList[1].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.1f)));
                    TextViewList[2].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.1f)));
                    TextViewList[3].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.1f)));
                    TextViewList[4].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.3f)));
                    TextViewList[5].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.1f)));
                    TextViewList[6].SetWidth((int)(Convert.ToInt16((width - firstColumnWidth) * 0.3f)));
                    for (int i = 1; i < 7; i++)
                    {
                        TextViewList[i].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    }
                }


                // Shares of 30, 10, 10, 25 and 25 percent of the screen, with all five columns
                // centred.
                if(tableType == DataTableType.RosterMove)
                {
                    TextViewList[0].SetWidth((int)(Convert.ToInt16(width * 0.3f)));
                    TextViewList[1].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[2].SetWidth((int)(Convert.ToInt16(width * 0.1f)));
                    TextViewList[3].SetWidth((int)(Convert.ToInt16(width * 0.25f)));
                    TextViewList[4].SetWidth((int)(Convert.ToInt16(width * 0.25f)));
                    TextViewList[0].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    TextViewList[1].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    TextViewList[2].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    TextViewList[3].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                    TextViewList[4].Gravity = GravityFlags.Center | GravityFlags.CenterVertical;
                }
                // A view that has not yet been laid out reports a Height of 0, so the top padding
                // here is the list's existing padding. The bottom padding equals the header
                // height.
                list.SetPadding(list.PaddingLeft, TextViewList[0].Height +list.PaddingTop, list.PaddingRight, headerHeight);
                foreach (TextView headerCell in TextViewList)
                {
                    tableName.AddView(headerCell);
                }
            }

            list.LayoutParameters = lp;
            list.DividerHeight = 0;

            // Blocking descendant focus keeps row clicks going to the list even when row views
            // contain focusable children.
            list.DescendantFocusability = DescendantFocusability.BlockDescendants;
            list.Visibility = ViewStates.Visible;
            
            hv.AddView(list);

            cv.AddView(hv);

            // Erstelle ein Layout, dass den Header und die ListView enthält
            LinearLayout totalLayout = new LinearLayout(Context);
            totalLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            totalLayout.Orientation = Android.Widget.Orientation.Vertical;
            totalLayout.AddView(header);
            if (!insideScrollView)
            {
                totalLayout.AddView(tableName);
            }
            


            cv.AddView(totalLayout);
            Layout.AddView(cv);
            // headerHeight is 64 dp in pixels, and totalLayout's height is WrapContent, which is
            // -2. The top padding is therefore 64 dp + 40 dp - 2 px, which at density 2 is 128 - 2
            // + 80 = 206 px.
            hv.SetPadding(0, header.LayoutParameters.Height+totalLayout.LayoutParameters.Height+Convert.ToInt32(40*Component.DP),0,0);
            Listview = list;
            // Every later method casts Listview.Adapter back to this ResponsibleListView type.
            adapter = new ResponsibleListView(Context, item,listItem,type,tableType,view);
            Listview.Adapter = adapter;
            if (clickable)
            {
                Listview.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
                {
                };
                Listview.ItemLongClick += delegate (object sender, AdapterView.ItemLongClickEventArgs e)
                {
                };
            }

        }

        public void SetIcon(int index, string icon)
        {
        }


        #region Inherited Methods
        public override void Update()
        {
        }

        public void SetHeaderText(string text)
        {
            HeaderTextView.Text = text;
        }

        /// <summary>
        /// Inserts a one-element row at index 0 of the caller's list, changing that list. OrderBy
        /// treats any first row of length 1 as this marker and keeps it first. Clearing Initialised
        /// and reassigning the adapter makes the list rebind to the new rows.
        /// </summary>
        public void SetItems(List<string[]> items)
        {
            items.Insert(0, new string[] { "-500" });

            ResponsibleListView adapter = Listview.Adapter as ResponsibleListView;
            adapter.Initialised = false;
            adapter.mItems = items;
            Listview.Adapter = adapter;
        }

        // Verwendung dieser Variable für die Feststellung der aktuellen Sortierung
        bool[] orderedArray;

        /// <summary>
        /// Sorts the rows currently shown in mItems, not the full Data set, by the column at index,
        /// using the comparison chosen by order. It then flips that column's toggle, so a first
        /// call on column 3 sorts ascending and a second call sorts descending.
        /// </summary>
        public void OrderBy(int index, Order order)
        {
            ResponsibleListView adapter = Listview.Adapter as ResponsibleListView;
            List<string[]> sorted = null;
            // A first row of length 1, such as the one SetItems inserts, is lifted out so it is
            // not compared. It is put back at the top before the sorted rows are installed.
            string[] marker = adapter.mItems.Count > 0 && adapter.mItems[0].Length == 1 ? adapter.mItems[0] : null;
            List<string[]> rows = marker != null ? adapter.mItems.Skip(1).ToList() : adapter.mItems;
            if (order == Order.String)
            {
                if (orderedArray[index])
                {
                    // String order ignores the first three characters of each cell. A cell shorter
                    // than 3 characters makes Remove throw ArgumentOutOfRangeException.
                    sorted = rows.OrderByDescending(x => x[index].Remove(0, 3)).ToList();
                }
                else
                {
                    sorted = rows.OrderBy(x => x[index].Remove(0, 3)).ToList();
                }
            }
            else if (order == Order.Potential)
            {
                if (orderedArray[index])
                {
                    // Potential order compares the key that Link.GetPotentialOrder returns for
                    // each cell.
                    sorted = rows.OrderByDescending(x => Link.GetPotentialOrder(x[index])).ToList();
                }
                else
                {
                    sorted = rows.OrderBy(x => Link.GetPotentialOrder(x[index])).ToList();

                }
            }
            else if (order == Order.Number)
            {
                if (orderedArray[index])
                {
                    // Number order parses each cell with Convert.ToInt32, so a cell that is not an
                    // integer string throws FormatException.
                    sorted = rows.OrderByDescending(x => Convert.ToInt32(x[index])).ToList();
                }
                else
                {
                    sorted = rows.OrderBy(x => Convert.ToInt32(x[index])).ToList();

                }
            }
            else
            {
                if (orderedArray[index])
                {
                    // Any other order compares the raw cell strings with the default string
                    // comparer.
                    sorted = rows.OrderByDescending(x => (x[index])).ToList();
                }
                else
                {
                    sorted = rows.OrderBy(x => (x[index])).ToList();

                }
            }

            orderedArray[index] = !orderedArray[index];

            foreach (string[] s in sorted)
            {
                // Writes each sorted row's sort key and first column to the console.
                System.Console.WriteLine(s[index] + " " + s[0]);
            }
            adapter.Initialised = false;
            if (marker != null) sorted.Insert(0, marker);
            adapter.mItems = sorted;
            Listview.Adapter = adapter;
        }

        /// <summary>
        /// Applies the condition to each row of the adapter's Data rather than to the shown mItems.
        /// Filters therefore do not stack, and each call starts again from Data.
        /// </summary>
        public void FilterBy(Func<string[], bool> condition)
        {
            ResponsibleListView adapter = Listview.Adapter as ResponsibleListView;
            List<string[]> filtered = adapter.Data.Where(condition).ToList();

            adapter.Initialised = false;
            adapter.mItems = filtered;
            Listview.Adapter = adapter;
        }

        /// <summary>
        /// Shows a new list holding every row of Data, which removes the effect of an earlier
        /// FilterBy.
        /// </summary>
        public void FilterByData()
        {
            ResponsibleListView adapter = Listview.Adapter as ResponsibleListView;
            List<string[]> filtered = adapter.Data.ToList();

            adapter.Initialised = false;
            adapter.mItems = filtered;
            Listview.Adapter = adapter;
        }

        /// <summary>
        /// Passes the highlight settings to the adapter and clears Initialised. Unlike the other
        /// methods, it does not reassign Listview.Adapter.
        /// </summary>
        public void Highlights(List<string> ls, int horiPos, Android.Graphics.Color c, Android.Graphics.Color t)
        {
            ResponsibleListView adapter = Listview.Adapter as ResponsibleListView;
            adapter.Initialised = false;
            adapter.SetHighlighted(ls,horiPos,c,t);
        }

        public void SetIconClick(string function,string switchText, Skater s)
        {

        }
        #endregion
    }
}
