/*
 * Lists cancelled trips and opens the details screen for a tapped trip. The adapter is built from
 * the view model's items during setup and refreshed from the same list on reload. A tap sends the
 * trip id and the personal owner type to the details activity.
 */
using Android.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Screens;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class MyTripsCancelledTripsFragment : BaseOrderListFragment<CancelledTripsScreenViewModel, OrderListItemViewModel>
    {
        private TripsAdapter _adapter;

        protected override RecyclerView.Adapter Adapter => _adapter;

        public static MyTripsCancelledTripsFragment NewInstance()
        {
            return new MyTripsCancelledTripsFragment();
        }

        protected override void InitView()
        {
            // Created before base.InitView, so the Adapter property no longer returns null by
            // then.
            _adapter = new TripsAdapter(ViewModel.Items);
            _adapter.ItemClick += OnItemClick;

            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            // Relies on InitView having run first, since _adapter is only assigned there.
            _adapter.UpdateOrders(ViewModel.Items);
        }

        private void OnItemClick(object sender, int position)
        {
            var intent = new Intent(Activity, typeof(TripDetailsActivity));
            // The click position indexes ViewModel.Items, so the adapter's rows must stay in that
            // list's order.
            intent.PutExtra(AppConstants.ExtrasId.OrderId, ViewModel.Items[position].Id);
            intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int) OwnerTypeEnum.Personal);
            Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);

            EnableAnimationToNextScreen();
        }
    }
}
