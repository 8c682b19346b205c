/*
 * Shows the screen that invites the user to upload photos for an airline review. OnCreate loads
 * the layout, initialises the view model from intent values in InitData, and then wires and fills
 * the views; the three caught failures in InitData lead to ShowErrorAndClose. The upload button
 * may show the photo tutorial first, go to the photo list when photos exist, or open the image
 * chooser. Results from the tutorial, camera and gallery come back through OnActivityResult. The
 * background bitmap is decoded from the view model or a bundled drawable, and OnDestroy recycles
 * it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Utils;
using Color = Android.Graphics.Color;
using PorterDuff = Android.Graphics.PorterDuff;
using TutorialType = BRIRIBEX.Web.Models.MobileContent.UserTutorial.TutorialType;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    [Activity(Theme = "@style/DormevelTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AirlineReviewUploadPhotoInviteActivity : AirlineReviewBaseActivity
    {
        private AirlineReviewUploadPhotoInviteScreenViewModel _viewModel;
        /// <summary>
        /// Gives AirlineReviewBaseActivity the same instance that ResolveDependencies puts in
        /// _viewModel.
        /// </summary>
        protected override AirlineReviewBaseScreenViewModel BaseViewModel => _viewModel;
        private AnalyticsEvents.ar_start_source _analyticsScreenSource;

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private RelativeLayout _boxRoot;
        private TextView _txtHeader;
        private TextView _txtDescription;
        private Button _btnUploadPhotos;
        private TextView _txtLater;
        private ImageView _imgBackground;
        private Bitmap _bitmap;



        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Activity_Airline_Review_Upload_Photo_Invite);
            // InitView binds values from the view model, so the model is initialised first.
            InitData();
            InitView();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == AppConstants.RequestCodes.TutorialActivity)
            {
                // Missing result data counts as a tutorial that was not launched manually.
                var tutorialShowedManually = data?.GetBooleanExtra(AppConstants.ExtrasId.IsTutorialLaunchedManually, false) ?? false;
                // The chooser opens when the tutorial ended with OK, or when it was shown
                // automatically, whatever its result. For example, a user who opened help from the
                // menu and backed out (Canceled, manual true) stays on this screen.
                if (resultCode == Result.Ok || !tutorialShowedManually) 
                {
                    ShowChooseImageDialog();
                }
            }
            else if ((resultCode == Result.Ok && (requestCode == AppConstants.RequestCodes.CameraNative || requestCode == AppConstants.RequestCodes.GalleryNative)) )
            {
                // Closes the screen after a photo is taken or picked; a cancelled camera or
                // gallery leaves it open.
                this.Finish();
            }
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            var item = menu.FindItem(Resource.Id.TutorialOption);
            var tutorialDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.ic_help_outline_white_48dp);
            // The help icon is tinted each time the menu is prepared.
            tutorialDrawable.SetColorFilterCompatIn(Color.ParseColor(Core.GlobalConstants.Color.TintBlue));
            item.SetIcon(tutorialDrawable);
            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.review_flight_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.TutorialOption)
            {
                StartPhtotosTutorial(_viewModel.CabinType, true);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            // Handlers are removed before the bitmap is recycled and before the base teardown.
            UnregisterEvents();
            CleanUpBitmaps();
            base.OnDestroy();
        }

        protected override void InitData()
        {
            base.InitData();
            // Only these three exception types are caught; any other exception propagates out of
            // OnCreate.
            try
            {
                _analyticsScreenSource = GetAirlineReviewAnalyticsScreenSource(this.Intent);
                _viewModel.Init(OrderIdIntentValue, SectorIdIntentValue, IsPostFlightIntentValue);
            }
            catch (DormevelNotFoundException ex)
            {
                ShowErrorAndClose(ex.Message);
            }
            catch (NotSupportedException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
            catch (ArgumentNullException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        private void RegisterElements()
        {
            _boxRoot = this.FindViewById<RelativeLayout>(Resource.Id.MainRoot);
            _txtHeader = this.FindViewById<TextView>(Resource.Id.Header);
            _txtDescription = this.FindViewById<TextView>(Resource.Id.Description);
            _btnUploadPhotos = this.FindViewById<Button>(Resource.Id.UploadBtn);
            _txtLater = this.FindViewById<TextView>(Resource.Id.lblLater);
            _imgBackground = this.FindViewById<ImageView>(Resource.Id.BackgroundImage);
            _toolbar = this.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.Toolbar);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += (sender, args) => OnBackPressed();
            _btnUploadPhotos.Click += BtnUploadPhotosOnClick;
            _txtLater.Click += TxtLaterOnClick;
            _txtHeader.Click += TxtHeaderOnClick;
        }

        private void UnregisterEvents()
        {
            _btnUploadPhotos.Click -= BtnUploadPhotosOnClick;
            _txtLater.Click -= TxtLaterOnClick;
            _txtHeader.Click -= TxtHeaderOnClick;
        }

        private void TxtHeaderOnClick(object sender, EventArgs eventArgs)
        {
            // The same flag underlines the header in BindDataToView, so only an underlined header
            // opens the info dialog.
            if (_viewModel.IsDormevelCreditsLinkClickable)
            {
                DialogUtils.ShowOkDialog(AppStrings.AppName, _viewModel.DormevelCreditsInfo,
                    AppStrings.Message_Ok, (o, args) =>  { },this,true);
            }
        }

        public void TranslateView()
        {
            _btnUploadPhotos.Text = AppStrings.AirlineReviewUploadPhotoInvite_UploadPhotoBtn_Label;
            _txtLater.Text = AppStrings.AirlineReviewUploadPhotoInvite_LaterBtn_Label;
        }

        private void BindDataToView()
        {
            SupportActionBar.Title = _viewModel.ScreenTitle;

            // Header and body arrive as HTML and are rendered in legacy mode.
            _txtHeader.TextFormatted = HtmlCompat.FromHtml(_viewModel.HeaderMessage, HtmlCompat.FromHtmlModeLegacy);
            if (_viewModel.IsDormevelCreditsLinkClickable)
            {
                _txtHeader.PaintFlags |= PaintFlags.UnderlineText;
            }

            _txtDescription.TextFormatted = HtmlCompat.FromHtml(_viewModel.BodyMessage, HtmlCompat.FromHtmlModeLegacy);
            try
            {
                _bitmap = BitmapUtils.FromByteArray(_viewModel.Background);
                // Falls back to the bundled drawable when the model's bytes yield no bitmap.
                if (_bitmap == null) _bitmap = BitmapUtils.FromResources(this.Resources, Resource.Drawable.back_getting_loop);

                _imgBackground.SetImageBitmap(_bitmap);
                // Multiplying by gray darkens the image.
                _imgBackground.SetColorFilter(Color.Gray, PorterDuff.Mode.Multiply);
            }
            catch (System.Exception e)
            {
                // Failures are only logged, and the screen stays without its background image.
                Logger.Error(nameof(AirlineReviewUploadPhotoInviteActivity) + ".BindDataToView()",$"Problems with loading background image",e);
            }
        }

        private void BtnUploadPhotosOnClick(object sender, EventArgs eventArgs)
        {
            App.AnalyticsManager.PushEvent(AnalyticsEvents.AirlineReviewInviteUploadPhotoClicked);

            // The tutorial comes first, then the photo list if any photo is loaded, and otherwise
            // the chooser. On a first visit with no photos the tutorial shows, and its result then
            // opens the chooser through OnActivityResult.
            if (_viewModel.IsNeedToShowPhotosTutorial())
            {
                // The automatic tutorial passes an UNKNOWN cabin, while the menu option passes the
                // model's CabinType.
                TutorialActivity.ShowTutorial(this, TutorialType.FlightPhotosTutorial, BRIRIBEX.Web.Models.Enums.AircraftCabinEnum.UNKNOWN);
            }
            else if (_viewModel.IsAnyPhotoLoaded)
            {
                GoToPhotoList();
                this.Finish();
            }
            else
            {
                ShowChooseImageDialog();
            }
        }

        private void TxtLaterOnClick(object sender, EventArgs eventArgs)
        {
            // Later skips to the experience step and closes this screen.
            GoToExperience();
            this.Finish();
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            _viewModel = App.IoCContainer.Resolve<AirlineReviewUploadPhotoInviteScreenViewModel>();
        }

        private void CleanUpBitmaps()
        {
            // A null _bitmap makes this test false, so it is skipped. The image view is cleared
            // before the bitmap is recycled, and nulling the field stops a second run.
            if (_bitmap?.IsRecycled == false)
            {
                _imgBackground?.SetImageBitmap(null);
                _imgBackground?.Dispose();

                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }

    }
}
