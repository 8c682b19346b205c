/*
 * Hosts the multi-city search summary screen: the list of flight legs, passengers and cabin, the
 * add-flight button and the search button. When the view is created, it looks up its child views,
 * fills them from the view model and attaches a FlightSummaryAdapter. After that, view-model
 * property changes are routed to the matching Bind method. Click handlers and event-hub
 * subscriptions are attached in OnResume and removed in OnPause, so user input and leg events are
 * handled only while the fragment is resumed. Leg removals and expand/collapse changes arrive as
 * event-hub messages and are turned into targeted adapter notifications.
 */
namespace Dormevel.Mobile.Droid.AL.Fragments.MultiCity
{
	using System;
	using System.Linq;
	using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
	using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
	using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity;
	using Dormevel.Mobile.Core.BL.EventsHub;
	using Dormevel.Mobile.Droid.AL.Fragments.Common;
	using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
	using Dormevel.Mobile.Droid.AL.Utils.Extentions;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using AndroidX.ConstraintLayout.Widget;
	using AndroidX.Core.View;
	using AndroidX.Core.Widget;
	using AndroidX.RecyclerView.Widget;
	using static Android.Graphics.Color;
	using View = Android.Views.View;
	using TextView = Android.Widget.TextView;
	using Button = Android.Widget.Button;
	using Android.Graphics;

	/// <summary>
	/// Subscribes to list-change and per-item state messages about flight legs, and handles back
	/// presses itself.
	/// </summary>
	public class SearchSummaryFragment
		: BaseFragment<SearchSummaryViewModel>,
			ISubscriber<CollectionChangedMessage<FlightSearchItemViewModel>>,
			ISubscriber<StateChanged<FlightSearchItemViewModel>>,
			IOnBackPressedHandler
    {
	    private ConstraintLayout _viewInformative;
	    private View _viewInformativeRounding;
	    private TextView _txtInformativeDescription;
	    private TextView _txtInactiveButtonReason;
	    private TextView _title;
		private TextView _txtPassengersTitle;
		private TextView _txtPassengersValues;
	    private TextView _txtCabinTypeTitle;
	    private TextView _txtCabinTypeValue;
		private Button _btnSearchFlights;
		private Button _btnAddFlights;
		private ImageView _btnBack;
		private RecyclerView _flightsRecyclerView;
        private FlightSummaryAdapter _flightsAdapter;
        private NestedScrollView _nestedScrollView;

        public static SearchSummaryFragment NewInstance() => new SearchSummaryFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			=> inflater.Inflate(Resource.Layout.FragmentMulticitySearchSummary, container, false);

        /// <summary>
        /// The view lookups need the inflated root view, so initialisation runs here rather than in
        /// OnCreate.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
	        base.OnViewCreated(view, savedInstanceState);

	        InitView();
        }

        /// <summary>
        /// Handlers are re-attached on every resume and removed in OnPause, so each resume/pause
        /// pair leaves exactly one subscription.
        /// </summary>
        public override void OnResume()
        {
	        base.OnResume();

	        RegisterEvents();
        }

        public override void OnPause()
        {
	        base.OnPause();

	        UnregisterEvents();
		}

        /// <summary>
        /// Delegates navigation to the view model and always reports the press as handled.
        /// </summary>
        public bool OnBackPressed()
        {
	        ViewModel.NavigateBack();

	        return true;
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Property names not listed here get only the base class handling.
			switch (propertyName)
			{
				case nameof(ViewModel.FlightItems):
					BindFlightItems();
					break;
				case nameof(ViewModel.PassengersCabinSummaryUpdated):
					BindPassengersCabinValues();
					break;
				case nameof(ViewModel.SearchButtonText):
					BindSearchButton();
					break;
				case nameof(ViewModel.SearchButtonDisabled):
					BindSearchButtonState();
					break;
				case nameof(ViewModel.ScrollToBottomRequest):
					ScrollToBottom();
					break;
				case nameof(ViewModel.AddFlightButtonViewModel):
					BindAddFlightButton();
					break;
			}
		}

        /// <summary>
        /// Elements must be registered before content is bound, because every Bind method writes to
        /// the fields that RegisterElements fills.
        /// </summary>
        private void InitView()
        {
	        RegisterElements();
	        InitContent();
        }

