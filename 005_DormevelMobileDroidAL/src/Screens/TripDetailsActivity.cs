/*
 * Shows one air order on an Android screen: its status, order number and record locators,
 * passengers, legs with sectors and amenities, baggage, the date-change block and the entry-rules
 * banner. OnCreate loads the layout and finds the views. Each OnResume reads the order id and
 * owner type from the launching intent, initialises the view model, rebuilds every section and
 * subscribes the click handlers, and OnPause removes them again. The view model's update events
 * and OnUiUpdateEvent trigger the same rebind later. Clicks open child screens or call view-model
 * actions, and the options menu depends on the owner type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using SwipeRefreshLayout = AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using TinyIoC;
using _AndroidResource = Android.Resource;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    /// <summary>
    /// Portrait only, and AdjustResize so the window shrinks when the soft keyboard opens rather
    /// than covering content.
    /// </summary>
    [Activity(
        Theme = "@style/DormevelTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public sealed class TripDetailsActivity : BaseActivity, ISnackBarContainer, IProgressBarHolder, IMenuViewProvider
    {
        #region Fields

        private const int UiRefreshPeriod = 120000;
        /// <summary>
        /// Read again from the intent on every resume by InitData and reused by UiHandler,
        /// PassengerClick and the view-model Init calls.
        /// </summary>
        private string _orderId;
        private OwnerTypeEnum _ownerType;
        /// <summary>
        /// True when a flight-details screen sits below this one; it makes OpenFlightDetails return
        /// a result and close instead of starting a new screen.
        /// </summary>
        private bool _fromFlightDetails;

        /// <summary>
        /// Created in ResolveDependencies, reused by every resume, and disposed and set to null in
        /// OnDestroy.
        /// </summary>
        private TripDetailsScreenViewModel _viewModel;

        private SwipeRefreshLayout _swipeContainer;
        private ScrollView _scrollContainer;
        private LinearLayout _boxOutdatedLabel;
        private TextView _txtOutdatedMessageValue;
        private LinearLayout _boxUpdateBtn;
        private TextView _txtUpdateBtn;
        private Toolbar _toolbar;
        private ProgressBar _progressBar;
        /// <summary>
        /// Taken from the layout's fragment slot in RegisterElements; its four events are
        /// subscribed in RegisterEvents and its AlertModel is replaced on every bind.
        /// </summary>
        private ScheduleChangeAlertFragment _fragmentAlert;

        private TextView _txtTripTitle;
        private TextView _txtTripValue;
        private TextView _txtStatusTitle;
        private TextView _txtStatusValue;
        private TextView _txtOrderNumberTitle;
        private TextView _txtOrderNumberValue;
        private TextView _txtRecordLocatorTitle;
        private TextView _txtRecordLocatorValue;
        private TextView _txtPassengersTitle;
        private LinearLayout _boxPassengers;
        private LinearLayout _boxLegs;
        private LinearLayout _boxBaggageInfo;
        private TextView _txtBaggageInfoTitle;
        private LinearLayout _boxBaggageInfoFlights;
        private ConstraintLayout _selectedBaggageContainer;
        private TextView _txtSelectedBaggageLink;
        private TextView _txtSelectedBaggageTitle;
        private ImageButton _imgSelectedBaggageArrow;
        private View _orderNumberDashedSeparator;
        /// <summary>
        /// Resolved once in OnCreate; blue for active amenities and ordinary aircraft, grey for
        /// inactive amenities, and tomato red for bus or train sectors.
        /// </summary>
        private Color _activeAmenityColor;
        private Color _inactiveAmenityColor;
        private Color _redAircraftColor;
        /// <summary>
        /// Set at the end of InitView. BindDataToView and the two update handlers return early
        /// while it is false, so they never touch view fields that are still unset.
        /// </summary>
        private bool _isUIInitialized;
        private View _snackBarcontainer;
        /// <summary>
        /// Runs parallel to the rows in _boxBaggageInfoFlights: entry i is the click handler of row
        /// i, which lets ClearBaggageInfoEvents detach each one by index.
        /// </summary>
        private List<EventHandler> _baggageHandlers;

        [ViewOutlet(Resource.Id.btnManageTrip)]
        public Button BtnManageTrip { get; set; }

        [ViewOutlet(Resource.Id.changeTripDateBlock)]
        public ConstraintLayout ChangeTripDateBlock { get; set; }

        [ViewOutlet(Resource.Id.changeTripDateButtonBlock)]
        public ConstraintLayout ChangeTripDateButtonBlock { get; set; }

        [ViewOutlet(Resource.Id.FreeChange)]
        public FreeChangeView FreeChange { get; set; }

        [ViewOutlet(Resource.Id.dividerDashedView)]
        public View DashedSeparator { get; set; }

        [ViewOutlet(Resource.Id.imgEditPen)]
        public ImageButton ImgEditPen { get; set; }

        [ViewOutlet(Resource.Id.btnChangeDates)]
        public Button BtnChangeDates { get; set; }

        [ViewOutlet(Resource.Id.dividerSolidView)]
        public View ChangeDatesBottomSeparator { get; set; }

        [ViewOutlet(Resource.Id.entryRulesBanner)]
        public EntryRulesBannerView EntryRulesBanner { get; set; }

        [ViewOutlet(Resource.Id.entryRulesDashedLine)]
        public View EntryRulesDashedLine { get; set; }

        /// <summary>
        /// Looked up on first access and cached in the backing field.
        /// </summary>
        public View SnackBarContainer => _snackBarcontainer ??= FindViewById(Resource.Id.snackBarContainer);

        /// <summary>
        /// RegisterElements usually fills the backing field already; the lookup runs only if it is
        /// still null.
        /// </summary>
        public ProgressBar ProgressBar => _progressBar ??= FindViewById<ProgressBar>(Resource.Id.progressBar);

        [ViewOutlet(Resource.Id.imgBtnMenu)]
        public ImageButton MenuButton { get; set; }

        /// <summary>
        /// Returned through IMenuViewProvider. ShowMenu passes this activity to
        /// DialogUtils.ShowOptionsMenu as that provider.
        /// </summary>
        public View ViewToPoint => MenuButton;

        #endregion Fields

        #region Lifecycle and initialization

        /// <summary>
        /// SetContentView must come before InitView, because every FindViewById in RegisterElements
        /// searches the inflated layout.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _activeAmenityColor = Color.ParseColor(GlobalConstants.Color.Blue);
            _inactiveAmenityColor = ColorUtils.GetColorFromResources(this, Resource.Color.amenity_light_grey);
            _redAircraftColor = ColorUtils.GetColorFromResources(this, Resource.Color.tomato);

            SetContentView(Resource.Layout.trip_details_layout);
            InitView();
        }

        /// <summary>
        /// Order matters: InitData loads the view model before BindDataToView reads it, and
        /// handlers are attached only after the rows they use exist. The view model is
        /// re-initialised from the intent each time the screen comes back to the front.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitData();
            BindDataToView();
            RegisterEvents();
            _viewModel.ViewAppeared();
            _viewModel.TrackTripDetailsOpened();
        }

        #endregion Lifecycle and initialization

        #region Handlers

        #region Event handlers

        /// <summary>
        /// Cancellation is started for a result, with request code 0, so that its TripCanceled
        /// extra reaches OnActivityResult and can close this screen.
        /// </summary>
        public override void CustomStartActivity(Type activityType, Intent intent)
        {
            if (activityType == typeof(TripCancellationActivity))
                StartActivityForResult(intent, 0);
            else
                base.CustomStartActivity(activityType, intent);
        }

        /// <summary>
        /// Only Ok results count. A result for the flight-details request code (see
        /// OpenFlightDetails) opens support. Any other result that carries a removed or canceled
        /// flag closes this screen with the back animation.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != Result.Ok) return;

            if (requestCode == AppConstants.RequestCodes.SelectedTabIndex && data != null)
            {
                OpenCustomerSupport();
            }
            else if (data != null)
            {
                if (data.GetBooleanExtra(AppConstants.ExtrasId.SharedTripRemoved, false) ||
                    data.GetBooleanExtra(AppConstants.ExtrasId.OrderRemoved, false) ||
                    data.GetBooleanExtra(AppConstants.ExtrasId.TripCanceled, false))
                {
                    Finish();
                    EnableAnimationToPrevScreen();
                }
            }
        }

        /// <summary>
        /// Mirrors RegisterEvents. The view-model events and OnUiUpdateEvent are removed here and
        /// not in UnregisterEvents; without either removal the next OnResume would add a second
        /// copy of every handler.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            UnregisterEvents();
            _viewModel.UpdateOrderStarted -= ViewModelOnUpdateOrderStarted;
            _viewModel.UpdateOrderFinished -= ViewModelOnUpdateOrderFinished;
            OnUiUpdateEvent -= UiHandler;
        }

        #endregion Event handlers

        /// <summary>
        /// ViewDestroy runs before Dispose. Setting the field to null makes a repeated call skip
        /// the cleanup.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_viewModel != null)
            {
                _viewModel.ViewDestroy();
                _viewModel.Dispose();
                _viewModel = null;
            }
        }

        #endregion Handlers

        #region Methods

        /// <summary>
        /// If the owner-type extra is missing, -1 is cast to OwnerTypeEnum. ShowMenu and OpenShare
        /// act on that value as it stands.
        /// </summary>
        private void InitData()
        {
            _orderId = Intent.GetStringExtra(AppConstants.ExtrasId.OrderId);
            _ownerType = (OwnerTypeEnum)Intent.GetIntExtra(AppConstants.ExtrasId.OwnerType, -1);
            _fromFlightDetails = Intent.GetBooleanExtra(AppConstants.ExtrasId.TripFlightScreenInBackstack, false);
            _viewModel.Init(_orderId, _ownerType);
        }

        /// <summary>
        /// The menu button shows only when the fragment back stack is empty. If
        /// SupportFragmentManager is null, the comparison null == 0 is false, so the button is
        /// hidden too. The baggage handler list must exist before the first bind or unregister.
        /// </summary>
        private void InitView()
        {
            RegisterElements();
            TranslateView();
            MenuButton.Visibility = (SupportFragmentManager?.BackStackEntryCount == 0).GetVisibilityOrGone();
            _isUIInitialized = true;
            _baggageHandlers = new List<EventHandler>();
        }

        /// <summary>
        /// The toolbar is set as the support action bar here, so SupportActionBar is non-null when
        /// TranslateView sets its title right after.
        /// </summary>
        private void RegisterElements()
        {
            _swipeContainer = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            _scrollContainer = FindViewById<ScrollView>(Resource.Id.scroll_container);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            _fragmentAlert =
                (ScheduleChangeAlertFragment)SupportFragmentManager.FindFragmentById(
                    Resource.Id.fragmentScheduleChangeAlert);

            _boxOutdatedLabel = FindViewById<LinearLayout>(Resource.Id.boxOutdatedLabel);
            _txtOutdatedMessageValue = FindViewById<TextView>(Resource.Id.txtOutdatedMessageValue);
            _boxUpdateBtn = FindViewById<LinearLayout>(Resource.Id.boxUpdateBtn);
            _txtUpdateBtn = FindViewById<TextView>(Resource.Id.txtUpdateBtn);

            _txtTripTitle = FindViewById<TextView>(Resource.Id.txtTripTitle);
            _txtTripValue = FindViewById<TextView>(Resource.Id.txtTripValue);
            _txtStatusTitle = FindViewById<TextView>(Resource.Id.txtStatusTitle);
            _txtStatusValue = FindViewById<TextView>(Resource.Id.txtStatusValue);
            _txtOrderNumberTitle = FindViewById<TextView>(Resource.Id.txtOrderNumberTitle);
            _txtOrderNumberValue = FindViewById<TextView>(Resource.Id.txtOrderNumberValue);
            _txtRecordLocatorTitle = FindViewById<TextView>(Resource.Id.txtRecordLocatorTitle);
            _txtRecordLocatorValue = FindViewById<TextView>(Resource.Id.txtRecordLocatorValue);
            _txtPassengersTitle = FindViewById<TextView>(Resource.Id.txtPassengersTitle);
            _boxPassengers = FindViewById<LinearLayout>(Resource.Id.boxPassengers);
            _boxLegs = FindViewById<LinearLayout>(Resource.Id.boxLegs);
            _boxBaggageInfo = FindViewById<LinearLayout>(Resource.Id.boxBaggageInfo);
            _boxBaggageInfoFlights = FindViewById<LinearLayout>(Resource.Id.boxBaggageInfoFlights);
            _txtBaggageInfoTitle = FindViewById<TextView>(Resource.Id.txtBaggageInfoTitle);
            _txtSelectedBaggageLink = FindViewById<TextView>(Resource.Id.txtSelectedBaggageLink);
            _txtSelectedBaggageTitle = FindViewById<TextView>(Resource.Id.txtSelectedBaggageTitle);
            _imgSelectedBaggageArrow = FindViewById<ImageButton>(Resource.Id.imgSelectedBaggageArrow);
            _selectedBaggageContainer = FindViewById<ConstraintLayout>(Resource.Id.selectedBaggageContainer);
            _orderNumberDashedSeparator = FindViewById(Resource.Id.dividerSolid);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        /// <summary>
        /// Every += here has a matching -= in UnregisterEvents or OnPause. Passenger and baggage
        /// row handlers are attached during binding instead, because those rows are recreated on
        /// each bind.
        /// </summary>
        private void RegisterEvents()
        {
            _swipeContainer.Refresh += SwipeContainerRefresh;
            _fragmentAlert.DeclineClick += AlertScheduleChangeDeclineClick;
            _fragmentAlert.GotItClick += AlertScheduleChangeAcceptClick;
            _fragmentAlert.SupportClick += OpenCustomerSupport;
            _fragmentAlert.RouteOnClick += RouteClick;
            _txtSelectedBaggageLink.Click += SelectedBaggageLinkClick;
            _imgSelectedBaggageArrow.Click += SelectedBaggageLinkClick;
            _toolbar.NavigationClick += ToolbarNavigationClick;
            _txtOrderNumberValue.Click += CopyTextView;
            _boxUpdateBtn.Click += BoxUpdateBtnOnClick;
            ImgEditPen.Click += ChangeTripDatesClick;
            BtnChangeDates.Click += ChangeTripDatesClick;
            BtnManageTrip.Click += ShowMenu;
            MenuButton.Click += ShowMenu;

            OnUiUpdateEvent += UiHandler;
            _viewModel.UpdateOrderStarted += ViewModelOnUpdateOrderStarted;
            _viewModel.UpdateOrderFinished += ViewModelOnUpdateOrderFinished;
        }

        /// <summary>
        /// Row handlers are cleared first, while the old rows are still in their containers to be
        /// walked. The banner and free-change listeners are cleared by setting null.
        /// </summary>
        private void UnregisterEvents()
        {
            ClearBaggageInfoEvents();
            ClearPassengerEvents();

            EntryRulesBanner.SetOnClickListener(null);
            FreeChange.SetOnClickListener(null);

            _swipeContainer.Refresh -= SwipeContainerRefresh;
            _fragmentAlert.DeclineClick -= AlertScheduleChangeDeclineClick;
            _fragmentAlert.GotItClick -= AlertScheduleChangeAcceptClick;
            _fragmentAlert.SupportClick -= OpenCustomerSupport;
            _fragmentAlert.RouteOnClick -= RouteClick;
            _txtSelectedBaggageLink.Click -= SelectedBaggageLinkClick;
            _imgSelectedBaggageArrow.Click -= SelectedBaggageLinkClick;
            _toolbar.NavigationClick -= ToolbarNavigationClick;
            _txtOrderNumberValue.Click -= CopyTextView;
            _boxUpdateBtn.Click -= BoxUpdateBtnOnClick;
            ImgEditPen.Click -= ChangeTripDatesClick;
            BtnChangeDates.Click -= ChangeTripDatesClick;
            BtnManageTrip.Click -= ShowMenu;
            MenuButton.Click -= ShowMenu;
        }

        /// <summary>
        /// legIndex selects the leg row in _boxLegs. sectorIndex selects the TableRow inside it,
        /// which matches because BindSectors adds one row per sector in order. The scroll target is
        /// the sector's on-screen Y minus half of MaxScrollAmount: Y 1500 with MaxScrollAmount 800
        /// scrolls to 1100. The sector then blinks.
        /// </summary>
        private void RouteClick(int legIndex, int sectorIndex)
        {
            var currentLepView = _boxLegs.GetChildAt(legIndex);
            var sectorsTable = currentLepView.FindViewById<TableLayout>(Resource.Id.tbSectors);
            var currentSectorView = sectorsTable.GetChildAt(sectorIndex);
            var currentSectorLocation = new int[2];
            currentSectorView.GetLocationOnScreen(currentSectorLocation);
            _scrollContainer.SmoothScrollingEnabled = true;
            _scrollContainer.SmoothScrollTo(0, currentSectorLocation[1] - _scrollContainer.MaxScrollAmount / 2);

            var animation = AnimationUtils.LoadAnimation(this, Resource.Animation.blink_anim);
            currentSectorView.StartAnimation(animation);
        }

        #region Bind data to view

        /// <summary>
        /// Fills the static captions from AppStrings. The manage-trip title comes from the view
        /// model, so _viewModel must exist when InitView calls this.
        /// </summary>
        public void TranslateView()
        {
            SupportActionBar.Title = AppStrings.TripDetails_HeaderTitleTxt_Title;
            _txtUpdateBtn.Text = AppStrings.OutdatedInfoLabel_ButtonUpdate_Title;
            _txtTripTitle.Text = AppStrings.TripDetails_OrderTripTxt_Title;
            _txtStatusTitle.Text = AppStrings.TripDetails_OrderStatusTxt_Title;
            _txtOrderNumberTitle.Text = AppStrings.TripDetails_OrderNumberTxt_Title;
            _txtRecordLocatorTitle.Text = AppStrings.TripDetails_OrderRecordLocatorTxt_Title;
            _txtPassengersTitle.Text = AppStrings.TripDetails_OrderPassengersTxt_Title;
            _txtBaggageInfoTitle.Text = AppStrings.TripDetails_BaggageInfo_Title;
            _txtSelectedBaggageTitle.Text = AppStrings.TripDetails_OrderSelectedBaggageTxt_Title;
            _txtSelectedBaggageLink.Text = AppStrings.TripDetails_OrderSelectedBaggageTxt_Value;
            BtnManageTrip.Text = _viewModel.ManageTripButtonTitle;
        }

        /// <summary>
        /// Nothing is bound until the views are found and the view model holds an itinerary; the
        /// update handlers rely on this when they call it early.
        /// </summary>
        private void BindDataToView()
        {
            if (!_isUIInitialized) return;
            if (_viewModel.AirItinerary == null) return;

            _boxOutdatedLabel.Visibility =
                _viewModel.IsOutdatedLabelShown ? ViewStates.Visible : ViewStates.Gone;
            _txtOutdatedMessageValue.Text = _viewModel.OutdatedLabelMessageValue;
            _fragmentAlert.AlertModel = _viewModel.ScheduleChangeAlertModel;
            _txtTripValue.Text = _viewModel.GetOrderTitle();
            _txtStatusValue.Text = _viewModel.GetOrderStatus();
            _txtOrderNumberValue.Text = _viewModel.GetOrderId();
            _txtOrderNumberValue.SetTextColor(Color.ParseColor(GlobalConstants.Color.Blue));

            // Each locator in the array gets a clickable span over its own length in the joined
            // text, and the next span starts two characters further on. For "ABC123, DEF456" the
            // spans are 0–6 and 8–14. A click copies the first six characters of the trimmed
            // entry.
            var spanText = new SpannableString(_viewModel.GetOrderAirlineRecordLocator().Trim());
            var startMarkerIndex = 0;
            for (var i = 0; i < _viewModel.GetOrderAirlineRecordLocatorsArray().Length; i++)
            {
                var locator = _viewModel.GetOrderAirlineRecordLocatorsArray()[i];
                var locatorWithoutBrackets = locator?.Trim().Substring(0, 6);
                spanText.SetSpan(new CustomClickableSpan(v => CopyTextToClipboard(locatorWithoutBrackets)),
                    startMarkerIndex, startMarkerIndex + locator.Length, SpanTypes.ExclusiveExclusive);
                startMarkerIndex += locator.Length + 2;
            }

            // LinkMovementMethod is what routes taps inside the TextView to the clickable spans.
            _txtRecordLocatorValue.MovementMethod = LinkMovementMethod.Instance;
            _txtRecordLocatorValue.TextFormatted = spanText;

            // Shared trips (Foreign owner type) get no manage button; their menu is still reached
            // through MenuButton.
            BtnManageTrip.Visibility = _viewModel.OwnerType == OwnerTypeEnum.Foreign
                ? ViewStates.Gone
                : ViewStates.Visible;

            // Each bind method clears its container first, so repeated binds replace rows rather
            // than adding more.
            BindPassengers(_viewModel.GetPassengers());
            BindLegs(_viewModel.GetLegs());
            BindBaggageInfo();
            BindChangingDatesBlock();
            BindEntryRules();
        }

        /// <summary>
        /// When there is no baggage info, both the baggage box and the selected-baggage container
        /// are hidden. Otherwise the rows and the handler list are rebuilt together so their
        /// indexes stay aligned.
        /// </summary>
        private void BindBaggageInfo()
        {
            var baggageInfo = _viewModel.GetBaggageInfo();
            if (baggageInfo == null || baggageInfo.BaggageInfo == null || !baggageInfo.BaggageInfo.Any())
            {
                _boxBaggageInfo.Visibility = ViewStates.Gone;
                _selectedBaggageContainer.Visibility = ViewStates.Gone;
            }
            else
            {
                _boxBaggageInfoFlights.RemoveAllViews();
                _baggageHandlers.Clear();
                _txtBaggageInfoTitle.Text = baggageInfo.FreeBaggage;
                foreach (var info in baggageInfo.BaggageInfo)
                {
                    var infoView = LayoutInflater.Inflate(Resource.Layout.trip_details_baggage_info_flight_item,
                        _boxBaggageInfoFlights, false);
                    infoView.FindViewById<TextView>(Resource.Id.txtBaggageRoute).Text = info.RouteTitle;
                    var baggageTextView = infoView.FindViewById<TextView>(Resource.Id.txtBaggage);
                    var rightArrowImageView = infoView.FindViewById<ImageView>(Resource.Id.imgBaggageArrow);
                    var linkLayout = infoView.FindViewById<LinearLayout>(Resource.Id.baggageLinkLayout);
                    // Starts as a no-op so that every row, even one without a link, adds one
                    // handler, keeping list index i equal to child index i.
                    EventHandler handler = (s, e) => { };

                    infoView.FindViewById<TextView>(Resource.Id.txtIncludedBaggage).Text = info.BaggageAmountText;

                    // Info with a link shows the link label, a blue arrow and a click that opens
                    // the web view. Info without a link only hides the arrow.
                    if (info.IsBaggageInfoAvailable)
                    {
                        if (info.IsLinkAvailable)
                        {
                            baggageTextView.Text = info.LinkLabel;
                            handler = (o, args) => LaunchBaggageWebView(info);
                            rightArrowImageView.SetColorFilter(Color.ParseColor(GlobalConstants.Color.Blue));
                        }
                        else
                        {
                            rightArrowImageView.Visibility = ViewStates.Gone;
                        }
                    }
                    else if (info.IsLinkAvailable)
                    {
                        infoView.FindViewById<LinearLayout>(Resource.Id.boxBaggageInfo).Visibility =
                            ViewStates.Invisible;
                        rightArrowImageView.SetColorFilter(Color.ParseColor(GlobalConstants.Color.Blue));
                        baggageTextView.Text = info.LinkLabel;
                        handler = (o, args) => LaunchBaggageWebView(info);
                    }
                    else
                    {
                        infoView.FindViewById<LinearLayout>(Resource.Id.boxBaggageInfo).Visibility =
                            ViewStates.Gone;
                        linkLayout.SetGravity(GravityFlags.Left);
                        rightArrowImageView.Visibility = ViewStates.Gone;
                        baggageTextView.SetTextColor(Color.ParseColor("#333333"));
                        baggageTextView.Text = AppStrings.TripDetails_BaggageInfo_NoInfo;
                    }

                    linkLayout.Click += handler;

                    _baggageHandlers.Add(handler);
                    _boxBaggageInfoFlights.AddView(infoView);
                    // Receives the full list on every pass; it can only hide the selected-baggage
                    // container.
                    BindSelectedBaggage(baggageInfo.BaggageInfo);
                }
            }
        }

        /// <summary>
        /// Opens the row's baggage link with the top bar forced on and with no confirmation on
        /// back.
        /// </summary>
        private void LaunchBaggageWebView(TripBaggageInfo baggageInfo)
        {
            var uriArgs = new UrlWebViewArguments(baggageInfo.BaggageInfoLink)
            {
                ForceShowingTopBar = true,
                ConfirmBackAction = false
            };
            WebViewLauncher.LaunchWebView(uriArgs);
        }

        /// <summary>
        /// Each row's hidden passengerId text holds its index, which PassengerClick parses back.
        /// Tickets ["111","222"] become "(111), (222) ": a comma after all but the last and a space
        /// after each. A passenger without tickets has the field removed.
        /// </summary>
        private void BindPassengers(OrderAirItineraryPassengerViewModel[] passengersArray)
        {
            _boxPassengers.RemoveAllViews();
            if (!passengersArray.Any()) return;
            for (var i = 0; i < passengersArray.Count(); i++)
            {
                var passengerView =
                    LayoutInflater.Inflate(Resource.Layout.trip_details_passenger_item, _boxPassengers, false);
                passengerView.FindViewById<TextView>(Resource.Id.passengerId).Text = i.ToString();
                passengerView.FindViewById<TextView>(Resource.Id.txtPassengersName).Text =
                    _viewModel.GetPassengerName(passengersArray[i]);
                var txtTicketNo = passengerView.FindViewById<TextView>(Resource.Id.txtTicketsNumber);
                if (passengersArray[i].TicketNumbers.Any())
                {
                    var ticketsList = new SpannedString(string.Empty);
                    for (var ii = 0; ii < passengersArray[i].TicketNumbers.Length; ii++)
                    {
                        var ticketNumberText = passengersArray[i].TicketNumbers[ii];
                        var span = new SpannableString(
                            "(" + ticketNumberText + ")" +
                            (ii < passengersArray[i].TicketNumbers.Length - 1 ? "," : string.Empty) +
                            " ");
                        ticketsList = (SpannedString)TextUtils.ConcatFormatted(ticketsList, span);
                    }

                    txtTicketNo.Text = ticketsList.ToString();
                }
                else
                {
                    txtTicketNo.Visibility = ViewStates.Gone;
                }

                passengerView.Click += PassengerClick;
                _boxPassengers.AddView(passengerView);
            }
        }

        /// <summary>
        /// The sequence is made into an array once. Child order in _boxLegs follows leg index,
        /// which RouteClick relies on.
        /// </summary>
        private void BindLegs(IEnumerable<OrderAirItineraryLegViewModel> legs)
        {
            _boxLegs.RemoveAllViews();
            var legsArray = legs as OrderAirItineraryLegViewModel[] ?? legs.ToArray();

            for (var i = 0; i < legsArray.Length; i++)
            {
                var lep = legsArray[i];
                var legView = LayoutInflater.Inflate(Resource.Layout.trip_details_leg_item, _boxLegs, false);

                legView.FindViewById<TextView>(Resource.Id.txtDepartureCode).Text = _viewModel.GetLegDepartureCode(lep);
                legView.FindViewById<TextView>(Resource.Id.txtDepartureCity).Text = _viewModel.GetLegDepartureCity(lep);
                legView.FindViewById<TextView>(Resource.Id.txtDepartureDate).Text = _viewModel.GetLegDepartureDate(lep);
                legView.FindViewById<TextView>(Resource.Id.txtArrivalCode).Text = _viewModel.GetLegArrivalCode(lep);
                legView.FindViewById<TextView>(Resource.Id.txtArrivalCity).Text = _viewModel.GetLegArrivalCity(lep);
                legView.FindViewById<TextView>(Resource.Id.txtArrivalDate).Text = _viewModel.GetLegArrivalDate(lep);
                legView.FindViewById<TextView>(Resource.Id.txtTravelTimeTitle).Text =
                    $"{AppStrings.TripDetails_LegTravelTimeTxt_Title} ";
                legView.FindViewById<TextView>(Resource.Id.txtTravelTime).Text = _viewModel.GetLegTravelTime(lep);

                BindSectors(legView, i, _viewModel.GetSectors(lep));
                _boxLegs.AddView(legView);
            }
        }

        /// <summary>
        /// Each sector gets its own TableRow in the leg's table.
        /// </summary>
        private void BindSectors(View legView, int legIndex, IEnumerable<OrderAirItinerarySectorViewModel> sectors)
        {
            var tbSectors = legView.FindViewById<TableLayout>(Resource.Id.tbSectors);
            tbSectors.RemoveAllViews();

            var sectorsArray = sectors as OrderAirItinerarySectorViewModel[] ?? sectors.ToArray();
            for (var i = 0; i < sectorsArray.Length; i++)
            {
                var sector = sectorsArray[i];
                var tableRow = new TableRow(this);
                var sectorView = LayoutInflater.Inflate(Resource.Layout.trip_details_sector_item, tableRow, false);
                // The for-loop variable is shared by all iterations. Copying it gives each click
                // lambda its own index: without the copy every sector would open the last index +
                // 1.
                var flightIndex = i;
                sectorView.Click += (sender, args) => OpenFlightDetails(legIndex, flightIndex);
                sectorView.FindViewById<TextView>(Resource.Id.txtFlightTitle).Text = _viewModel.GetSectorTitle(sector);
                sectorView.FindViewById<TextView>(Resource.Id.txtFlightInfo).Text =
                    _viewModel.GetSectorFlightNumber(sector);
                sectorView.FindViewById<TextView>(Resource.Id.txtFlightDurationTitle).Text =
                    $"{AppStrings.TripDetails_SectorFlightDurationTxt_Title} ";
                sectorView.FindViewById<TextView>(Resource.Id.txtFlightDurationTime).Text =
                    _viewModel.GetSectorDurationTime(sector);

                // A layover box with no layover is removed. The active-flight indicator further
                // down uses Invisible, so sector rows keep the same layout.
                if (_viewModel.GetIsSectorLayoverAvailable(sector))
                {
                    sectorView.FindViewById<TextView>(Resource.Id.txtSectorLayoverLabel).Text =
                        $"{AppStrings.TripDetails_SectorLayoverTxt_Title} ";
                    sectorView.FindViewById<TextView>(Resource.Id.txtSectorLayoverTime).Text =
                        _viewModel.GetSectorLayoverTime(sector);
                }
                else
                {
                    sectorView.FindViewById<LinearLayout>(Resource.Id.boxSectorLayover).Visibility = ViewStates.Gone;
                }

                sectorView.FindViewById<LinearLayout>(Resource.Id.boxActiveFlightIndicator).Visibility =
                    _viewModel.GetIsFlightActive(sector) ? ViewStates.Visible : ViewStates.Invisible;

                if (_viewModel.GetIsAirportChangeForSectorRequired(sector))
                {
                    sectorView.FindViewById<TextView>(Resource.Id.txtAirportChangeTitle).Text =
                        AppStrings.TripDetails_SectorAirportChangeTxt_Title;
                    sectorView.FindViewById<LinearLayout>(Resource.Id.boxAirportChange).Visibility =
                        ViewStates.Visible;
                }
                else
                {
                    sectorView.FindViewById<LinearLayout>(Resource.Id.boxAirportChange).Visibility = ViewStates.Gone;
                }

                BindAmenities(sectorView, sector);
                var statusModel = _viewModel.GetMainStatusModel(sector);
                // The status colour comes from the model as a hex string parsed here.
                BindSectorStatus(sectorView, statusModel.StatusText, Color.ParseColor(statusModel.StatusHexColor));

                tableRow.AddView(sectorView);
                tbSectors.AddView(tableRow);
            }
        }

        /// <summary>
        /// The amenity box shows only when the sector has amenities; sector?.Amenities also covers
        /// a null sector before the early return.
        /// </summary>
        private void BindAmenities(View sectorView, OrderAirItinerarySectorViewModel sector)
        {
            sectorView.FindViewById<LinearLayout>(Resource.Id.boxSectorAmenities).Visibility =
                (sector?.Amenities != null).GetVisibilityOrGone();

            if (sector?.Amenities == null) return;

            var planeIcon = sectorView.FindViewById<ImageView>(Resource.Id.icnPlane);
            // The aircraft icon is looked up by resource name, and only a positive id is applied.
            // Bus and train are tinted red, every other transport type blue.
            if (!string.IsNullOrEmpty(sector.Amenities.Aircraft.IconName))
            {
                var resourceId = ResourceUtils.GetResourceIdByName(this, sector.Amenities.Aircraft.IconName,
                    Utils.Enums.ResourceType.Drawable);
                if (resourceId > 0) planeIcon.SetImageResource(resourceId);
                if (sector.Amenities.TransportType == AircraftTransportType.Bus ||
                    sector.Amenities.TransportType == AircraftTransportType.Train)
                    planeIcon.SetColorFilter(_redAircraftColor);
                else planeIcon.SetColorFilter(_activeAmenityColor);
            }

            SetupAmenity(sectorView.FindViewById<ImageView>(Resource.Id.icnSeat), sector.Amenities.Seat);
            SetupAmenity(sectorView.FindViewById<ImageView>(Resource.Id.icnWifi), sector.Amenities.Wifi);
            SetupAmenity(sectorView.FindViewById<ImageView>(Resource.Id.icnPower), sector.Amenities.Power);
            SetupAmenity(sectorView.FindViewById<ImageView>(Resource.Id.icnFood), sector.Amenities.Food);
            SetupAmenity(sectorView.FindViewById<ImageView>(Resource.Id.icnEntertainment), sector.Amenities.Entertainment);
        }

        /// <summary>
        /// Hidden unless ShowInBrief; a shown icon is tinted blue when Active and grey otherwise.
        /// </summary>
        private void SetupAmenity(ImageView icon, AmenityViewModel model)
        {
            icon.Visibility = model.ShowInBrief.GetVisibilityOrGone();
            if (!model.ShowInBrief) return;
            icon.SetColorFilter(model.IconState == AmenityIconState.Active
                ? _activeAmenityColor
                : _inactiveAmenityColor);
        }

        private void BindSectorStatus(View view, string title, Color color)
        {
            view.FindViewById<TextView>(Resource.Id.tvStatus).Text = title;
            view.FindViewById<TextView>(Resource.Id.tvStatus).SetTextColor(color);
        }

        /// <summary>
        /// Only hides the container, when the view model reports that the selected-baggage section
        /// is not needed.
        /// </summary>
        private void BindSelectedBaggage(List<TripBaggageInfo> baggageInfo)
        {
            if (!_viewModel.IsSelectedBaggageInfoNeeded(baggageInfo))
                _selectedBaggageContainer.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// A sender that is not a TextView passes null to the clipboard helper.
        /// </summary>
        private void CopyTextView(object sender, EventArgs e)
        {
            CopyTextToClipboard((sender as TextView)?.Text);
        }

        /// <summary>
        /// With no change-dates model, the block is hidden and the order-number separator is shown.
        /// With a visible waiver, the block gets the dashed background and the free-change view.
        /// Otherwise its background is transparent and both separators are shown.
        /// </summary>
        private void BindChangingDatesBlock()
        {
            FreeChange.SetBackgroundResource(Android.Resource.Color.Transparent);

            var model = _viewModel.ChangeDatesModel;
            if (model != null)
            {
                ChangeTripDateBlock.Visibility = ViewStates.Visible;
                _orderNumberDashedSeparator.Visibility = ViewStates.Gone;
                var shouldShowChangeDate = model.Visible;
                ChangeTripDateButtonBlock.Visibility = shouldShowChangeDate.GetVisibilityOrGone();
                if (shouldShowChangeDate) BtnChangeDates.Text = model.ChangeDatesText;
                var waiverModel = model.WaiverModel;

                if (waiverModel != null && waiverModel.Visible)
                {
                    ChangeTripDateBlock.SetBackgroundResource(Resource.Drawable.tripfreechangelayoutdash);
                    ChangeDatesBottomSeparator.Visibility = ViewStates.Gone;
                    DashedSeparator.Visibility = model.Visible.GetVisibilityOrGone();
                    FreeChange.Visibility = ViewStates.Visible;
                    FreeChange.Bind(model.WaiverModel);
                }
                else
                {
                    ChangeTripDateBlock.SetBackgroundColor(Color.Transparent);
                    ChangeDatesBottomSeparator.Visibility = ViewStates.Visible;
                    DashedSeparator.Visibility = ViewStates.Visible;
                    FreeChange.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                ChangeTripDateBlock.Visibility = ViewStates.Gone;
                _orderNumberDashedSeparator.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// The banner and its dashed line always share one visibility; Bind runs only when the
        /// banner is shown.
        /// </summary>
        private void BindEntryRules()
        {
            var model = _viewModel.EntryRulesBanner;
            var shouldBeVisible = model != null && model.Visible;
            var visibility = shouldBeVisible.GetVisibilityOrGone();
            EntryRulesBanner.Visibility = visibility;
            EntryRulesDashedLine.Visibility = visibility;
            if (shouldBeVisible)
            {
                EntryRulesBanner.Bind(model);
            }
        }
        
        /// <summary>
        /// The index is parsed from the text BindPassengers wrote into the row. The order id comes
        /// straight from this screen's intent, not from _orderId.
        /// </summary>
        private void PassengerClick(object sender, EventArgs eventArgs)
        {
            var passengerIndex = (sender as View).FindViewById<TextView>(Resource.Id.passengerId).Text;
            var intent = new Intent(this, typeof(PassengerDetailsActivity));
            intent.PutExtra(AppConstants.ExtrasId.OrderId, Intent.GetStringExtra(AppConstants.ExtrasId.OrderId));
            intent.PutExtra(AppConstants.ExtrasId.PassengerIndex, int.Parse(passengerIndex));
            intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int)_ownerType);
            StartActivity(intent);
        }

        #endregion Bind data to view

        #region Click handlers

        /// <summary>
        /// Shows the progress bar only for the duration of the view-model cancel call.
        /// </summary>
        private async void CancelOrderClick()
        {
            _progressBar.Visibility = ViewStates.Visible;
            await _viewModel.OnCancelClick();
            _progressBar.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// When the alert model asks for a warning, acknowledgment waits for the dialog's Yes;
        /// otherwise it runs at once.
        /// </summary>
        private async void AlertScheduleChangeAcceptClick()
        {
            if (_fragmentAlert.AlertModel.ShouldShowWarningAlert)
            {
                ShowAcceptScheduleWarningDialog();
            }
            else
            {
                await AcknowledgeOrderScheduleChange();
            }
        }

        /// <summary>
        /// Records the analytics event before showing the dialog. Only the support button acts; Ok
        /// just closes the dialog.
        /// </summary>
        private void AlertScheduleChangeDeclineClick()
        {
            App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.ScheduleChangePanelContactUsClicked, null);
            DialogUtils.ShowYesNoDialog(string.Empty,
                _viewModel.DeclineMessage,
                AppStrings.TripDetails_OrderChangesAlert_DeclinePopup_BtnSupport_Title,
                AppStrings.Message_Ok,
                (o, args) => OpenCustomerSupport(),
                (o, args) => { });
        }

        private void ShowAcceptScheduleWarningDialog()
        {
            DialogUtils.ShowYesNoDialog(AppStrings.ScheduleChangeAlert_WarningDialog_Title,
                AppStrings.ScheduleChangeAlert_WarningDialog_Message,
                AppStrings.Message_Yes,
                AppStrings.Message_NotYet,
                async (sender, args) => { await AcknowledgeOrderScheduleChange(); },
                (sender, args) => { });
        }

        /// <summary>
        /// The toolbar's up arrow behaves like the back key.
        /// </summary>
        private void ToolbarNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Only the confirm button leads to RemoveShared; its returned Task is not awaited by the
        /// dialog callback.
        /// </summary>
        private void OnRemoveClick()
        {
            DialogUtils.ShowYesNoDialog(AppStrings.MyTrips_SharedWithMe_RemoveTripPopup_Title,
                AppStrings.MyTrips_SharedWithMe_RemoveTripPopup_Message,
                AppStrings.MyTrips_SharedTrips_BtnRemove_Title,
                AppStrings.Message_Cancel,
                (o, args) => RemoveShared(),
                (o, args) => { });
        }

        /// <summary>
        /// Closes the screen only when the view model reports success. DormevelException messages
        /// are shown as a toast, and other exceptions are only logged. The progress bar is hidden
        /// on every path.
        /// </summary>
        private async Task RemoveShared()
        {
            try
            {
                var result = await _viewModel.RemoveShared();
                if (result)
                {                    
                    Finish();
                }
            }
            catch (DormevelException fe)
            {
                AlertUtils.ShowToast(this, fe.Message, GravityFlags.Center, ToastLength.Long);
            }
            catch (Exception ex)
            {
                Logger.Error($"{GetType().Name}.RemoveShared()", ex.Message, ex);
            }
            finally
            {
                _progressBar.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Shows progress around a manual update; UpdateOrderStarted and UpdateOrderFinished toggle
        /// the same bar.
        /// </summary>
        private async void BoxUpdateBtnOnClick(object sender, EventArgs eventArgs)
        {
            _progressBar.Visibility = ViewStates.Visible;
            await _viewModel.UpdateOrder();
            _progressBar.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Goes through RunOnUiThread, so the handler works whichever thread raises the event.
        /// </summary>
        private void ViewModelOnUpdateOrderStarted(object sender, EventArgs eventArgs)
        {
            if (!_isUIInitialized) return;
            RunOnUiThread(() => { _progressBar.Visibility = ViewStates.Visible; });
        }

        /// <summary>
        /// Rebinds every section from the refreshed view model, then hides progress.
        /// </summary>
        private void ViewModelOnUpdateOrderFinished(object sender, EventArgs eventArgs)
        {
            if (!_isUIInitialized) return;
            RunOnUiThread(() =>
            {
                BindDataToView();
                _progressBar.Visibility = ViewStates.Invisible;
            });
        }

        private async void SelectedBaggageLinkClick(object sender, EventArgs e)
        {
            await _viewModel.OnSelectedBaggageLinkClicked();
        }

        /// <summary>
        /// Does nothing when there is no change-dates model. The menu entry, the pen icon and the
        /// button all end here.
        /// </summary>
        private void ChangeTripDatesClick(object sender, EventArgs e)
        {
            _viewModel.ChangeDatesModel?.OnClick();
        }
        
        /// <summary>
        /// Personal and Foreign trips get their own option lists; any other owner type gets an
        /// empty menu.
        /// </summary>
        private void ShowMenu(object sender, EventArgs eventArgs)
        {
            List<DialogOption> menuOptions;
            switch (_viewModel.OwnerType)
            {
                case OwnerTypeEnum.Personal:
                    menuOptions = GetPersonalMenuOptions();
                    break;
                case OwnerTypeEnum.Foreign:
                    menuOptions = GetForeignMenuOptions();
                    break;
                default:
                    menuOptions = new List<DialogOption>();
                    break;
            }

            DialogUtils.ShowOptionsMenu(this, this, menuOptions);
        }

        #endregion Click handlers

        #region Event handling

        /// <summary>
        /// API approval first checks reachability and leaves the loader shown. If the API is
        /// unreachable, the method returns before analytics or any change. API and local approval
        /// can both run. Any failure becomes a toast, and network failures are also logged.
        /// </summary>
        private async Task AcknowledgeOrderScheduleChange()
        {
            if (_fragmentAlert.AlertModel.IsApproveOnApi)
            {
                var isApiReachable =
                    await _viewModel.ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.DoNotHide);
                if (!isApiReachable) return;
            }

            App.AnalyticsManager.PushEvent(_viewModel.AnalyticsEventGotItClicked, null);
            _progressBar.Visibility = ViewStates.Visible;
            try
            {
                // The alert is hidden before the calls, so it stays hidden even if an
                // acknowledgment throws.
                _fragmentAlert.IsShown = false;
                if (_fragmentAlert.AlertModel.IsApproveOnApi)
                    await _viewModel.AcknowledgeOrderScheduleChange(_viewModel.Id, string.Empty);

                if (_fragmentAlert.AlertModel.IsLocalApprove)
                    await _viewModel.LocalScheduleChangesAcknowledge();
            }
            catch (NetworkException ne)
            {
                Logger.Error($"{GetType().Name}.AcknowledgeOrderScheduleChange()", ne.Message, ne);
                AlertUtils.ShowToast(this, ne.Message, GravityFlags.Center, ToastLength.Long);
            }
            catch (Exception ex)
            {
                AlertUtils.ShowToast(this, ex.Message, GravityFlags.Center, ToastLength.Long);
            }
            finally
            {
                RunOnUiThread(() => _progressBar.Visibility = ViewStates.Invisible);
                // The loader the reachability check left shown (DoNotHide) is hidden here.
                Loader.Hide();
            }
        }

        /// <summary>
        /// Forwards this screen's owner type, with 0 when missing, and its order id to the share
        /// screen.
        /// </summary>
        private void OpenShare()
        {
            var shareIntent = new Intent(this, typeof(ShareActivity));
            shareIntent.PutExtra(AppConstants.ExtrasId.OwnerType, Intent.GetIntExtra(AppConstants.ExtrasId.OwnerType, 0));
            shareIntent.PutExtra(AppConstants.ExtrasId.OrderId, Intent.GetStringExtra(AppConstants.ExtrasId.OrderId));
            StartActivity(shareIntent);
        }

        /// <summary>
        /// Support is reached through the view model's navigator rather than a direct intent.
        /// </summary>
        private void OpenCustomerSupport()
        {
            _viewModel.Navigator.NavigateTo(new SingleScreen(typeof(SupportScreenViewModel)));
        }

        /// <summary>
        /// Copies all extras of this screen's intent and adds leg, position and the inverted
        /// back-stack flag. Opened normally, the child gets true. Opened from flight details, the
        /// intent is returned as this screen's result and the screen closes.
        /// </summary>
        private void OpenFlightDetails(int legNumber, int flightPosition)
        {
            var flightDetailsIntent = new Intent(this, typeof(FlightDetailsActivity));
            var extras = new Bundle(Intent.Extras);
            extras.PutInt(AppConstants.ExtrasId.LegNumber, legNumber);
            extras.PutInt(AppConstants.ExtrasId.FlightPosition, flightPosition);
            extras.PutBoolean(AppConstants.ExtrasId.TripFlightScreenInBackstack, !_fromFlightDetails);
            flightDetailsIntent.PutExtras(extras);
            if (_fromFlightDetails)
            {
                SetResult(Result.Ok, flightDetailsIntent);
                Finish();
                EnableAnimationToPrevScreen();
            }
            else
            {
                // The request code is the one OnActivityResult checks to open support.
                StartActivityForResult(flightDetailsIntent, AppConstants.RequestCodes.SelectedTabIndex);
                EnableAnimationToNextScreen();
            }
        }

        /// <summary>
        /// Re-initialises the view model with the stored id and owner type. On failure it logs,
        /// toasts and finishes. BindDataToView still runs afterwards and returns early if no
        /// itinerary is loaded.
        /// </summary>
        private void UiHandler()
        {
            try
            {
                _viewModel.Init(_orderId, _ownerType);
            }
            catch (Exception ex)
            {
                Logger.Error(GetType().Name, ex.Message, ex);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message,
                    GravityFlags.Center, ToastLength.Long);
                Finish();
            }

            BindDataToView();
        }

        /// <summary>
        /// The swipe spinner stops at once; the progress bar from UpdateOrderStarted shows the
        /// update instead.
        /// </summary>
        private void SwipeContainerRefresh(object sender, EventArgs e)
        {
            _swipeContainer.Refreshing = false;
            _viewModel.UpdateOrder();
        }

        #endregion Event handling
        #endregion Methods

        #region Suboptions menu
        /// <summary>
        /// Shared trips offer two items: toggle notification muting and remove the trip.
        /// </summary>
        private List<DialogOption> GetForeignMenuOptions()
        {
            var options = new List<DialogOption>();
            options.Add(new DialogOption { Kind = DialogOptionKind.ButtonlikeAccented, Title = _viewModel.MutingNotificationMenuItemTitle , OptionAction = _viewModel.SharedTripToggleMuteNotification });
            options.Add(new DialogOption { Kind = DialogOptionKind.ButtonlikeAccented, Title = AppStrings.SharedTripDetails_RemoveTrip_MenuItem_Title, OptionAction = OnRemoveClick });
            return options;
        }

        /// <summary>
        /// Share, cancel and change dates each appear only when the view model allows them, in that
        /// order. Trip assistance is always added last.
        /// </summary>
        private List<DialogOption> GetPersonalMenuOptions()
        {
            var options = new List<DialogOption>();

            if (_viewModel.IsSharingEnabled)
            {
                options.Add(
                    new DialogOption
                    {
                        Title = _viewModel.ShareOptionTitle, Kind = DialogOptionKind.ButtonlikeAccented,
                        OptionAction = OpenShare
                    });
            }

            if (_viewModel.IsCanCancel)
            {
                options.Add(new DialogOption
                {
                    Title = _viewModel.CancelOptionTitle,
                    Kind = DialogOptionKind.ButtonlikeAccented,
                    OptionAction = CancelOrderClick
                });
            }

            if (_viewModel.ChangeDatesModel?.Visible == true)
            {
                options.Add(new DialogOption
                {
                    Title = _viewModel.ChangeDatesModel.ChangeDatesText,
                    Kind = DialogOptionKind.ButtonlikeAccented,
                    OptionAction = () => ChangeTripDatesClick(this, EventArgs.Empty)
                });
            }

            options.Add(new DialogOption
            {
                Title = _viewModel.TripAssistanceOptionTitle,
                Kind = DialogOptionKind.ButtonlikeAccented,
                OptionAction = _viewModel.GetTripAssistance
            });
            return options;
        }
        #endregion
        /// <summary>
        /// Child i is paired with handler i from BindBaggageInfo. ElementAtOrDefault yields null
        /// when the list is shorter than the child count.
        /// </summary>
        private void ClearBaggageInfoEvents()
        {
            for (var i = 0; i < _boxBaggageInfoFlights.ChildCount; i++)
            {
                var infoView = _boxBaggageInfoFlights.GetChildAt(i);
                var linkLayout = infoView?.FindViewById<LinearLayout>(Resource.Id.baggageLinkLayout);
                if (linkLayout != null)
                {
                    linkLayout.Click -= _baggageHandlers.ElementAtOrDefault(i);
                }
            }
            _baggageHandlers.Clear();
        }

        /// <summary>
        /// Detaches the handler BindPassengers attached to each row before the rows are rebuilt.
        /// </summary>
        private void ClearPassengerEvents()
        {
            for (var i = 0; i < _boxPassengers.ChildCount; i++)
            {
                var passengerView = _boxPassengers.GetChildAt(i);
                if (passengerView != null)
                    passengerView.Click -= PassengerClick;
            }
        }

        /// <summary>
        /// Builds the single view model for this activity from six IoC-resolved services; every
        /// later Init call reuses this instance.
        /// </summary>
        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            var container = App.IoCContainer;
            _viewModel = new TripDetailsScreenViewModel(container.Resolve<Core.BL.Data.Managers.Contracts.IOrderManager>(),
                container.Resolve<Core.BL.Data.Managers.Contracts.ISharedTripManager>(),
                container.Resolve<IUpdateManager>(),
                container.Resolve<Core.BL.Data.Managers.Contracts.IContentManager>(),
                container.Resolve<Core.BL.ScheduleChangeRebooking.IScheduleChangeRebookingWizard>(),
                container.Resolve<IAnalyticsTracker>());
        }

    }
}
