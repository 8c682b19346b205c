/*
 * A WebView client that filters navigation through the WebViewModel, hands mailto links to an
 * email chooser and watches page loads for a timeout. OnPageStarted starts at most one delayed
 * task per load, using the model's TimeoutIntervalSec, and OnPageFinished cancels it.
 * LoadingTimeOut fires if the delay runs out first, or when a load error occurs on the current
 * page's host. Each visited-history update is published on the event aggregator as a
 * PageLoadedMessage.
 */
using Android.Graphics;
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.WebView;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Reachability
{
    public class WebViewClient : Android.Webkit.WebViewClient
    {
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// The aggregator is resolved from the container on first use and cached after that.
        /// </summary>
        private IEventAggregator EventHub => _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>());

        /// <summary>
        /// The events start with empty delegates, so they can be raised without null checks.
        /// </summary>
        public event EventHandler PageLoadStarted = delegate { };
        public event EventHandler PageLoadFinished = delegate { };
        public event Action LoadingTimeOut = delegate { };

        private readonly WebViewModel _viewModel;
        private readonly Context _context;
        /// <summary>
        /// _timeout marks a pending load that may still time out. _isLoading keeps a single timer
        /// running when pages start again, as with redirects.
        /// </summary>
        private bool _timeout;
        private bool _isLoading;
        private readonly int TimeOutIntervalSec;
        private CancellationTokenSource _cancellationTokenSource;

        public WebViewClient(Context context, WebViewModel viewModel)
        {
            _viewModel = viewModel;
            _context = context;
            _timeout = false;
            _isLoading = false;
            TimeOutIntervalSec = _viewModel.TimeoutIntervalSec;
        }
#pragma warning disable 618
        [Obsolete]
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
#pragma warning restore 618
        {
            var uri = new Uri(url);
            // Returning true stops the WebView from loading. Allowed URLs fall through to the base
            // method, whose default false lets the WebView load them.
            return _viewModel.CanProceedWithUrl(uri) ? base.ShouldOverrideUrlLoading(view, url) : true;
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            // mailto links are handled before the model check, so they never reach
            // CanProceedWithUrl.
            if (string.Equals(request.Url.Scheme, "mailto", StringComparison.OrdinalIgnoreCase))
            {
                var intent = new Intent(Intent.ActionSendto, request.Url);
                _context.StartActivity(Intent.CreateChooser(intent, _context.Resources.GetString(Resource.String.message_SendEmail)));
                return true;
            }

            var uri = new Uri(request.Url.ToString());
            return _viewModel.CanProceedWithUrl(uri) ? base.ShouldOverrideUrlLoading(view, request) : true;
        }

        public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
        {
            // This flag is set again on every start, so the running timer can still fire while any
            // later page is unfinished.
            _timeout = true;

            PageLoadStarted(this, new EventArgs());

            base.OnPageStarted(view, url, favicon);
            // A start during a load keeps the running timer, so the interval counts from the first
            // start. For example, with 30 s and a redirect at 10 s, the timeout comes 30 s after
            // the first start.
            if (_isLoading) return;

            _cancellationTokenSource = new CancellationTokenSource();
            _isLoading = true;
            Task.Run(async () =>
            {
                // A cancel during the delay makes Task.Delay throw inside the task, so nothing is
                // raised. The check after it covers a cancel that lands once the delay has ended.
                await Task.Delay(TimeOutIntervalSec * 1000, _cancellationTokenSource.Token);
                if (!_timeout || _cancellationTokenSource.IsCancellationRequested) return;

                // The flag is cleared before raising, so LoadingTimeOut fires once per load.
                _timeout = false;
                LoadingTimeOut();
            });
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            // Stops the pending timer. The source is null before the first page start.
            _cancellationTokenSource?.Cancel();
            _isLoading = false;
            _timeout = false;
            base.OnPageFinished(view, url);
            PageLoadFinished(this, new EventArgs());
        }

        public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
            // Errors for resources on other hosts, such as third-party scripts, are ignored. Only
            // errors on the page's own host blank the view and raise LoadingTimeOut.
            if (Android.Net.Uri.Parse(view.Url).Host != request.Url.Host) return;
            view.LoadUrl("about:blank");
            LoadingTimeOut();
            // Only connect and host-lookup failures show the no-connection snack; other errors
            // just blank the page.
            if (error.ErrorCode == ClientError.Connect || error.ErrorCode == ClientError.HostLookup)
            {
                AlertUtils.ShowSnack(view, AppStrings.Error_Internet_NoConnection);
            }
        }

        [Obsolete]
        public override void OnReceivedError(Android.Webkit.WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
            base.OnReceivedError(view, errorCode, description, failingUrl);
            if (Android.Net.Uri.Parse(view.Url).Host != Android.Net.Uri.Parse(failingUrl).Host) return;
            // The older callback uses the same host filter but clears the view instead of loading
            // a blank page.
            view.ClearView();
            LoadingTimeOut();

            if (errorCode == ClientError.Connect || errorCode == ClientError.HostLookup)
            {
                AlertUtils.ShowSnack(view, AppStrings.Error_Internet_NoConnection);
            }
        }

        public override void DoUpdateVisitedHistory(Android.Webkit.WebView view, string url, bool isReload)
        {
            // Publishes every URL the WebView records in its history, before the base handling
            // runs.
            EventHub.Publish(new PageLoadedMessage(url));
            base.DoUpdateVisitedHistory(view, url, isReload);
        }

        private bool IsInstallAppDeepLink(string url)
        {
            if (!string.IsNullOrEmpty(url) && url.StartsWith("intent://", StringComparison.Ordinal))
            {
                Intent resultIntent = Intent.ParseUri(url, IntentUriType.Scheme);
                if (resultIntent != null && resultIntent.DataString.ToLower().StartsWith("https://dormevel.page.link/", StringComparison.Ordinal))
                {
                    AlertUtils.ShowToast(_context, "Dormevel app already installed");
                    return true;
                }
            }

            return false;
        }
    }
}