        private void RegisterElements()
		{
			_viewInformative = View.FindViewById<ConstraintLayout>(Resource.Id.viewInformative);
			_viewInformativeRounding = View.FindViewById(Resource.Id.viewInformativeRounding);
			_txtInformativeDescription = View.FindViewById<TextView>(Resource.Id.txtInformativeDescription);
			_txtInactiveButtonReason = View.FindViewById<TextView>(Resource.Id.txtInactiveButtonReason);
			_title = View.FindViewById<TextView>(Resource.Id.tvTitle);
			_txtPassengersTitle = View.FindViewById<TextView>(Resource.Id.txtPassengersTitle);
			_txtPassengersValues = View.FindViewById<TextView>(Resource.Id.txtPassengersValues);
			_txtCabinTypeTitle = View.FindViewById<TextView>(Resource.Id.txtCabinTypeTitle);
			_txtCabinTypeValue = View.FindViewById<TextView>(Resource.Id.txtCabinTypeValue);
			_btnSearchFlights = View.FindViewById<Button>(Resource.Id.btnSearchFlights);
			_btnBack = View.FindViewById<ImageView>(Resource.Id.btnBack);
			_btnAddFlights = View.FindViewById<Button>(Resource.Id.btnAddFlights);
			_flightsRecyclerView = View.FindViewById<RecyclerView>(Resource.Id.flightsRecyclerView);
            _nestedScrollView = View.FindViewById<NestedScrollView>(Resource.Id.nestedScrollView);
        }

        private void InitContent()
        {
	        SetAdapter();
	        BindStaticDataFromViewModel();
	        BindFlightItems();
	        BindPassengersCabinValues();
	        BindAddFlightButton();
	        BindInformativeView();
	        BindSearchButton();
	        // Gives the informative banner a rounded background with 5 dp corners and a 1 dp
	        // hairline border, converted to pixels for the current screen density.
	        _viewInformativeRounding.Background = new Top.Defaults.Drawabletoolbox.DrawableBuilder() 
		        .Rounded()
		        .CornerRadius(Context.ConvertDpToPx(5)) 
		        .HairlineBordered()		
		        .SolidColor(Color.ParseColor("#EBF8FF"))
		        .StrokeColor(Color.ParseColor("#2D9CDB"))
		        .StrokeWidth(Context.ConvertDpToPx(1)) 
		        .Build();
        }

        private void SetAdapter()
        {
	        _flightsAdapter = new FlightSummaryAdapter(Logger);

	        _flightsRecyclerView.SetAdapter(_flightsAdapter);
	        // The list sits inside the NestedScrollView, which supplies the scrolling for the
	        // whole screen.
	        _flightsRecyclerView.SetLayoutManager(new NonScrollableLinearLayoutManager(Activity));
	        ViewCompat.SetNestedScrollingEnabled(_flightsRecyclerView, true);
        }

        private void BindStaticDataFromViewModel()
        {
			_title.Text = ViewModel.ScreenTitleText;
			_txtPassengersTitle.Text = ViewModel.PassengersTitleText;
	        _txtCabinTypeTitle.Text = ViewModel.CabinTitleText;
        }

        private void BindFlightItems()
        {
	        // Uses SetData's default notify, so the whole list is rebound whenever FlightItems is
	        // replaced.
	        _flightsAdapter.SetData(ViewModel.FlightItems);
        }

        private void BindPassengersCabinValues()
        {
			_txtPassengersValues.Text = ViewModel.PassengersSummaryText;
	        _txtCabinTypeValue.Text = ViewModel.CabinSummaryText;
	        // The passengers and cabin values share one enabled flag and one text colour, and both
	        // open the same passengers/cabin screen.
	        _txtPassengersValues.Clickable = _txtPassengersValues.Enabled = ViewModel.CabinPassengerBlockEnabled;
	        _txtCabinTypeValue.Clickable = _txtCabinTypeValue.Enabled = ViewModel.CabinPassengerBlockEnabled;
			_txtPassengersValues.SetTextColor(ParseColor(ViewModel.CabinPassengerBlockTextColor));
            _txtCabinTypeValue.SetTextColor(ParseColor(ViewModel.CabinPassengerBlockTextColor));
        }

        private void BindSearchButton()
        {
	        _btnSearchFlights.Text = ViewModel.SearchButtonText;
        }

        /// <summary>
        /// Only the background drawable changes: grey when disabled, green otherwise. Clickability
        /// is not changed here.
        /// </summary>
        private void BindSearchButtonState()
        {
	        var resourceId = ViewModel.SearchButtonDisabled
		        ? Resource.Drawable.sbb_roundedBackground_button_gray_background
		        : Resource.Drawable.sbb_roundedBackground_button_green_background;
            _btnSearchFlights.SetBackgroundResource(resourceId);
        }

