/*
 * Hosts the saved-searches list. It inflates the fragment layout, finds the swipe container and
 * the RecyclerView, and hands them to the base collection fragment through the overridden
 * properties, together with a linear layout manager and a MySearchesAdapter. Reloads go through
 * ReloadRecyclerView, which recopies the view model's lists into the adapter.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.MySearches
{
    public sealed class MySearchesFragment : BaseSyncableCollectionFragment<MySearchesViewModel, object, List<MySearchItemViewModel>, Core.AL.ViewModels.EventMessages.MySearchesDataPrepared>
    {
        private RecyclerView _listView;
        private SwipeRefreshLayout _swipeContainer;
        private MySearchesAdapter _adapter;
        private RecyclerView.LayoutManager _layoutManager;

        protected override SwipeRefreshLayout SwipeContainer => _swipeContainer;
        protected override RecyclerView Recycler => _listView;
        protected override RecyclerView.LayoutManager LayoutManager => _layoutManager;
        protected override RecyclerView.Adapter Adapter => _adapter;

        protected override bool UseViewOutletResolver => false;

        public static MySearchesFragment NewInstance()
        {
            return new MySearchesFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_my_searches, container, false);
            return view;
        }

        protected override void InitView()
        {
            // The views must be found before InitRecycler uses _listView. Both steps fill the
            // fields behind the overridden properties, so base.InitView runs last.
            RegisterElements();
            InitRecycler();
            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            _adapter.UpdateData();
        }

        #region Support functions

        private void RegisterElements()
        {
            //Views
            _swipeContainer = View.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            _listView = View.FindViewById<RecyclerView>(Resource.Id.list_view);

        }

        private void InitRecycler()
        {
            _layoutManager = new LinearLayoutManager(Activity);
            // RefreshContent becomes the adapter's parent action for reloads after a swipe delete;
            // the adapter holds it only weakly.
            _adapter = new MySearchesAdapter(RefreshContent, ViewModel, Logger);
            // Swipe gestures on the list go through an ItemTouchHelper whose callback receives the
            // adapter as its source of row actions.
            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(new RecyclerSwipeCallback(Activity, _listView, _adapter));
            itemTouchHelper.AttachToRecyclerView(_listView);
            _listView.HasFixedSize = false;
        }
        
        private void RefreshContent()
        {
            // Moves the reload onto the UI thread, because the adapter calls this after an await.
            // If the fragment has no Activity, nothing happens.
            Activity?.RunOnUiThread(() => { ReloadRecyclerView(); });
        }
        #endregion
    }
}
