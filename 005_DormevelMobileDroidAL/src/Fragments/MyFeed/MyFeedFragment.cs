/*
 * Shows the feed tab as a swipe-to-refresh recycler list with an endless scroll listener. It plugs
 * into a paged, syncable collection base fragment through the overridden view, adapter and
 * layout-manager properties. InitView looks up the views, builds the adapter, layout manager,
 * swipe helper and scroll listener, sets the title, and only then calls the base. While the
 * fragment is resumed, next-page completion messages arrive through the event hub and refresh the
 * list. The refresh spinner follows ViewModel.Updating.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic;

namespace Dormevel.Mobile.Droid.AL.Fragments.MyFeed
{
    public sealed class MyFeedFragment :
        BasePageSyncableCollectionFragment<FeedViewModel, MainTabNavigationParameter, FeedItemViewModel, FeedDataPrepared>,
        ISubscriber<FeedNextPageRequestCompete>
    {
        private TextView _tabTitle;
        private RecyclerView _listView;
        private SwipeRefreshLayout _swipeContainer;

        private MyFeedAdapter _adapter;
        private RecyclerView.LayoutManager _layoutManager;
        private MyFeedEndlessRecyclerViewScrollListener _scrollListener;

        /// <summary>
        /// The base class reads these; they are null until InitView has run.
        /// </summary>
        protected override SwipeRefreshLayout SwipeContainer => _swipeContainer;
        protected override RecyclerView Recycler => _listView;
        protected override RecyclerView.LayoutManager LayoutManager => _layoutManager;
        protected override RecyclerView.Adapter Adapter => _adapter;
        protected override bool UseViewOutletResolver => false;

        public static MyFeedFragment NewInstance()
        {
            return new MyFeedFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_myfeed, container, false);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            EventHub.Subscribe<FeedNextPageRequestCompete>(this);
        }

        public override void OnPause()
        {
            base.OnPause();
            EventHub.Unsubscribe<FeedNextPageRequestCompete>(this);
        }

        public override void OnResumePage()
        {
            base.OnResumePage();
            // Each time the page becomes active again, the spinner is synced with
            // ViewModel.Updating.
            _swipeContainer.Refreshing = ViewModel.Updating;
        }

        /// <summary>
        /// Only the title is offset for window insets, using a margin for the first offset slot and
        /// none for the second.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo() => new[] {
            new ViewOffsetInfo(Resource.Id.TabTitle, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None)
        };

        protected override void InitView()
        {
            // RegisterElements comes first because InitRecycler needs _listView and TranslateView
            // needs _tabTitle; the base runs last, once the overridden properties return real
            // objects.
            RegisterElements();
            InitRecycler();
            TranslateView();

            base.InitView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            // Only a switch to updating is pushed here; the spinner is turned off in
            // ReloadRecyclerView and OnResumePage, not when Updating turns false.
            if (propertyName == nameof(ViewModel.Updating) && ViewModel.Updating)
                _swipeContainer.Refreshing = ViewModel.Updating;
        }

        /// <summary>
        /// The list is refreshed whether or not the page request failed; a null or empty Error
        /// means success and shows no toast.
        /// </summary>
        public void HandleEvent(FeedNextPageRequestCompete message)
        {
            RefreshContent();
            if (!string.IsNullOrEmpty(message.Error))
                AlertUtils.ShowToast(Activity, message.Error);
        }

        protected override void ReloadRecyclerView()
        {
            _adapter.UpdateData();
            // Resetting the listener after a reload lets endless paging start over with the new
            // data.
            _scrollListener.ResetState();
            _swipeContainer.Refreshing = ViewModel.Updating;
        }

        private void RegisterElements()
        {
            _swipeContainer = View.FindViewById<SwipeRefreshLayout>(Resource.Id.myFeedSwiper);
            _listView = View.FindViewById<RecyclerView>(Resource.Id.myFeedListView);
            _tabTitle = View.FindViewById<TextView>(Resource.Id.TabTitle);
            // A long press on the title opens the diagnostic screen, via TabTitle_LongClick.
            _tabTitle.LongClick += TabTitle_LongClick;
        }

        private void InitRecycler()
        {
            // The adapter receives RefreshContent as a callback, so it can trigger a list refresh
            // itself.
            _adapter = new MyFeedAdapter(RefreshContent, ViewModel, Logger);
            var linearLayoutManager = new LinearLayoutManager(Activity);
            _layoutManager = linearLayoutManager;
            // The helper adds swipe gestures on rows through RecyclerSwipeCallback, which is given
            // the activity, the list and the adapter.
            var itemTouchHelper = new ItemTouchHelper(new RecyclerSwipeCallback(Activity, _listView, _adapter));
            itemTouchHelper.AttachToRecyclerView(_listView);
            _scrollListener = new MyFeedEndlessRecyclerViewScrollListener(linearLayoutManager, ViewModel);
            _listView.AddOnScrollListener(_scrollListener);
            // False because the list's size may change with its contents.
            _listView.HasFixedSize = false;
        }

        private void TranslateView()
        {
            _tabTitle.Text = ViewModel.ScreenTitleLabelText;
        }

        private void TabTitle_LongClick(object sender, View.LongClickEventArgs e)
        {
            ViewModel.Navigator.NavigateTo(new SingleScreen(typeof(DiagnosticViewModel)));
        }
    }
}
