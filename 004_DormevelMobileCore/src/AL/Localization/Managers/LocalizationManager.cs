/*
 * Applies the culture from an ILocalize implementation to the app's string resources and to the
 * current thread. It applies it once at setup and again on every OnLocaleChanged. A null
 * implementation is ignored.
 */
using System.Threading;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.Localization.Managers
{
    public static class LocalizationManager
    {
        public static void SetResourcesLocalization(ILocalize localize)
        {
            if (localize == null)
            {
                return;
            }

            UpdateLocale(localize);
            
            // Each call adds another handler, so calling this twice with the same instance updates
            // the locale twice per change.
            localize.OnLocaleChanged += (a, b) => 
                                        UpdateLocale(localize);
        }

        private static void UpdateLocale(ILocalize localize)
        {
            var cultureInfo = localize.GetCurrentCultureInfo();

            AppStrings.Culture = cultureInfo;
            // Only affects the thread that runs this, which for later changes is the thread
            // raising OnLocaleChanged.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
