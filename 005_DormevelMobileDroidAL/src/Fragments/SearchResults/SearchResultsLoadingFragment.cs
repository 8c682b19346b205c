/*
 * Drives the screen shown while a search is running. It binds a header, a passenger-count editor,
 * a last-known-price box, a spinning two-arc loader with a progress bar, and a list of cached
 * results, all from the fragment's view model. OnViewCreated runs InitView and then
 * RegisterEvents, and OnDestroyView stops the spinner and undoes those subscriptions. Event hub
 * messages and view-model property changes are passed to the UI thread through
 * Activity?.RunOnUiThread, and each handler re-reads the current view-model state rather than the
 * message payload. Passenger buttons change the editor model directly and then rebind every
 * counter text from it.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PassengersInfo;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.SpinnerControl;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Analytics;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults
{
    /// <summary>
    /// Receives ChangeSpinnerText and LoadingProgressFormatted through the two HandleEvent
    /// overloads, which RegisterEvents subscribes to the EventHub; IOnBackPressedHandler lets the
    /// host route the back key to OnBackPressed.
    /// </summary>
    public class SearchResultsLoadingFragment : BaseFragment<SearchResultsLoadingViewModel>,
        ISubscriber<ChangeSpinnerText>, ISubscriber<LoadingProgressFormatted>, IOnBackPressedHandler
    {
        /// <summary>
        /// Expression-bodied, so each access re-reads ViewModel.PassengersEditor and nothing is
        /// cached in the fragment.
        /// </summary>
        private PassengersInfoEditorWidget _passengersEditorModel => ViewModel.PassengersEditor;
        /// <summary>
        /// Re-read on every access; supplies the tip text, the progress value and the progress text
        /// that the spinner methods display.
        /// </summary>
        private SearchSpinnerControlViewModel _spinnerViewModel => ViewModel.SpinnerViewModel;
        
        /// <summary>
        /// This and every view field below are filled only by RegisterElements during InitView, so
        /// they stay null until OnViewCreated has run and any handler that uses them must come
        /// after that.
        /// </summary>
        private ConstraintLayout _header;
        
        private ImageButton _btnBack;
        private Button _btnEdit;
        private ImageButton _btnEditMenu;
        
        private TextView _txtRoute;
        private TextView _txtDates;
        private TextView _txtCabin;
        private TextView _txtPassengers;
        
        private TextView _txtPassengersSummary;
        private Button _btnPassengersEdit;
        
        private ConstraintLayout _layoutBriefPassengersWidget;
        private LinearLayout _layoutPassengers;
		private ConstraintLayout _layoutPassengersContainer;
		
		private TextView _txtPassengersAdultsAmount;
		private TextView _txtPassengersAdultsTitle;
		private TextView _txtPassengersAdultsDescription;
		private Button _btnPassengersAdultsAdd;
		private Button _btnPassengersAdultsReduce;

		private TextView _txtPassengersChildrenAmount;
		private TextView _txtPassengersChildrenTitle;
		private TextView _txtPassengersChildrenDescription;
		private Button _btnPassengersChildrenAdd;
		private Button _btnPassengersChildrenReduce;

		private TextView _txtPassengersInfantsAmount;
		private TextView _txtPassengersInfantsTitle;
		private TextView _txtPassengersInfantsDescription;
		private Button _btnPassengersInfantsAdd;
		private Button _btnPassengersInfantsReduce;

		private Button _btnPassengersChange;
		private Button _btnPassengersCancel;
		
		private ImageView _imgSpinnerOrangeArc;
        private ImageView _imgSpinnerBlueArc;
        private TextView _txtSpinnerLoading;
        private ProgressBar _progressBar;
        private TextView _progressBarText;
        
        private ConstraintLayout _boxLastKnownPrice;
        private ImageView _imgLastKnownPriceIcon;
        private TextView _txtLastKnownPriceTitle;
        private TextView _txtPricePerAdult;
        private TextView _txtLastKnownPriceValue;
        private TextView _txtLastKnownPriceTrend;
        private ImageView _imgLastKnownPriceTrendIcon;
        
        private View _viewBackgroundClouds;
        private RecyclerView _cachedResultsRecycler;

        /// <summary>
        /// Built in InitSpinnerAnimation and started in StartSpinner, so InitSpinner must create
        /// them before starting.
        /// </summary>
        private RotateAnimation _counterclockwise;
        private RotateAnimation _clockwise;
        /// <summary>
        /// Created in InitCachedResults and fed itineraries only at the end of the clouds animation
        /// in ReloadCachedResults.
        /// </summary>
        private CachedSearchResultsAdapter _cachedResultsAdapter;
        
        private AnalyticsManager _analyticsManager;
        /// <summary>
        /// Resolved from the IoC container on first use and then kept in the field; only
        /// SetPassengersWidgetExpanded reads it.
        /// </summary>
        private AnalyticsManager AnalyticsManager => _analyticsManager ??= App.IoCContainer.Resolve<AnalyticsManager>();

        /// <summary>
        /// Takes no arguments and sets no argument bundle; the fragment gets all of its data from
        /// its view model.
        /// </summary>
        public static SearchResultsLoadingFragment NewInstance()
        {
            var fragment = new SearchResultsLoadingFragment();
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// attachToRoot is false because the fragment framework attaches the returned view to the
        /// container itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fr_search_results_loading, container, false);
            return view;
        }

        /// <summary>
        /// InitView must come before RegisterEvents: RegisterEvents attaches handlers to fields
        /// that RegisterElements assigns inside InitView, so the reverse order would hit null
        /// references.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
            RegisterEvents();
        }

        /// <summary>
        /// Clears the arc rotations and drops the passenger-button and event hub subscriptions, so
        /// hub messages arriving after the view is gone no longer reach handlers that write to its
        /// widgets.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            StopSpinner();
            UnregisterEvents();
        }
        
        /// <summary>
        /// Returning true tells the caller the back press is consumed; the view model decides where
        /// navigation goes.
        /// </summary>
        public bool OnBackPressed()
        {
            ViewModel.NavigateBack();
            return true;
        }
        
        

        #region External events handling

        /// <summary>
        /// The message content is ignored; UpdateProgress reads the latest values from the spinner
        /// view model. If the fragment is detached, Activity is null and the update is silently
        /// dropped.
        /// </summary>
        public void HandleEvent(LoadingProgressFormatted message) =>
            Activity?.RunOnUiThread(UpdateProgress);

        /// <summary>
        /// Same pattern as the progress handler: the tip text is taken from the spinner view model,
        /// not from the message.
        /// </summary>
        public void HandleEvent(ChangeSpinnerText message) =>
            Activity?.RunOnUiThread(UpdateSpinnerText);

        /// <summary>
        /// Names the only view that receives window inset offsets: flPreLoadingBottomContainer,
        /// with OffsetType.Margin and OffsetType.None passed in the order the ViewOffsetInfo
        /// constructor takes them.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo() =>
            new[]
            {
                new ViewOffsetInfo(Resource.Id.flPreLoadingBottomContainer, 
                    InsetApplier.OffsetType.Margin,
                    InsetApplier.OffsetType.None)
            };

        /// <summary>
        /// Only CachedResults and LastKnownPrice changes are acted on; every other property name
        /// falls through the switch and is ignored.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(SearchResultsLoadingViewModel.CachedResults):
                    Activity?.RunOnUiThread(ReloadCachedResults);
                    break;
                case nameof(SearchResultsLoadingViewModel.LastKnownPrice):
                    Activity?.RunOnUiThread(RenderPastSearch);
                    break;
            }
        }

        #endregion

        #region Init methods

        private void InitView()
        {
            // A device whose ScreenUtils diagonal is 5 or more gets a limit of 3 dates, and a
            // smaller one gets 2; for example, 4.7 gives 2 and 6.1 gives 3. It is set before any
            // of the binding calls below.
            ViewModel.DateDisplayLimit = 
                ScreenUtils.GetScreenDiagonal(Context) >= 5 ? 3 : 2;

            // RegisterElements has to come first because each later Init call and BindHeaderText
            // use the view fields it fills.
            RegisterElements();
            InitLastKnownPrice();
            InitSpinner();
            InitPassengerWidget();
            InitCachedResults();
            SetupLayoutAnimations();
            BindHeaderText();
        }

        /// <summary>
        /// Copies the header model's strings into the toolbar views. ChangeButton_Clicked calls it
        /// again so the header's passenger text follows an applied edit. The edit-menu button is
        /// hidden on every call.
        /// </summary>
        private void BindHeaderText()
        {
            var headerModel = ViewModel.HeaderBarViewModel;
            _txtRoute.Text = headerModel.CitiesTitle;
            _txtDates.Text = headerModel.DatesTitle;
            _txtCabin.Text = headerModel.CabinTypeTitle;
            _txtPassengers.Text = headerModel.PassengersCountText;
            _btnEdit.Text = headerModel.EditSearchButtonText;
            _btnEdit.Visibility = headerModel.EditButtonVisible.GetVisibilityOrGone();
            _btnEditMenu.Visibility = ViewStates.Gone;
        }

        private void InitPassengerWidget()
        {
            // Enabled and Clickable both take the model's EditButtonEnabled flag, so a disabled
            // button ignores taps as well as looking disabled.
            _btnPassengersEdit.Enabled = _btnPassengersEdit.Clickable
                = ViewModel.PassengersEditor.EditButtonEnabled;
            // The color comes from a hex string in the model; Color.ParseColor throws if that
            // string is not a valid color.
            _btnPassengersEdit.SetTextColor(Android.Graphics.Color.ParseColor(ViewModel.PassengersEditor.PassengerBlockEditButtonTextColor));
            
            BindPassengersWidgetStaticText();
            BindPassengersWidgetTextValues();
            // Restores the collapsed or expanded state the editor model already holds, which may
            // also push an analytics event (see SetPassengersWidgetExpanded).
            SetPassengersWidgetExpanded(_passengersEditorModel.Expanded);
        }

        /// <summary>
        /// The box starts hidden and RetrievePastSearch only asks the view model to load. Once
        /// LastKnownPrice changes, OnViewModelPropertyChanged runs RenderPastSearch, which shows
        /// the box if a price exists.
        /// </summary>
        private void InitLastKnownPrice()
        {
            ShowLastKnownPriceContainer(false);
            RetrievePastSearch();
        }

        private void InitSpinner()
        {
            InitSpinnerAnimation();
            StartSpinner();
        }

        private void InitCachedResults()
        {
            // The adapter receives the base fragment's Logger.
            _cachedResultsAdapter = 
                new CachedSearchResultsAdapter(Logger);

            var linearLayoutManager = 
                new NonScrollableLinearLayoutManager(Activity);
            // NonScrollableLinearLayoutManager is used as the recycler's layout manager.
            _cachedResultsRecycler.SetLayoutManager(linearLayoutManager);
            _cachedResultsRecycler.SetAdapter(_cachedResultsAdapter);
            // The recycler and the per-adult label start hidden; ReloadCachedResults shows them
            // once cached results arrive.
            _cachedResultsRecycler.Visibility = ViewStates.Gone;
            _txtPricePerAdult.Visibility = ViewStates.Gone;
        }

        private void RegisterElements()
        {
            // FindViewById returns null when the id is not in fr_search_results_loading, so each
            // id here must exist in that layout.
            _imgSpinnerOrangeArc = View.FindViewById<ImageView>(Resource.Id.imgSpinnerOrangeArc);
            _imgSpinnerBlueArc = View.FindViewById<ImageView>(Resource.Id.imgSpinnerBlueArc);
            _txtSpinnerLoading = View.FindViewById<TextView>(Resource.Id.txtSpinnerLoading);
            _progressBar = View.FindViewById<ProgressBar>(Resource.Id.pbPreLoading);
            _progressBarText = View.FindViewById<TextView>(Resource.Id.txtProgress);
            
            RegisterPassengersWidgetElements();
            RegisterLastKnownPriceElements();
            _viewBackgroundClouds = View.FindViewById<View>(Resource.Id.viewBackgroundClouds);
            
            _cachedResultsRecycler = View.FindViewById<RecyclerView>(Resource.Id.rvCachedTicketsSearchResults);
        }

        private void RegisterPassengersWidgetElements()
        {
            _layoutPassengersContainer = View.FindViewById<ConstraintLayout>(Resource.Id.clPassengersContainerWidget);
            // Besides the passenger widget views, this method also finds the header toolbar views
            // used by BindHeaderText.
            _header = View.FindViewById<ConstraintLayout>(Resource.Id.constraintHeader);

            _btnBack = View.FindViewById<ImageButton>(Resource.Id.btnBack);
            _btnEdit = View.FindViewById<Button>(Resource.Id.btnEdit);
            _btnEditMenu = View.FindViewById<ImageButton>(Resource.Id.btnEditMenu);
            _txtRoute = View.FindViewById<TextView>(Resource.Id.txtRoute);
            _txtDates = View.FindViewById<TextView>(Resource.Id.txtDates);
            _txtCabin = View.FindViewById<TextView>(Resource.Id.txtCabin);
            _txtPassengers = View.FindViewById<TextView>(Resource.Id.txtPassengers);

            _txtPassengersSummary = View.FindViewById<TextView>(Resource.Id.txtPassengersSummary);
            _btnPassengersEdit = View.FindViewById<Button>(Resource.Id.btnPassengersEdit);

            _layoutBriefPassengersWidget = View.FindViewById<ConstraintLayout>(Resource.Id.layout_briefing_widget);
            _layoutPassengers = View.FindViewById<LinearLayout>(Resource.Id.layout_passengers);

            _txtPassengersAdultsAmount = View.FindViewById<TextView>(Resource.Id.txtPassengersAdultsAmount);
            _txtPassengersAdultsTitle = View.FindViewById<TextView>(Resource.Id.txtPassengersAdultsTitle);
            _txtPassengersAdultsDescription = View.FindViewById<TextView>(Resource.Id.txtPassengersAdultsDescription);
            _btnPassengersAdultsAdd = View.FindViewById<Button>(Resource.Id.btnPassengersAdultsAdd);
            _btnPassengersAdultsReduce = View.FindViewById<Button>(Resource.Id.btnPassengersAdultsReduce);

            _txtPassengersChildrenAmount = View.FindViewById<TextView>(Resource.Id.txtPassengersChildrenAmount);
            _txtPassengersChildrenTitle = View.FindViewById<TextView>(Resource.Id.txtPassengersChildrenTitle);
            _txtPassengersChildrenDescription = View.FindViewById<TextView>(Resource.Id.txtPassengersChildrenDescription);
            _btnPassengersChildrenAdd = View.FindViewById<Button>(Resource.Id.btnPassengersChildrenAdd);
            _btnPassengersChildrenReduce = View.FindViewById<Button>(Resource.Id.btnPassengersChildrenReduce);

            _txtPassengersInfantsAmount = View.FindViewById<TextView>(Resource.Id.txtPassengersInfantsAmount);
            _txtPassengersInfantsTitle = View.FindViewById<TextView>(Resource.Id.txtPassengersInfantsTitle);
            _txtPassengersInfantsDescription = View.FindViewById<TextView>(Resource.Id.txtPassengersInfantsDescription);
            _btnPassengersInfantsAdd = View.FindViewById<Button>(Resource.Id.btnPassengersInfantsAdd);
            _btnPassengersInfantsReduce = View.FindViewById<Button>(Resource.Id.btnPassengersInfantsReduce);

            _btnPassengersChange = View.FindViewById<Button>(Resource.Id.btnPassengersChange);
            _btnPassengersCancel = View.FindViewById<Button>(Resource.Id.btnPassengersCancel);
        }

        private void RegisterLastKnownPriceElements()
        {
            _boxLastKnownPrice = View.FindViewById<ConstraintLayout>(Resource.Id.clLastKnownPriceBox);
            _imgLastKnownPriceIcon = View.FindViewById<ImageView>(Resource.Id.imgLastKnownPriceIcon);
            _txtLastKnownPriceTitle = View.FindViewById<TextView>(Resource.Id.txtLastKnownPriceTitle);
            _txtLastKnownPriceValue = View.FindViewById<TextView>(Resource.Id.txtLastKnownPriceValue);
            _txtLastKnownPriceTrend = View.FindViewById<TextView>(Resource.Id.txtLastKnownPriceTrend);
            _imgLastKnownPriceTrendIcon = View.FindViewById<ImageView>(Resource.Id.imgLastKnownPriceTrendIcon);
            _txtPricePerAdult = View.FindViewById<TextView>(Resource.Id.txtPricePerAdult);
        }
        
        /// <summary>
        /// Attaches the UI handlers and then the two event hub subscriptions; it runs after
        /// InitView so every field it touches is already assigned.
        /// </summary>
        private void RegisterEvents()
        {
            _btnBack.Click += HeaderToolbarBackButtonClick;
            _btnEdit.Click += HeaderToolbarEditButtonClick;

            _btnPassengersAdultsAdd.Click += AddAdultButton_Clicked;
            _btnPassengersAdultsReduce.Click += RemoveAdultButton_Clicked;

            _btnPassengersChildrenAdd.Click += AddChildButton_Clicked;
            _btnPassengersChildrenReduce.Click += RemoveChildButton_Clicked;

            _btnPassengersInfantsAdd.Click += AddInfantButton_Clicked;
            _btnPassengersInfantsReduce.Click += RemoveInfantButton_Clicked;

            _btnPassengersChange.Click += ChangeButton_Clicked;
            _btnPassengersCancel.Click += CancelButton_Clicked;
            // The summary's Edit button shares ChangeButton_Clicked with the Change button, so
            // both toggle the editor through OnChangeButtonClick.
            _btnPassengersEdit.Click += ChangeButton_Clicked;

            // Hub messages can arrive on any thread, which is why the HandleEvent overloads post
            // their work with RunOnUiThread.
            EventHub.Subscribe<ChangeSpinnerText>(this);
            EventHub.Subscribe<LoadingProgressFormatted>(this);
        }

        private void UnregisterEvents()
        {
            // Detaches the same passenger handlers in the same grouping they were added, then
            // leaves the event hub.
            _btnPassengersAdultsAdd.Click -= AddAdultButton_Clicked;
            _btnPassengersAdultsReduce.Click -= RemoveAdultButton_Clicked;

            _btnPassengersChildrenAdd.Click -= AddChildButton_Clicked;
            _btnPassengersChildrenReduce.Click -= RemoveChildButton_Clicked;

            _btnPassengersInfantsAdd.Click -= AddInfantButton_Clicked;
            _btnPassengersInfantsReduce.Click -= RemoveInfantButton_Clicked;

            _btnPassengersChange.Click -= ChangeButton_Clicked;
            _btnPassengersCancel.Click -= CancelButton_Clicked;
            _btnPassengersEdit.Click -= ChangeButton_Clicked;

            EventHub.Unsubscribe<ChangeSpinnerText>(this);
            EventHub.Unsubscribe<LoadingProgressFormatted>(this);
        }

        private void SetupLayoutAnimations()
        {
            // Only this view's LayoutTransition gets null-conditional calls; the view itself is
            // assumed present in the layout.
            var googData = View.FindViewById<ConstraintLayout>(Resource.Id.cl_basic_goog_data);
            // LayoutTransition is null unless the layout enables animated layout changes, so each
            // ?. call becomes a no-op in that case.
            googData.LayoutTransition
                ?.EnableTransitionType(Android.Animation.LayoutTransitionType.Changing);
            googData.LayoutTransition
                ?.SetDuration(Android.Animation.LayoutTransitionType.Changing, 300);
            googData.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.Changing, 0);
            
            // In the passenger container, views appearing or disappearing switch instantly (0 ms),
            // while neighbouring views that move because of them slide over 300 ms. Swapping the
            // brief and full passenger layouts therefore resizes smoothly without fading.
            _layoutPassengersContainer.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.Disappearing);
            _layoutPassengersContainer.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.Appearing);
            _layoutPassengersContainer.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.ChangeAppearing);
            _layoutPassengersContainer.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.ChangeDisappearing);
            _layoutPassengersContainer.LayoutTransition?.EnableTransitionType(Android.Animation.LayoutTransitionType.Changing);
            
            _layoutPassengersContainer.LayoutTransition
                ?.SetDuration(Android.Animation.LayoutTransitionType.Disappearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetDuration(Android.Animation.LayoutTransitionType.Appearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetDuration(Android.Animation.LayoutTransitionType.ChangeAppearing, 300);
            _layoutPassengersContainer.LayoutTransition
                ?.SetDuration(Android.Animation.LayoutTransitionType.ChangeDisappearing, 300);
            _layoutPassengersContainer.LayoutTransition?
                .SetDuration(Android.Animation.LayoutTransitionType.Changing, 300);
            
            // Every transition type starts with no delay, so the 300 ms resize begins as soon as
            // visibility changes.
            _layoutPassengersContainer.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.ChangeDisappearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.ChangeAppearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.Disappearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.Appearing, 0);
            _layoutPassengersContainer.LayoutTransition
                ?.SetStartDelay(Android.Animation.LayoutTransitionType.Changing, 0);
        }

        #endregion

        #region Spinner control
        /// <summary>
        /// Shows the current tip text and progress before any hub message arrives, and starts each
        /// arc with its own animation from InitSpinnerAnimation.
        /// </summary>
        private void StartSpinner()
        {
            UpdateSpinnerText();
            _imgSpinnerBlueArc.StartAnimation(_counterclockwise);
            _imgSpinnerOrangeArc.StartAnimation(_clockwise);
            UpdateProgress();
        }

        /// <summary>
        /// Only the arcs are cleared; the progress bar and texts keep their last values.
        /// </summary>
        private void StopSpinner()
        {
            _imgSpinnerBlueArc.ClearAnimation();
            _imgSpinnerOrangeArc.ClearAnimation();
        }

        /// <summary>
        /// Called once from StartSpinner and again on every ChangeSpinnerText message.
        /// </summary>
        private void UpdateSpinnerText() =>
            _txtSpinnerLoading.Text = _spinnerViewModel.CurrentTipText;

        /// <summary>
        /// Both the bar value and its text come from the spinner view model, so the two always show
        /// the same snapshot.
        /// </summary>
        private void UpdateProgress()
        {
            _progressBar.Progress = _spinnerViewModel.CurrentProgress;
            _progressBarText.Text = _spinnerViewModel.CurrentProgressText;
        }

        private void InitSpinnerAnimation()
        {
            // The two helper calls take different arguments, giving the arcs different rotations;
            // the results are stored under the counterclockwise and clockwise fields used in
            // StartSpinner.
            _counterclockwise = RotateAnimationHelper.GetTurnoverAnimation(600, false);
            _clockwise = RotateAnimationHelper.GetTurnoverAnimation(1000, true);
        }

        #endregion

        #region Past search render

        /// <summary>
        /// Only starts the load; the result reaches the screen through the LastKnownPrice property
        /// change and RenderPastSearch.
        /// </summary>
        private void RetrievePastSearch() =>
            ViewModel.LoadLastKnownPriceIfNeeded(false);

        /// <summary>
        /// With no price, the texts are left as they were and only the box is hidden. With a price,
        /// the title and value are set, and the trend row is filled or hidden depending on
        /// IsAnyTrend.
        /// </summary>
        private void RenderPastSearch()
        {
            var isLastKnownPriceAvaiable = ViewModel.IsExistsLastKnownPastSearhPrice;
            if (isLastKnownPriceAvaiable)
            {
                _txtLastKnownPriceTitle.Text = ViewModel.LastKnownPriceTitle;
                _txtLastKnownPriceValue.Text = ViewModel.LastKnownPrice.PriceFormattedText;

                if (ViewModel.LastKnownPrice.IsAnyTrend)
                {
                    _txtLastKnownPriceTrend.Text = ViewModel.LastKnownPrice.TrendFormattedText;
                    // The trend color is parsed from a hex string in the model, the same way as
                    // the passenger edit button color.
                    _txtLastKnownPriceTrend.SetTextColor(Android.Graphics.Color
                        .ParseColor(ViewModel.LastKnownPrice.TrendColorHex));
                    // IsUpTrend chooses between the up and down drawables; it is only consulted
                    // when IsAnyTrend is true.
                    _imgLastKnownPriceTrendIcon.SetImageResource(ViewModel.LastKnownPrice.IsUpTrend
                        ? Resource.Drawable.ic_trend_up
                        : Resource.Drawable.ic_trend_down);

                    _txtLastKnownPriceTrend.Visibility = ViewStates.Visible;
                    _imgLastKnownPriceTrendIcon.Visibility = ViewStates.Visible;
                }
                else
                {
                    _txtLastKnownPriceTrend.Visibility = ViewStates.Gone;
                    _imgLastKnownPriceTrendIcon.Visibility = ViewStates.Gone;
                }
            }

            ShowLastKnownPriceContainer(isLastKnownPriceAvaiable);
        }

        private void ShowLastKnownPriceContainer(bool show) =>
            _boxLastKnownPrice.Visibility = show.GetVisibilityOrGone();

        /// <summary>
        /// ReloadCachedResults calls this with the opposite of IsAnyCachedResults, so the single
        /// price value and trend are hidden while a cached list is shown. The trend text uses
        /// GetVisibilityOrGone, unlike the other two views.
        /// </summary>
        private void ShowHidePastSearchPrice(bool show)
        {
            _txtLastKnownPriceValue.Visibility = show.GetVisibility();
            _imgLastKnownPriceTrendIcon.Visibility = show.GetVisibility();
            _txtLastKnownPriceTrend.Visibility = show.GetVisibilityOrGone();
        }

        /// <summary>
        /// When true, the per-adult label is shown and the price title turns bold; when false, the
        /// title goes back to normal weight.
        /// </summary>
        private void ShowPricesPerAdult(bool show)
        {
            _txtPricePerAdult.Visibility = show.GetVisibility();
            
            var titleStyle = show 
                ? Android.Graphics.TypefaceStyle.Bold 
                : Android.Graphics.TypefaceStyle.Normal;
            _txtLastKnownPriceTitle.Typeface = Android.Graphics.Typeface.DefaultFromStyle(titleStyle);
        }
        #endregion

        #region Header toolbar
        /// <summary>
        /// The header buttons hand their clicks straight to the header bar view model.
        /// </summary>
        private void HeaderToolbarBackButtonClick(object sender, System.EventArgs e) =>
            ViewModel.HeaderBarViewModel.BackButtonClick();

        private void HeaderToolbarEditButtonClick(object sender, System.EventArgs e) =>
            ViewModel.HeaderBarViewModel.EditButtonClick();
        #endregion
        
        #region Passengers Widget

        /// <summary>
        /// Fixed labels for the three passenger rows and the Cancel button, bound once in
        /// InitPassengerWidget.
        /// </summary>
        private void BindPassengersWidgetStaticText()
        {
            _txtPassengersAdultsTitle.Text = _passengersEditorModel.AdultsText;
            _txtPassengersAdultsDescription.Text = _passengersEditorModel.AdultsDescriptionText;
            _txtPassengersChildrenTitle.Text = _passengersEditorModel.ChildrenText;
            _txtPassengersChildrenDescription.Text = _passengersEditorModel.ChildrenDescriptionText;
            _txtPassengersInfantsTitle.Text = _passengersEditorModel.InfantsText;
            _txtPassengersInfantsDescription.Text = _passengersEditorModel.InfantsDescriptionText;
            _btnPassengersCancel.Text = _passengersEditorModel.CancelButtonText;
        }

        private void BindPassengersWidgetTextValues()
        {
            // The summary string goes through SetDigitsBold and is set with BufferType.Spannable.
            _txtPassengersSummary.SetText(_passengersEditorModel.SummaryText.SetDigitsBold(),
                TextView.BufferType.Spannable);

            // Counts are shown with ToString on the model values, so this method has to run after
            // each model change for the screen to match.
            _txtPassengersAdultsAmount.Text = _passengersEditorModel.AdultsAmount.ToString();
            _txtPassengersChildrenAmount.Text = _passengersEditorModel.ChildrenAmount.ToString();
            _txtPassengersInfantsAmount.Text = _passengersEditorModel.InfantsAmount.ToString();

            // The Change button's text comes from the model on every rebind, so it follows the
            // model after each toggle.
            _btnPassengersChange.Text = _passengersEditorModel.ContainerButtonText;
        }

        private void SetPassengersWidgetExpanded(bool expanded)
        {
            // The brief and full passenger layouts always take opposite visibilities, so exactly
            // one of them is shown.
            _layoutBriefPassengersWidget.Visibility = (!expanded)
                .GetVisibilityOrGone();

            _layoutPassengers.Visibility = expanded
                .GetVisibilityOrGone();
            
            // Expanding pushes the open event. Collapsing pushes the apply event only when the
            // editor reports Edited, and an unedited collapse pushes nothing. Because
            // InitPassengerWidget also calls this, a widget restored in the expanded state pushes
            // the open event when the view is created.
            if (expanded)
                AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.SearchProgressChangePassengersOpen);
            else if (_passengersEditorModel.Edited)
                AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.SearchProgressChangePassengersApply);
        }

        /// <summary>
        /// The model decides the new expanded state inside OnChangeButtonClick. The fragment then
        /// follows it, refreshes the counters and rebinds the header, whose passenger text may have
        /// changed.
        /// </summary>
        private void ChangeButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.OnChangeButtonClick();
            SetPassengersWidgetExpanded(_passengersEditorModel.Expanded);
            
            BindPassengersWidgetTextValues();
            BindHeaderText();
        }

        /// <summary>
        /// Collapses unconditionally instead of reading Expanded, then rebinds the counters so they
        /// show whatever OnCancel left in the model.
        /// </summary>
        private void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.OnCancel();
            SetPassengersWidgetExpanded(false);
            
            BindPassengersWidgetTextValues();
        }

        /// <summary>
        /// The fragment applies no bounds of its own; whatever value the model holds after the
        /// increment is what the rebind shows.
        /// </summary>
        private void AddAdultButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.AdultsAmount++;
            BindPassengersWidgetTextValues();
        }

        /// <summary>
        /// Mirror of the adult add handler; any lower limit on the count lies with the model's
        /// property.
        /// </summary>
        private void RemoveAdultButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.AdultsAmount--;
            BindPassengersWidgetTextValues();
        }

        /// <summary>
        /// Each of the four handlers below follows the same pattern: change one count on the model,
        /// then rebind all the counter texts.
        /// </summary>
        private void AddChildButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.ChildrenAmount++;
            BindPassengersWidgetTextValues();
        }

        private void RemoveChildButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.ChildrenAmount--;
            BindPassengersWidgetTextValues();
        }

        private void AddInfantButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.InfantsAmount++;
            BindPassengersWidgetTextValues();
        }

        private void RemoveInfantButton_Clicked(object sender, System.EventArgs e)
        {
            _passengersEditorModel.InfantsAmount--;
            BindPassengersWidgetTextValues();
        }
        #endregion

        #region Cached search results and pricing

        /// <summary>
        /// With cached results: the price box visibility follows IsLastSearchContainerNeeded, the
        /// single price is hidden, and the list is filled and shown only when the clouds animation
        /// ends. Without them: the single price stays visible and the list stays hidden.
        /// </summary>
        private void ReloadCachedResults()
        {
            var anyCachedResults = ViewModel.IsAnyCachedResults;

            ShowLastKnownPriceContainer(ViewModel.IsLastSearchContainerNeeded);
            ShowHidePastSearchPrice(!anyCachedResults);

            // Hides recycler, so it would be re-rendered with 
            // new data after some animation
            _cachedResultsRecycler.Visibility = ViewStates.Gone;

            if (anyCachedResults)
            {
                ShowPricesPerAdult(ViewModel.IsPricePerAdultTitleNedeed());
                // The title, label and adapter data are set inside the callback so they change
                // only after the clouds have moved.
                AnimateCachedResults(onAnimationEnd: () =>
                {
                    _txtLastKnownPriceTitle.Text = ViewModel.LastKnownCachedPricesTitle;
                    _txtPricePerAdult.Text = ViewModel.PricesPerAdultTitle;
                    _cachedResultsAdapter.UpdateData(ViewModel.CachedResults.Itineraries);
                    _cachedResultsRecycler.Visibility = ViewStates.Visible;
                });
            }
            else
                _cachedResultsRecycler.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// If the clouds view's layout params are not ConstraintLayout params, this returns without
        /// starting an animation or calling onAnimationEnd, so the cached list and its texts are
        /// never shown.
        /// </summary>
        private void AnimateCachedResults(Action onAnimationEnd)
        {
            if (_viewBackgroundClouds.LayoutParameters is not 
                ConstraintLayout.LayoutParams constraintParams) return;
            
            // Animates the clouds' vertical bias from 1 to 0 over 250 ms at a constant rate; for
            // example, at 125 ms the bias is 0.5. Assigning LayoutParameters on each frame makes
            // the view lay out again at the new position.
            var valueAnimator = Android.Animation.ValueAnimator
                .OfFloat(1, 0);
            valueAnimator.Update += (sender, e) =>
            {
                constraintParams.VerticalBias = (float) e.Animation.AnimatedValue;
                _viewBackgroundClouds.LayoutParameters = constraintParams;
            };
            valueAnimator.SetInterpolator(new Android.Views.Animations.LinearInterpolator());
            valueAnimator.SetDuration(250);
            // On end, the caller's action runs first and then all listeners are removed from this
            // animator.
            valueAnimator.AddListener(new AnimatorListenerActionHandler(
                onAnimationStart: null,
                onAnimationEnd: () =>
                {
                    onAnimationEnd?.Invoke();
                    valueAnimator.RemoveAllListeners();
                },
                onAnimationRepeat: null));
            valueAnimator.Start();
        }

        #endregion
    }
}
