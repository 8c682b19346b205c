/*
 * Animates a view's background from one color to another and then back to the first color in a
 * second animator that starts when the first one ends.
 */
using Android.Animation;
using Android.Views;
using Color = Android.Graphics.Color;

namespace Dormevel.Mobile.Droid.AL.Utils.Animations
{
    public static class BackgroundColorAnimator
    {
        public static void AnimateBackgroundColor(this View view, int duration, Color fromColor, Color toColor, int fadeOutDuration = 0)
        {
            // ObjectAnimator drives the view's setBackgroundColor through the property name
            // "backgroundColor".
            var animation = ObjectAnimator.OfInt(view, "backgroundColor", fromColor, toColor);
            animation.SetDuration(duration);
            // ArgbEvaluator blends each color channel separately, so the animation does not
            // interpolate the packed integer.
            animation.SetEvaluator(new ArgbEvaluator());
            animation.AddListener(new AnimatorListenerActionHandler(null, () =>
            {
                // Removes the listener first, so the end callback does not run again if this
                // animator is restarted.
                animation.RemoveAllListeners();
                var arrgh = ObjectAnimator.OfInt(view, "backgroundColor", toColor, fromColor);
                // A fade-out duration of zero or less reuses the forward duration; for example,
                // (300, fadeOutDuration 0) runs back over 300 ms.
                arrgh.SetDuration(fadeOutDuration <= 0 ? duration : fadeOutDuration);
                arrgh.SetEvaluator(new ArgbEvaluator());
                arrgh.Start();
            }, null));
            animation.Start();
        }
    }
}
