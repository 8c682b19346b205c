/*
 * A ViewPager that ignores all touch input, so pages change only when code sets the current item.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Util;
using AndroidX.ViewPager.Widget;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context)
            : base(context)
        {
        }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        protected NonSwipeableViewPager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Returning false lets touches reach the page's own views instead of being taken as a
        /// swipe.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }
    }
}
