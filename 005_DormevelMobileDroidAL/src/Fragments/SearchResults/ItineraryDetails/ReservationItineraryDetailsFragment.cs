/*
 * Reservation itinerary details screen on the shared itinerary details base: it binds the
 * reservation layout's views through ViewOutlet properties and adds a price area, a short
 * itinerary summary and a proceed button. Until the view model reports data ready,
 * SetupDefaultState keeps the prices, confidence row and summary hidden and the proceed button and
 * menu disabled; BindDataFromViewModel then enables them and fills the prices. The summary is
 * bound separately, on the UI thread, whenever ItnyShortInfo changes. Taps on either price open
 * the price breakdown, and the proceed button goes to the view model.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails;
using Dormevel.Mobile.Core.BL.EventsHub;
using Android.Widget;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Android.Views.InputMethods;
using Android.App;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.AppBar;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ReservationItineraryDetailsFragment : BaseItineraryDetailsFragment<ReservationItineraryDetailsViewModel, ConfidenceViewModel, ReservationItineraryDetailsNavigationParameter,
        ReservationItineraryDetailsTranslator, ReservationItineraryDetailsObtained>, ISubscriber<ReservationItineraryDetailsObtained>
    {
        public static ReservationItineraryDetailsFragment NewInstance()
        {
            return new ReservationItineraryDetailsFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_reservation_itinerary_details, container, false);
        }

        /// <summary>
        /// Each ViewOutlet attribute names the layout id of the view its property stands for; the
        /// overrides fill slots the base class declares, the rest are used only here.
        /// </summary>
        [ViewOutlet(Resource.Id.app_bar)]
        public override AppBarLayout AppBar { get; set; }

        [ViewOutlet(Resource.Id.toolbar)]
        public override AndroidX.AppCompat.Widget.Toolbar ToolBar { get; set; }

        [ViewOutlet(Resource.Id.txt_toolbar_title)]
        public override TextView TxtToolbarTitle { get; set; }

        [ViewOutlet(Resource.Id.progressBar)]
        public override ProgressBar ProgressBar { get; set; }

        [ViewOutlet(Resource.Id.img_checkmark)]
        public override ImageView ImgCheckmark { get; set; }

        [ViewOutlet(Resource.Id.txt_confidence_title)]
        public override TextView TxtConfidenceTitle { get; set; }

        [ViewOutlet(Resource.Id.layout_value_tag)]
        public override ConstraintLayout LayoutValueTag { get; set; }

        [ViewOutlet(Resource.Id.img_background_value_tag)]
        public override ImageView ImgBackgroundValueTag { get; set; }

        [ViewOutlet(Resource.Id.btn_value_tag_info)]
        public override ImageButton BtnValueTagInfo { get; set; }

        [ViewOutlet(Resource.Id.txt_value_tag)]
        public override AppCompatTextView _txtValueTag { get; set; }

        [ViewOutlet(Resource.Id.layout_value_tag_labels)]
        public override LinearLayout LayoutValueTagLabels { get; set; }

        [ViewOutlet(Resource.Id.txt_value_tag_multiline)]
        public override TextView TxtValueTagMultiline { get; set; }

        [ViewOutlet(Resource.Id.txt_value_tag_was_price)]
        public override TextView TxtValueTagWasPrice { get; set; }
        [ViewOutlet(Resource.Id.txt_value_tag_new_price)]
        public override TextView TxtValueTagNewPrice { get; set; }

        [ViewOutlet(Resource.Id.txt_price_per_person)]
        public TextView TxtPricePerPerson { get; set; }

        [ViewOutlet(Resource.Id.txt_total_price)]
        public TextView TxtTotalPrice { get; set; }

        [ViewOutlet(Resource.Id.txt_total_price_title)]
        public TextView TxtTotalPriceTitle { get; set; }

        [ViewOutlet(Resource.Id.btn_proceed)]
        public Button ProceedButton { get; set; }

        [ViewOutlet(Resource.Id.txt_route_dates)]
        public TextView TxtRouteDates { get; set; }

        [ViewOutlet(Resource.Id.txt_cabin)]
        public TextView TxtCabin { get; set; }

        [ViewOutlet(Resource.Id.txt_passenger)]
        public TextView TxtPassenger { get; set; }

        [ViewOutlet(Resource.Id.itny_short_info_view)]
        public ConstraintLayout ItnyShortInfoView { get; set; }

        [ViewOutlet(Resource.Id.recycler_view)]
        public override RecyclerView RecyclerView { get; set; }

        [ViewOutlet(Resource.Id.total_price_group)]
        public Group TotalPriceGroup { get; set; }

        [ViewOutlet(Resource.Id.top_gray_line)]
        public View TopGrayLine { get; set; }

        /// <summary>
        /// Lists which views get offsets and how: the toolbar gets a margin only through its first
        /// offset type, the lay_price layout only through its second.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            return new ViewOffsetInfo[]
            {
                new ViewOffsetInfo(Resource.Id.toolbar, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
                new ViewOffsetInfo(Resource.Id.lay_price, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin)
            };
        }

        protected override void InitView()
        {
            base.InitView();
            // Runs after the base setup so views start hidden and disabled until data arrives.
            SetupDefaultState();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.ItnyShortInfo):
                    // Binding is posted to the UI thread through the activity; if the fragment has
                    // no activity the update is dropped.
                    Activity?.RunOnUiThread(BindShortItnyInfoView);
                    break;
            }
        }

        protected override void BindDataFromViewModel()
        {
            // Without ready data the screen is put back into its hidden, disabled state rather
            // than bound.
            if (!ViewModel.IsDataReady)
            {
                SetupDefaultState();
                return;
            }
            base.BindDataFromViewModel();
            // Re-enables the menu group that SetupDefaultState disabled.
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, true);
            SetupPriceContainer();
            BindProceedButton();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Both price texts open the same breakdown.
            TxtTotalPrice.Click += PriceContainerClick;
            TxtPricePerPerson.Click += PriceContainerClick;
            ProceedButton.Click += ProceedButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // Mirrors RegisterEvents so each handler added there is removed once.
            TxtTotalPrice.Click -= PriceContainerClick;
            TxtPricePerPerson.Click -= PriceContainerClick;
            ProceedButton.Click -= ProceedButtonClick;
        }

        void SetupDefaultState()
        {
            TotalPriceGroup.Visibility = ViewStates.Gone;
            TxtPricePerPerson.Visibility = ViewStates.Gone;
            ImgCheckmark.Visibility = ViewStates.Gone;
            TxtConfidenceTitle.Visibility = ViewStates.Gone;
            ItnyShortInfoView.Visibility = ViewStates.Gone;
            // Titles are still set so the toolbar and button show text while data loads.
            ProceedButton.Text = ViewModel.ProceedButtonTitle;
            TxtToolbarTitle.Text = ViewModel.ScreenTitle;
            ProceedButton.Enabled = false;
            // The favorite menu item may not exist yet, hence the null check; the toolbar menu is
            // checked the same way.
            _favoriteMenuItem?.SetEnabled(false);
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, false);
        }

        void BindShortItnyInfoView()
        {
            ItnyShortInfoView.Visibility = ViewStates.Visible;
            TxtPassenger.Text = ViewModel.ItnyShortInfo.PassengersAmountText;
            TxtCabin.Text = ViewModel.ItnyShortInfo.CabinText;
            TxtRouteDates.Text = ViewModel.ItnyShortInfo.DatesText;
            // The gray line shows only when there is no value tag, e.g. ValueTagExists true hides
            // it.
            TopGrayLine.Visibility = (!ViewModel.ValueTagExists).GetVisibilityOrGone();
        }

        void BindProceedButton()
        {
            ProceedButton.Text = ViewModel.ProceedButtonTitle;
            // Enabled only here, after data is ready; SetupDefaultState disables it.
            ProceedButton.Enabled = true;
        }

        void SetupPriceContainer()
        {
            // With no breakdown the price views keep their current visibility, which is hidden
            // from the default state.
            if (!ViewModel.PriceBreakdownExists) return;
            var showTotalPrice = ViewModel.ShowTotalPrice;
            // The total price group shows only when ShowTotalPrice is true, and its texts are set
            // only then.
            TotalPriceGroup.Visibility = showTotalPrice.GetVisibilityOrGone();
            if (showTotalPrice)
            {
                TxtTotalPriceTitle.Text = ViewModel.PriceTotalTitleText;
                TxtTotalPrice.Text = ViewModel.PriceTotalValueText;
            }
            // The per-person price is shown whenever a breakdown exists, with or without the
            // total.
            TxtPricePerPerson.Visibility = ViewStates.Visible;
            TxtPricePerPerson.Text = ViewModel.PriceValueText;
        }

        void PriceContainerClick(object sender, EventArgs e)
        {
            ViewModel.ShowPriceBreakdown();
        }

        void ProceedButtonClick(object sender, EventArgs e)
        {
            ViewModel.ProceedButtonClick();
        }
    }
}
