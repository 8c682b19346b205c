/*
 * Shows a paged tutorial and reports to the caller whether the user reached its last page.
 * ShowTutorial packs the tutorial type and cabin type into the intent as strings and starts the
 * activity for a result. OnCreate parses them back in InitData and initialises
 * TutorialContainerScreenViewModel, which ResolveDependencies builds from the IoC container. It
 * then wires a ViewPager, a circle page indicator and a Next / Got it button. The indicator's
 * page-selected event keeps _viewPagerPosition current. That position decides the button title,
 * whether Next closes the tutorial, and whether the result is Ok or Canceled.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using AndroidX.ViewPager.Widget;
using Android.Content;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(
        Theme = "@style/DormevelTheme",
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    class TutorialActivity : BaseActivity
    {
        /// <summary>
        /// A name for logging; the log calls below build their own names with nameof.
        /// </summary>
        private const string Caller = nameof(TutorialActivity);

        /// <summary>
        /// Set in ResolveDependencies, not in OnCreate; it must exist before InitData calls Init on
        /// it.
        /// </summary>
        private TutorialContainerScreenViewModel _viewModel;

        private ViewPager _viewPager;
        private CirclePageIndicator _pageIndicator;

        private TutorialPagerAdapter _pagerAdapter;

        /// <summary>
        /// Zero-based index of the shown page, starting at 0; it changes only through
        /// PageIndicatorOnPageSelected.
        /// </summary>
        private int _viewPagerPosition;
        private LinearLayout _boxButtonClose;
        private ImageView _imgButtonClose;

        private TextView _txtNextGotItButton;

        /// <summary>
        /// Enums travel as their names (ToString) and are read back with Enum.TryParse, so a name
        /// the receiving enum does not define fails there. The default cabin type is sent when none
        /// is given.
        /// </summary>
        public static void ShowTutorial(Activity context, TutorialType tytorialType, AircraftCabinEnum cabinType = default(AircraftCabinEnum), bool isLaunchedManually = false)
        {
            Intent intent = new Intent(context, typeof(TutorialActivity));
            intent.PutExtra(AppConstants.ExtrasId.TutorialId, tytorialType.ToString());
            intent.PutExtra(AppConstants.ExtrasId.CabinType, cabinType.ToString());
            intent.PutExtra(AppConstants.ExtrasId.IsTutorialLaunchedManually, isLaunchedManually);

            // The request code lets the calling activity tell this result apart in its result
            // callback.
            context.StartActivityForResult(intent, AppConstants.RequestCodes.TutorialActivity);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_tutorial);

            Window.SetWindowToFullScreen();

            var contentContainer = FindViewById(Resource.Id.activity_root_container);
            // Margins on the root container keep content clear of system bars after the window
            // goes full screen.
            contentContainer.SetOnApplyWindowInsetsListener(new InsetApplier(contentContainer, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.Margin));
            contentContainer.RequestApplyInsets();

            InitData();
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _viewModel?.Dispose();
        }

        private void InitData()
        {
            var tutorialIdString = Intent.GetStringExtra(AppConstants.ExtrasId.TutorialId);
            var cabinTypeString = Intent.GetStringExtra(AppConstants.ExtrasId.CabinType);

            AircraftCabinEnum cabinType = default(AircraftCabinEnum);
            // Because of ||, the cabin string is parsed only when the tutorial type parsed; either
            // failure logs, shows a toast and finishes.
            if (!Enum.TryParse(tutorialIdString, out TutorialType tytorialType) || !Enum.TryParse(cabinTypeString, out cabinType))
            {
                Logger.Error($"{nameof(TutorialActivity)}.InitDate()", $"{nameof(tytorialType)} is null or empty. Cannot initialize vm");

                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center, ToastLength.Long);
                Finish();
            }

            try
            {
                // Init can throw, for example on tutorial data it cannot load; this is reported
                // the same way as a parse failure.
                _viewModel.Init(tytorialType, cabinType);
            }
            catch (Exception e)
            {
                Logger.Error($"{nameof(TutorialActivity)}.InitDate()", "error initializing viewmodel", e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center, ToastLength.Long);
                Finish();
            }
        }

        private void InitView()
        {
            // Order matters: views must be found before events attach, and the pager needs the
            // view model's PagesCount set by InitData.
            RegisterElements();
            RegisterEvents();
            TranslateView();

            InitViewPager();
            BindDataToView();
        }

        private void RegisterElements()
        {
            _viewPager = FindViewById<ViewPager>(Resource.Id.vpTutorialPager);

            _boxButtonClose = FindViewById<LinearLayout>(Resource.Id.btnBack);

            _imgButtonClose = FindViewById<ImageView>(Resource.Id.ivCloseButton);
            // The close image is not clickable so taps fall through to the surrounding box, which
            // owns the click handler.
            _imgButtonClose.Clickable = false;

            _pageIndicator = FindViewById<CirclePageIndicator>(Resource.Id.counter);
            _pageIndicator.StrokeColor = Android.Graphics.Color.ParseColor(GlobalConstants.Color.Blue);
            _pageIndicator.PageColor = Android.Graphics.Color.ParseColor(GlobalConstants.Color.Blue);

            _txtNextGotItButton = FindViewById<TextView>(Resource.Id.txtNextGotIt);
        }

        private void InitViewPager()
        {
            // The adapter only gets a page count; page content is fetched per index through
            // GetPageModel.
            _pagerAdapter = new TutorialPagerAdapter(SupportFragmentManager, _viewModel.PagesCount);
            _viewPager.Adapter = _pagerAdapter;
            // Linking the indicator to the pager is what makes its PageSelected event fire as
            // pages change.
            _pageIndicator.SetViewPager(_viewPager);
            _pagerAdapter.NotifyDataSetChanged();
        }

        private void RegisterEvents()
        {
            _boxButtonClose.Click += (sender, args) => OnBackPressed();
            _txtNextGotItButton.Click += OnNextClicked;
            _pageIndicator.PageSelected += PageIndicatorOnPageSelected;
        }

        private void TranslateView()
        {
        }

        private void BindDataToView()
        {
            // The title depends on position, so it is re-read on each page change, for example to
            // switch from Next to a final label.
            _txtNextGotItButton.Text = _viewModel.GetBtnNextTitle(_viewPagerPosition);
        }

        internal TutorialPageScreenViewModel GetPageModel(int index)
        {
            // Gives per-page code the page view model for a zero-based index, taken from the
            // container view model.
            return _viewModel.GetPageViewModel(index);
        }

        public override void OnBackPressed()
        {
            // Ok only on the last page. With PagesCount 3: position 1 gives 1 < 2, so Canceled;
            // position 2 gives 2 < 2 false, so Ok.
            var result = _viewPagerPosition < _viewModel.PagesCount - 1 ?
                Result.Canceled : Result.Ok;

            // Returns the starting intent, so the caller gets its own extras back with the result.
            SetResult(result, Intent);

            base.OnBackPressed();
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            // On the last page the button closes the tutorial through OnBackPressed, so the result
            // becomes Ok.
            if (_viewPagerPosition == _viewModel.PagesCount - 1)
            {
                OnBackPressed();
                return;
            }

            // Animates to the next page; the indicator's PageSelected then updates the position
            // and button text.
            _viewPager.SetCurrentItem(_viewPagerPosition + 1, true);
        }

        private void PageIndicatorOnPageSelected(object sender, PageSelectedEventArgs args)
        {
            _viewPagerPosition = args.Position;

            BindDataToView();
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();

            var container = App.IoCContainer;
            _viewModel = new TutorialContainerScreenViewModel(
                container.Resolve<ITutorialManager>(),
                container.Resolve<ILogger>(),
                container.Resolve<IFileSystemManager>()
            );
        }
    }
}
