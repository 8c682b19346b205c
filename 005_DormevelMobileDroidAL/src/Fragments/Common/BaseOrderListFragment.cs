/*
 * Base for order list screens: supplies the order list layout and binds its swipe container and
 * recycler view to the abstract view properties of the syncable collection base, using a vertical
 * LinearLayoutManager. Subclasses still provide the adapter and the reload step, and the list
 * refreshes on OrdersDataPrepared events.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public abstract class BaseOrderListFragment<TViewModel, TItem> : BaseSyncableCollectionFragment<TViewModel, object, TItem, OrdersDataPrepared>
           where TViewModel : BaseOrderListScreenViewModel<TItem>
           where TItem : class
    {
        private SwipeRefreshLayout _swipeContainer;
        private RecyclerView _recycler;
        private RecyclerView.LayoutManager _layoutManager;

        protected override SwipeRefreshLayout SwipeContainer => _swipeContainer;
        protected override RecyclerView Recycler => _recycler;
        protected override RecyclerView.LayoutManager LayoutManager => _layoutManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_order_list, container, false);
            return view;
        }

        protected override void InitView()
        {
            _swipeContainer = View.FindViewById<SwipeRefreshLayout>(Resource.Id.orderSwipeContainer);
            _recycler = View.FindViewById<RecyclerView>(Resource.Id.orderRecycler);
            _layoutManager = new LinearLayoutManager(Activity);
            // The fields are filled before calling the base, because the base InitView reads
            // Recycler and LayoutManager.
            base.InitView();
        }
    }
}
