/*
 * Opens URLs either in an external app through ACTION_VIEW or in the app's WebActivity. The three
 * WebActivity launchers take the current activity from the App class and do nothing when there is
 * none. Each one passes its request as intent extras, then applies a slide-in-right,
 * slide-out-left transition. The waiver and FAQ launchers also set HtmlContentRequest to true next
 * to their own keys.
 */
using System;
using Android.App;
using Android.Content;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Droid.AL.Screens;
using Net = Android.Net;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class WebUtils
    {
        public static void OpenUrl(Context context, string url)
        {
            var uri = Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            // The intent is started as built, with no flags and no check that any app can handle
            // it.
            context.StartActivity(intent);
        }

        public static void OpenUrlInWebView(UrlWebViewArguments webViewArguments)
        {
            var currentActivity = ((App)Application.Context)?.CurrentActivity;

            if (currentActivity == null)
                return;

            var webIntent = new Intent(currentActivity, typeof(WebActivity));

            // Each WebActivity launcher copies all five argument values into extras, so the
            // receiving screen gets them all.
            webIntent.PutExtra(AppConstants.ExtrasId.WebUrl, webViewArguments.Url);
            webIntent.PutExtra(AppConstants.ExtrasId.WebUrlParams, webViewArguments.UrlParams);
            webIntent.PutExtra(AppConstants.ExtrasId.WebAddAuthParam, webViewArguments.AddAuthParam);
            webIntent.PutExtra(AppConstants.ExtrasId.WebForceShowTopbar, webViewArguments.ForceShowingTopBar);
            webIntent.PutExtra(AppConstants.ExtrasId.WebConfirmBackAction, webViewArguments.ConfirmBackAction);

            currentActivity.StartActivity(webIntent);
            // OverridePendingTransition is called right after StartActivity, so the slide
            // animation applies to this launch.
            currentActivity.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        public static void LoadWaiverInfoData(WaiverInfo infoType, string additionalInfo)
        {
            var currentActivity = ((App)Application.Context)?.CurrentActivity;

            if (currentActivity == null)
                return;

            var webIntent = new Intent(currentActivity, typeof(WebActivity));
            webIntent.PutExtra(AppConstants.ExtrasId.WaiverInfoData, additionalInfo);
            // The enum is passed as its int value, so the receiving side must convert it back to
            // WaiverInfo.
            webIntent.PutExtra(AppConstants.ExtrasId.WaiverInfoType, (int)infoType);
            webIntent.PutExtra(AppConstants.ExtrasId.HtmlContentRequest, true);
            currentActivity.StartActivity(webIntent);
            currentActivity.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }

        public static void LoadFAQInfoData(string faqKey)
        {
            var currentActivity = ((App)Application.Context)?.CurrentActivity;

            if (currentActivity == null)
                return;

            var webIntent = new Intent(currentActivity, typeof(WebActivity));
            webIntent.PutExtra(AppConstants.ExtrasId.FAQKey, faqKey);
            webIntent.PutExtra(AppConstants.ExtrasId.HtmlContentRequest, true);
            currentActivity.StartActivity(webIntent);
            currentActivity.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
        }
    }
}
