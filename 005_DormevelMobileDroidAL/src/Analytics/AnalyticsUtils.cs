/*
 * Intent extensions that carry a screen source code to the next screen under a single extra key.
 * The code can come from a view model, a given string or the fixed menu value, and is read back on
 * the receiving side.
 */
using Android.Content;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Utils.Analytics;

namespace Dormevel.Mobile.Droid.AL.Analytics
{
    public static class AnalyticsUtils
    {
        public static void PutScreenSourceFromViewModel(this Intent intent, BaseViewModel viewModel)
        {
            // A view model that does not report a source leaves the intent unchanged.
            if (!(viewModel is IAnalyticsNextViewSource viewSource)) return;
            intent.PutExtra(AppConstants.ExtrasId.AnalyticsScreenSourceCode, viewSource.ScreenSourceCode);
        }

        public static void PutScreenSource(this Intent intent, string screenSourceCode)
        {
            intent.PutExtra(AppConstants.ExtrasId.AnalyticsScreenSourceCode, screenSourceCode);
        }

        public static void PutMenuSourceToIntent(this Intent intent)
        {
            intent.PutExtra(AppConstants.ExtrasId.AnalyticsScreenSourceCode, AnalyticsEvents.analytics_screen_source.menu.ToString());
        }

        public static string GetScreenSourceFromIntent(this Intent intent)
        {
            // Returns null when no source was put on the intent.
            return intent.GetStringExtra(AppConstants.ExtrasId.AnalyticsScreenSourceCode);
        }
    }
}
