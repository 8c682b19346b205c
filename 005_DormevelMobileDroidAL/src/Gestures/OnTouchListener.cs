/*
 * Passes every touch event on the view it is attached to into a gesture detector, so gesture
 * listeners such as the swipe listener receive them; the detector's return value decides whether
 * the touch is consumed.
 */
using System;
using Android.Views;
using AndroidX.Core.View;
using Object = Java.Lang.Object;
namespace Dormevel.Mobile.Droid.AL.Gestures
{
    public class OnTouchListener : Object, View.IOnTouchListener
    {
        private GestureDetectorCompat _detector;
        public OnTouchListener(GestureDetectorCompat detector)
        {
            _detector = detector;
        }
        public bool OnTouch(View v, MotionEvent e)
        {
            return _detector.OnTouchEvent(e);
        }
    }
}
