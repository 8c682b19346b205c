/*
 * Base class for the app's Android screens, built on AppCompatActivity. OnCreate starts App Center
 * analytics and crash reporting and resolves services from App.IoCContainer. OnResume records the
 * activity as the application's current one and publishes CurrentActivityChanged, and OnPause and
 * OnDestroy clear that record. Between OnStart and OnStop a main-looper handler raises
 * OnUiUpdateEvent about once a minute. It also provides a lazily created loading dialog, a
 * connectivity indicator added to the content view, and helpers for clipboard, browser, analytics
 * source extras and screen transitions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using AnalyticsEvents = Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation.Events;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Activity = Android.App.Activity;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    /// <summary>
    /// With FontScale in ConfigurationChanges, Android does not recreate the activity when the font
    /// scale setting changes.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.FontScale)]
    public class BaseActivity : AppCompatActivity, IActivityActivator, ILoaderContainer, IConnectivityIndicatorContainer
    {
        private const string Caller = "BaseActivity";

        /// <summary>
        /// Milliseconds between UI refresh ticks: 60 * 1000 = 60000, so one minute.
        /// </summary>
        protected const int UiRefreshTimeout = 60 * 1000;

        private LoaderDialog _progressDialog;

        private Toast _currentShownMessage = null;
        /// <summary>
        /// The dialog is created on first use and then reused, so ShowSpinner and HideSpinner act
        /// on the same instance.
        /// </summary>
        private LoaderDialog ProgressDialog => _progressDialog ?? (_progressDialog = new LoaderDialog(this));
        /// <summary>
        /// Set in OnCreate by casting ApplicationContext, so members that use it need OnCreate to
        /// have run.
        /// </summary>
        protected App DormevelApp;

        protected IAuthenticationManager AuthManager;
        protected ILogger Logger;
        protected IEventAggregator _eventHub;
        private IWebViewLauncher _webViewLauncher;
        public ILoaderUtils Loader;
        /// <summary>
        /// Exists only from OnStart to OnStop, so every use of it checks for null.
        /// </summary>
        private Handler UiRefreshHandler { get; set; }
        protected bool IsUserLoggedIn => AuthManager.IsLoggedIn;

        [SuppressMessage("ReSharper", "HeapView.PossibleBoxingAllocation")]
        protected IEventAggregator EventHub => App.IoCContainer.Resolve<IEventAggregator>();
        protected IWebViewLauncher WebViewLauncher => _webViewLauncher ?? (_webViewLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());
        public ConnectivityIndicator ConnectivityIndicator { get; private set; }
        /// <summary>
        /// Raised on each refresh tick. Subscribers should detach before OnStop, which logs a
        /// warning if any remain.
        /// </summary>
        public event Action OnUiUpdateEvent;

        // By default there is `ViewOutletResolver.Resolve(this);` in SetContentView.
        // If it is necessary to use view binding, then this method should be overriden to return false and to call it after ViewBinding.Inflate(LayoutInflater)
        public virtual bool UseViewOutletResolver => true;

        /// <summary>
        /// Shows a loader that cannot be cancelled, because it passes no cancel caption.
        /// </summary>
        public void Show(string message) => ShowSpinner(message, cancelCaption: null, cancelCallback: null);

        public void ShowSpinner(string message, string cancelCaption, Action cancelCallback) {
            // A null or empty caption makes the dialog impossible to cancel, both by the back key
            // and by a touch outside.
            var isCancellable = !string.IsNullOrEmpty(cancelCaption);
            // Falls back to the localized loading text when no message is given.
            var messageToShow = string.IsNullOrEmpty(message)
                ? Application.Context.Resources.GetString(Resource.String._lib_Message_Loading)
                : message;

            ProgressDialog.SetMessage(new Java.Lang.String(messageToShow));
            ProgressDialog.SetCancelable(isCancellable);
            ProgressDialog.SetCanceledOnTouchOutside(isCancellable);

            // The cancel listener and button title are set only for cancellable dialogs. The
            // reused dialog may therefore keep a listener from an earlier cancellable call.
            if (isCancellable) {
                ProgressDialog.SetOnCancelListener(new OnCancelListener(cancelCallback));
                ProgressDialog.SetCancelButtonTitle(new Java.Lang.String(cancelCaption));
            }

            ProgressDialog.Show();
        }

        /// <summary>
        /// Reading ProgressDialog here creates the dialog if none exists yet, so calling this
        /// before any spinner was shown still works.
        /// </summary>
        public void HideSpinner() {
            if (ProgressDialog.IsShowing) {
                ProgressDialog.Dismiss();
            }
        }

        /// <summary>
        /// The returned task completes after the action has run on the UI thread, so callers can
        /// await work they post from background threads.
        /// </summary>
        public Task RunOnUiThreadAsync(Action action) {
            var tcs = new TaskCompletionSource<bool>();

            RunOnUiThread(() => {
                action?.Invoke();
                tcs.SetResult(true);
            });
            return tcs.Task;
        }

        /// <summary>
        /// base.OnCreate runs first. Analytics starts before the first TrackEvent call, and the App
        /// reference is set before ResolveDependencies in case an override needs it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            InitAppCenter();
            var className = GetType().Name;
            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{className}.OnCreate()");
            DormevelApp = (App)ApplicationContext;
            ResolveDependencies();
        }

        /// <summary>
        /// Outlets are bound only after the layout is inflated. The connectivity indicator is added
        /// last so it goes over the inflated content.
        /// </summary>
        public override void SetContentView(int layoutResID) {
            base.SetContentView(layoutResID);
            if (UseViewOutletResolver) ViewOutletResolver.Resolve(this);
            AddConnectivityWidget();
        }

        protected override void OnStart() {
            base.OnStart();
            // A new handler on the main looper is created on each start and released in OnStop, so
            // ticks run only while the activity is visible.
            UiRefreshHandler = new Handler(Looper.MainLooper);
            // The first tick comes 1000 ms after start. UiUpdate then schedules the following
            // ticks every UiRefreshTimeout.
            UiRefreshHandler.PostDelayed(UiUpdate, 1000);
        }

        protected override void OnResume() {
            base.OnResume();

            var className = GetType().Name;
            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{className}.OnResume()");

            // The previous value is kept so the change event is published only when another
            // activity, or none, was current. Resuming the same activity again publishes nothing.
            var prevActivity = DormevelApp.CurrentActivity;
            DormevelApp.CurrentActivity = this;

            LogSetActivity(this);

            if (!ReferenceEquals(prevActivity, this))
                EventHub.Publish(new CurrentActivityChanged(GetType()));
        }

        protected override void OnPause() {
            // Clears the current activity before pausing, so while no activity is resumed,
            // DormevelApp.CurrentActivity stays null.
            ClearReferences();
            base.OnPause();
            var className = GetType().Name;
            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{className}.OnPause()");
        }

        protected override void OnStop() {
            base.OnStop();

            // Removes pending ticks before releasing the handler, so UiUpdate cannot run after the
            // activity stops.
            if (UiRefreshHandler != null) {
                UiRefreshHandler.RemoveCallbacks(UiUpdate);
                UiRefreshHandler.Dispose();
                UiRefreshHandler = null;
            }

            // Subscribers that are still attached here indicate handlers that were never removed.
            var delegates = OnUiUpdateEvent?.GetInvocationList();
            if (delegates != null && delegates.Length != 0) {
                Logger.Warning($"{Caller}.OnStop", "Probably there are not unsubscribed from OnUiUpdateEvent. Possible memory leaking");
            }
        }

        protected override void OnDestroy() {
            // Clears the current activity in case OnPause did not, and dismisses the loader so a
            // showing dialog is not left attached to the destroyed window.
            ClearReferences();
            HideSpinner();
            base.OnDestroy();
            var className = GetType().Name;
            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{className}.OnDestroy()");
        }

        /// <summary>
        /// By default the type argument is ignored and the intent is started directly. Subclasses
        /// can override this to use the type.
        /// </summary>
        public virtual void CustomStartActivity(Type activityType, Intent intent) => StartActivity(intent);

        /// <summary>
        /// Called from OnCreate. Overrides should call the base, since Logger, AuthManager and
        /// Loader are used by code in this class.
        /// </summary>
        protected virtual void ResolveDependencies() {
            AuthManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            Logger = App.IoCContainer.Resolve<ILogger>();
            Loader = App.IoCContainer.Resolve<ILoaderUtils>();
        }

        protected void EnableAnimationToNextScreen() {
            OverridePendingTransition(Resource.Animation.side_slide_in_right, Resource.Animation.side_slide_out_left);
        }


        protected virtual void EnableAnimationToPrevScreen() {
            OverridePendingTransition(Resource.Animation.side_slide_in_left, Resource.Animation.side_slide_out_right);
        }

        protected void OpenUrlInBrowser(string url) {
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        /// <summary>
        /// The indicator is sized to full width and content height, then added to the window's root
        /// content view. If that view cannot be found, nothing is added, but ConnectivityIndicator
        /// is still set.
        /// </summary>
        protected virtual void AddConnectivityWidget() {
            var connectivityIndicator = new ConnectivityIndicator(this);
            ConnectivityIndicator = connectivityIndicator;
            connectivityIndicator.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            var viewGroup = FindViewById(Android.Resource.Id.Content) as ViewGroup;
            viewGroup?.AddView(connectivityIndicator);
        }

        private void UiUpdate() {
            try {
                Logger.Debug($"{Caller}.UiUpdate()", "");
                OnUiUpdateEvent?.Invoke();
                // Removes any pending tick before posting the next one, so only one tick stays
                // queued. After OnStop the null-conditional calls post nothing.
                UiRefreshHandler?.RemoveCallbacks(UiUpdate);
                UiRefreshHandler?.PostDelayed(UiUpdate, UiRefreshTimeout);
            }
            catch (Exception ex) {
                Logger.Error($"{Caller}.UiUpdate()", "", ex);
            }
        }

        /// <summary>
        /// Copies nothing when the text is null, empty or equal to the app's placeholder for an
        /// empty value, and only logs that case.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        protected void CopyTextToClipboard(string textToCopy, string messageToShow = null) {
            if (!string.IsNullOrEmpty(textToCopy) && !textToCopy.Equals(AppStrings.DefaultEmptyValue)) {
                ClipboardUtils.AddPlainText(this, string.Empty, textToCopy);
                // Cancels the previous toast so that repeated copies do not queue several
                // messages.
                _currentShownMessage?.Cancel();
                _currentShownMessage = AlertUtils.ShowToast(this, messageToShow ?? AppStrings.Message_Copied, GravityFlags.Center, ToastLength.Long);
            }
            else {
                Logger.Debug($"{Caller}.CopyTextToClipboard", "Copying empty text to clipboard: not copied");
            }
        }

        /// <summary>
        /// Show error and close current activity on message close button click
        /// </summary>
        /// <param name="message">Error message</param>
        protected void ShowErrorAndClose(string message) {
            // The OK callback goes through OnBackPressed, so any back handling that subclasses
            // override also runs when the dialog closes.
            DialogUtils.ShowOkDialog(string.Empty, message, AppStrings.Message_Ok, (sender, ars) => OnBackPressed());
        }

        /// <summary>
        /// Reads the screen source int from the intent extras and maps it to the analytics enum.
        /// </summary>
        protected AnalyticsEvents.ar_start_source GetAirlineReviewAnalyticsScreenSource(Intent intent) {
            // A missing intent or missing extras falls back to undefined.
            if (intent?.Extras == null) {
                return AnalyticsEvents.ar_start_source.undefined;
            }
            if (intent.Extras.ContainsKey(AppConstants.ExtrasId.ARAnalyticsScreenSource)) {
                // The -1 default is used only if the key maps to a non-int value. Any number that
                // is not a defined member, for example 99, gives undefined rather than an invalid
                // enum value.
                var screenIntValue = intent.Extras.GetInt(AppConstants.ExtrasId.ARAnalyticsScreenSource, -1);
                if (Enum.IsDefined(typeof(AnalyticsEvents.ar_start_source), screenIntValue))
                    return (AnalyticsEvents.ar_start_source)screenIntValue;
            }
            return AnalyticsEvents.ar_start_source.undefined;
        }

        protected void LogSetActivity(Activity inst) {
        }

        private void InitAppCenter() {
            AppCenter.Start("<APP_CENTER_APP_SECRET>", typeof(global::Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Clears the shared reference only if it still points to this activity. This keeps a late
        /// pause or destroy from wiping a newer activity that has already resumed.
        /// </summary>
        private void ClearReferences() {
            var currentActivity = DormevelApp.CurrentActivity;
            if (currentActivity != null && currentActivity.Equals(this)) {
                DormevelApp.CurrentActivity = null;
                LogSetActivity(null);
            }
        }

        /// <summary>
        /// Opens AL Android app in Play Market
        /// </summary>
        /// <see cref="Dormevel.Mobile.Core.Resources.AppStrings.RateThisAppDialogue_AndroidMarketAppUrl"/>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        private void OpenPlayMarket() {
            // Tries the store app first with a market URI built from PackageName. If starting it
            // throws, the error is logged and the web store URL opens in a browser instead.
            try {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse($"market://details?id={PackageName}")));
            }
            catch (Exception ex) {
                Logger.Error($"{Caller}.OpenPlayMarket()", ex.Message, ex);
                OpenUrlInBrowser(AppStrings.RateThisAppDialogue_AndroidMarketAppUrl);
            }
        }
    }
}
