/*
 * Shows the closing message of a finished airline review and passes control to the rate-this-app
 * service before closing. InitData reads the post-flight flag and screen title from the intent and
 * initialises the view model. The view model then supplies the HTML message and the toolbar title
 * that InitView binds. Both the Done label and the toolbar navigation button go through RateApp,
 * and the view model is disposed when the activity is destroyed.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Formatters;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.Utils;
using Dormevel.Mobile.Droid.Utils.Extentions;
using System;
using Android.Widget;
using Android.Runtime;


namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    [Activity(Theme = "@style/DormevelTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class AirlineReviewThankYouActivity : BaseActivity
    {
        #region Private Variables
        private AirlineReviewEndScreenViewModel _viewModel;
        /// <summary>
        /// Resolved in ResolveDependencies and used only by RateApp.
        /// </summary>
        private IRateThisAppService _rateThisAppService;
        #endregion



        #region Controls
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _txtMessage;
        private TextView _txtDone;
        #endregion

        #region Activity Overrides
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CartelClub_AirlineReviewThankYouActivity);
            // Switches the window to full screen right after the layout is set.
            this.Window.SetWindowToFullScreen();
            InitData();
            InitView();
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null-conditional call keeps destroy from throwing when no view model was
            // created.
            _viewModel?.Dispose();
        }
        #endregion

        #region Public Methods
        private void InitData()
        {
            // The post-flight key must be present, not merely true. An intent without extras or
            // without that key is logged as a warning, reported with a generic toast and finished.
            if (Intent.Extras == null || !Intent.Extras.ContainsKey(AppConstants.ExtrasId.IsPostFlightReview))
            {
                Logger.Warning("AirlineReviewThankYouActivityInitData", "There is not isPostFlight passed");
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                Finish();
            }
            else
            {
                // The false default does not apply here because the key was checked above. The
                // title extra may be null and is passed to the view model as is.
                var isPostFlight = Intent.GetBooleanExtra(AppConstants.ExtrasId.IsPostFlightReview, false);
                var extraScreenTitle = Intent.GetStringExtra(AppConstants.ExtrasId.ARScreenTitle);
                _viewModel.Init(isPostFlight, extraScreenTitle);
            }
        }
        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        public void TranslateView()
        {
            _txtDone.Text = AppStrings.AirlineReview_EndScreen_BtnDone_Title;
            SupportActionBar.Title = _viewModel.ScreenTitle;
        }
        #endregion

        #region Private Methods
        private void RegisterElements()
        {
            _txtMessage = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewThankYouActivity_TxtMessage);
            _txtDone = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewThankYouActivity_TxtDone);

            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.CartelClub_AirlineReviewThankYouActivity_Toolbar);
            // The toolbar becomes the support action bar here because TranslateView and
            // BindDataToView set SupportActionBar.Title right after.
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarNavigationClick;
            _txtDone.Click += TxtDoneOnClick;
        }


        private void BindDataToView()
        {
            // The message is HTML from the view model, parsed in legacy mode so block elements are
            // separated by blank lines.
            _txtMessage.TextFormatted = HtmlCompat.FromHtml(_viewModel.Message, HtmlCompat.FromHtmlModeLegacy);
            SupportActionBar.Title = _viewModel.ScreenTitle;
        }
        #endregion

        #region Event Handlers
        private void TxtDoneOnClick(object sender, EventArgs eventArgs)
        {
            RateApp();
        }

        private void ToolbarNavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            // Toolbar back navigation closes through the same rate flow as Done rather than
            // finishing straight away.
            RateApp();
        }
        #endregion

        /// <summary>
        /// Offers the rate dialog for a passed review and closes the screen once it is answered,
        /// or at once when no dialog is shown.
        /// </summary>
        private void RateApp()
        {
            // The close callback is wrapped in RunOnUiThread so Finish runs on the UI thread
            // whichever thread the service calls it from.
            _rateThisAppService.RateAppIfNeeded(RateDialogTriggerType.ReviewPassed, action: () => RunOnUiThread(Finish));
        }

        #region Protected Methods
        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            var container = App.IoCContainer;
            var logger = container.Resolve<ILogger>();
            var contentManager = container.Resolve<IContentManager>();
            var localize = container.Resolve<ILocalize>();
            _rateThisAppService = App.IoCContainer.Resolve<IRateThisAppService>();


            // The view model receives the logger, content manager and localizer; the rate service
            // stays on the activity.
            _viewModel = new AirlineReviewEndScreenViewModel(logger, contentManager, localize);
        }
        #endregion
    }
}
