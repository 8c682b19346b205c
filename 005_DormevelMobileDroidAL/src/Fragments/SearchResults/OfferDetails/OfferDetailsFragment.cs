/*
 * Drives the offer details screen: it inflates the layout, lets the base itinerary fragment bind
 * the list and confidence banner, and adds the price footer, the continue button with its busy
 * spinner, and a one-time favorites tutorial. BindDataFromViewModel keeps the menu group and
 * continue button disabled until the view model reports its data is ready. Once the data is bound,
 * it can launch the tutorial activity. The tutorial's result returns through the launcher
 * registered in the constructor and is handed back to the view model. Footer taps and the continue
 * button go to view model commands, and busy-state changes toggle the spinner through
 * OnViewModelPropertyChanged.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Activity.Result;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.AppBar;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public abstract class OfferDetailsFragment<TViewModel, TNavParam> : BaseItineraryDetailsFragment<
        TViewModel, OfferConfidenceBannerViewModel, TNavParam, OfferDetailsTranslator, OfferDetailsResultObtained> 
        where TNavParam : SearchResultDetailsNavigationParameters 
        where TViewModel : OfferDetailsViewModel<TNavParam>
    {
        /// <summary>
        /// Per-instance guard that keeps the tutorial from launching on every rebind; it is not
        /// persisted, so a new fragment instance starts at false.
        /// </summary>
        private bool _isFavoritesTutorialShown;
        /// <summary>
        /// Created once in the constructor and reused for every launch; its callback is
        /// HandleFavoritesTutorialFinished.
        /// </summary>
        private readonly ActivityResultLauncher _favoritesTutorialLauncher;

        protected OfferDetailsFragment()
        {
            // Registration sits in the constructor because AndroidX only accepts activity-result
            // registration before the fragment is created.
            _favoritesTutorialLauncher = RegisterForActivityResult(
                new AndroidX.Activity.Result.Contract.ActivityResultContracts.StartActivityForResult(),
                new AL.Common.ActivityResultCallback<AndroidX.Activity.Result.ActivityResult>(HandleFavoritesTutorialFinished)
                );
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            // Passes attachToRoot false because the fragment framework attaches the returned view
            // to the container itself.
            return inflater.Inflate(Resource.Layout.fragment_offer_details, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Resyncs spinner and clickability on each resume, since an earlier update is skipped
            // while no Activity is attached.
            SetupContinueButtonSpinner();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            // Shows the favorite item only when the view model allows it, and sets this after the
            // base menu handling has run.
            _favoriteMenuItem.SetVisible(ViewModel.ShowFavoriteButton);
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // Only the toolbar and the price layout react to window insets; each takes a margin in
            // one offset slot and none in the other.
            return new[]
            {
                new ViewOffsetInfo(Resource.Id.toolbar, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
                new ViewOffsetInfo(Resource.Id.lay_price, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin)
            };
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Beyond the base handling, only the busy flag of the continue button needs a view
                // update here.
                case nameof(ViewModel.IsContinueButtonBusy):
                    SetupContinueButtonSpinner();
                    break;
            }
        }
        
        protected override OfferDetailsAdapter GetAdapter()
        {
            return new OfferDetailsAdapter();
        }

        protected override void InitView()
        {
            base.InitView();
            ContinueButton.Text = ViewModel.ContinueButtonTitle;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            TxtTotalPrice.Click += PriceContainerClick;
            TxtPricePerPerson.Click += PriceContainerClick;
            TxtAveragePerPerson.Click += PriceContainerClick;
            ContinueButton.Click += ButtonContinueClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            TxtTotalPrice.Click -= PriceContainerClick;
            TxtPricePerPerson.Click -= PriceContainerClick;
            TxtAveragePerPerson.Click -= PriceContainerClick;
            ContinueButton.Click -= ButtonContinueClick;
        }

        protected override void BindDataFromViewModel()
        {
            // Until data is ready, the base binding is skipped entirely and the menu and continue
            // button stay disabled; a later call with ready data re-enables them.
            if (!ViewModel.IsDataReady)
            {
                SetupDefaultState();
                return;
            }
            
            base.BindDataFromViewModel();

            // Menu can still be null when binding runs before the toolbar menu exists, so the call
            // is guarded.
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, true);
            ContinueButton.Enabled = true;
            
            SetupPriceContainer();

            // Runs last so the tutorial opens only after the screen content has been bound.
            ShowFavoritesTutorialIfNeeded();
        }

        private void SetupDefaultState()
        {
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, false);
            ContinueButton.Enabled = false;
        }

        protected override void SetToolbarColors(Color barBgColor, Color barFgColor, Color titleColor)
        {
            base.SetToolbarColors(barBgColor, barFgColor, titleColor);
            
            // With a value tag present the app bar gets no shadow; otherwise it gets an elevation
            // of 5 pixels.
            AppBar.Elevation = ViewModel.ValueTagExists ? 0 : 5;
        }

        private void SetupPriceContainer()
        {
            // With no breakdown the three footer labels are left untouched and keep their previous
            // or layout text.
            if (!ViewModel.PriceBreakdownExists) 
                return;
            
            TxtPricePerPerson.Text = ViewModel.FooterTopLabelText;
            TxtAveragePerPerson.Text = ViewModel.FooterAverageWithCountText;
            TxtTotalPrice.Text = ViewModel.FooterTotalPriceLabelText;
        }
        
        private void SetupContinueButtonSpinner()
        {
            // When the fragment has no Activity this update is dropped; OnResume calls the method
            // again.
            Activity?.RunOnUiThread(() =>
            {
                // The local is true when the view model is not busy. Idle makes the footer and
                // button clickable with white text and hides the progress bar. Busy blocks taps,
                // shows the progress bar and makes the button text transparent so the spinner
                // shows in its place.
                bool busy = !ViewModel.IsContinueButtonBusy;
                TxtTotalPrice.Clickable = busy;
                TxtPricePerPerson.Clickable = busy;
                TxtAveragePerPerson.Clickable = busy;
                ContinueButton.Clickable = busy;
                ProgressBar.Visibility = (!busy).GetVisibilityOrGone();
                ContinueButton.SetTextColor(busy ? Color.White : Color.Transparent);
            });
        }

        private void ShowFavoritesTutorialIfNeeded()
        {
            if (!ViewModel.ShowFavoritesTutorial)
                return;
            
            // Both checks must pass: the view model must want the tutorial and this instance must
            // not have launched it yet.
            if (_isFavoritesTutorialShown)
                return;

            Intent intent = new Intent(Activity, typeof(FavoritesTutorialActivity));
            Bundle bundle = new Bundle();
            // The description, favorite state and alternative-dates flag travel to the tutorial
            // activity as intent extras.
            bundle.PutString(AppConstants.ExtrasId.FavoritesTutorial.DescriptionKey, ViewModel.FavoritesTutorialDescription);
            bundle.PutBoolean(AppConstants.ExtrasId.FavoritesTutorial.IsFavoriteKey, ViewModel.IsFavoriteItinerary);
            bundle.PutBoolean(AppConstants.ExtrasId.FavoritesTutorial.IsAlternativeDatesKey, ViewModel.IsAlternativeDates);
            intent.PutExtras(bundle);

            _favoritesTutorialLauncher.Launch(intent);
            // Set right after launching, so rebinds while the tutorial is open do not start it
            // again.
            _isFavoritesTutorialShown = true;
        }

        private void HandleFavoritesTutorialFinished(AndroidX.Activity.Result.ActivityResult result)
        {
            // Missing result data, or a missing extra, reads as 0. The value is then cast to the
            // result enum, and any value that matches none of the named cases falls into the
            // default branch.
            var tutorialResult = (AppConstants.ResultCodes.FavoritesTutorial)(result.Data?.GetIntExtra(AppConstants.ExtrasId.FavoritesTutorial.TutorialResultKey, 0) ?? 0);
            switch (tutorialResult)
            {
                case AppConstants.ResultCodes.FavoritesTutorial.Skipped:
                    ViewModel.SetFavoritesTutorialAsShown(false);
                    break;
                case AppConstants.ResultCodes.FavoritesTutorial.Confirmed:
                    ViewModel.SetFavoritesTutorialAsShown(true);
                    break;
                case AppConstants.ResultCodes.FavoritesTutorial.FavoriteAction:
                    // The favorite action is performed as if the menu item had been tapped, and
                    // the tutorial is then recorded as confirmed.
                    FavoriteMenuItemClick(_favoriteMenuItem);
                    ViewModel.SetFavoritesTutorialAsShown(true);
                    break;
                default:
                    // Unrecognized results are treated like a skip, so the tutorial is not
                    // recorded as confirmed.
                    ViewModel.SetFavoritesTutorialAsShown(false);
                    break;
            }
        }

        private void PriceContainerClick(object sender, System.EventArgs e)
        {
            // Each of the three footer labels opens the same price breakdown.
            ViewModel.ShowPriceBreakdown();
        }

        private void ButtonContinueClick(object sender, System.EventArgs e)
        {
            // Posts to the main looper, so the view model command runs on a later pass of the UI
            // loop, after this click handler has returned.
            Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(new Java.Lang.Runnable(() =>
            {
                ViewModel.OnContinueButtonSelected();
            }));
        }

        /// <summary>
        /// Outlets start as null! and are filled from the layout through the ViewOutlet attribute's
        /// resource id; the override properties implement members declared by the base fragment.
        /// </summary>
        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.app_bar)]
        public override global::Google.Android.Material.AppBar.AppBarLayout AppBar { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.toolbar)]
        public override global::AndroidX.AppCompat.Widget.Toolbar ToolBar { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_toolbar_title)]
        public override global::Android.Widget.TextView TxtToolbarTitle { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.progressBar)]
        public override global::Android.Widget.ProgressBar ProgressBar { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.img_checkmark)]
        public override global::Android.Widget.ImageView ImgCheckmark { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_confidence_title)]
        public override global::Android.Widget.TextView TxtConfidenceTitle { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.layout_value_tag)]
        public override global::AndroidX.ConstraintLayout.Widget.ConstraintLayout LayoutValueTag { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.img_background_value_tag)]
        public override global::Android.Widget.ImageView ImgBackgroundValueTag { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.btn_value_tag_info)]
        public override global::Android.Widget.ImageButton BtnValueTagInfo { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_value_tag)]
        public override global::AndroidX.AppCompat.Widget.AppCompatTextView _txtValueTag { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.layout_value_tag_labels)]
        public override global::Android.Widget.LinearLayout LayoutValueTagLabels { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_value_tag_multiline)]
        public override global::Android.Widget.TextView TxtValueTagMultiline { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_value_tag_was_price)]
        public override global::Android.Widget.TextView TxtValueTagWasPrice { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_value_tag_new_price)]
        public override global::Android.Widget.TextView TxtValueTagNewPrice { get; set; } = null!;

        /// <summary>
        /// These outlets are not overrides and exist only for this layout: the price footer, the
        /// continue button and the stepper area.
        /// </summary>
        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_price_per_person)]
        public global::Android.Widget.TextView TxtPricePerPerson { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_price_total)]
        public global::Android.Widget.TextView TxtTotalPrice { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_total_price_title)]
        public global::Android.Widget.TextView TxtTotalPriceTitle { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_average_per_person)]
        public global::Android.Widget.TextView TxtAveragePerPerson { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.recycler_view)]
        public override global::AndroidX.RecyclerView.Widget.RecyclerView RecyclerView { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.btn_continue)]
        public global::Android.Widget.Button ContinueButton { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.lay_stepper)]
        public global::AndroidX.ConstraintLayout.Widget.ConstraintLayout StepperContainer { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.txt_selected_steps)]
        public global::Android.Widget.TextView TxtSelectedSteps { get; set; } = null!;

        [Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver.ViewOutlet(Resource.Id.btn_clear_all_flights)]
        public global::Android.Widget.TextView BtnClearAllFlights { get; set; } = null!;
    }
}
