/*
 * Base fragment for leg-details screens, parameterised by a view model derived from
 * LegDetailsScreenViewModel. OnViewCreated inflates the shared offer-details layout, looks up its
 * views, makes the toolbar the support action bar with an up arrow, gives the RecyclerView a
 * vertical LinearLayoutManager and the adapter from GetAdapter, and hooks the bottom button.
 * View-model change notifications drive the rest. A LegDetails change rebinds the list, the price
 * block and the subclass's continue button after a 300 ms delay on the main looper, and an
 * IsLoading change toggles the spinner. The button handler is added in OnViewCreated and removed
 * in OnDestroyView.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.AppBar;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;


namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public abstract class BaseLegDetailsFragment<TViewModel> : BaseFragment<TViewModel>
		where TViewModel : LegDetailsScreenViewModel
	{
		private AndroidX.AppCompat.Widget.Toolbar _toolbar;
		private TextView _txtTitle;
		private TextView _txtPricePerPerson;
		private TextView _txtPriceFrom;
		private TextView _txtAveragePerPerson;
		private OfferDetailsAdapter _adapter;
		/// <summary>
		/// Protected views are shared with subclasses, which configure them in BindContinueButton
		/// or in their own RegisterEvents overrides; they are null until RegisterElements runs.
		/// </summary>
		protected Button _bottomButton;
		protected RecyclerView _recyclerView;
		protected AppBarLayout _appBar;
		protected TextView _txtSelectedSteps;
		protected TextView _btnClearAllFlights;
		protected ConstraintLayout _stepperContainer;

		/// <summary>
		/// Runs last in BindObtainedData, after the adapter and price block are filled, so an
		/// override can rely on ViewModel.LegDetails already being shown.
		/// </summary>
		protected abstract void BindContinueButton();

		/// <summary>
		/// attachToRoot is false because the fragment machinery adds the returned view to the
		/// container itself.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => inflater.Inflate(Dormevel.Mobile.Droid.Resource.Layout.fragment_offer_details, container, false);

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			// InitView reads the fragment's View property, so it must run here, after the view
			// exists, and not in OnCreateView.
			InitView();
		}

		public override void OnDestroyView()
		{
			// Detaches the click handler while _bottomButton still refers to the inflated view,
			// before base teardown.
			UnregisterEvents();
			base.OnDestroyView();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Home is the up arrow turned on in SetupAppBar; it is delivered here only because
			// HasOptionsMenu is set there.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				ViewModel.NavigateBack();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override BaseFragment.ViewOffsetInfo[] GetViewOffsetsInfo()
		{
			// The toolbar and the lay_price bar take window-inset offsets as margins, on the first
			// and the second offset kind respectively.
			return new BaseFragment.ViewOffsetInfo[]
			{
				new BaseFragment.ViewOffsetInfo(Resource.Id.toolbar, Utils.InsetAppliers.InsetApplier.OffsetType.Margin,
					Utils.InsetAppliers.InsetApplier.OffsetType.None),
				new BaseFragment.ViewOffsetInfo(Resource.Id.lay_price, Utils.InsetAppliers.InsetApplier.OffsetType.None,
					Utils.InsetAppliers.InsetApplier.OffsetType.Margin),
			};
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			// Property names are compared against the base view-model type, so only these two
			// properties are handled here. LegDetails rebinds through RunOnUiThread plus a Handler
			// post delayed by 300 ms.
			if (propertyName == nameof(LegDetailsScreenViewModel.LegDetails))
				Activity.RunOnUiThread(() =>
					new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(() => BindObtainedData(), 300));
			else if (propertyName == nameof(LegDetailsScreenViewModel.IsLoading))
				Activity.RunOnUiThread(RefreshLoaderState);
		}

		/// <summary>
		/// Called once, from SetupRecyclerView; a subclass overrides it to supply a derived
		/// adapter.
		/// </summary>
		protected virtual OfferDetailsAdapter GetAdapter() => new OfferDetailsAdapter();

		/// <summary>
		/// Runs after RegisterElements, so _bottomButton is set. An override should call base, or
		/// the continue click is lost, and should pair with UnregisterEvents.
		/// </summary>
		protected virtual void RegisterEvents() 
		{
			_bottomButton.Click += OnContinueButtonClick;
		}

		protected virtual void UnregisterEvents()
		{
			_bottomButton.Click -= OnContinueButtonClick;
		}

		protected virtual void BindObtainedData()
		{
			_adapter.SetData(ViewModel.LegDetails);
			BindPriceContainer();
			BindContinueButton();
		}

		private void InitView()
		{
			// Order matters: the later steps use the fields this call fills.
			RegisterElements();
			SetupAppBar();
			SetupRecyclerView();
			RegisterEvents();
		}

		private void RegisterElements()
		{
			_toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			_txtTitle = View.FindViewById<TextView>(Resource.Id.txt_name1);
			_recyclerView = View.FindViewById<RecyclerView>(Resource.Id.recycler_offer_details);

			_txtPriceFrom = View.FindViewById<TextView>(Resource.Id.txt_price_from);
			_txtPricePerPerson = View.FindViewById<TextView>(Resource.Id.txt_price_per_person);
			_txtAveragePerPerson = View.FindViewById<TextView>(Resource.Id.text_price_description);
			_bottomButton = View.FindViewById<Button>(Resource.Id.btn_booking);
			_appBar = View.FindViewById<AppBarLayout>(Resource.Id.app_bar);
			_stepperContainer = View.FindViewById<ConstraintLayout>(Resource.Id.lay_stepper);
			_txtSelectedSteps = View.FindViewById<TextView>(Resource.Id.txt_selected_steps);
			_btnClearAllFlights = View.FindViewById<TextView>(Resource.Id.btn_clear_all_flights);

		}

		private void SetupAppBar()
		{
			// Without this, the up-arrow press would not reach OnOptionsItemSelected.
			HasOptionsMenu = true;
			_txtTitle.Text = ViewModel.ScreenTitle;

			// If the host is not an AppCompatActivity, the toolbar is not installed and no up
			// arrow appears.
			if (Activity is AppCompatActivity appCompat)
			{
				appCompat.SetSupportActionBar(_toolbar);
				appCompat.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
				appCompat.SupportActionBar.SetDisplayShowHomeEnabled(true);
				appCompat.SupportActionBar.SetDisplayShowTitleEnabled(false);
			}
		}

		private void SetupRecyclerView()
		{
			_adapter = GetAdapter();

			var layout = new LinearLayoutManager(Context);
			_recyclerView.SetLayoutManager(layout);
			_recyclerView.SetAdapter(_adapter);
		}

		private void RefreshLoaderState()
		{
			SetLoadingSpinnerVisible(ViewModel.IsLoading, ViewModel.LoaderText);
		}

		private void BindPriceContainer()
		{
			_txtPriceFrom.Text = ViewModel.FromText;
			_txtPricePerPerson.Text = ViewModel.FormattedPrice;
			_txtAveragePerPerson.Text = ViewModel.PriceDescription;
			// The description is hidden when its text is null or empty; for example, an empty
			// PriceDescription makes it gone rather than leaving a blank line.
			_txtAveragePerPerson.Visibility = (!string.IsNullOrEmpty(_txtAveragePerPerson.Text)).GetVisibilityOrGone();
		}

        private void OnContinueButtonClick(object sender, EventArgs e)
        {
			ViewModel.OnContinueButtonClick();
		}
    }
}
