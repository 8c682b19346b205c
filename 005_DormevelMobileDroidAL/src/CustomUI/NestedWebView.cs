/*
 * A WebView that takes part in AndroidX nested scrolling, so a scrolling parent can move together
 * with the page. OnTouchEvent turns vertical drags into deltas and offers them to the parent both
 * before and after the WebView scrolls. It also shifts a copy of each event by however far the
 * parent moved this view. The nested-scrolling members delegate to one NestedScrollingChildHelper.
 * The helper holds the parent link for a gesture that starts on Down and ends on Up or Cancel.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Webkit;
using AndroidX.Core.View;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class NestedWebView : Android.Webkit.WebView, INestedScrollingChild
    {

        /// <summary>
        /// Reference Y for the next drag delta. It is set on Down and adjusted whenever the parent
        /// moves this view in the window.
        /// </summary>
        private int mLastY;
        /// <summary>
        /// Filled by the parent dispatch calls; index 1 holds how far this view moved vertically in
        /// the window.
        /// </summary>
        private int[] mScrollOffset = new int[2];
        /// <summary>
        /// Index 1 receives how much of the offered vertical delta the parent used before the
        /// WebView scrolls.
        /// </summary>
        private int[] mScrollConsumed = new int[2];
        /// <summary>
        /// Total vertical shift applied to this gesture's events, reset on Down. It lets the
        /// WebView see coordinates as if it had not moved.
        /// </summary>
        private int mNestedOffsetY;
        private NestedScrollingChildHelper mChildHelper;

        public NestedWebView(Context context)
            : this(context, null)
        {
        }

        public NestedWebView(Context context, IAttributeSet attrs)
            : this(context, attrs, global::Android.Resource.Attribute.WebViewStyle)
        {
        }

        /// <summary>
        /// When false, OnTouchEvent returns false at once, so touches neither scroll the page nor
        /// reach a nested parent.
        /// </summary>
        public bool WebViewScrollingEnabled = true;

        public NestedWebView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            mChildHelper = new NestedScrollingChildHelper(this);
            NestedScrollingEnabled = true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {

            bool returnValue = false;

            if (!WebViewScrollingEnabled) return returnValue;

            // A copy is shifted and handed on, so the caller's event is left untouched.
            MotionEvent trackedEvent = MotionEvent.Obtain(e);
            MotionEventActions action = trackedEvent.ActionMasked;

            if (action == MotionEventActions.Down)
            {
                mNestedOffsetY = 0;
            }

            // Y is read before the shift, so deltas follow the real finger position.
            int eventY = (int)trackedEvent.GetY();
            trackedEvent.OffsetLocation(0, mNestedOffsetY);

            switch (action)
            {
                case MotionEventActions.Move:
                    // Positive when the finger moves up: mLastY 500 and eventY 480 give 20.
                    int deltaY = mLastY - eventY;

                    // The parent may take part of the delta first. If it consumes 15 of 20, 5
                    // remain for the WebView and the later DispatchNestedScroll.
                    if (DispatchNestedPreScroll(0, deltaY, mScrollConsumed, mScrollOffset))
                    {
                        deltaY -= mScrollConsumed[1];
                        mLastY = eventY - mScrollOffset[1];
                        trackedEvent.OffsetLocation(0, -mScrollOffset[1]);
                        mNestedOffsetY += mScrollOffset[1];
                    }

                    returnValue = base.OnTouchEvent(trackedEvent);

                    // The remaining deltaY is offered as unconsumed so the parent can scroll
                    // further. Any resulting window move is folded into the event offset and
                    // mLastY.
                    if (DispatchNestedScroll(0, mScrollOffset[1], 0, deltaY, mScrollOffset))
                    {
                        trackedEvent.OffsetLocation(0, mScrollOffset[1]);
                        mNestedOffsetY += mScrollOffset[1];
                        mLastY -= mScrollOffset[1];
                    }
                    break;

                case MotionEventActions.Down:
                    returnValue = base.OnTouchEvent(trackedEvent);
                    mLastY = eventY;
                    // Claims a nested-scrolling parent on the vertical axis for this gesture.
                    StartNestedScroll(ScrollAxis.Vertical);
                    break;

                case MotionEventActions.Cancel:
                case MotionEventActions.Up:
                    returnValue = base.OnTouchEvent(trackedEvent);
                    // Both Up and Cancel release the parent, so the next gesture starts fresh.
                    StopNestedScroll();
                    break;

                default:
                    returnValue = base.OnTouchEvent(trackedEvent);
                    break;
            }
            return returnValue;
        }

        // NestedScrollingChild

        public override bool NestedScrollingEnabled
        {
            get
            {
                return mChildHelper.NestedScrollingEnabled;
            }
            set
            {
                mChildHelper.NestedScrollingEnabled = value;
            }
        }

        public override bool StartNestedScroll(ScrollAxis axes)
        {
            return mChildHelper.StartNestedScroll((int)axes);
        }

        public override void StopNestedScroll()
        {
            mChildHelper.StopNestedScroll();
        }

        public override bool HasNestedScrollingParent
        {
            get
            {
                return mChildHelper.HasNestedScrollingParent;
            }
        }

        public override bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow)
        {
            return mChildHelper.DispatchNestedScroll(dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, offsetInWindow);
        }

        public override bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow)
        {
            return mChildHelper.DispatchNestedPreScroll(dx, dy, consumed, offsetInWindow);
        }

        public override bool DispatchNestedPreFling(float velocityX, float velocityY)
        {
            return mChildHelper.DispatchNestedPreFling(velocityX, velocityY);
        }

        public override bool DispatchNestedFling(float velocityX, float velocityY, bool consumed)
        {
            return mChildHelper.DispatchNestedFling(velocityX, velocityY, consumed);
        }
    }
}
