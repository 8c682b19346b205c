/*
 * Shows past trips through a TripsAdapter over the view model's items. On a tap it opens
 * TripDetailsActivity for that order as a personal order, started for a result with the
 * selected-tab request code.
 */
using Android.Runtime;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Screens;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.AppCenter.Analytics;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class MyTripsPastTripsFragment : BaseOrderListFragment<PastTripsScreenViewModel, OrderListItemViewModel>
    {
        private TripsAdapter _adapter;

        protected override RecyclerView.Adapter Adapter => _adapter;

        public static MyTripsPastTripsFragment NewInstance()
        {
            var fragment = new MyTripsPastTripsFragment();
            return fragment;
        }

        protected override void InitView()
        {
            // Adapter returns this field, so the field is assigned before base.InitView runs.
            _adapter = new TripsAdapter(ViewModel.Items);
            _adapter.ItemClick += OnItemClick;
            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            _adapter.UpdateOrders(ViewModel.Items);
        }

        private void OnItemClick(object sender, int position)
        {
            var intent = new Intent(Activity, typeof(TripDetailsActivity));
            // The tapped position indexes Items directly, because this list has no header row to
            // offset.
            intent.PutExtra(AppConstants.ExtrasId.OrderId, ViewModel.Items[position].Id);
            intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int)OwnerTypeEnum.Personal);
            Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);
            EnableAnimationToNextScreen();
        }
    }
}
