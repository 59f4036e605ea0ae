/*
 * Lays out two team cards side by side in one horizontal row and appends that row to a given
 * layout. Each card is a 400 px column made of a 300 px block painted in the team's colour and a
 * 100 px white strip with the city name in bold capitals. The first team is required; the second
 * may be null, in which case its card is built without colour or text and then hidden. Build uses
 * View only for its context and keeps the two card layouts in public properties.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial.Material
{
    class DualCard
    {
        public int Selected;
        private View View { get; set; }
        public Team TeamOne { get; set; }
        public Team TeamTwo { get; set; }
        public LinearLayout LeftLayout { get; set; }
        public LinearLayout RightLayout { get; set; }
        /// <summary>
        /// view supplies the context for every widget created in Build; t1 is dereferenced there,
        /// while t2 may be null.
        /// </summary>
        public DualCard(View view, Team t1, Team t2)
        {
            View = view;
            TeamOne = t1;
            TeamTwo = t2;
        }
        public void Build(LinearLayout layout)
        {
            var infoLayout = new LinearLayout(View.Context);
            infoLayout.Orientation = Orientation.Horizontal;
            var param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            infoLayout.LayoutParameters = param;
            // With WeightSum 1 and zero widths, the children split the row 0.45, 0.1 and 0.45: on
            // a 1000 px row minus the 30 px side paddings (940 px) that is 423, 94 and 423 px.
            infoLayout.WeightSum = 1;
            infoLayout.SetPadding(30, 30, 30, 30);

            LeftLayout = new LinearLayout(View.Context, null, Resource.Attribute.flatCard);
            LeftLayout.Orientation = Orientation.Vertical;
            // Cards are 400 px tall to hold the 300 px colour block plus the 100 px label strip
            // stacked below it.
            param = new LinearLayout.LayoutParams(0, 400, 0.45f);
            LeftLayout.Elevation = 50;
            LeftLayout.LayoutParameters = param;
            LeftLayout.WeightSum = 1;

            var teamFirst = new LinearLayout(View.Context);
            teamFirst.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 300);
            teamFirst.LayoutParameters = param;
            teamFirst.WeightSum = 1;
            // Element 1 of the colour set returned for the team's ID fills the coloured block; the
            // second card uses the same index below.
            teamFirst.SetBackgroundColor(Link.GetTeamColor(TeamOne.ID)[1]);
            teamFirst.SetGravity(GravityFlags.Center);

            var firstBottomLayout = new LinearLayout(View.Context);
            firstBottomLayout.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 100);
            firstBottomLayout.LayoutParameters = param;
            firstBottomLayout.WeightSum = 1;
            firstBottomLayout.SetBackgroundColor(Color.White);
            firstBottomLayout.SetPadding(10, 0, 0, 0);
            firstBottomLayout.SetGravity(GravityFlags.CenterVertical);

            var textView = new TextView(View.Context);
            // ToUpper is called on City directly, so TeamOne and its City must both be set before
            // Build.
            textView.Text = TeamOne.City.ToUpper();
            textView.SetTextColor(Color.Black);
            textView.SetTypeface(textView.Typeface, TypefaceStyle.Bold);
            firstBottomLayout.AddView(textView);

            LeftLayout.AddView(teamFirst);
            LeftLayout.AddView(firstBottomLayout);



            var space = new LinearLayout(View.Context);
            space.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(0, 400, 0.1f);
            space.LayoutParameters = param;


            RightLayout = new LinearLayout(View.Context);
            RightLayout.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(0, 400, 0.45f);
            RightLayout.LayoutParameters = param;
            RightLayout.WeightSum = 1;


            var teamLast = new LinearLayout(View.Context);
            teamLast.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 300);
            teamLast.LayoutParameters = param;
            teamLast.WeightSum = 1;
            // This guard and the one at the label let a missing second team pass without a
            // dereference, while its card is still built and added.
            if (TeamTwo != null)
            {
                teamLast.SetBackgroundColor(Link.GetTeamColor(TeamTwo.ID)[1]);
            }
            teamLast.SetGravity(GravityFlags.Center);

            // Empty 200 by 200 px child, centred in the coloured block by its Center gravity.
            var team = new LinearLayout(View.Context);
            param = new LinearLayout.LayoutParams(200, 200);
            team.LayoutParameters = param;
            teamLast.AddView(team);

            var lastBottomLayout = new LinearLayout(View.Context);
            lastBottomLayout.Orientation = Orientation.Vertical;
            param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 100);
            lastBottomLayout.LayoutParameters = param;
            lastBottomLayout.WeightSum = 1;
            lastBottomLayout.SetBackgroundColor(Color.White);
            lastBottomLayout.SetPadding(10, 0, 0, 0);
            lastBottomLayout.SetGravity(GravityFlags.CenterVertical);

            var textView2 = new TextView(View.Context);
            if (TeamTwo != null)
            {
                textView2.Text = TeamTwo.City.ToUpper();
            }
            textView2.SetTextColor(Color.Black);
            textView2.SetTypeface(textView2.Typeface, TypefaceStyle.Bold);
            lastBottomLayout.AddView(textView2);

            RightLayout.AddView(teamLast);
            RightLayout.AddView(lastBottomLayout);

            infoLayout.AddView(LeftLayout);
            infoLayout.AddView(space);
            infoLayout.AddView(RightLayout);

            if (TeamTwo == null)
            {
                // Invisible hides the second card but keeps its 45% slot in the row, so the first
                // card keeps its position and width.
                RightLayout.Visibility = ViewStates.Invisible;
            }

            layout.AddView(infoLayout);

            RightLayout.Click += delegate
            {
            };

            LeftLayout.Click += delegate
            {
            };
        }
    }
}
