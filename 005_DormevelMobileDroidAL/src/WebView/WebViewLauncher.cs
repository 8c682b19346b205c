/*
 * Implements IWebViewLauncher for Android. Each method that does work first calls CheckConnection,
 * which shows a toast and stops the call when there is no internet connection. Those methods then
 * either pass the call to WebUtils or open a Custom Tab. OpenInAppBrowser copies the URL to the
 * clipboard and shows a snackbar when there is no current activity or when launching the tab
 * throws. The obsolete overload does nothing.
 */
using Android.Net;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.Utils.Clipboard.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.Graphics;
using AndroidX.Browser.CustomTabs;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.WebView
{
    internal class WebViewLauncher : IWebViewLauncher
    {
        public void LaunchWebView(UrlWebViewArguments webViewArguments)
        {
            if (!CheckConnection()) return;

            WebUtils.OpenUrlInWebView(webViewArguments);
        }

        /// <summary>
        /// The body is empty, so calls to this overload have no effect.
        /// </summary>
        [System.Obsolete]
        public void LaunchWebView(LoadingScreenType loadingScreenType, bool addAuthParam, string itineraryHash = null)
        {
        }

        public void LoadWaiverMoreInfoData(WaiverInfo infoType, string additionalInfo)
        {
            if (!CheckConnection()) return;

           WebUtils.LoadWaiverInfoData(infoType, additionalInfo);
        }

        public void LoadFAQInfoData(string faqKey)
        {
            if (!CheckConnection()) return;

            WebUtils.LoadFAQInfoData(faqKey);
        }

        public void OpenInAppBrowser(string url)
        {
            if (!CheckConnection()) return;

            // Sets the Custom Tab toolbar to the app's web view blue.
            var colorSchemeParams = new CustomTabColorSchemeParams.Builder().SetToolbarColor(Color.ParseColor(GlobalConstants.Color.WebViewBlue)).Build();
            var builder = new CustomTabsIntent.Builder().SetColorSchemeParams(1, colorSchemeParams);
            var customTabsIntent = builder.Build();

            // Casts the application context to App to get its current activity; with no activity
            // the tab cannot be launched, so the URL is copied instead.
            var currentActivity = (App.Context as App).CurrentActivity;
            if (currentActivity == null)
            {
                CopyUrlToClipboard(url);
                return;
            }

            try
            {
                customTabsIntent.LaunchUrl(currentActivity, Uri.Parse(url));
            }
            catch (System.Exception exc)
            {
                CopyUrlToClipboard(url);
                App.IoCContainer.Resolve<ILogger>().Warning(this.GetType().Name, exc.Message);
            }
        }

        private static void CopyUrlToClipboard(string url)
        {
            // Copies the URL and then shows a snackbar telling the user it was copied.
            App.IoCContainer.Resolve<IClipboard>().CopyString(url);
            App.IoCContainer.Resolve<IAlertHelper>().ShowSnackBar(AppStrings.Message_Copied, 1350);
        }

        #region Helpers

        private bool CheckConnection()
        {
            var connectionStatus = App.IoCContainer.Resolve<IInternetReachability>();
            if (connectionStatus.HasInternetConnection) return true;

            // Uses the application context, so the toast does not need a current activity.
            AlertUtils.ShowToast(Android.App.Application.Context, AppStrings.Error_Internet_NoConnection, GravityFlags.Center, ToastLength.Long);
            return false;
        }

        #endregion
    }
}
