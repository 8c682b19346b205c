/*
 * Watches touches on a RecyclerView and raises OutsideRecyclerTouchHandler when a touch lands on
 * empty space rather than on any child item. Touches on a child return false from
 * OnInterceptTouchEvent, so they pass through to the items. Touches outside a child return true,
 * which claims the gesture; RecyclerView then sends the rest of it to OnTouchEvent, which does
 * nothing here.
 */
using System;
using Android.Views;
using Android.Views.InputMethods;
using AndroidX.RecyclerView.Widget;
using Object = Java.Lang.Object;

namespace Dormevel.Mobile.Droid.AL.Listeners
{
    [Obsolete( "Unused" )]
    public class OutsideRecyclerChildsTouchListener : Object, RecyclerView.IOnItemTouchListener
    {
        public event Action OutsideRecyclerTouchHandler;
        public OutsideRecyclerChildsTouchListener(Action outsideRecyclerTouchHandler)
        {
            OutsideRecyclerTouchHandler += outsideRecyclerTouchHandler;
        }
        public bool OnInterceptTouchEvent(RecyclerView recyclerView, MotionEvent motionEvent)
        {
            View child = recyclerView.FindChildViewUnder(motionEvent.GetX(), motionEvent.GetY());
            if (child != null)
            {
                return false;
            }
            OnOutsideRecyclerTouchHandler();
            return true;
        }

        protected virtual void OnOutsideRecyclerTouchHandler()
        {
            OutsideRecyclerTouchHandler?.Invoke();
        }

        public void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        public void OnTouchEvent(RecyclerView recyclerView, MotionEvent @event) { }
    }
}
