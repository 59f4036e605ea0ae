/*
 * A LinearLayout that always measures itself as a square, sized from the width and height its
 * parent offers, so logos and avatars placed in it keep equal sides.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace DesignLibrary_Tutorial.Material
{
    class SquareLayout : LinearLayout
    {
        public SquareLayout(Context context) : base(context) { }

        public SquareLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SquareLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected SquareLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Takes the smaller offered side. If that is 0, as when one spec offers no size, it
            // uses the larger side instead, so a width of 300 with a height of 0 gives 300 by 300.
            int size = Math.Min(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
            if (size == 0)
            {
                size = Math.Max(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
            }
            // Both specs are passed as Exactly, so the children are measured against a fixed
            // square.
            base.OnMeasure(MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly));
        }
    }
}
