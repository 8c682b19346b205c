/*
 * Shows an intro screen that invites the user to review an airline for one order sector. It then
 * either forwards the user to the photo upload invite screen or records a "not now" choice.
 * OnCreate validates the launching extras and initialises the view model in InitData. Only then
 * does InitView bind the widgets, so the view model must already hold its screen text when
 * BindDataToView reads it. The view model is built in ResolveDependencies, and InitData and the
 * binding code both depend on that having happened first.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.Widget;

using Resource = Dormevel.Mobile.Droid.Resource;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    [Activity(
        Theme = "@style/DormevelTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AirlineReivewIntroActivity : BaseActivity
    {
        private AirlineReviewIntroScreenViewModel _viewModel;
        /// <summary>
        /// Read from the launching Intent in InitData, after the required extras have been checked.
        /// </summary>
        private AnalyticsEvents.ar_start_source _analyticsScreenSource;
        
        private Toolbar _toolbar;
        private RelativeLayout _boxRoot;
        private TextView _txtDescription;
        private TextView _txtDescriptionClickable;
        private Button _btnIllHelp;
        private TextView _txtNotNow;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Activity_AirlineReviewIntro);
            
            InitData();
            InitView();
            
            // The notification flag is removed only after InitData has passed the Intent to
            // GetAirlineReviewAnalyticsScreenSource. BtnReviewOnClick later copies Intent.Extras
            // to the next screen, and removing the flag first keeps it from being forwarded there.
            if (Intent.Extras?.ContainsKey(AppConstants.ExtrasId.FromNotification) == true)
            {
                Intent.RemoveExtra(AppConstants.ExtrasId.FromNotification);
            }
        }

        private void InitData()
        {
            // All three extras are required. If any one is missing, the screen shows a generic
            // error toast and navigates back without touching the view model.
            if (Intent.Extras == null ||
                !Intent.Extras.ContainsKey(AppConstants.ExtrasId.OrderId) ||
                !Intent.Extras.ContainsKey(AppConstants.ExtrasId.SectorId) ||
                !Intent.Extras.ContainsKey(AppConstants.ExtrasId.IsPostFlightReview))
            {
                Logger.Warning($"AirlineReviewIntroActivity.{nameof(InitData)}()", "Some of required extras are missed");
                AlertUtils.ShowToast(this, Core.Resources.AppStrings.Error_SomethingWentWrong_Message,
                    GravityFlags.Center, ToastLength.Long);
                OnBackPressed();
                return;
            }
            else
            {
                string orderId = Intent.Extras.GetString(AppConstants.ExtrasId.OrderId);
                string sectorId = Intent.Extras.GetString(AppConstants.ExtrasId.SectorId);
                // The key is known to exist here, so the default of false that GetBoolean returns
                // for a missing key never applies.
                bool isPostFlightReview = Intent.Extras.GetBoolean(AppConstants.ExtrasId.IsPostFlightReview);
                _analyticsScreenSource = GetAirlineReviewAnalyticsScreenSource(Intent);

                // Only these three exception types are turned into an error message and a close;
                // any other exception from Init propagates out of OnCreate.
                try
                {
                    _viewModel.Init(orderId, sectorId, isPostFlightReview);
                }
                catch (Core.SL.Exceptions.DormevelNotFoundException e)
                {
                    ShowErrorAndClose(e.Message);
                }
                catch (System.NotSupportedException)
                {
                    ShowErrorAndClose(Core.Resources.AppStrings.Error_Unexpected);
                }
                catch (System.ArgumentNullException)
                {
                    ShowErrorAndClose(Core.Resources.AppStrings.Error_Unexpected);
                }
            }
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            
            TranslateView();
            BindDataToView();
        }

        /// <summary>
        /// SupportActionBar only exists after SetSupportActionBar, so the toolbar must be found and
        /// installed before the title is set in BindDataToView.
        /// </summary>
        private void RegisterElements()
        {
            _boxRoot = FindViewById<RelativeLayout>(Resource.Id.boxRoot);
            _txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
            _txtDescriptionClickable = FindViewById<TextView>(Resource.Id.txtDescriptionClickable);
            _btnIllHelp = FindViewById<Button>(Resource.Id.btnIllHelp);
            _txtNotNow = FindViewById<TextView>(Resource.Id.txtNotNow);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            // The toolbar's up arrow behaves the same as the system back button.
            _toolbar.NavigationClick += (sender, args) => OnBackPressed();
            _btnIllHelp.Click += BtnReviewOnClick;
            _txtNotNow.Click += TxtNotNowOnClick;
            _txtDescriptionClickable.Click += TxtDescriptionClickableOnClick;
        }
        
        public void TranslateView()
        {
            _btnIllHelp.Text = Core.Resources.AppStrings.AirlineReviewIntro_IllHelpButton_Title;
            _txtNotNow.Text = Core.Resources.AppStrings.AirlineReviewIntro_NoThanksBtn_Title;
        }
        
        private void BindDataToView()
        {
            SupportActionBar.Title = _viewModel.ScreenTitle;
            // The description strings are parsed as HTML in legacy mode, so markup in the view
            // model text is rendered rather than shown literally.
            _txtDescription.TextFormatted = AndroidX.Core.Text.HtmlCompat.FromHtml(_viewModel.DescriptionMessage, AndroidX.Core.Text.HtmlCompat.FromHtmlModeLegacy);
            _txtDescriptionClickable.TextFormatted = AndroidX.Core.Text.HtmlCompat.FromHtml(_viewModel.DescriptionMessageClickablePart, AndroidX.Core.Text.HtmlCompat.FromHtmlModeLegacy);
            // The underline is the only visual cue that the credits text can be tapped; without
            // the flag the text looks plain and taps do nothing.
            if (_viewModel.IsDormevelCreditsLinkClickable)
            {
                _txtDescriptionClickable.PaintFlags |= PaintFlags.UnderlineText;
            }
        }

        private void TxtDescriptionClickableOnClick(object sender, System.EventArgs eventArgs)
        {
            // The view receives clicks either way, so the flag is checked again here to ignore
            // taps when the credits link is not active.
            if (_viewModel.IsDormevelCreditsLinkClickable)
            {
                // The OK handler is empty, so the dialog simply closes.
                DialogUtils.ShowOkDialog(Core.Resources.AppStrings.AppName, _viewModel.DormevelCreditsInfo, Core.Resources.AppStrings.Message_Ok, (o, args) => { }, this);
            }
        }

        private void BtnReviewOnClick(object sender, System.EventArgs eventArgs)
        {
            // Every extra of this screen, including order, sector and post-flight flag, is copied
            // to the next screen so it receives the same review context.
            Intent intent = new Intent(this, typeof(AirlineReviewUploadPhotoInviteActivity));
            intent.PutExtras(Intent.Extras);
            
            // Finishing before starting the next activity removes the intro from the back stack,
            // so pressing back on the next screen does not return here.
            Finish();
            StartActivity(intent);
        }
        
        private void TxtNotNowOnClick(object sender, System.EventArgs eventArgs)
        {
            // The view model records the choice before the screen closes.
            _viewModel.ProcessNotNowClicked();
            OnBackPressed();
        }
        
        // VIEW_MODEL
        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            var iocContainer = App.IoCContainer;
            // The view model is constructed directly from eleven services resolved out of the IoC
            // container, rather than through the generic BaseActivity<VMType> resolution.
            _viewModel = new AirlineReviewIntroScreenViewModel(
                iocContainer.Resolve<ILogger>(),
                iocContainer.Resolve<IContentManager>(),
                iocContainer.Resolve<IAppSettingsManager>(),
                iocContainer.Resolve<IDepositManager>(),
                iocContainer.Resolve<IAirlineReviewManager>(),
                iocContainer.Resolve<IAirlineReviewFeedbackManager>(),
                iocContainer.Resolve<IAuthenticationManager>(),
                iocContainer.Resolve<IPhotoManager>(),
                iocContainer.Resolve<IOrderManager>(),
                iocContainer.Resolve<Core.AL.Localization.Contracts.ILocalize>(),
                iocContainer.Resolve<ITutorialManager>()
            );
        }
    }
}
