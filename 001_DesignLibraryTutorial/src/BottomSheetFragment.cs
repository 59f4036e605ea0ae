/*
 * Builds the content of a bottom sheet dialog in code: a vertical LinearLayout inside a
 * ScrollView, which one LayoutFactory sheet builder fills. The textOnly flag is stored in the
 * fragment's Arguments bundle, so OnCreateView reads it back even when Android recreates the
 * fragment through the parameterless constructor. When the flag is false, MainActivity.ActivePage
 * picks the sheet, and any page the switch does not list gets the calendar sheet.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial
{
    // The sheet the FAB (or a calendar day) opens: its content is the active page's bottom sheet.
    public class BottomSheetFragment : BottomSheetDialogFragment
    {
        private bool TextOnly { get; set; }

        /// <summary>
        /// Android recreates fragments through this constructor, so TextOnly is then known only
        /// from Arguments.
        /// </summary>
        public BottomSheetFragment()
        {
        }

        public BottomSheetFragment(bool textOnly)
        {
            TextOnly = textOnly;
            Bundle args = new Bundle();
            // Storing the flag in Arguments, and not only in the property, lets it survive
            // recreation of the fragment.
            args.PutBoolean("textOnly", textOnly);
            Arguments = args;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // If Arguments is null, as after the empty constructor with no bundle, TextOnly stays
            // false and the page switch decides the sheet.
            if (Arguments != null)
                TextOnly = Arguments.GetBoolean("textOnly");
            ScrollView scroll = new ScrollView(Activity);
            LinearLayout layout = new LinearLayout(Activity);
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            scroll.AddView(layout);

            // The text-only calendar sheet returns early, so the active page is never consulted in
            // that case.
            if (TextOnly)
            {
                LayoutFactory.CalendarTextBottomSheet(scroll, layout);
                return scroll;
            }

            switch (MainActivity.ActivePage)
            {
                // PlayerStats and PlayoffStats share one sheet builder by falling through to the
                // same case.
                case Enum.Page.PlayerStats:
                case Enum.Page.PlayoffStats:
                    LayoutFactory.PlayerStatsBottomSheet(scroll, layout);
                    break;
                case Enum.Page.RosterMove:
                    LayoutFactory.RosterMoveBottomSheet(scroll, layout);
                    break;
                case Enum.Page.Draft:
                    LayoutFactory.DraftBottomSheet(scroll, layout);
                    break;
                case Enum.Page.News:
                    LayoutFactory.NewsBottomSheet(scroll, layout);
                    break;
                case Enum.Page.Trade:
                    LayoutFactory.TradeBottomSheet(scroll, layout);
                    break;
                case Enum.Page.Retirement:
                    LayoutFactory.RetireStatsBottomSheet(scroll, layout);
                    break;
                // Any page not named above, the calendar page included, gets the full calendar
                // sheet.
                default:
                    LayoutFactory.CalendarBottomSheet(scroll, layout);
                    break;
            }
            return scroll;
        }
    }
}
