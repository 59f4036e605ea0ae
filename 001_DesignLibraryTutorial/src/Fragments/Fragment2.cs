/*
 * Fills the second page view for the few screens that use more than one page: Lineup,
 * TeamStanding, Draft and Debug. OnCreateView inflates the Page2 layout, stores it in both LaView
 * and MainActivity.ViewFragment2, then calls Push. Push resets the view's position and picks a
 * LayoutFactory builder by MainActivity.ActivePage. When this instance has no view of its own,
 * Push falls back to the view stored in MainActivity.ViewFragment2.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Support.V4.Widget;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Android.Support.Design.Widget;
using Android.Graphics;
using Java.Lang;
using Android.Content;
using DesignLibrary_Tutorial.ListViews;
using Android.Support.V4.App;

namespace DesignLibrary_Tutorial.Fragments
{
    public class Fragment2 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Null until OnCreateView runs on this instance.
        /// </summary>
        public View LaView;

        LinearLayout Layout { get; set; }

        public int FragmentId { get; set; }


        public override void OnCreate(Bundle savedInstanceState)
        {
            
            FragmentId = 2;
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            LaView = inflater.Inflate(Resource.Layout.Page2, container, false);
            if (LaView != null)
            {
                // Publishing the view lets Push on an instance without its own view still reach
                // the last inflated Page2 view.
                MainActivity.ViewFragment2 = LaView;
            }
            Push();
            return LaView;
        }




        /// <summary>
        /// Both branches run the same page dispatch. They differ only in which view is used: this
        /// instance's own view, or the shared one from MainActivity. Pages other than the four
        /// listed only get the position reset.
        /// </summary>
        public void Push()
        {
            if (LaView != null)
            {
                LaView.SetY(0);
                if (MainActivity.ActivePage == Enum.Page.Lineup)
                {
                    LayoutFactory.GetLineupDefense(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.TeamStanding)
                {
                    LayoutFactory.GetTeamStanding2(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Draft)
                {
                    LayoutFactory.GetDraft2(2, LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Debug)
                {
                    // Debug fills this page exactly like Draft, using page number 2.
                    LayoutFactory.GetDraft2(2, LaView);
                }
            }
            else
			{
                // Copies the shared view into LaView, so later calls on this instance take the
                // first branch.
                LaView = MainActivity.ViewFragment2;
                LaView.SetY(0);
                if (MainActivity.ActivePage == Enum.Page.Lineup)
                {
                    LayoutFactory.GetLineupDefense(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.TeamStanding)
                {
                    LayoutFactory.GetTeamStanding2(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Draft)
                {
                    LayoutFactory.GetDraft2(2, LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Debug)
                {
                    LayoutFactory.GetDraft2(2, LaView);
                }
            }
        }
    }
}
