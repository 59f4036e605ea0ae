/*
 * Holds the views of a circular progress indicator. Update writes one percentage both into the
 * bar's progress and into the Value label as plain digits, so 42 is shown as "42". ProgressBar and
 * Value must be assigned before Update is called.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Material
{
    public partial class CircularProgressBar
    {
        #region Properties
        public float DP { get; set; }

        RelativeLayout Layout { get; set; }
        ProgressBar ProgressBar { get; set; }
        TextView Value { get; set; }

        public TextView Description { get; set; }
        #endregion

        #region Methods
        public void Update(int percent)
        {
            ProgressBar.Progress = percent;
            Value.Text = percent.ToString();
        }
        #endregion
    }
}
