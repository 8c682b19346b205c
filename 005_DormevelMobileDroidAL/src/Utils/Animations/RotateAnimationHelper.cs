/*
 * Builds RotateAnimation objects that spin around the view's center at a constant speed and repeat
 * without end.
 */
using Android.Views.Animations;

namespace Dormevel.Mobile.Droid.AL.Utils.Animations
{
    public static class RotateAnimationHelper
    {
        public static RotateAnimation GetRotateAnimation(int duration, int fromDegree, int toDegree)
        {
            // A 0.5 pivot relative to the view itself is its center. RepeatCount -1 repeats
            // forever, so the caller must stop the animation.
            var rotate = new RotateAnimation(fromDegree, toDegree, Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f)
            {
                Duration = duration,
                RepeatCount = -1,
                Interpolator = new LinearInterpolator()
            };

            return rotate;
        }

        public static RotateAnimation GetTurnoverAnimation(int duration = 1000, bool clockWise = true)
        {
            int from = 0, to = 0;

            // A clockwise turn runs from 0 to 360 degrees, and a counter-clockwise turn runs from
            // 360 to 0.
            if (clockWise)
                to = 360;
            else
                from = 360;

            return GetRotateAnimation(duration, from, to);
        }
    }
}
