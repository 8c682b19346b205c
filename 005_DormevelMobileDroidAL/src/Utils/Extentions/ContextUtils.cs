/*
 * Converts dp to pixels with the display density and truncates toward zero; for example, 10 dp at
 * density 2.625 gives 26.25, returned as 26.
 */
using Android.Content;
using Android.Media;
using Android.Util;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Utils.Extentions
{
    public static class ContextUtils
    {
        public static int ConvertDpToPx(this Context context, int dp)
         => (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics);
    }
}
