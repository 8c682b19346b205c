/*
 * An AppCompat text view that, with a wrap_content width, trims its measured width to its widest
 * laid-out line plus compound padding. This keeps wrapped text from leaving an empty band at the
 * side.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using static System.Math;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.WrapWidthTextView")]
    public class WrapWidthTextView : AppCompatTextView
    {
        protected WrapWidthTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WrapWidthTextView(Context context) : base(context)
        {
        }

        public WrapWidthTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WrapWidthTextView(Context context, IAttributeSet attrs, int defStyleAttr) : 
            base(context, attrs, defStyleAttr)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            // Other width modes keep the base measurement.
            if (LayoutParameters.Width == ViewGroup.LayoutParams.WrapContent)
            {
                var textViewLayout = Layout;
                // Layout can be missing before the text has been laid out; the base size stands in
                // that case.
                if (textViewLayout != null)
                {
                    // For example, lines of 180.4 and 150 px with paddings of 16 and 16 give 181 +
                    // 32 = 213.
                    int width = (int)Ceiling(GetMaxLineWidth(textViewLayout)) + CompoundPaddingLeft + CompoundPaddingRight;
                    // The base height is kept unchanged.
                    int height = MeasuredHeight;

                    SetMeasuredDimension(width, height);
                }
            }
        }

        /// <summary>
        /// Widest line width in pixels, or 0 for a layout with no lines.
        /// </summary>
        private static float GetMaxLineWidth(Layout layout)
        {
            float width = 0;

            for (int i = 0; i < layout.LineCount; i++)
            {
                float lineWidth = layout.GetLineWidth(i);

                if (lineWidth > width)
                    width = lineWidth;
            }

            return width;
        }
    }
}
