using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using System;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Utilities that provides methods and constants for easy work with screen parameters (size, dpi, etc...).
    /// </summary>
    public static class ScreenUtils
    {
        /// <summary>
        /// Get screen diagonal.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The screen diagonal.</returns>
        public static double GetScreenDiagonal(this Context context)
        {
            // The real metrics include system bars, so these are the full physical panel size, not
            // the app window.
            DisplayMetrics metrics = GetRealDisplayMetrics(context);
            // The diagonal is returned in inches. Example: 1080 px at 400 dpi by 1920 px at 400
            // dpi gives 2.7 by 4.8, a diagonal of about 5.51.
            float widthInches = metrics.WidthPixels / metrics.Xdpi;
            float heightInches = metrics.HeightPixels / metrics.Ydpi;
            double widthSquare = Math.Pow(widthInches, 2);
            double heightSquare = Math.Pow(heightInches, 2);
            double diagonal = Math.Sqrt(widthSquare + heightSquare);
            return diagonal;
        }

        /// <summary>
        /// Get screen height in DPs.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The screen height in DPs.</returns>
        public static double GetScreenHeightInDPs(Context context)
        {
            DisplayMetrics metrics = GetRealDisplayMetrics(context);
            // The result is rounded to a whole number. Example: 2400 px at density 3 gives 800.
            double dps = Math.Round(metrics.HeightPixels / metrics.Density);
            return dps;
        }

        /// <summary>
        /// Get real physical metrics of the display.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The display metrics.</returns>
        private static DisplayMetrics GetRealDisplayMetrics(Context context)
        {
            DisplayMetrics metrics = new DisplayMetrics();
            Android.Views.IWindowManager wm = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            wm.DefaultDisplay.GetRealMetrics(metrics);
            return metrics;
        }
    }
}
