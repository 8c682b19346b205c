/*
 * Shows web content in a WebView, either an HTML document produced by WebViewModel or a URL
 * request built by WebManager with extra headers. The intent decides which path runs. InitData
 * fills the view model and decides whether the app bar stays visible. InitView creates the custom
 * WebViewClient and starts loading, and RegisterEvents hooks that client's start, finish and
 * timeout events. Those events drive a loading overlay with two rotating rings, fade the app bar,
 * and switch the toolbar's reload, back and forward items on and off. Back presses move through
 * browser history first and ask the view model to leave only at the first entry.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.WebView;
using Dormevel.Mobile.Core.AL.WebView.Managers;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Reachability;
using Dormevel.Mobile.Droid.AL.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.AppBar;
using System.Collections.Generic;
using Android.Graphics;
using WebViewClient = Dormevel.Mobile.Droid.AL.Reachability.WebViewClient;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(
        Theme = "@style/DormevelTheme",
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public sealed class WebActivity : BaseActivity<WebViewModel>, IBackNavigator
    {
        /// <summary>
        /// Resolved when the activity object is constructed, before OnCreate; if it is null the
        /// initial request stays null.
        /// </summary>
        private readonly WebManager _webManager;
        public WebActivity():base(){
            _webManager = App.IoCContainer.Resolve<WebManager>();
        }

        public void DoBackNavigation()
        {
            Finish();
        }

        #region Cycle

        WebViewClient _webViewClient;

        View _loadingView;
        AlphaAnimation loadingAppearAnimation, loadingDisappearAnimation;
        ImageView _imageLoadingWhiteRing;
        ImageView _imageLoadingOrangeRing;
        TextView _loadingViewText;
        View _screenContainer, _browserWrapper;
        AppBarLayout _appBar;
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        IMenuItem _reloadPageMenuItem, _backPageMenuItem, _forwardPageMenuItem;
        global::Android.Webkit.WebView _browserView;
        FrameLayout _spinnerLayout;

        /// <summary>
        /// True while the loading overlay is shown; it keeps a new page load from replaying the
        /// appear animation.
        /// </summary>
        bool _isLoadingScreenDisplayingNow;
        /// <summary>
        /// Set by the timeout handler so a later finish event leaves the overlay up with its
        /// timeout text.
        /// </summary>
        bool _isTimeOut;
        /// <summary>
        /// Whether the app bar stays visible after loading ends.
        /// </summary>
        bool _showAppBar;
        /// <summary>
        /// Read from the intent in SetupRegularUrlRequest, which runs before InitData reads it to
        /// compute _showAppBar.
        /// </summary>
        bool _forceShowTopBar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_web_container);

            // Order matters: InitData fills the request that InitView loads, InitView creates the
            // client that RegisterEvents subscribes to, and SetTopPaddingIfNeeded reads
            // _showAppBar from InitData.
            InitData();
            InitView();
            RegisterEvents();

            Window.SetWindowToFullScreen();
            SetTopPaddingIfNeeded();
        }

        protected override void OnDestroy()
        {
            // Stops any load so client events are not raised after teardown starts, then detaches
            // handlers before base cleanup.
            _browserView?.StopLoading();

            UnregisterEvents();

            base.OnDestroy();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_webview_actions, menu);

            _reloadPageMenuItem = menu.FindItem(Resource.Id.refresh_menu_item);
            _backPageMenuItem = menu.FindItem(Resource.Id.back_menu_item);
            _forwardPageMenuItem = menu.FindItem(Resource.Id.forward_menu_item);

            // Items start disabled and turn on only after a page finishes loading or times out.
            DisableWebNavigation();

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
                    OnBackPressed();
                    break;
                case Resource.Id.refresh_menu_item:
                    _browserView?.Reload();
                    break;
                case Resource.Id.back_menu_item:
                    BrowserBack();
                    break;
                case Resource.Id.forward_menu_item:
                    _browserView?.GoForward();
                    break;
            }

            // Handled items still fall through to the base class, which gets the last say on the
            // return value.
            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Initialization

        private void InitData()
        {
            InitWebRequest();
            _showAppBar = _forceShowTopBar || ViewModel.ShouldUseTopNavBar();
        }

        private void SetTopPaddingIfNeeded()
        {
            var browserOffsetType = InsetApplier.OffsetType.Margin;

            if (_showAppBar)
            {
                // With the app bar shown, the wrapper's first offset type is None instead of
                // Margin; the second stays Margin in both cases.
                browserOffsetType = InsetApplier.OffsetType.None;
            }

            _browserWrapper.SetOnApplyWindowInsetsListener(new InsetApplier(_browserWrapper, browserOffsetType, InsetApplier.OffsetType.Margin));
        }

        #endregion

        #region Init Web Request

        private void InitWebRequest()
        {
            var isHtmlContentRequest = Intent.GetBooleanExtra(AppConstants.ExtrasId.HtmlContentRequest, false);

            if (isHtmlContentRequest)
            {
                SetupHtmlContentRequest();
            }
            else
                SetupRegularUrlRequest();
        }

        private void SetupHtmlContentRequest()
        {
            // -1 stands for the extra being absent; it takes the waiver path only if WaiverInfo
            // defines that value. If neither a waiver value nor a non-empty FAQ key is present,
            // nothing is set up.
            var waiverInfoType = Intent.GetIntExtra(AppConstants.ExtrasId.WaiverInfoType, -1);

            if (System.Enum.IsDefined(typeof(WaiverInfo), waiverInfoType))
            {
                ViewModel.SetupWaiverInfo((WaiverInfo)waiverInfoType, Intent.GetStringExtra(AppConstants.ExtrasId.WaiverInfoData));
            }
            else if (Intent.GetStringExtra(AppConstants.ExtrasId.FAQKey) is string faqKey && !string.IsNullOrEmpty(faqKey))
            {
                ViewModel.SetupFAQInfo(faqKey);
            }
        }

        private void SetupRegularUrlRequest()
        {
            var url = Intent.GetStringExtra(AppConstants.ExtrasId.WebUrl);
            var urlParams = Intent.GetStringExtra(AppConstants.ExtrasId.WebUrlParams);
            var addAuthParam = Intent.GetBooleanExtra(AppConstants.ExtrasId.WebAddAuthParam, false);
            _forceShowTopBar = Intent.GetBooleanExtra(AppConstants.ExtrasId.WebForceShowTopbar, false);
            // The back-confirmation flag defaults to true when the caller does not set it.
            ViewModel.ConfirmNavigateBackAction = Intent.GetBooleanExtra(AppConstants.ExtrasId.WebConfirmBackAction, true);

            // The null-conditional leaves initialRequest null when no WebManager was resolved.
            UrlRequest initialRequest = _webManager?.GetRequest(url, urlParams, addAuthParam, new Dictionary<string, string>()
            {
                {"X-Requested-With", "com.dormevel.android" }
            });

            ViewModel.InitialRequest = initialRequest;
        }

        #endregion

        private void InitView()
        {
            RegisterElements();
            SetupToolbar();
            InitLoaderAnimation();
            _browserView.Settings.JavaScriptEnabled = true;
            // 15 * 1024 * 1024 = 15,728,640 bytes for the app cache.
            _browserView.Settings.SetAppCacheMaxSize(15 * 1024 * 1024); // 15MB
            _browserView.Settings.SetAppCachePath("/data/data/com.dormevel.android/cache");
            _browserView.Settings.SetAppCacheEnabled(true);
            // CacheElseNetwork serves cached copies even if stale and uses the network only on a
            // cache miss.
            _browserView.Settings.CacheMode = CacheModes.CacheElseNetwork;
            _browserView.Settings.DomStorageEnabled = true;
            // Must be created before RegisterEvents, which subscribes to its events.
            _webViewClient = new WebViewClient(this, ViewModel);
            _browserView.SetWebViewClient(_webViewClient);
            LoadInitialUrl();
            // The overlay is taken as already visible at start, so the first page-start event
            // skips the appear animation.
            _isLoadingScreenDisplayingNow = true;
        }

        private void RegisterElements()
        {
            _screenContainer = FindViewById(Resource.Id.activity_root_container);
            _browserWrapper = FindViewById(Resource.Id.browser_wrapper);
            _spinnerLayout = FindViewById<FrameLayout>(Resource.Id.spinner_layout);
            _loadingView = FindViewById(Resource.Id.loading_layout);
            _loadingViewText = FindViewById<TextView>(Resource.Id.loading_layout_text);
            _imageLoadingWhiteRing = FindViewById<ImageView>(Resource.Id.image_loading_white_ring);
            _imageLoadingOrangeRing = FindViewById<ImageView>(Resource.Id.image_loading_orange_ring);
            _appBar = FindViewById<AppBarLayout>(Resource.Id.app_bar);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _browserView = FindViewById<global::Android.Webkit.WebView>(Resource.Id.browser_view);
        }

        private void SetupToolbar()
        {
            _toolbar.SetNavigationIcon(Resource.Drawable.ic_back);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            SupportActionBar.Title = ViewModel.Title;
        }

        #region Loader Animation

        /// <summary>
        /// Each call replaces the shared field, so the animation attached to a view must be taken
        /// before the next call replaces it.
        /// </summary>
        private void CreateAppearAnimation(float from = 0, float to = 1)
        {
            loadingAppearAnimation = new AlphaAnimation(from, to);
            loadingAppearAnimation.Duration = 500;
        }

        private void CreateDisappearAnimation(float from = 1, float to = 0)
        {
            loadingDisappearAnimation = new AlphaAnimation(from, to);
            loadingDisappearAnimation.Duration = 500;
        }

        private void InitLoaderAnimation()
        {
            // The white ring turns counter-clockwise once per 600 ms; the orange ring turns
            // clockwise once per 1000 ms.
            AnimateViewWithRotation(_imageLoadingWhiteRing, 600, false);
            AnimateViewWithRotation(_imageLoadingOrangeRing, 1000, true);
        }

        private void AnimateViewWithRotation(View view, int duration, bool clockWise = true)
        {
            if (view == null) return;

            int fromDegree = 0;
            int toDegree = 0;
            // Clockwise runs 0 to 360 degrees; otherwise 360 to 0, which turns the view the other
            // way.
            if (clockWise)
                toDegree = 360;
            else
                fromDegree = 360;

            // Pivot at half width and half height, so the image spins about its own centre.
            RotateAnimation rotateAnimation = new RotateAnimation(
                fromDegree,
                toDegree,
                Dimension.RelativeToSelf,
                0.5f,
                Dimension.RelativeToSelf,
                0.5f);

            rotateAnimation.Duration = duration;
            // -1 repeats without end, so the rings keep turning until the view stops animating.
            rotateAnimation.RepeatCount = -1;
            rotateAnimation.Interpolator = new LinearInterpolator();

            view.StartAnimation(rotateAnimation);
        }

        #endregion

        #region Events

        private void RegisterEvents()
        {
            // Detaching first keeps a repeated call from subscribing the same handlers twice;
            // removing a handler that is not attached does nothing.
            UnregisterEvents();

            _toolbar.NavigationClick += ToolbarNavigationClick;

            _webViewClient.PageLoadStarted += WebViewClientPageLoadStarted;
            _webViewClient.PageLoadFinished += WebViewClientPageLoadFinished;
            _webViewClient.LoadingTimeOut += OnPageLoadingTimeOut;
        }

        private void UnregisterEvents()
        {
            _toolbar.NavigationClick -= ToolbarNavigationClick;

            _webViewClient.PageLoadStarted -= WebViewClientPageLoadStarted;
            _webViewClient.PageLoadFinished -= WebViewClientPageLoadFinished;
            _webViewClient.LoadingTimeOut -= OnPageLoadingTimeOut;
        }

        private void SwipeContainerRefresh(object sender, System.EventArgs e)
        {
            _browserView?.Reload();
        }

        private void WebViewClientPageLoadStarted(object sender, System.EventArgs e)
        {
            _loadingViewText.Text = AppStrings.WebView_LoaderText_Default.ToUpperInvariant();

            // A new load clears any earlier timeout so its finish event can hide the overlay
            // again.
            _isTimeOut = false;
            _spinnerLayout.Visibility = ViewStates.Visible;
            _screenContainer.SetBackgroundResource(Resource.Color.white);

            if (!_isLoadingScreenDisplayingNow)
            {
                CreateAppearAnimation(0, 1);
                _loadingView.Animation = loadingAppearAnimation;
                _loadingView.Visibility = ViewStates.Visible;

                // The app bar fades from its current alpha, not from 0, so a partly faded bar does
                // not jump.
                CreateAppearAnimation(_appBar.Alpha, 1);
                _appBar.Animation = loadingAppearAnimation;
                _appBar.Visibility = ViewStates.Visible;
            }

            DisableWebNavigation();

            _isLoadingScreenDisplayingNow = true;
        }

        private void WebViewClientPageLoadFinished(object sender, System.EventArgs e)
        {
            if (!_isTimeOut)
            {
                CreateDisappearAnimation(1, 0);
                _loadingView.Animation = loadingDisappearAnimation;
                _loadingView.Visibility = ViewStates.Gone;

                CreateDisappearAnimation(_appBar.Alpha, 0);
                _appBar.Animation = loadingDisappearAnimation;
                // Visibility now follows _showAppBar instead of always returning to visible.
                _appBar.Visibility = _showAppBar.GetVisibilityOrGone();

                _isLoadingScreenDisplayingNow = false;
            }
            // Runs even after a timeout, so the menu becomes usable for a retry.
            _screenContainer.SetBackgroundResource(Resource.Color.smoke_white);

            SetMenuItemEnabled(_reloadPageMenuItem, true);
            SetMenuItemEnabled(_backPageMenuItem, true);
            // Reload and back are always enabled after a load; forward only when the WebView has a
            // forward entry.
            SetMenuItemEnabled(_forwardPageMenuItem, _browserView.CanGoForward());
        }

        private void OnPageLoadingTimeOut()
        {
            // Marshalled with RunOnUiThread so these view changes run on the UI thread, whichever
            // thread raises the timeout.
            RunOnUiThread(() =>
            {
                _isTimeOut = true;
                _spinnerLayout.Visibility = ViewStates.Invisible;
                _loadingViewText.Text = AppStrings.WebView_TimeOutText_Default;

                SetMenuItemEnabled(_reloadPageMenuItem, true);

                // Stops the load; the timeout text stays, since PageLoadFinished leaves the
                // overlay up while _isTimeOut is true.
                _browserView?.StopLoading();
            });
        }

        private void ToolbarNavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            ViewModel.AskToNavigateBack();
        }

        public override void OnBackPressed()
        {
            BrowserBack();
        }

        private void BrowserBack()
        {
            // Index 0 or less means there is no earlier page, so leaving the screen is handed to
            // the view model, which may confirm first.
            if (_browserView?.CopyBackForwardList().CurrentIndex <= 0)
                ViewModel.AskToNavigateBack();
            else
                _browserView?.GoBack();
        }

        #endregion

        #region Navigation

        private void LoadInitialUrl()
        {
            // HTML content loads asynchronously; InitialRequest is not used on that path.
            if (ViewModel.IsHtmlContentRequest)
            {
                LoadHtmlContentRequest();
                return;
            }

            _browserView?.LoadUrl(ViewModel.InitialRequest.Url, ViewModel.InitialRequest.Headers);
        }

        private async void LoadHtmlContentRequest()
        {
            try
            {
                var html = await ViewModel.LoadHtmlContent();

                // Empty or null content is turned into an exception so it takes the same error
                // path as a failed load.
                if (string.IsNullOrEmpty(html))
                    throw new System.ArgumentException(nameof(html));

                // No base URL or history URL is given, so the document loads with no origin of its
                // own.
                _browserView.LoadDataWithBaseURL(null, html, "text/html", "UTF-8", null);

                // Applied again so the action bar title reflects ViewModel.Title after the content
                // has loaded.
                SetupToolbar();
            }
            catch (System.Exception ex)
            {
                // Any failure sends the user back with a generic error message and logs the
                // exception.
                ViewModel.NavigateBackWithMessage(AppStrings.AppName, AppStrings.Error_SomethingWentWrong_Message);
                Logger.Error(nameof(LoadHtmlContentRequest), ex.Message, ex);
            }
        }

        #endregion

        #region Cookies

        private void ClearCookies()
        {
            CookieManager.Instance.RemoveAllCookies(null);
            CookieManager.Instance.Flush();
        }

        #endregion

        #region MenuItem

        private void DisableWebNavigation()
        {
            SetMenuItemEnabled(_reloadPageMenuItem, false);
            SetMenuItemEnabled(_backPageMenuItem, false);
            SetMenuItemEnabled(_forwardPageMenuItem, false);
        }

        private void SetMenuItemEnabled(IMenuItem menuItem, bool enabled)
        {
            // Items are null until OnCreateOptionsMenu runs, so early load events are ignored
            // here.
            if (menuItem == null) return;

            menuItem.SetEnabled(enabled);

            // Mutate gives this icon its own drawable state, so tinting it does not change other
            // users of the same drawable; disabled icons are tinted gray.
            if (enabled)
                menuItem.Icon.Mutate().ClearColorFilter();
            else
                menuItem.Icon.Mutate().SetColorFilterCompatIn(Color.Gray);
        }

        #endregion
    }
}
