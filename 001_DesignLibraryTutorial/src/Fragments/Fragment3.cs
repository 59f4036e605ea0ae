/*
 * Fills the third page view for the Lineup, TeamStanding, Draft and Debug screens. OnCreateView
 * inflates the Page3 layout into LaView and calls Push right away. Push resets the view's position
 * and picks a LayoutFactory builder by MainActivity.ActivePage.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using DesignLibrary_Tutorial.Fragments;
using Android.Support.V4.App;
using Java.Lang;


namespace DesignLibrary_Tutorial.Fragments
{
    public class Fragment3 : Android.Support.V4.App.Fragment
    {
        public View LaView;

        private LinearLayout Layout { get; set; }

        public int FragmentId { get; set; }


        public override void OnCreate(Bundle savedInstanceState)
        {

            FragmentId = 3;
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            LaView = inflater.Inflate(Resource.Layout.Page3, container, false);

            Push();

            return LaView;
        }

        /// <summary>
        /// Unlike Fragment2, there is no shared fallback view here, so Push does nothing until this
        /// instance has inflated its own view.
        /// </summary>
        public void Push()
        {
            if (LaView != null)
            {
                LaView.SetY(0);
                if (MainActivity.ActivePage == Enum.Page.Lineup)
                {
                    LayoutFactory.GetLineupTeam(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.TeamStanding)
                {
                    LayoutFactory.GetTeamStanding3(LaView);
                }
                else if (MainActivity.ActivePage == Enum.Page.Draft)
                {
                    // On the Draft page, the third page shows the trade view with the same false
                    // flag that Fragment1 uses for the Trade page. Debug below does the same.
                    LayoutFactory.GetTrade(LaView, false);
                }
                else if (MainActivity.ActivePage == Enum.Page.Debug)
                {
                    LayoutFactory.GetTrade(LaView, false);
                }
            }
        }

    }
}