        private void BindAddFlightButton()
        {
	        _btnAddFlights.Visibility = ViewModel.AddFlightButtonViewModel.Visible.GetVisibilityOrGone();
	        // The reason text is first hidden or shown together with the button. When the button
	        // is visible, it is then shown only if the button is inactive: for example, Visible
	        // true and Active false gives a half-opacity, non-clickable button with the reason
	        // shown.
	        _txtInactiveButtonReason.Visibility = _btnAddFlights.Visibility;
	        
	        if (!ViewModel.AddFlightButtonViewModel.Visible)
				return;

			var enabled = ViewModel.AddFlightButtonViewModel.AddFlightButtonActive;

	        _btnAddFlights.Text = ViewModel.AddFlightButtonViewModel.AddFlightButtonTitle;
	        _txtInactiveButtonReason.Text = ViewModel.AddFlightButtonViewModel.InactiveButtonReason;
	        _txtInactiveButtonReason.Visibility = (!enabled).GetVisibilityOrGone();
			_btnAddFlights.Alpha = enabled ? 1 : 0.5f;
			_btnAddFlights.Clickable = enabled;
		}

        /// <summary>
        /// The description is updated only while the banner is visible, so a hidden banner keeps
        /// its previous text.
        /// </summary>
        private void BindInformativeView()
        {
	        var viewModel = ViewModel.InformativeViewModel;
	        var visibile = viewModel.Visible;

	        _viewInformative.Visibility = visibile.GetVisibilityOrGone();
	        if (visibile)
	        {
		        _txtInformativeDescription.Text = viewModel.Description;
	        }
        }

		private void ScrollToBottom()
		{
            // Posting defers the scroll until the view's queued work has run, so rows added just
            // before can be laid out before FullScroll measures the content.
            _nestedScrollView.Post(ScrollNestedViewToBottom);
        }
        private void ScrollNestedViewToBottom() => _nestedScrollView.FullScroll((int) FocusSearchDirection.Down);

        /// <summary>
        /// Runs on every resume, paired with UnregisterEvents in OnPause.
        /// </summary>
        private void RegisterEvents()
		{
			_btnBack.Click += BackButton_Click;
			_btnSearchFlights.Click += SearchFlightsButton_Click;
			_txtPassengersValues.Click += PassengersCabin_Click;
			_txtCabinTypeValue.Click += PassengersCabin_Click;
			_btnAddFlights.Click += AddFlightsButton_Click;
			// Attaching Click makes the view clickable again, so the inactive state is reapplied.
			_btnAddFlights.Clickable = ViewModel.AddFlightButtonViewModel.AddFlightButtonActive;

			EventHub.Subscribe<CollectionChangedMessage<FlightSearchItemViewModel>>(this);
			EventHub.Subscribe<StateChanged<FlightSearchItemViewModel>>(this);
		}

        private void UnregisterEvents()
        {
	        _btnBack.Click -= BackButton_Click;
	        _btnSearchFlights.Click -= SearchFlightsButton_Click;
	        _txtPassengersValues.Click -= PassengersCabin_Click;
	        _txtCabinTypeValue.Click -= PassengersCabin_Click;
	        _btnAddFlights.Click -= AddFlightsButton_Click;

	        EventHub.Unsubscribe<CollectionChangedMessage<FlightSearchItemViewModel>>(this);
	        EventHub.Unsubscribe<StateChanged<FlightSearchItemViewModel>>(this);
	    }

        private void SearchFlightsButton_Click(object sender, EventArgs e)
        {
	        ViewModel.OnSearchButtonClick();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
	        ViewModel.NavigateBack();
        }

        private void PassengersCabin_Click(object sender, EventArgs e)
        {
	        ViewModel.OpenPassengersCabin();
        }

        private void AddFlightsButton_Click(object sender, EventArgs e)
        {
	        ViewModel.AddFlightButtonViewModel?.OnAddButtonClick();
		}

        /// <summary>
        /// Reacts only to removals the view model can place. It takes the first altered item, asks
        /// the view model for its index and ignores negative results.
        /// </summary>
        public void HandleEvent(CollectionChangedMessage<FlightSearchItemViewModel> message)
        {
	        if (message?.AlteredItems is null)
		        return;

	        var removeItemIndex = ViewModel.RemoveFlightGetIndex(message.AlteredItems.FirstOrDefault());

	        if (removeItemIndex < 0)
		        return;

	        // The data is updated without a full refresh, so NotifyItemRemoved can animate just
	        // the removed row.
	        _flightsAdapter.SetData(ViewModel.FlightItems, false);
	        _flightsAdapter.NotifyItemRemoved(removeItemIndex);

	        // After 400 ms the whole list is rebound, because NotifyItemRemoved does not rebind
	        // the rows that shift into new positions.
	        new Handler(Looper.MainLooper).PostDelayed(_flightsAdapter.NotifyDataSetChanged, 400L);
        }

        /// <summary>
        /// Redraws the single row whose state changed, for example after ToggleState from a header
        /// tap, so its expanded or collapsed groups are rebound.
        /// </summary>
        public void HandleEvent(StateChanged<FlightSearchItemViewModel> message)
        {
	        var changedItemIndex = ViewModel.FlightItems.IndexOf(message.Sender);
	        _flightsAdapter.NotifyItemChanged(changedItemIndex);
        }
	}
}
