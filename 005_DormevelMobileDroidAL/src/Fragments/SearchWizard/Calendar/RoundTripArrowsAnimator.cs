/*
 * Swaps an arrow image with a two-stage animation. First the view slides up 50 pixels while fading
 * out over 200 ms. Then OnAnimationEnd moves it 50 pixels below its place, sets the new image, and
 * slides it back while fading in. The animator listens to the first stage only and clears the
 * listener for the second, so the end of the second stage does not start the cycle again.
 * OnAnimationCancel puts the view back at its resting position at full opacity.
 */
using Android.Animation;
using Android.Views.Animations;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class RoundTripArrowsAnimator : Java.Lang.Object, Animator.IAnimatorListener
    {
        private ImageView _arrowView;
        public int _newImageResourceId;

        private float translationDistance => 50f;
        private long animationDuration => 200;

        private DecelerateInterpolator _interpolator;

        public RoundTripArrowsAnimator()
        {
            _interpolator = new DecelerateInterpolator(2);
        }

        public void ChangeImageTo(ImageView arrowView, int resourceId)
        {
            _arrowView = arrowView;
            _newImageResourceId = resourceId;

            _arrowView
                .Animate()
                .TranslationY(-1f * translationDistance)
                .Alpha(0)
                .SetDuration(animationDuration)
                .SetInterpolator(_interpolator)
                .SetListener(this)
                .Start();
        }

        public void OnAnimationCancel(Animator animation)
        {
            _arrowView.TranslationY = 0;
            _arrowView.Alpha = 1;
        }

        public void OnAnimationEnd(Animator animation)
        {
            _arrowView.TranslationY = translationDistance;
            _arrowView.SetImageResource(_newImageResourceId);

            _arrowView
                .Animate()
                .TranslationY(0)
                .Alpha(1)
                .SetDuration(animationDuration)
                .SetInterpolator(_interpolator)
                .SetListener(null)
                .Start();
        }

        public void OnAnimationRepeat(Animator animation)
        {

        }

        public void OnAnimationStart(Animator animation)
        {

        }
    }
}
