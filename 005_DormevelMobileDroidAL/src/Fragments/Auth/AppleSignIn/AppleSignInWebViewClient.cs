/*
 * Runs an Android WebView for an Apple sign-in page and reports what each page loads. Navigations
 * to hosts the view model rejects are opened through WebUtils.OpenUrl instead of loading in place.
 * Each page start sets the WebView's visibility from the view model and raises
 * OnPageStartedLoading. Each finished page has its HTML read by script and cut down to its
 * brace-delimited JSON before OnPageLoaded is raised.
 */
using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Webkit;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Java.Lang;
using Object = Java.Lang.Object;
using String = System.String;
using SSystem = System;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth.AppleSignIn
{
    using WebView = Android.Webkit.WebView;

    public class AppleSignInWebViewClient : WebViewClient
    {
        /// <summary>
        /// Raised after the WebView's visibility has been set, carrying the URL the page started
        /// on.
        /// </summary>
        public event EventHandler<PageStartedLoadingEventArgs> OnPageStartedLoading;
        /// <summary>
        /// Raised asynchronously once the script result comes back; PageContent is null when no
        /// JSON object was found in the page.
        /// </summary>
        public event EventHandler<PageLoadedEventArgs> OnPageLoaded;

        private readonly AppleSignInViewModel _viewModel;

        public AppleSignInWebViewClient(AppleSignInViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var uri = request.Url;
            // Both public overloads funnel into the private Uri-based method so the decision is
            // made in one place.
            return ShouldOverrideUrlLoading(view, uri);
        }

        [Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // A null or empty URL string becomes a null Uri rather than being parsed.
            var uri = string.IsNullOrEmpty(url) ? null : Android.Net.Uri.Parse(url);
            return ShouldOverrideUrlLoading(view, uri);
        }

        public override void OnPageStarted(WebView view, String url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);

            var isWebViewVisible = _viewModel.WebViewVisible(url);
            view.Visibility = isWebViewVisible.GetVisibility();

            OnPageStartedLoading?.Invoke(this, new PageStartedLoadingEventArgs(url));
        }

        public override void OnPageFinished(WebView view, String url)
        {
            base.OnPageFinished(view, url);

            // EvaluateJavascript hands back the string result as a JSON-encoded literal, with
            // quotes and escapes, which OnReceiveValue undoes.
            const string getPageContentScript = "document.documentElement.outerHTML.toString()";

            view.EvaluateJavascript(getPageContentScript, new PageValueCallBack(content =>
            {
                OnPageLoaded?.Invoke(this, new PageLoadedEventArgs(url, content));
            }));
        }

        private bool ShouldOverrideUrlLoading(WebView view, Android.Net.Uri uri)
        {
            // Returning true stops the WebView from loading the URL, so a rejected host is opened
            // through WebUtils instead; accepted hosts return false and load in place.
            var shouldOverrideUrlLoading = !_viewModel.CanProceedWith(uri.Host);
            if (shouldOverrideUrlLoading)
                WebUtils.OpenUrl(view.Context, uri.ToString());
            return shouldOverrideUrlLoading;
        }

        private class PageValueCallBack : Object, IValueCallback
        {
            private Action<string> _onValueReceived;

            public PageValueCallBack(Action<string> onValueReceived)
            {
                _onValueReceived = onValueReceived;
            }

            public void OnReceiveValue(Object value)
            {
                var response = value?.ToString();
                string content = null;

                if (!string.IsNullOrEmpty(response))
                {
                    // Example: a value of "<pre>{\"id\":1}</pre>" unescapes to the same text with
                    // plain quotes; the first '{' and last '}' then bound {"id":1}, which becomes
                    // the content. If either brace is missing, content stays null and the callback
                    // still fires with null.
                    response = Regex.Unescape(response);
                    var jsonStartIndex = response.IndexOf('{');
                    var jsonEndIndex = response.LastIndexOf('}');
                    if (jsonStartIndex != -1 && jsonEndIndex != -1)
                        content = response.Substring(jsonStartIndex, jsonEndIndex - jsonStartIndex + 1);
                }

                _onValueReceived?.Invoke(content);
            }
        }
    }

    public class PageStartedLoadingEventArgs : EventArgs
    {
        public PageStartedLoadingEventArgs(String url)
        {
            Url = url;
        }

        public String Url { get; set; }
    }

    public class PageLoadedEventArgs : EventArgs
    {
        public PageLoadedEventArgs(String url, String pageContent)
        {
            Url = url;
            PageContent = pageContent;
        }

        public String Url { get; set; }
        public String PageContent { get; set; }
    }
}
