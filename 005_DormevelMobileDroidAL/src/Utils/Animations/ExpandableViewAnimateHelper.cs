/*
 * Extension methods that animate a view's height open or closed, and its opacity in or out. Each
 * one drives a ValueAnimator and writes every frame's value to LayoutParameters.Height or Alpha.
 * Height frames call RequestLayout so the new height takes effect. For heights, -1 selects a
 * default: expanding starts at 1 px and ends at the view's natural height for its parent's width,
 * and collapsing ends at 1 px. End callbacks are attached only when given, and the listeners are
 * removed after they run.
 */
using System;
using Android.Animation;
using Android.Views;
using AndroidX.Core.View.Animation;

namespace Dormevel.Mobile.Droid.AL.Utils.Animations
{
    public static class ExpandableViewAnimateHelper
    {
        public static void ExpandHeight(this View view, int duration, int fromHeight = -1, int toHeight = -1, Action onAnimationEnd = null)
        {
            var from = fromHeight == -1 ? 1 : fromHeight;
            // Measuring the natural height needs the view's parent to be a View that has already
            // been laid out, because the parent's width is used.
            var to = toHeight == -1 ? CalculateTargetHeight(view) : toHeight;

            // The view is made visible before the animation, so it can take part in layout while
            // it grows.
            view.Visibility = ViewStates.Visible;
            view.LayoutParameters.Height = fromHeight;

            var valueAnimator = ValueAnimator.OfInt(from, to);
            valueAnimator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                view.LayoutParameters.Height = (int)e.Animation.AnimatedValue;
                view.RequestLayout();
            };

            valueAnimator.SetDuration(duration);
            // Both height animations use the same ease-in-out cubic Bezier curve with control
            // points (0.77, 0) and (0.175, 1).
            valueAnimator.SetInterpolator(PathInterpolatorCompat.Create(0.77f, 0, 0.175f, 1));
            if (onAnimationEnd != null)
                valueAnimator.AddListener(new AnimatorListenerActionHandler(null, () =>
                {
                    onAnimationEnd();
                    // The listeners are removed after the callback, so it fires once for this
                    // animator.
                    valueAnimator.RemoveAllListeners();
                }, null));
            valueAnimator.Start();
        }

        public static void CollapseHeight(this View view, int duration, int toHeight = -1, Action onAnimationEnd = null)
        {
            var to = toHeight == -1 ? 1 : toHeight;
            // The collapse starts from MeasuredHeight, the result of the last measure pass, so the
            // view should already have been measured.
            var valueAnimator = ValueAnimator.OfInt(view.MeasuredHeight, to);
            valueAnimator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                view.LayoutParameters.Height = (int)e.Animation.AnimatedValue;
                view.RequestLayout();
            };

            valueAnimator.SetDuration(duration);
            valueAnimator.SetInterpolator(PathInterpolatorCompat.Create(0.77f, 0, 0.175f, 1));
            if (onAnimationEnd != null)
                valueAnimator.AddListener(new AnimatorListenerActionHandler(null, () =>
                {
                    onAnimationEnd();
                    valueAnimator.RemoveAllListeners();
                }, null));
            valueAnimator.Start();
        }

        public static void AnimateFadeIn(this View view, int duration)
        {
            var valueAnimator = ValueAnimator.OfFloat(0f, 1f);
            // Visibility is set before the animator starts, so the first alpha frames can be seen.
            view.Visibility = ViewStates.Visible;
            valueAnimator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                view.Alpha = (float)e.Animation.AnimatedValue;
            };
            valueAnimator.SetDuration(duration);
            valueAnimator.Start();
        }

        public static void AnimateFadeOut(this View view, int duration)
        {
            var valueAnimator = ValueAnimator.OfFloat(1f, 0f);
            valueAnimator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                var value = (float)e.Animation.AnimatedValue;
                view.Alpha = value;
            };

            valueAnimator.AddListener(new AnimatorListenerActionHandler(null, () =>
            {
                // At the end the view becomes Gone and gives up its layout space; its alpha stays
                // at 0, so a later fade-in starts from transparent.
                view.Visibility = ViewStates.Gone;
                valueAnimator.RemoveAllListeners();
            }, null));

            valueAnimator.SetDuration(duration);
            valueAnimator.Start();
        }

        static int CalculateTargetHeight(View view)
        {
            // The width is fixed to the parent's current width and the height is left unspecified,
            // so the result is the height the content needs at that width, for example wrapped
            // text on a 1080 px-wide parent.
            var widthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(((View)view.Parent).Width, MeasureSpecMode.Exactly);
            var heightMeasureSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            view.Measure(widthMeasureSpec, heightMeasureSpec);

            return view.MeasuredHeight;
        }
    }
}
