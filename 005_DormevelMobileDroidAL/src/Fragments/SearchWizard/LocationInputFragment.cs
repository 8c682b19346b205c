/*
 * Collects an origin and a destination location for a flight search and shows two suggestion
 * lists, one for past searches and one for locations. Text typed into either field goes to the
 * view model; when a SuggestionsObtainedEventMessage arrives, the progress indicators and both
 * lists are refreshed on the UI thread. Picking a suggestion, by tap or by the Enter key, goes to
 * the view model. The fields are then rebound, and focus moves to the first empty field or the
 * keyboard is hidden. OnViewCreated wires views and subscriptions once, OnResume restores the
 * navigation parameter and rebinds, OnPause saves it and detaches text listeners, and
 * OnDestroyView unsubscribes.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Transitions;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Droid.AL.Adapters.SearchWizard;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using System.Linq;
using AndroidActivity = Android.App.Activity;
using AndroidFragment = AndroidX.Fragment.App.Fragment;
using AndroidFragmentActivity = AndroidX.Fragment.App.FragmentActivity;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard {
    /// <summary>
    /// Acts as the click handler for both suggestion adapters, as the key listener for both edit
    /// fields and as an event hub subscriber for suggestion results.
    /// </summary>
    public class LocationInputFragment : BaseFragment<LocationsInputViewModel>, ISuggestionClickHandler, View.IOnKeyListener,
          Core.BL.EventsHub.ISubscriber<SuggestionsObtainedEventMessage> {
        private ImageButton _btnBack;
        private EditText _editOrigin;
        private ImageView _viewClearOrigin;
        private ProgressBar _progressOrigin;
        private EditText _editDestination;
        private ImageView _viewClearDestination;
        private ProgressBar _progressDestination;

        private TextView _textPastSearchSuggestionsHeader;
        private TextView _textNoMatchFound;
        private TextView _textLocationSuggestionsHeader;
        private RecyclerView _suggestionsPastSearchesList;
        private RecyclerView _suggestionsLocationsList;
        private Button _doneButton;
        private NestedScrollView _scrollView;

        /// <summary>
        /// One adapter per list, created in InitSuggestionsWidgets and refreshed through
        /// UpdateSuggestionsList in RefreshSuggestions.
        /// </summary>
        private SuggestionsAdapter _suggestionsPastSearchesAdapter;
        private SuggestionsAdapter _suggestionsLocationsAdapter;

        public static LocationInputFragment NewInstance() => new LocationInputFragment();

        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // The shared-element transition is only set up when the host is MainActivity.
            // PostponeEnterTransition holds the animation until OnViewCreated has found the views
            // and calls StartPostponedEnterTransition.
            if ((this.Activity as AndroidFragmentActivity) is MainActivity act) {
                SharedElementEnterTransition = TransitionInflater.From(act).InflateTransition(Resource.Transition.search_box_transform);
                SharedElementReturnTransition = TransitionInflater.From(act).InflateTransition(Resource.Transition.search_box_transform);
                PostponeEnterTransition();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View view = inflater.Inflate(Resource.Layout.fragment_location_input, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState) {
            base.OnViewCreated(view, savedInstanceState);

            InitView(view);
            StartPostponedEnterTransition();
        }

        public override void OnResume() {
            // The stored navigation parameter is handed to the view model before binding, so the
            // values bound next already reflect it. OnPause writes the view model's parameter back
            // into Arguments for the next resume.
            ParamterPasser.TryPassNavigationParamterToViewModel(this.ViewModel, this.Arguments);

            base.OnResume();

            // Binding comes first, then the delayed focus on the active field. InitDoneButton runs
            // last, so on resume the Done button's visibility follows IsEditFlow rather than the
            // IsDoneButtonVisible value set during binding.
            BindOriginAndDestination();
            PrepareLocationFields();
            InitDoneButton();
        }

        public override void OnPause() {
            ParamterPasser.AppendNavigationParameter(this.Arguments, this.ViewModel.NavigationParameter);

            // While paused, text edits no longer reach the view model; BindOriginAndDestination
            // attaches the text listeners again on resume.
            UnregisterEditsListeners();

            base.OnPause();
        }

        public override void OnDestroyView() {
            base.OnDestroyView();

            // Removes the hub, view model, click, key, focus and scroll handlers added in
            // InitView; the text listeners were already removed in OnPause.
            UnregisterEvents();
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo() =>
            new[] {
                new ViewOffsetInfo(Resource.Id.rootView, Utils.InsetAppliers.InsetApplier.OffsetType.Margin, Utils.InsetAppliers.InsetApplier.OffsetType.None),
                new ViewOffsetInfo(Resource.Id.nestedScrollView, Utils.InsetAppliers.InsetApplier.OffsetType.None, Utils.InsetAppliers.InsetApplier.OffsetType.Margin)
            };

        /// <summary>
        /// Views must be looked up first, because the adapters, bindings and handlers below all use
        /// the fields set by RegisterElements.
        /// </summary>
        private void InitView(View view) {
            RegisterElements(view);
            InitSuggestionsWidgets();
            BindStaticDataToView();
            RegisterEvents();
        }

        /// <summary>
        /// Only the release of Enter is consumed and returns true. If a top suggestion is selected,
        /// the fields are rebound and focus moves on. ShowKeyboardForEmptyField posts its request
        /// to the main looper, so that request runs after the HideKeyboard call below, and the
        /// keyboard reappears for an empty field.
        /// </summary>
        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e) {
            if (e.Action == KeyEventActions.Up && keyCode == Keycode.Enter) {
                if (ViewModel.TrySelectTopSuggestion()) {
                    BindOriginAndDestination();
                    ShowKeyboardForEmptyField();
                }
                KeyboardUtils.HideKeyboard(this);
                return true;
            }
            return false;
        }

        private void RegisterElements(View view) {
            _btnBack = view.FindViewById<ImageButton>(Resource.Id.btnBack);

            _editOrigin = view.FindViewById<EditText>(Resource.Id.editOrigin);
            _viewClearOrigin = view.FindViewById<ImageView>(Resource.Id.viewClearOrigin);
            _progressOrigin = view.FindViewById<ProgressBar>(Resource.Id.progressOrigin);

            _editDestination = view.FindViewById<EditText>(Resource.Id.editDestination);
            _viewClearDestination = view.FindViewById<ImageView>(Resource.Id.viewClearDestination);
            _progressDestination = view.FindViewById<ProgressBar>(Resource.Id.progressDestination);

            _textPastSearchSuggestionsHeader = view.FindViewById<TextView>(Resource.Id.textPastSearchSuggestionsHeader);
            _textNoMatchFound = view.FindViewById<TextView>(Resource.Id.textNoMatchFound);
            _suggestionsPastSearchesList = view.FindViewById<RecyclerView>(Resource.Id.suggestionsPastSearchesList);

            _suggestionsLocationsList = view.FindViewById<RecyclerView>(Resource.Id.suggestionsLocationsList);
            _textLocationSuggestionsHeader = view.FindViewById<TextView>(Resource.Id.textLocationSuggestionsHeader);

            _doneButton = view.FindViewById<Button>(Resource.Id.btnDone);

            _scrollView = view.FindViewById<NestedScrollView>(Resource.Id.nestedScrollView);

        }

        private void InitSuggestionsWidgets() {
            _suggestionsPastSearchesList.SetLayoutManager(new LinearLayoutManager(this.Activity));
            _suggestionsLocationsList.SetLayoutManager(new LinearLayoutManager(this.Activity));

            // Each adapter gets a list copied with ToList, so later view model changes reach it
            // only through UpdateSuggestionsList.
            _suggestionsPastSearchesAdapter = new SuggestionsAdapter(ViewModel.PastSearchSuggestions.ToList(), this, this.Activity);
            _suggestionsPastSearchesList.SetAdapter(_suggestionsPastSearchesAdapter);

            _suggestionsLocationsAdapter = new SuggestionsAdapter(ViewModel.LocationSuggestions.ToList(), this, this.Activity);
            _suggestionsLocationsList.SetAdapter(_suggestionsLocationsAdapter);

            // Detached in UnregisterEvents together with the other view handlers.
            _scrollView.ScrollChange += OnScrollChange;
        }

        private void BindStaticDataToView() {
            _editOrigin.Hint = ViewModel.OriginLongHint;
            _editDestination.Hint = ViewModel.DestinationLongHint;
            _textNoMatchFound.Text = ViewModel.NoSuggestionsFoundText;
            _doneButton.Text = ViewModel.DoneButtonText;
        }

        /// <summary>
        /// Text listeners are removed while the view model's text is written into the fields;
        /// otherwise each assignment would fire OriginTextChanged or DestinationTextChanged and
        /// write the same text back into the view model. They are attached again at the end.
        /// </summary>
        private void BindOriginAndDestination() {
            UnregisterEditsListeners();

            _editOrigin.Text = ViewModel.OriginText;
            // Puts the cursor after the last character; for the text "Lon" the selection is 3.
            _editOrigin.SetSelection(_editOrigin.Text.Length);

            _editDestination.Text = ViewModel.DestinationText;
            _editDestination.SetSelection(_editDestination.Text.Length);

            _doneButton.Visibility = ViewModel.IsDoneButtonVisible.GetVisibilityOrGone();

            SetupField(_editOrigin, ViewModel.IsOriginEditable, ViewModel.OriginFieldTextColor);
            SetupField(_editDestination, ViewModel.IsDestinationEditable, ViewModel.DestinationFieldTextColor);

            RegisterEditsListeners();
        }

        /// <summary>
        /// Color.ParseColor needs a color string it understands, such as "#FF0000", so the view
        /// model's color values must be in that form.
        /// </summary>
        private void SetupField(EditText field, bool enabled, string color) {
            field.Enabled = enabled;
            field.SetTextColor(Color.ParseColor(color));
        }

        private void RegisterEvents() {
            // View model events are subscribed here and unsubscribed in UnregisterEvents, so the
            // two calls stay paired over the view's lifetime.
            EventHub.Subscribe<SuggestionsObtainedEventMessage>(this);
            ViewModel.SubscribeEvents();

            _btnBack.Click += BtnBackClick;
            _editOrigin.SetOnKeyListener(this);
            _editDestination.SetOnKeyListener(this);
            _viewClearOrigin.Click += ClearOriginClick;
            _editOrigin.FocusChange += FocusChanged;
            _editDestination.FocusChange += FocusChanged;
            _viewClearDestination.Click += ClearDestinationClick;
            _doneButton.Click += DoneButton_Click;
        }

        /// <summary>
        /// Both fields share AfterTextChanged, which only edits the Editable it receives, so one
        /// handler serves either field.
        /// </summary>
        private void RegisterEditsListeners() {
            _editOrigin.TextChanged += OriginTextChanged;
            _editOrigin.AfterTextChanged += AfterTextChanged;
            _editDestination.TextChanged += DestinationTextChanged;
            _editDestination.AfterTextChanged += AfterTextChanged;
        }

        private void UnregisterEvents() {
            EventHub.Unsubscribe(this);
            ViewModel.UnsubscribeEvents();

            _btnBack.Click -= BtnBackClick;
            _viewClearOrigin.Click -= ClearOriginClick;
            _editOrigin.SetOnKeyListener(null);
            _editDestination.SetOnKeyListener(null);
            _editOrigin.FocusChange -= FocusChanged;
            _editDestination.FocusChange -= FocusChanged;
            _viewClearDestination.Click -= ClearDestinationClick;
            _doneButton.Click -= DoneButton_Click;
            _scrollView.ScrollChange -= OnScrollChange;
        }

        private void UnregisterEditsListeners() {
            _editOrigin.TextChanged -= OriginTextChanged;
            _editOrigin.AfterTextChanged -= AfterTextChanged;
            _editDestination.TextChanged -= DestinationTextChanged;
            _editDestination.AfterTextChanged -= AfterTextChanged;
        }

        #region OnClick
        /// <summary>
        /// Because the text listeners are attached, clearing the field runs OriginTextChanged,
        /// which updates the view model and the clear and progress icons.
        /// </summary>
        private void ClearOriginClick(object sender, EventArgs e) {
            _editOrigin.Text = string.Empty;
        }

        private void ClearDestinationClick(object sender, EventArgs e) {
            _editDestination.Text = string.Empty;
        }

        /// <summary>
        /// Losing focus is ignored. Gaining focus marks that field as active in the view model,
        /// then rebinds so that editability, colors and Done visibility follow the new active
        /// field.
        /// </summary>
        private void FocusChanged(object sender, View.FocusChangeEventArgs e) {
            if (!e.HasFocus)
                return;

            if (sender == _editOrigin)
                ViewModel.SetOriginAsActiveField();
            else if (sender == _editDestination)
                ViewModel.SetDestinationAsActiveField();

            BindOriginAndDestination();
        }

        /// <summary>
        /// While suggestions load, the clear icon keeps its last visibility and only the progress
        /// bar is updated.
        /// </summary>
        private void OriginTextChanged(object sender, TextChangedEventArgs e) {
            ViewModel.OriginText = e.Text.ToString();
            if (!ViewModel.IsOriginSuggestionsLoading)
                _viewClearOrigin.Visibility = ViewModel.IsClearOriginVisible.GetVisibility();
            _progressOrigin.Visibility = ViewModel.IsOriginSuggestionsLoading.GetVisibility();
        }

        private void DestinationTextChanged(object sender, TextChangedEventArgs e) {
            ViewModel.DestinationText = e.Text.ToString();
            if (!ViewModel.IsDestinationSuggestionsLoading)
                _viewClearDestination.Visibility = ViewModel.IsClearDestinationVisible.GetVisibility();
            _progressDestination.Visibility = ViewModel.IsDestinationSuggestionsLoading.GetVisibility();
        }

        /// <summary>
        /// Scans from the end and deletes only the last newline, then returns. Changing the
        /// Editable inside this callback runs the text watchers again, so each further newline is
        /// removed on a later pass. For example, "A\nB\n" loses index 3, then index 1, and ends as
        /// "AB".
        /// </summary>
        void AfterTextChanged(object sender, AfterTextChangedEventArgs e) {
            var s = e.Editable;
            for (int i = e.Editable.Length() - 1; i >= 0; i--) {
                if (s.CharAt(i).ToString().Equals("\n")) {
                    s.Delete(i, i + 1);
                    return;
                }
            }

        }

        private void BtnBackClick(object sender, EventArgs e) {
            this.ViewModel.NavigateBack();
        }

        private void DoneButton_Click(object sender, EventArgs e) {
            ViewModel.OnDoneButtonClick();
        }
        #endregion


        #region SubscriberHandlers
        /// <summary>
        /// The message may arrive off the UI thread, so the refresh is posted to it. If the
        /// fragment has no Activity, the refresh is skipped.
        /// </summary>
        public void HandleEvent(SuggestionsObtainedEventMessage message) {
            this.Activity?.RunOnUiThread(() => {
                RefreshProgressIndicators();
                RefreshSuggestions();
            });
        }

        #endregion SubscriberHandlers

        /// <summary>
        /// Follows the same steps as a successful Enter key: select, rebind, then move focus to an
        /// empty field.
        /// </summary>
        public void OnSuggestionClick(Core.BL.Data.Models.Search.ISearchSuggestion suggestion) {
            ViewModel.SelectSuggestion(suggestion);
            BindOriginAndDestination();
            ShowKeyboardForEmptyField();
        }

        /// <summary>
        /// Uses IsEditFlow for visibility, unlike BindOriginAndDestination, which uses
        /// IsDoneButtonVisible.
        /// </summary>
        private void InitDoneButton() {
            _doneButton.Text = ViewModel.DoneButtonText;
            _doneButton.Visibility = ViewModel.IsEditFlow.GetVisibilityOrGone();
        }

        /// <summary>
        /// Applies the same loading and clear-icon rule as the two text-changed handlers, to both
        /// fields at once.
        /// </summary>
        private void RefreshProgressIndicators() {
            if (!ViewModel.IsOriginSuggestionsLoading)
                _viewClearOrigin.Visibility = ViewModel.IsClearOriginVisible.GetVisibility();
            _progressOrigin.Visibility = ViewModel.IsOriginSuggestionsLoading.GetVisibility();
            if (!ViewModel.IsDestinationSuggestionsLoading)
                _viewClearDestination.Visibility = ViewModel.IsClearDestinationVisible.GetVisibility();
            _progressDestination.Visibility = ViewModel.IsDestinationSuggestionsLoading.GetVisibility();
        }

        /// <summary>
        /// Header texts and visibilities are reread from the view model on each refresh, and the
        /// list then returns to the top so the first new suggestion is in view.
        /// </summary>
        private void RefreshSuggestions() {
            _textNoMatchFound.Text = ViewModel.NoSuggestionsFoundText;
            _textNoMatchFound.Visibility = ViewModel.IsNoMatchingSuggestions.GetVisibilityOrGone();
            _textPastSearchSuggestionsHeader.Visibility = ViewModel.IsPastSearchesSuggestions.GetVisibilityOrGone();
            _suggestionsPastSearchesAdapter.UpdateSuggestionsList(ViewModel.PastSearchSuggestions.ToList());
            _suggestionsLocationsAdapter.UpdateSuggestionsList(ViewModel.LocationSuggestions.ToList());
            _textLocationSuggestionsHeader.Visibility = ViewModel.ShowLocationsHeader.GetVisibilityOrGone();
            _textPastSearchSuggestionsHeader.Text = ViewModel.PastSearchSuggestionsHeaderText;
            _textLocationSuggestionsHeader.Text = ViewModel.LocationSuggestionsHeaderText;
            ScrollToFirstSggestion();
        }

        /// <summary>
        /// The origin field takes priority over the destination. The focus and keyboard request is
        /// posted to the main looper so it runs after the current handler finishes. When both
        /// fields have text, focus is cleared from both and the keyboard is hidden.
        /// </summary>
        private void ShowKeyboardForEmptyField() {
            EditText editText = null;

            if (string.IsNullOrEmpty(_editOrigin.Text))
                editText = _editOrigin;
            else if (string.IsNullOrEmpty(_editDestination.Text))
                editText = _editDestination;

            if (editText != null) {
                new Handler(Looper.MainLooper).Post(() => {
                    editText.RequestFocus();
                    var imm = Activity?.GetSystemService(AndroidActivity.InputMethodService) as InputMethodManager;
                    imm?.ShowSoftInput(editText, 0);
                });
            }
            else {
                _editDestination.ClearFocus();
                _editOrigin.ClearFocus();
                KeyboardUtils.HideKeyboard(this);
            }
        }

        /// <summary>
        /// An Origin selection focuses the origin field, and any other kind focuses the destination
        /// field. Focus and keyboard are requested 400 ms later; Activity may be null by then, so
        /// the lookup is null-conditional.
        /// </summary>
        private void PrepareLocationFields() {
            var editField = ViewModel.SelectedLocationKind == LocationKind.Origin ? _editOrigin : _editDestination;
            new Handler(Looper.MainLooper).PostDelayed(() => {
                editField.RequestFocus();
                var imm = Activity?.GetSystemService(AndroidActivity.InputMethodService) as InputMethodManager;
                imm?.ShowSoftInput(editField, 0);
            }, 400);
        }

        /// <summary>
        /// Sends a zero-velocity fling and then moves the scroll position to the very top.
        /// </summary>
        private void ScrollToFirstSggestion() {
            _scrollView.Fling(0);
            _scrollView.ScrollTo(0, 0);
        }

        /// <summary>
        /// Any scroll of the suggestions area hides the soft keyboard.
        /// </summary>
        void OnScrollChange(object sender, NestedScrollView.ScrollChangeEventArgs e) {
            KeyboardUtils.HideKeyboard(this);
        }
    }
}
