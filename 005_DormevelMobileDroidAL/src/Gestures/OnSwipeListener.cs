/*
 * Turns a fling gesture into one of four compass directions and raises OnSwipe with it. OnFling
 * takes the start and end points of the fling, getAngle converts them into an angle in degrees,
 * and the DirectionUtils extension sorts that angle into Up, Right, Down or Left.
 */
using System;
using Android.Views;
using Android.Views.InputMethods;
using static Android.Views.GestureDetector;
using Math = System.Math;

namespace Dormevel.Mobile.Droid.AL.Gestures
{
    public class OnSwipeListener : SimpleOnGestureListener
    {
        public event EventHandler<Direction> OnSwipe;

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            float x1 = e1.GetX();
            float y1 = e1.GetY();
            float x2 = e2.GetX();
            float y2 = e2.GetY();
            var direction1 = getDirection(x1, y1, x2, y2);
            // Returning true tells the gesture detector that every fling is consumed, whether or
            // not anyone is subscribed to OnSwipe.
            OnSwipe?.Invoke(this, direction1);
            return true;
        }

        public Direction getDirection(float x1, float y1, float x2, float y2)
        {
            var angle = getAngle(x1, y1, x2, y2);
            return angle.GetDirection();
        }

        public double getAngle(float x1, float y1, float x2, float y2)
        {
            // Atan2 gets y1 - y2 because screen y grows downward, so an upward swipe gives a
            // positive angle; adding π and later 180° then taking % 360 maps (-180°, 180°] onto
            // [0°, 360°). For example, (0,100) to (0,0) gives Atan2(100, 0) = π/2, then 3π/2 rad,
            // then 270 + 180 = 450, and 450 % 360 = 90, which is Up.
            var rad = Math.Atan2(y1 - y2, x2 - x1) + Math.PI;
            return (rad * 180 / Math.PI + 180) % 360;
        }
    }

    public static class DirectionUtils
    {
        /// <summary>
        /// Each range includes its lower edge and excludes its upper edge, so exactly 45° is Up and
        /// exactly 135° falls through to Left. Left covers [135, 225) and also any angle that no
        /// earlier check catches.
        /// </summary>
        public static Direction GetDirection(this double angle)
        {
            if (InRange(angle, 45, 135))
            {
                return Direction.Up;
            }

            if (InRange(angle, 0, 45) || InRange(angle, 315, 360))
            {
                return Direction.Right;
            }

            if (InRange(angle, 225, 315))
            {
                return Direction.Down;
            }

            return Direction.Left;
        }

        private static bool InRange(double angle, float init, float end)
        {
            return angle >= init && angle < end;
        }
    }
}
