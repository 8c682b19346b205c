/*
 * Builds the shared search-results screen: it inflates one layout, finds its views and binds the
 * header, price-prediction chart, extra top widgets and footer buttons from the view model,
 * rebinding on the UI thread whenever a watched view-model property changes. The results list's
 * vertical scroll offset drives the header: it sets the collapse fraction of the toolbar and the
 * top margins of the chart block and widget container, and it collapses an expanded chart. The
 * offset is saved in OnPause and reapplied after the widget container's first layout, once the
 * recycler's top padding is known. Subclasses supply the adapter and may add their own top
 * widgets, and a tutorial activity is launched at most once per fragment instance.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using AnalyticsEvents = Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;
using Dormevel.Mobile.Droid.AL.ChartBuilder;
using Dormevel.Mobile.Droid.AL.ChartBuilder.PricePredict;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using OxyPlot.Xamarin.Android;
using System;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using Dormevel.Mobile.Droid.AL.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
	/// <summary>
	/// Subclasses must supply the list adapter through GetAdapter and may override InitView,
	/// AddTopWidgetsToContainer, AddConfidenceView, ReleaseWidgets and HandleResultsScroll; the
	/// fragment also consumes back presses and receives forecast and favorite-state messages from
	/// the event hub.
	/// </summary>
	public abstract class BaseSearchResultsFragment<TViewModel, TNavParam, TItny>
		: BaseFragment<TViewModel>
			, Contracts.IOnBackPressedHandler
			, Core.BL.EventsHub.ISubscriber<ForecastChangedMessage>
			, Core.BL.EventsHub.ISubscriber<FavoriteStateChanged>
		where TViewModel : BaseSearchResultsListViewModel<TNavParam, TItny>
		where TNavParam : Core.AL.ViewModels.ScreenNavigation.NavigationParams.SearchResultsNavigationParameter
		where TItny : Core.BL.Data.Models.Search.FullResult.BaseItineraryViewModel
	{
		/// <summary>
		/// Collapse range in pixels, converted from 50dp and 96dp in InitToolbarHeight; scroll
		/// offsets between 0 and the max height map to a partial collapse.
		/// </summary>
		private int _minToolbarHeight;
		private int _maxToolbarHeight;

		// Header elements

		private ConstraintLayout _header;
		private CollapsingTitleLayout _collapsingToolbar;
		private ImageButton _btnBack;
		private Button _btnEdit;
		protected ImageButton _btnEditMenu;
		private TextView _txtRoute;
		private TextView _txtRouteSeparator;
		/// <summary>
		/// Lets HideTripDatesHighlight do its work only once after each ShowTripDatesHighlight,
		/// which sets this back to false.
		/// </summary>
		private bool _isTripDatesHighlightHidden;
		private TextView _txtDates;
		private TextView _txtCabin;
		private TextView _txtPassengers;
		protected View _headerBottomDivider;

		// Price predict chart

		private ConstraintLayout _viewPredictionChartBlock;
		private ConstraintLayout _viewPredictionChartBrief;
		private ImageView _imgBriefPredictPlane;
		private TextView _txtPredictAdviceHeader;
		private TextView _txtPredictAdvice;
		private PlotView _plotViewBrief;
		private TextView _txtPredictMaxPrice;
		private TextView _txtPredictMinPrice;
		private ImageView _predictWidgetBtnExpand;

		private ConstraintLayout _viewPredictionChartFull;
		private TextView _txtPredictHeaderComment;
		private PlotView _plotView;
		private TextView _txtPredictConfidence;
		private View _predictChartViewShadow;

		// Widgets
		private LinearLayout _extraTopWidgetsContainer;

		// Footer elements

		private View _bottomButtonsConteiner;
		private ImageButton _buttonSort;
		private Button _buttonFilters;
		private ImageButton _buttonClearFilters;
		private View _viewClearFiltersBackground;
		private ImageButton _buttonNotifyMe;

		// Results list

		private RecyclerView _recyclerResults;
		private OnScrollListener _scrollListener;
		/// <summary>
		/// Pixel offset of the list, not an item index; captured in OnPause so the header state and
		/// list position can be restored when the view is rebuilt, and reset to 0 by ScrollToTop.
		/// </summary>
		private int _scrolledDistance;
		private BaseSearchResultsAdapter _adapter;

		// Empty State
		private View _emptyState;

		//Alternative dates button
		private AlternativeDatesSelector _altDatesButtonWidget;

		// Tutorial
		private readonly ActivityResultLauncher _tutorialLauncher;
		/// <summary>
		/// Guards against relaunching the tutorial each time Results changes, since
		/// ReloadResultsData calls ShowTutorialIfNeeded on every reload.
		/// </summary>
		private bool _isTutorialShown;

		protected abstract BaseSearchResultsAdapter GetAdapter();

		private ChartModelFactory _chartFactory;
		private IConfidenceBannerBinder _confidenceView;
		/// <summary>
		/// Created on first use and then reused for both the brief and the full chart models.
		/// </summary>
		private ChartModelFactory ChartFactory
		{
			get => _chartFactory ?? (_chartFactory = new ChartModelFactory());
		}

		public BaseSearchResultsFragment()
		{
			// Done in the constructor because AndroidX requires result launchers to be registered
			// before the fragment reaches the created state.
			_tutorialLauncher = RegisterForActivityResult(
				new ActivityResultContracts.StartActivityForResult(),
				new ActivityResultCallback<ActivityResult>(OnTutorialActivityResult));
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.result_layout, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			InitView();
		}

		public override void OnResume()
		{
			base.OnResume();
			BindConfidence();
		}

		public override void OnPause()
		{
			// Saved before the view can be torn down; if the recycler does not exist yet the
			// offset becomes 0.
			_scrolledDistance = _recyclerResults?.ComputeVerticalScrollOffset() ?? 0;
			base.OnPause();
		}

		public override void OnDestroyView()
		{
			// Handlers and hub subscriptions are removed first, then subclasses release their
			// widgets, and only then does the base class destroy the view.
			UnregisterEvents();
			ReleaseWidgets();
			base.OnDestroyView();
		}

		public void HandleEvent(ForecastChangedMessage message)
		{
			// Updates only the confidence label of the full chart; the rest of the prediction
			// widget is left as it was.
			_txtPredictConfidence.Text = message.ForecastConfidenceText;
		}

		public bool OnBackPressed()
		{
			// Navigation is delegated to the view model and true is returned, so the host does not
			// also handle the press.
			ViewModel.NavigateBack();

			return true;
		}

		/// <summary>
		/// Each watched property maps to one rebind, posted through RunOnUiThread so that
		/// notifications raised off the main thread still touch views on the UI thread; a Results
		/// change posts two rebinds, the list reload and then the alternative-dates button.
		/// </summary>
		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.Results))
			{
				Activity.RunOnUiThread(ReloadResultsData);
				Activity.RunOnUiThread(BindAltDatesButton);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.PredictWidget))
			{
				Activity.RunOnUiThread(InitPricePredictWidget);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.SortKind))
			{
				Activity.RunOnUiThread(BindSortButton);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.ScrollToTopRequest))
			{
				Activity.RunOnUiThread(ScrollToTop);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.HeaderBarViewModel))
			{
				Activity.RunOnUiThread(BindHeaderBar);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.IsFiltersSet))
			{
				Activity.RunOnUiThread(BindFilters);
			}
			else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.IsTrackableSearch))
			{
				// A lambda is needed because the optional parameter keeps the method group from
				// converting to an Action; passing nothing makes it read IsTrackableSearch.
				Activity.RunOnUiThread(() => BindNotifyMeButtons());
			}
            else if (propertyName == nameof(BaseSearchResultsListViewModel<TNavParam, TItny>.ConfidenceViewModel))
            {
                Activity.RunOnUiThread(BindConfidence);
            }
        }

		/// <summary>
		/// Order matters: views must be found first, toolbar heights must be set before any scroll
		/// math, the scroll listener must exist before RegisterEvents attaches it, and the extra
		/// container must be filled before BindAltDatesButton uses the widget it creates.
		/// </summary>
		protected virtual void InitView()
		{
			RegisterElements();
			InitToolbarHeight();

			_scrollListener = new OnScrollListener();
			// The diagonal comes from ScreenUtils; for example, a value of 6 gives a limit of 3
			// and a value of 4.7 gives 2.
			ViewModel.DateDisplayLimit = ScreenUtils.GetScreenDiagonal(Context) >= 5 ? 3 : 2;

			InitResultsRecycler();
			InitExtraWidgetsContainer();

			BindHeaderBar();
			BindAltDatesButton();
			BindNotifyMeButtons();

			RegisterEvents();

			// Reapplies the saved offset to the toolbar and margins right away; the list itself is
			// scrolled later, in InitRecyclerPadding.
			HandleResultsScroll(_scrolledDistance);
		}

		/// <summary>
		/// Every lookup uses the fragment's root view, so this can only run after OnCreateView has
		/// inflated result_layout.
		/// </summary>
		protected void RegisterElements()
		{
			_collapsingToolbar = View.FindViewById<CollapsingTitleLayout>(Resource.Id.results_collapsing_toolbar);

            _header = View.FindViewById<ConstraintLayout>(Resource.Id.constrRouteDetail);
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.btnBack);
			_btnEdit = View.FindViewById<Button>(Resource.Id.btnEdit);
			_btnEditMenu = View.FindViewById<ImageButton>(Resource.Id.btnEditMenu);
			_txtRoute = View.FindViewById<TextView>(Resource.Id.txtRoute);
			_txtRouteSeparator = View.FindViewById<TextView>(Resource.Id.txtRouteSeparator);
			_txtDates = View.FindViewById<TextView>(Resource.Id.txtDates);
			_txtCabin = View.FindViewById<TextView>(Resource.Id.txtCabin);
			_txtPassengers = View.FindViewById<TextView>(Resource.Id.txtPassengers);
			_headerBottomDivider = View.FindViewById(Resource.Id.view_header_bottom);

			_viewPredictionChartBlock = View.FindViewById<ConstraintLayout>(Resource.Id.viewPredictionChart);
			_viewPredictionChartBrief = View.FindViewById<ConstraintLayout>(Resource.Id.viewPredictionChartBrief);
			_imgBriefPredictPlane = View.FindViewById<ImageView>(Resource.Id.imgBriefPredictPlane);
			_txtPredictAdviceHeader = View.FindViewById<TextView>(Resource.Id.txtPredictAdviceHeader);
			_txtPredictAdvice = View.FindViewById<TextView>(Resource.Id.txtPredictAdvice);
			_txtPredictMinPrice = View.FindViewById<TextView>(Resource.Id.txtPredictMinPrice);
			_txtPredictMaxPrice = View.FindViewById<TextView>(Resource.Id.txtPredictMaxPrice);
			_plotViewBrief = View.FindViewById<PlotView>(Resource.Id.results_chart_view_brief);
			_predictWidgetBtnExpand = View.FindViewById<ImageView>(Resource.Id.predictWidgetBtnExpand);

			_viewPredictionChartFull = View.FindViewById<ConstraintLayout>(Resource.Id.viewPredictionChartFull);
			_txtPredictHeaderComment = View.FindViewById<TextView>(Resource.Id.txtPredictHeaderComment);
			_plotView = View.FindViewById<PlotView>(Resource.Id.results_chart_view);
			_txtPredictConfidence = View.FindViewById<TextView>(Resource.Id.txtPredictConfidence);
			_predictChartViewShadow = View.FindViewById<View>(Resource.Id.predictChartViewShadow);

			_extraTopWidgetsContainer = View.FindViewById<LinearLayout>(Resource.Id.extra_addition_container);

			_recyclerResults = View.FindViewById<RecyclerView>(Resource.Id.recycler_results);
			_emptyState = View.FindViewById<View>(Resource.Id.viewStateBlockingCrashpage);

			_bottomButtonsConteiner = View.FindViewById(Resource.Id.searchResultsFooter);
			_buttonNotifyMe = View.FindViewById<ImageButton>(Resource.Id.buttonNotifyMe);
			_buttonSort = View.FindViewById<ImageButton>(Resource.Id.buttonSort);
			_buttonFilters = View.FindViewById<Button>(Resource.Id.buttonFilters);
			_buttonClearFilters = View.FindViewById<ImageButton>(Resource.Id.buttonClearFilters);
			_viewClearFiltersBackground = View.FindViewById(Resource.Id.viewClearFiltersBackground);
		}

		/// <summary>
		/// BindAltDatesButton reads the selector created here, so it must exist before InitView
		/// binds it.
		/// </summary>
		protected virtual void AddTopWidgetsToContainer(LinearLayout container)
		{
			_altDatesButtonWidget = new AlternativeDatesSelector(Activity);
			container.AddView(_altDatesButtonWidget);
		}

		/// <summary>
		/// Called from OnDestroyView after handlers and hub subscriptions are removed and before
		/// the base view is destroyed; the default does nothing.
		/// </summary>
		protected virtual void ReleaseWidgets()
		{
		}

		/// <summary>
		/// Builds a widget through the factory with the activity as context, sizes it to full width
		/// and wrap-content height, and binds the view model; the caller still has to add it to a
		/// parent.
		/// </summary>
		protected T ResolveWidget<TVm, T>(Func<Context, T> creator, TVm viewModel)
			where T : ConstraintLayout, IDataBinder<TVm>
		{
			var widget = creator(Activity);
			widget.LayoutParameters = new ConstraintLayout.LayoutParams(
				ConstraintLayout.LayoutParams.MatchParent,
				ConstraintLayout.LayoutParams.WrapContent);
			widget.SetData(viewModel);

			return widget;
		}

        /// <summary>
        /// Appends a confidence view with a 4dp margin on every side; the returned binder is kept
        /// in _confidenceView and bound in OnResume and whenever ConfidenceViewModel changes.
        /// </summary>
        protected virtual IConfidenceBannerBinder AddConfidenceView(LinearLayout container)
        {
            var confidenceView = new ConfidenceView(Context);
            var layoutParams = new LinearLayout.LayoutParams(
                ConstraintLayout.LayoutParams.MatchParent,
                ConstraintLayout.LayoutParams.WrapContent);

            var margin = Context.ConvertDpToPx(4);
            layoutParams.TopMargin = margin;
            layoutParams.MarginStart = margin;
            layoutParams.MarginEnd = margin;
            layoutParams.BottomMargin = margin;

            confidenceView.LayoutParameters = layoutParams;
            container.AddView(confidenceView);

            return confidenceView;
        }

        private void InitToolbarHeight()
		{
			_minToolbarHeight = ConvertDpToPx(50);
			_maxToolbarHeight = ConvertDpToPx(96);
		}

		/// <summary>
		/// Does nothing while the chart is disabled. Otherwise it makes the block visible and
		/// rebuilds both chart models and all labels from PredictWidget, so it can run again on
		/// every PredictWidget change.
		/// </summary>
		private void InitPricePredictWidget()
		{
			if (!ViewModel.ShowPricePredictionChart)
				return;

			var viewModel = ViewModel.PredictWidget;
			
			_viewPredictionChartBlock.Visibility = ViewStates.Visible;
			PredictWidgetRefreshExpandButton();

			// When collapsed, the full chart is given a 1 px height so that only the brief chart
			// takes up space until the expand animation grows it.
			if (!viewModel.IsExpanded)
				_viewPredictionChartFull.LayoutParameters.Height = 1;

			_predictChartViewShadow.Visibility = viewModel.IsExpanded.GetVisibilityOrGone();

			_plotViewBrief.Model = ChartFactory.BuildChartModel(new BriefPricePredictionChart(viewModel));
			_plotView.Model = ChartFactory.BuildChartModel(new FullPricePredictionChart(viewModel));

			_txtPredictMinPrice.Text = viewModel.MinPriceLabel;
			_txtPredictMaxPrice.Text = viewModel.MaxPriceLabel;
			_txtPredictAdviceHeader.Text = viewModel.PredictAdviceLabel;
			_txtPredictAdvice.Text = viewModel.PricePredictionAdviceText;
			_txtPredictAdvice.SetTextColor(Color.ParseColor(viewModel.PricePredictionAdviceColor));

			// Removing the handler before adding it keeps repeated calls from stacking click
			// handlers.
			_predictWidgetBtnExpand.Click -= OnPredictChartExpandButtonClick;
			_predictWidgetBtnExpand.Click += OnPredictChartExpandButtonClick;

			_txtPredictHeaderComment.Text = viewModel.PricePredictionAdviceTextLong;
			_txtPredictConfidence.Text = viewModel.ForecastConfidenceText;
		}

		/// <summary>
		/// Top widgets are added first and the confidence view last, so it sits at the bottom of
		/// the container; the padding listener waits for a layout pass because the container's
		/// height is 0 until it has been measured.
		/// </summary>
		private void InitExtraWidgetsContainer()
		{
			AddTopWidgetsToContainer(_extraTopWidgetsContainer);
			_confidenceView = AddConfidenceView(_extraTopWidgetsContainer);
			
			var vto = _extraTopWidgetsContainer.ViewTreeObserver;
			vto.AddOnGlobalLayoutListener(new OnLayoutListener(_extraTopWidgetsContainer, InitRecyclerPadding));
		}
		
		/// <summary>
		/// The adapter comes from the subclass and is kept in _adapter for later data updates and
		/// item-change notifications.
		/// </summary>
		private void InitResultsRecycler()
		{
			var layoutManager = new LinearLayoutManager(Context);
			_adapter = GetAdapter();

			_recyclerResults.SetLayoutManager(layoutManager);
			_recyclerResults.SetAdapter(_adapter);
		}

		/// <summary>
		/// Runs once after the first global layout of the widget container. The top padding pushes
		/// the first list item below the overlaid header, margins are recomputed for the saved
		/// offset, and the list is reset to position 0 and then moved by the saved pixel distance.
		/// </summary>
		private void InitRecyclerPadding()
		{
			_recyclerResults.SetPadding(0, GetRecyclerPaddingTop(), 0, _recyclerResults.PaddingBottom);

			HandleScrolledDistance(_scrolledDistance);

			// First scroll to 0 and then to actual scrolled distance
			_recyclerResults.ScrollToPosition(0);
			// The saved value is a pixel offset, so it is applied as a scroll distance rather than
			// an item index.
			_recyclerResults.ScrollBy(0, _scrolledDistance);
		}
		/// <summary>
		/// Sum of the expanded toolbar, the brief chart (only while the chart block is visible) and
		/// the widget container; for example, 288 + 200 + 120 = 608 px of top padding.
		/// </summary>
		private int GetRecyclerPaddingTop() =>
			_maxToolbarHeight + (_viewPredictionChartBlock.Visibility == ViewStates.Visible ? _viewPredictionChartBrief.LayoutParameters.Height : 0) + _extraTopWidgetsContainer.Height;

		/// <summary>
		/// Resets the header and margins to the unscrolled state but does not call
		/// HandleResultsScroll, so the dates highlight and the chart's expansion are left as they
		/// are.
		/// </summary>
		private void ScrollToTop()
		{
			_scrolledDistance = 0;
			_recyclerResults.ScrollToPosition(_scrolledDistance);
			HandleScrolledDistance(_scrolledDistance);
		}

		/// <summary>
		/// The back icon is an arrow or a cross, always tinted black; the edit action is shown
		/// either as an icon menu button or as a text button, and the other one is hidden. The
		/// dates highlight is applied whenever the header view model reports changed dates.
		/// </summary>
		private void BindHeaderBar()
		{
			var viewModel = ViewModel.HeaderBarViewModel;

			_btnBack.SetImageResource(viewModel.BackButtonAsArrow ? Resource.Drawable.ic_header_arrow : Resource.Drawable.ic_header_cross);
			_btnBack.SetColorFilter(ColorUtils.GetColorFromResources(Activity, Resource.Color.black));

			_txtRoute.Text = viewModel.CitiesTitle;
			ShowTripDatesHighlight(viewModel);
			_txtDates.Text = viewModel.DatesTitle;
			_txtCabin.Text = viewModel.CabinTypeTitle;
			_txtPassengers.Text = viewModel.PassengersCountText;

			if (viewModel.EditButtonAsMenu)
			{
				_btnEditMenu.Visibility = ViewStates.Visible;
				_btnEdit.Visibility = ViewStates.Gone;
			}
			else
			{
				_btnEdit.Text = viewModel.EditSearchButtonText;
				_btnEdit.Visibility = ViewStates.Visible;
				_btnEditMenu.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// The header is rebound alongside the list; the data and widgets reach the adapter before
		/// the empty state is decided, and the tutorial check comes last, after the list has been
		/// populated.
		/// </summary>
		private void ReloadResultsData()
		{
			BindHeaderBar();
			_adapter.UpdateData(ViewModel.Results);
			_adapter.UpdateWidgets(ViewModel.TopScrollableWidgets);

			SetupEmptyState();
			ShowTutorialIfNeeded();
		}

		/// <summary>
		/// The selector is hidden when unavailable, and its data is only set while it is shown.
		/// </summary>
		private void BindAltDatesButton()
		{
			var isAvailable = ViewModel.ShowChangeAltDatesButton;

			_altDatesButtonWidget.Visibility = isAvailable.GetVisibilityOrGone();
			if (!isAvailable)
				return;

			_altDatesButtonWidget.SetData(ViewModel.ChangeAltDatesButton);
		}

		/// <summary>
		/// A non-null argument shows a tentative icon state before the view model updates; with
		/// null, the icon follows IsTrackableSearch. Visibility is set from ShowNotifyMeButton
		/// either way.
		/// </summary>
		private void BindNotifyMeButtons(bool? newValue = null)
		{
			var isNotifyActive = newValue ?? ViewModel.IsTrackableSearch;
			_buttonNotifyMe.SetImageResource(isNotifyActive
				? Resource.Drawable.ic_notify_me_active
				: Resource.Drawable.ic_notify_me_inactive);

			_buttonNotifyMe.Visibility = ViewModel.ShowNotifyMeButton.GetVisibilityOrGone();
		}

		private void BindConfidence()
		{
			_confidenceView.Bind(ViewModel.ConfidenceViewModel);
		}

		/// <summary>
		/// Any sort kind not listed maps to the int default of 0 as the image resource.
		/// </summary>
		private void BindSortButton()
		{
			_buttonSort.SetImageResource(ViewModel.SortKind switch
			{
				Core.BL.Data.Models.Search.Result.SortKind.LowestPrice => Resource.Drawable.sort_ic_cheapest,
				Core.BL.Data.Models.Search.Result.SortKind.BestValue => Resource.Drawable.sort_ic_recomended,
				Core.BL.Data.Models.Search.Result.SortKind.Duration => Resource.Drawable.sort_ic_fastest,
				Core.BL.Data.Models.Search.Result.SortKind.ChangeToFlight => Resource.Drawable.sort_ic_plane,
				_ => default,
			});
		}

		/// <summary>
		/// The clear button and its background show only while filters are set, and the filter
		/// button's end padding grows with them: at a density of 3, that is 96 px when set and 48
		/// px when not. BringToFront keeps both clear views drawn above the filter button.
		/// </summary>
		private void BindFilters()
		{
			_buttonFilters.Text = ViewModel.ButtonFiltersTitle;

			var isFiltersSet = ViewModel.IsFiltersSet;
			var clearFiltersVisibility = isFiltersSet.GetVisibilityOrGone();

			_viewClearFiltersBackground.Visibility = clearFiltersVisibility;
			_buttonClearFilters.Visibility = clearFiltersVisibility;

			// 32dp if setted, else 16dp
			var paddingEnd = ConvertDpToPx(isFiltersSet ? 32 : 16);
			_buttonFilters.SetPaddingRelative(_buttonFilters.PaddingStart, _buttonFilters.PaddingTop, paddingEnd, _buttonFilters.PaddingBottom);

			_viewClearFiltersBackground.BringToFront();
			_buttonClearFilters.BringToFront();
		}

		private void SetupEmptyState()
		{
			if (ViewModel.IsEmptyState)
			{
				ShowEmptyStateFragment();
				return;
			}

			HideEmptyStateFragmet();
		}

		/// <summary>
		/// The hub subscriptions route ForecastChangedMessage and FavoriteStateChanged to the
		/// HandleEvent overloads. The scroll callback is assigned right after the listener is
		/// attached; it is needed only once scrolling starts.
		/// </summary>
		private void RegisterEvents()
		{
			EventHub.Subscribe<ForecastChangedMessage>(this);
			EventHub.Subscribe<FavoriteStateChanged>(this);

			_btnBack.Click += BackBtnClick;
			_btnEdit.Click += EditBtnClick;
			_btnEditMenu.Click += EditBtnClick;
			
			_recyclerResults.AddOnScrollListener(_scrollListener);
			_scrollListener.OnScrollAction = HandleResultsScroll;

			_buttonNotifyMe.Click += OnNotifyButtonClick;
			_buttonSort.Click += OnSortButtonClick;
			_buttonFilters.Click += OnFiltersButtonClick;
			_buttonClearFilters.Click += OnClearFiltersButtonClick;
		}

		/// <summary>
		/// ClearOnScrollListeners removes every scroll listener on the recycler, not only
		/// _scrollListener; the single Unsubscribe call covers the hub subscriptions.
		/// </summary>
		private void UnregisterEvents()
		{
			_btnBack.Click -= BackBtnClick;
			_btnEdit.Click -= EditBtnClick;
			_btnEditMenu.Click -= EditBtnClick;
			_recyclerResults.ClearOnScrollListeners();
			_buttonNotifyMe.Click -= OnNotifyButtonClick;
			_buttonSort.Click -= OnSortButtonClick;

			EventHub.Unsubscribe(this);
		}

		/// <summary>
		/// The empty-state child fragment lives in the container with the same id; if no such
		/// fragment is found, binding is skipped but the container is still shown. The top widgets
		/// and footer follow IsResultScreenButtonsVisible.
		/// </summary>
		private void ShowEmptyStateFragment()
		{
			var emptyStateFragment = ChildFragmentManager.FindFragmentById(Resource.Id.viewStateBlockingCrashpage) as EmptyStateFragment;

			var viewModel = ViewModel.EmptyStateScreen;
			emptyStateFragment?.BindViewModel(viewModel);

			_emptyState.Visibility = ViewStates.Visible;
			_extraTopWidgetsContainer.Visibility = viewModel.IsResultScreenButtonsVisible.GetVisibilityOrGone();
			_bottomButtonsConteiner.Visibility = viewModel.IsResultScreenButtonsVisible.GetVisibilityOrGone();
		}
		/// <summary>
		/// Restores the list chrome that ShowEmptyStateFragment may have hidden.
		/// </summary>
		private void HideEmptyStateFragmet()
		{
			_emptyState.Visibility = ViewStates.Gone;
			_extraTopWidgetsContainer.Visibility = ViewStates.Visible;
			_bottomButtonsConteiner.Visibility = ViewStates.Visible;
		}

		#region Tutorial

		/// <summary>
		/// Skips the launch if results were shown before or if this fragment already launched the
		/// tutorial. Otherwise it passes the notify-button title, the description and the current
		/// tracking state as extras, logs analytics and sets the flag.
		/// </summary>
		private void ShowTutorialIfNeeded()
		{
			if (ViewModel.IsSearchResultsWasShownBefore)
				return;

			if (_isTutorialShown)
				return;
			
			var intent = new Intent(Activity, typeof(SearchResultsTutorialActivity));
			var bundle = new Bundle();
			
			bundle.PutString(
				AppConstants.ExtrasId.NotifyMeTutorial.NotifyButtonTitleKey,
				ViewModel.NotifyMeButtonText);
			
			bundle.PutString(
				AppConstants.ExtrasId.NotifyMeTutorial.TutorialDescriptionKey,
				ViewModel.TutorialDescriptionText);
			
			bundle.PutBoolean(
				AppConstants.ExtrasId.NotifyMeTutorial.IsActiveKey,
				ViewModel.IsTrackableSearch);
			
			intent.PutExtras(bundle);
			
			_tutorialLauncher.Launch(intent);
			ViewModel.SearchResultAnalytics.NotifyTutorial(ViewModel);
			_isTutorialShown = true;
        }

		/// <summary>
		/// On OK, the notify toggle runs as though the user tapped the button; because that handler
		/// is async void, OnSubmitNotification is called once the toggle reaches its first await,
		/// not after it completes. Any other result code counts as a discard.
		/// </summary>
		private void OnTutorialActivityResult(ActivityResult result)
		{
			if (result.ResultCode == (int)Result.Ok)
			{
				OnNotifyButtonClick(_buttonNotifyMe, EventArgs.Empty);
				ViewModel.OnSubmitNotification();
			}
			else
			{
				ViewModel.OnDiscardNotification();
			}
		}

		#endregion

		#region Price Predict

		/// <summary>
		/// Flips the expansion flag in the view model first, so that TogglePredictionWidgetState
		/// animates to the new state.
		/// </summary>
		private void OnPredictChartExpandButtonClick(object sender, EventArgs e)
		{
			ViewModel.PredictWidget.IsExpanded = !ViewModel.PredictWidget.IsExpanded;
			TogglePredictionWidgetState();
		}

		/// <summary>
		/// Expanding hides the brief chart, fades the shadow in over 200 ms and grows the full
		/// chart over 250 ms before logging an open event; collapsing reverses this and logs a
		/// close event.
		/// </summary>
		private void TogglePredictionWidgetState()
		{
			PredictWidgetRefreshExpandButton();

			_predictWidgetBtnExpand.SetImageResource(ViewModel.PredictWidget.IsExpanded ?
								Resource.Drawable.price_predict_widget_arrow_up :
								Resource.Drawable.price_predict_widget_arrow_down);

			if (ViewModel.PredictWidget.IsExpanded)
			{
				SetBriefChartVisibility(false);
				_predictChartViewShadow.AnimateFadeIn(200);
				_viewPredictionChartFull.ExpandHeight(250);

				App.AnalyticsManager.PushEvent(
					AnalyticsEvents.FullResults_PricePredict_Open,
					ViewModel.PredictWidget.GetOpenParams());
			}
			else
			{
				_predictChartViewShadow.AnimateFadeOut(200);
				SetBriefChartVisibility(true);
				_viewPredictionChartFull.CollapseHeight(250);
				
				App.AnalyticsManager.PushEvent(
					AnalyticsEvents.FullResults_PricePredict_Close,
					ViewModel.PredictWidget.GetResultsTypeAnalytics());
			}
		}

		private void PredictWidgetRefreshExpandButton() =>
			_predictWidgetBtnExpand.SetImageResource(ViewModel.PredictWidget.IsExpanded ?
								Resource.Drawable.price_predict_widget_arrow_up :
								Resource.Drawable.price_predict_widget_arrow_down);

		private void SetBriefChartVisibility(bool isVisible)
		{
			_plotViewBrief.Visibility = isVisible.GetVisibilityOrGone();
            _imgBriefPredictPlane.Visibility = isVisible.GetVisibilityOrGone();
		}

		/// <summary>
		/// Called on every scroll event with a vertical change and on the restore in InitView; it
		/// acts only while the chart is expanded, so it always collapses the chart.
		/// </summary>
		private void CollapsePredictionChartOnScroll()
		{
			if (!ViewModel.PredictWidget.IsExpanded)
				return;

			ViewModel.PredictWidget.IsExpanded = !ViewModel.PredictWidget.IsExpanded;
			TogglePredictionWidgetState();
		}

		#endregion


		#region Sort and filter button

		private void OnSortButtonClick(object sender, EventArgs e)
		{
			ViewModel.OnClickSortButton();
		}

		private void OnClearFiltersButtonClick(object sender, EventArgs e)
		{
			ViewModel.OnClickClearFiltersButton();
		}

		private void OnFiltersButtonClick(object sender, EventArgs e)
		{
			ViewModel.OnClickFilterButton();
		}

		#endregion

		#region Notify me button

		/// <summary>
		/// The button is disabled during the await to block repeated taps, and the flipped icon
		/// appears right away. The finally block rebinds from the view model's actual state and
		/// re-enables the button; exceptions are logged here so none escape the async void method.
		/// </summary>
		private async void OnNotifyButtonClick(object s, EventArgs e)
		{
			try
			{
				_buttonNotifyMe.Clickable = false;
				BindNotifyMeButtons(!ViewModel.IsTrackableSearch);
				await ViewModel.OnClickNotifyMeButton();
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(BaseSearchResultsFragment<TViewModel, TNavParam, TItny>), ex.Message, ex);
			}
			finally
			{
				BindNotifyMeButtons();
				_buttonNotifyMe.Clickable = true;
			}
		}

		#endregion

		#region Header bar

		/// <summary>
		/// The null checks mean a tap does nothing if the header view model or its callback is
		/// null.
		/// </summary>
		private void BackBtnClick(object sender, EventArgs e)
		{
			ViewModel.HeaderBarViewModel?.BackButtonClick?.Invoke();
		}

		private void EditBtnClick(object sender, EventArgs e)
		{
			ViewModel.HeaderBarViewModel?.EditButtonClick?.Invoke();
		}

		#endregion

		#region Scrollable Recycler

		private int ConvertDpToPx(int dp) => Context.ConvertDpToPx(dp);

		/// <summary>
		/// Any positive offset removes the dates highlight, an expanded chart collapses, and the
		/// toolbar and margins follow the offset; an offset of 0 keeps the highlight.
		/// </summary>
		protected virtual void HandleResultsScroll(int offset)
		{
			if (offset > 0)
				HideTripDatesHighlight();

			CollapsePredictionChartOnScroll();

			HandleScrolledDistance(offset);
		}

		/// <summary>
		/// The chart block moves from below the expanded toolbar to below the collapsed one; the
		/// widget container does the same, shifted down by the brief chart's measured height.
		/// </summary>
		private void HandleScrolledDistance(int offset)
		{
			SetToolbarHeaderHeight(offset);
			
			SetViewMargins(_viewPredictionChartBlock, GetTopMarginByScroll(_maxToolbarHeight, _minToolbarHeight, offset));
			SetViewMargins(_extraTopWidgetsContainer, GetTopMarginByScroll(_maxToolbarHeight + _viewPredictionChartBrief.Height, _minToolbarHeight + _viewPredictionChartBrief.Height, offset));
		}

		/// <summary>
		/// Управляет анимацией заголовка тулбара
		/// </summary>
		private void SetToolbarHeaderHeight(int offset)
		{
			// The fraction runs from 0 to 1 over the expanded toolbar height: with a max of 288
			// px, an offset of 144 gives 0.5, an offset of 400 is clamped to 1, and offsets of 0
			// or less give 0.
			float offsetPercent = 0;
			if (offset > 0 && offset <= _maxToolbarHeight)
				offsetPercent = (float)offset / _maxToolbarHeight;
			else if (offset > _maxToolbarHeight)
				offsetPercent = 1;

			_collapsingToolbar.SetScrollOffset(offsetPercent);
		}

		/// <summary>
		/// Hidden or null views are skipped, as are layout params that carry no margins; assigning
		/// LayoutParameters again makes the new top margin take effect in the next layout pass.
		/// </summary>
		private void SetViewMargins(View view, int topMargin)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
				return;

            if (view.LayoutParameters is ViewGroup.MarginLayoutParams viewLayoutParams)
            {
                viewLayoutParams.SetMargins(0, topMargin, 0, 0);
                view.LayoutParameters = viewLayoutParams;
            }
        }

		/// <summary>
		/// Moves up one pixel per pixel scrolled, then stops at the collapsed margin: with an
		/// initial margin of 288 and a collapsed one of 150, an offset of 100 gives 188, while an
		/// offset of 200 would give 88 and is clamped to 150.
		/// </summary>
		private int GetTopMarginByScroll(int initialTopMargin, int collapsedTopMargin, int offset)
		{
			var newMargin = initialTopMargin - offset;
			return newMargin < collapsedTopMargin ? collapsedTopMargin : newMargin;
		}

		#endregion Scrollable Recycler
		#region Trip dates highlight
		/// <summary>
		/// Applies only when the header reports changed dates: it uses accent text colors and a
		/// tinted badge background with 16 px side padding, then clears the hidden flag so the next
		/// positive scroll removes the highlight.
		/// </summary>
		private void ShowTripDatesHighlight(SearchResultsHeaderBarViewModel headerViewModel)
		{
			if (!headerViewModel.IsDatesChanged)
				return;

			_txtDates.SetTextColor(ColorUtils.GetColorFromResources(Activity, Resource.Color.accent_color));
			_txtRouteSeparator.SetTextColor(ColorUtils.GetColorFromResources(Activity, Resource.Color.accent_color));

			var drawableBadgeBackground = ContextCompat.GetDrawable(Activity, Resource.Drawable.badge_left_bottom_corner_bg);
			drawableBadgeBackground.SetColorFilterCompatIn(ColorUtils.GetColorFromResources(Activity, Resource.Color.accent_negative));
			_txtDates.Background = drawableBadgeBackground;

			_txtDates.SetPadding(16, 0, 16, 0);
			_isTripDatesHighlightHidden = false;
		}
		/// <summary>
		/// Restores the normal text colors, removes the badge background and its padding, and sets
		/// the flag so further scrolling skips this work.
		/// </summary>
		private void HideTripDatesHighlight()
		{
			if (_isTripDatesHighlightHidden)
				return;

			_txtDates.SetTextColor(ColorUtils.GetColorFromResources(Activity, Resource.Color.on_surface_dark));
			_txtRouteSeparator.SetTextColor(ColorUtils.GetColorFromResources(Activity, Resource.Color.on_surface_dark));

			var drawableBadgeBackground = ContextCompat.GetDrawable(Activity, Resource.Drawable.badge_left_bottom_corner_bg);
			drawableBadgeBackground.SetColorFilterCompatIn(ColorUtils.GetColorFromResources(Activity, Resource.Color.accent_negative));
			_txtDates.Background = null;

			_txtDates.SetPadding(0, 0, 0, 0);
			_isTripDatesHighlightHidden = true;
		}
		#endregion

		/// <summary>
		/// Posted to the main looper because the hub may deliver off the UI thread; only the row
		/// whose signature matches is redrawn.
		/// </summary>
		public void HandleEvent(FavoriteStateChanged message)
		{
			var handler = new Handler(Looper.MainLooper);
			handler.Post(() =>
			{
				var index = ViewModel.GetIndexBySignature(message.Id);
				this._adapter.NotifyItemChanged(index);
			});
		}

		/// <summary>
		/// Passes the absolute vertical offset, not the per-event delta. Callbacks with dy of 0,
		/// which RecyclerView sends after layout changes, are ignored.
		/// </summary>
		private class OnScrollListener : RecyclerView.OnScrollListener
		{
			public Action<int> OnScrollAction;

			public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
			{
				base.OnScrolled(recyclerView, dx, dy);
				var scrollOffset = recyclerView.ComputeVerticalScrollOffset();

				if (dy != 0)
					OnScrollAction(scrollOffset);
			}
		}

		/// <summary>
		/// Derives from Java.Lang.Object so that it can implement the Java listener interface; it
		/// fires its action on the first global layout and then removes itself.
		/// </summary>
		private class OnLayoutListener
			: Java.Lang.Object
				, ViewTreeObserver.IOnGlobalLayoutListener
		{
			private View _view;
			private Action _onGlobalLayout;

			public OnLayoutListener(View view, Action onGlobalLayout)
			{
				_onGlobalLayout = onGlobalLayout;
				_view = view;
			}

			public void OnGlobalLayout()
			{
				// The action runs before removal, so the padding is computed from the first
				// completed layout and never recomputed by this listener.
				_onGlobalLayout?.Invoke();
				_view?.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
			}
		}
	}
}
