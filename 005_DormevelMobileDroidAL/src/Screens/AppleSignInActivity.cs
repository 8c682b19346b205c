/*
 * Runs sign-in with Apple inside an embedded WebView and passes each loaded page to
 * AppleSignInViewModel. OnCreate points the WebView at the view model's authentication URI and
 * gives it an AppleSignInWebViewClient. That client raises page-started and page-loaded events,
 * which show and hide the progress bar; each loaded page's URL and content go to the view model.
 * The toolbar Up button, the hardware back button and the Cancel button all call
 * ViewModel.OnCancelClick. The activity finishes only when DoBackNavigation is called through
 * IBackNavigator.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Auth.AppleSignIn;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Screens.Common;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(Theme = "@style/DormevelTheme")]
    public class AppleSignInActivity : BaseActivity<AppleSignInViewModel>, IProgressBarHolder, IBackNavigator
    {
        /// <summary>
        /// Hosts the sign-in pages; JavaScript is enabled on it in OnCreate.
        /// </summary>
        Android.Webkit.WebView _webView;
        /// <summary>
        /// Built with the view model in OnCreate; its page events drive the progress bar and page
        /// hand-off below.
        /// </summary>
        AppleSignInWebViewClient _webViewClient;

        /// <summary>
        /// Exposed through IProgressBarHolder; it is shown while a page loads and hidden once the
        /// page has loaded.
        /// </summary>
        public ProgressBar ProgressBar { get; private set; }

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        private Button _btnCancel;

        #region Menu

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Up arrow enabled in OnCreate cancels the same way as the back button instead of
            // just closing the screen.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.OnCancelClick();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        /// <summary>
        /// Back does not call base, so the activity does not close here; the view model decides and
        /// closes it through DoBackNavigation.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.OnCancelClick();
        }

        public void DoBackNavigation()
        {
            Finish();
        }


        #region cycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_apple_sign_in);

            ProgressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            _webView = FindViewById<Android.Webkit.WebView>(Resource.Id.web_view_apple_sign_in);
            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _btnCancel = FindViewById<Button>(Resource.Id.btnCancel);


            // The client gets the view model as well, so it can use sign-in state on its own
            // besides raising the events subscribed below.
            _webViewClient = new AppleSignInWebViewClient(ViewModel);
            _webView.VerticalScrollBarEnabled = false;
            _webView.HorizontalScrollBarEnabled = false;
            _webView.SetWebViewClient(_webViewClient);
            _webView.Settings.JavaScriptEnabled = true;
            // Loading starts before the handlers are attached; loading is asynchronous, so the
            // page events arrive later on the UI thread.
            _webView.LoadUrl(ViewModel.GetAuthenticationUri());

            _webViewClient.OnPageStartedLoading += WebViewClient_OnPageStartedLoading;
            _webViewClient.OnPageLoaded += WebViewClient_OnPageLoaded;

            _btnCancel.Click += BtnCancel_Click;
            _btnCancel.Text = ViewModel.CancelButtonTitle;

            // Empties the title before the toolbar becomes the action bar, so only the Up arrow
            // and Cancel button show.
            _toolbar.Title = string.Empty;
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Detaches the handlers so the client and button no longer call into this destroyed
            // activity.
            _webViewClient.OnPageStartedLoading -= WebViewClient_OnPageStartedLoading;
            _webViewClient.OnPageLoaded -= WebViewClient_OnPageLoaded;

            _btnCancel.Click -= BtnCancel_Click;
        }

        #endregion

        #region webview client events

        private void WebViewClient_OnPageStartedLoading(object sender, PageStartedLoadingEventArgs e)
        {
            ProgressBar.Visibility = ViewStates.Visible;
        }

        private void WebViewClient_OnPageLoaded(object sender, PageLoadedEventArgs e)
        {
            ProgressBar.Visibility = ViewStates.Gone;
            // Passes the final URL and page content so the view model can read the sign-in outcome
            // from the loaded page.
            ViewModel.OnPageLoaded(e.Url, e.PageContent);
        }

        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            ViewModel.OnCancelClick();
        }

        #endregion
    }
}
