/*
 * A CoordinatorLayout behavior that shows its child while a nested-scrolling RecyclerView still
 * has more than a set pixel distance left to scroll. When less than that distance remains, it
 * hides the child. It accepts vertical nested scrolls. After each nested scroll step it measures
 * the distance remaining to the bottom and sets the child's visibility. The Register attribute
 * exposes the class to Java under the given name, so layout XML can create it through the
 * attribute-set constructor.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Java.Interop;

namespace Dormevel.Mobile.Droid.AL.Coordinator.Behaviors
{
    [Register("com.dormevel.ScrollAwareFABBehavior")]
    public class ScrollAwareFloatingButtonBehavior : CoordinatorLayout.Behavior
    {
        /// <summary>
        /// Distance from the bottom, in pixels, below which the child is hidden.
        /// </summary>
        private int _bottomOffset;

        public ScrollAwareFloatingButtonBehavior(Context context, int bottomOffsetDp) :
            base(context, null)
        {
            // Converts the dp argument to pixels using the screen density; for example, 80 dp at
            // density 2 gives 160 px.
            _bottomOffset = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, bottomOffsetDp,
                context.Resources.DisplayMetrics);
        }

        public ScrollAwareFloatingButtonBehavior(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            // The XML-inflated constructor uses a fixed 160 taken as raw pixels, with no density
            // conversion.
            _bottomOffset = 160;
        }
        
        public override bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes, int type)
        {
            // Returning true for vertical scrolls is what makes the layout send the later
            // OnNestedScroll calls to this behavior.
            return axes == ViewCompat.ScrollAxisVertical ||
                   base.OnStartNestedScroll(coordinatorLayout, child, directTargetChild, target, axes, type);
        }

        public override void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, 
            int dxUnconsumed, int dyUnconsumed,
            int type, int[] consumed)
        {
            base.OnNestedScroll(coordinatorLayout, child, target, dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, type, consumed);
            SetupFloatingButton(child, target);
        }

        private void SetupFloatingButton(Java.Lang.Object child, View target)
        {
            if (!(target is RecyclerView targetRecyclerView)) return;

            var verticalScrollOffset = targetRecyclerView.ComputeVerticalScrollOffset();
            // Scroll range minus the visible extent is the largest possible offset, so the
            // difference from the current offset below is the number of pixels left to scroll. For
            // example, range 3000, extent 1000 and offset 1500 leave 500. With a 160 offset, 500 -
            // 160 = 340 > 0, so the child is shown.
            var verticalScrollRange = targetRecyclerView.ComputeVerticalScrollRange() -
                                      targetRecyclerView.ComputeVerticalScrollExtent();

            var currentPosition = verticalScrollRange - verticalScrollOffset;

            // The behavior's child is expected to be a LinearLayout.
            var wrapper = child.JavaCast<LinearLayout>();

            if (currentPosition - _bottomOffset > 0)
            {
                wrapper.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible keeps the child's layout space, so hiding it does not reflow the
                // coordinator layout.
                wrapper.Visibility = ViewStates.Invisible;
            }
        }
    }
}
