/*
 * Reads the top and bottom system-bar insets, using the typed GetInsets API on Android 11 (API 30)
 * and later and the older SystemWindowInset properties below that.
 */
using Android.Views;
using Android.OS;

namespace Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers
{
    internal static class InsetApplierHelper
    {
        public static int GetSystemWindowInsetTop(WindowInsets insets)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
                return insets.GetInsets(WindowInsets.Type.SystemBars()).Top;

            return insets.SystemWindowInsetTop;
        }

        public static int GetSystemWindowInsetBottom(WindowInsets insets)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.R)
                return insets.GetInsets(WindowInsets.Type.SystemBars()).Bottom;

            return insets.SystemWindowInsetBottom;
        }
    }
}
