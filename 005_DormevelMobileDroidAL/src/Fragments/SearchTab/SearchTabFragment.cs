/*
 * Shows the search tab: a header, a tappable search widget, a multicity button, and either an
 * empty-state message or the list of past searches. After the base class creates the view,
 * InitView finds the views, attaches the adapter, sets texts from the view model, hooks the click
 * handlers and subscribes to SearchTabDataPrepared on the event hub. It then sets how many past
 * searches the view model should provide, based on screen size and the confidence view's
 * visibility. Each SearchTabDataPrepared message calls RefreshList. RefreshList switches between
 * empty state and list on the UI thread, rebinds the confidence view and reloads the adapter.
 * OnDestroyView removes the handlers and the subscription.
 */
using Android.App;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchTab
{
    public class SearchTabFragment : BasePageFragment<SearchTabViewModel>, ISubscriber<SearchTabDataPrepared>
    {
        private ConfidenceView _confidenceView;

        private TextView _headerText;
        private FrameLayout _searchWidgetLayout;

        private LinearLayout _emptyStateLayout;
        private TextView _emptyStateText;

        private Button _multicityButton;
        private TextView _searchesDividedText;

        private RecyclerView _listView;
        private SearchTabAdapter _adapter;

        private LinearLayout _cloudsContainer;

        public static SearchTabFragment NewInstance()
        {
            return new SearchTabFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.activity_search_tab, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // When IsFakeBackNavigation is set, setup is skipped: no views are looked up, no
            // adapter is created and no subscription is made for this view.
            if (IsFakeBackNavigation)
                return;

            InitView();
        }

        public override void OnDestroyView()
        {
            // Unsubscribing before the base teardown stops event hub messages from reaching a
            // fragment whose views are being released.
            UnregisterEvents();

            base.OnDestroyView();
        }

        public void HandleEvent(SearchTabDataPrepared message)
        {
            RefreshList();
        }

        public void RefreshList()
        {
            // The work is posted to the UI thread because views and the adapter are updated only
            // there. If the fragment has no Activity, the refresh is dropped.
            Activity?.RunOnUiThread(() =>
            {
                SetFragmentContent();

                _adapter.UpdateData();
            });
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // Only the confidence view gets an inset offset, applied as a margin. The second
            // offset type is None.
            return new ViewOffsetInfo[]
           {
                new ViewOffsetInfo(Resource.Id.confidence, Fragments.Utils.InsetAppliers.InsetApplier.OffsetType.Margin,
                    Fragments.Utils.InsetAppliers.InsetApplier.OffsetType.None)
           };
        }

        private void InitView()
        {
            RegisterElements();
            InitAdapter();
            TranslateView();

            // Events are registered only after the views and adapter exist. A message handled
            // earlier would reach RefreshList while _adapter was still null.
            RegisterEvents();

            HideCloudsIfNeeded();

            // Small screens always use 2 past searches and a 20 dp bottom margin on the empty
            // state. Larger screens use 2 when the confidence view model is visible and 3 when it
            // is hidden or missing. For example, a large screen with a visible confidence banner
            // sets PastSearchesCount to 2.
            if (IsSmallScreen())
            {
                ViewModel.PastSearchesCount = 2;

                if (_emptyStateLayout.LayoutParameters is ViewGroup.MarginLayoutParams emptyStateParams)
                {
                    emptyStateParams.BottomMargin = Context.ConvertDpToPx(20);
                    // Reassigning LayoutParameters makes the view pick up the changed margin.
                    _emptyStateLayout.LayoutParameters = emptyStateParams;
                }
            }
            else
            {
                var pastSearchesCount = 3;
                var confidenceViewModel = ViewModel.ConfidenceViewModel;
                if (confidenceViewModel != null)
                    pastSearchesCount = confidenceViewModel.Visible ? 2 : 3;
                else
                    Logger.Warning(nameof(SearchTabFragment), $"{nameof(ViewModel.ConfidenceViewModel)} is null!");

                ViewModel.PastSearchesCount = pastSearchesCount;
            }
        }

        private void RegisterElements()
        {
            _confidenceView = View.FindViewById<ConfidenceView>(Resource.Id.confidence);

            _headerText = View.FindViewById<TextView>(Resource.Id.headr);
            _searchWidgetLayout = View.FindViewById<FrameLayout>(Resource.Id.searchWidget);

            _emptyStateLayout = View.FindViewById<LinearLayout>(Resource.Id.emptyStateLayout);
            _emptyStateText = View.FindViewById<TextView>(Resource.Id.emptyStateText);

            _multicityButton = View.FindViewById<Button>(Resource.Id.multicityButton);
            _searchesDividedText = View.FindViewById<TextView>(Resource.Id.searchesDividedText);

            _listView = View.FindViewById<RecyclerView>(Resource.Id.rv_actual_search);
            _cloudsContainer = View.FindViewById<LinearLayout>(Resource.Id.cloudsContainer);
        }

        private void InitAdapter()
        {
            _adapter = new SearchTabAdapter(this, ViewModel, Logger);

            _listView.SetAdapter(_adapter);
            _listView.SetLayoutManager(new LinearLayoutManager(Activity));
            _listView.HasFixedSize = false;
            // Keeps up to 3 off-screen item views cached before they go back to the recycler pool.
            _listView.SetItemViewCacheSize(3);
        }

        private void TranslateView()
        {
            _headerText.Text = ViewModel.SearchFlightsLabelText;
            _emptyStateText.Text = ViewModel.RunYourFirstSearchText;
            _multicityButton.Text = ViewModel.StartMulticitySearchText;
            _searchesDividedText.Text = ViewModel.SearchesDeviderText;
        }

        private void RegisterEvents()
        {
            _multicityButton.Click += MulticityButtonClick;
            _searchWidgetLayout.Click += SearchWidgetClick;

            EventHub.Subscribe<SearchTabDataPrepared>(this);
        }

        private void UnregisterEvents()
        {
            // The null checks cover a teardown where InitView never ran, such as after
            // IsFakeBackNavigation, because the view fields then stay null.
            if (_multicityButton != null)
                _multicityButton.Click -= MulticityButtonClick;
            if (_searchWidgetLayout != null)
                _searchWidgetLayout.Click -= SearchWidgetClick;

            EventHub.Unsubscribe(this);
        }

        private void SetFragmentContent()
        {
            // The empty state is shown only when no past searches exist, and the list's visibility
            // follows the same flag the other way round.
            _emptyStateLayout.Visibility = (!ViewModel.IsPastSearchesExist).GetVisibilityOrGone();
            _listView.Visibility = ViewModel.IsPastSearchesExist.GetVisibility();

            // The confidence view is rebound on every refresh so it follows the view model's
            // current ConfidenceViewModel.
            _confidenceView.Bind(ViewModel.ConfidenceViewModel);
        }

        private void HideCloudsIfNeeded()
        {
            // On small screens the clouds are removed and the multicity button gets a 20 dp bottom
            // margin. RequestLayout applies that change, which is made directly on the existing
            // params.
            if (IsSmallScreen())
            {
                _cloudsContainer.Visibility = ViewStates.Gone;

                var marginLayoutParams = (ViewGroup.MarginLayoutParams)_multicityButton.LayoutParameters;
                marginLayoutParams.BottomMargin = Context.ConvertDpToPx(20);
                _multicityButton.RequestLayout();
            }
        }

        /// <summary>
        /// A screen counts as small when ScreenUtils reports a diagonal of 5 or less. InitView and
        /// HideCloudsIfNeeded both use this test.
        /// </summary>
        private bool IsSmallScreen() => ScreenUtils.GetScreenDiagonal(Context) <= 5d;

        private void SearchWidgetClick(object sender, EventArgs e) => ViewModel.OpenSearchForm();

        private void MulticityButtonClick(object sender, EventArgs e) => ViewModel.OpenMulticityForm();
    }
}
