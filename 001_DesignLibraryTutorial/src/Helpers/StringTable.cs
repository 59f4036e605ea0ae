/*
 * Holds the state of a string table shown in a RecyclerView. StringList keeps the source rows in
 * Data and a working list in Items, which indexing, Count and Columns read, alongside optional
 * per-row styling lists that callers fill in. StringHolder wraps each row view and forwards taps
 * and long presses to callbacks supplied by the adapter, passing the row position.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Helpers
{
    public partial class StringList
    {
        public GravityFlags[] ContentGravity { get; set; }

        public List<string[]> Data { get; set; }
        public List<string[]> Items { get; set; }

        public int[] Width { get; set; }

        public List<string[]> Misc { get; set; }
        public List<int> Id { get; set; }

        public List<int> IdOriginal { get; set; }

        public List<object[]> Chip { get; set; }

        public List<object[]> ChipFilter { get; set; }
        public List<int> ValueBar { get; set; }

        public List<object[]> CustomBackgroundColor { get; set; }
        public List<object[]> CustomFontWeight { get; set; }
        public List<object[]> CustomTextColor { get; set; }
        public List<object[]> CustomWidth { get; set; }
        public List<object[]> CustomIconWidth { get; set; }

        public List<object[]> Icon { get; set; }

        public List<object[]> IconFilter { get; set; }

        public List<int> BoldRow { get; set; }

        public List<int> Selected { get; set; }

        public List<int> SelectedOriginal { get; set; }

        /// <summary>
        /// Only Data, Items and the Selected, SelectedOriginal and BoldRow lists are set up here;
        /// every other list property stays null until a caller assigns it.
        /// </summary>
        public StringList(List<string[]> data)
        {
            this.Data = data;
            // ToList makes a separate list, so filtering or reordering Items leaves Data intact,
            // though both lists share the same row arrays.
            Items = Data.ToList();
            Selected = new List<int>();
            SelectedOriginal = new List<int>();
            BoldRow = new List<int>();
        }

        public int Count => Items.Count;


        /// <summary>
        /// Reads the length of the first row, so an empty table throws here.
        /// </summary>
        public int Columns => Items[0].Length;

        public string[] this[int i] => Items[i];

        /// <summary>
        /// Makes two independent copies, so Id can be changed while IdOriginal keeps the order
        /// passed in.
        /// </summary>
        public void SetId(List<int> ids)
        {
            Id = ids.ToList();
            IdOriginal = ids.ToList();
        }
    }



    public class StringHolder : RecyclerView.ViewHolder
    {
        public LinearLayout Layout { get; set; }

        public StringHolder(View itemView, System.Action<int> click, System.Action<int> longClick) : base(itemView)
        {
            // Throws if the row view is not a LinearLayout.
            Layout = (LinearLayout)itemView;
            // Position is read when the tap happens, not when the holder is made, so a recycled
            // holder reports its current row.
            itemView.Click += (sender, e) => click(this.Position);
            itemView.LongClick += (sender, e) => longClick(this.Position);
        }
    }
}
