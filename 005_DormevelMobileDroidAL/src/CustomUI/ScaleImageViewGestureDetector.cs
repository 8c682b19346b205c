/*
 * Handles gestures for a ScaleImageView, held by a weak reference so the listener does not keep
 * the view alive. A double tap zooms the view fully at the tap point and then calls Cutting on it;
 * if the view is gone the tap is not handled.
 */
using System;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class ScaleImageViewGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        System.WeakReference<ScaleImageView> weakRefScaleImageView;

        public ScaleImageViewGestureDetector(ScaleImageView imageView) : base()
        {
            this.weakRefScaleImageView = new System.WeakReference<ScaleImageView>(imageView);
        }

        public override bool OnDown(MotionEvent e)
        {
            // Claims every down event so the gesture detector goes on to report the double tap.
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            if (this.weakRefScaleImageView != null && this.weakRefScaleImageView.TryGetTarget(out ScaleImageView scaleImageView))
            {
                scaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
                scaleImageView.Cutting();
                return true;
            }
            else return false;
        }
    }
}
