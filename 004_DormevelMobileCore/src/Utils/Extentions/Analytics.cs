/*
 * Extension method that returns the view model's ScreenSourceCode when it implements
 * IAnalyticsNextViewSource, and otherwise the text of the enum value none.
 */
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
    public static class Analytics
    {
        public static string GetAnalyticsScreenSourceCode(this BaseViewModel viewModel)
        {
            if ((viewModel as IAnalyticsNextViewSource) != null)
                return (viewModel as IAnalyticsNextViewSource).ScreenSourceCode;

            return GlobalConstants.AnalyticsEvents.analytics_screen_source.none.ToString();
        }
    }
}
