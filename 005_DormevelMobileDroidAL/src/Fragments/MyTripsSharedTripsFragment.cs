/*
 * Lists trips shared with the user, with an optional order widget as the first row ahead of the
 * view model's items. A tap on that widget or on an item goes either to trip details for a whole
 * order or to flight details, always with the Foreign owner type. A flight widget instead opens
 * flight details with its own leg and sector.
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
    public class MyTripsSharedTripsFragment : BaseOrderListFragment<SharedTripsScreenViewModel, SharedTripListItemViewModel>
    {
        private SharedTripsAdapter _adapter;

        protected override RecyclerView.Adapter Adapter => _adapter;

        public static MyTripsSharedTripsFragment NewInstance()
        {
            var fragment = new MyTripsSharedTripsFragment();
            return fragment;
        }

        protected override void InitView()
        {
            // Unlike the past-trips list, this adapter receives the whole view model along with
            // its items.
            _adapter = new SharedTripsAdapter(ViewModel, ViewModel.Items);
            _adapter.ItemClick += OnItemClick;
            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            _adapter.UpdateTrips(ViewModel.Items);
        }

        private void OnItemClick(object sender, int position)
        {
            var isWholeOrder = false;
            var orderKey = string.Empty;

            // Row 0 is the order widget when one exists; a flight widget skips the key lookup and
            // opens its own flight details.
            if (position == 0 && ViewModel.OrderWidget is Core.AL.ViewModels.Widgets.OrderWidget.SharedFlightWidgetViewModel flightWidget)
            {
                OnFlightDetailsWidgetTap(flightWidget.GetModel());
                return;
            }
            else if (position == 0 && ViewModel.OrderWidget is Core.AL.ViewModels.Widgets.OrderWidget.SharedTripWidgetViewModel widget)
            {
                isWholeOrder = widget.IsWholeOrder;
                orderKey = widget.Key;
            }
            else
            {
                var index = position;

                // With a widget in row 0, every item is shifted down by one, so position 3 maps to
                // Items[2]; without a widget, position 3 maps to Items[3].
                if (ViewModel.OrderWidget != null)
                    index--;

                var selectedItem = ViewModel.Items[index];
                isWholeOrder = selectedItem.IsWholeOrder;
                orderKey = selectedItem.Key;
            }

            // Whole orders open trip details and single flights open flight details; both carry
            // the key as the order id.
            var intent = new Intent(Activity, isWholeOrder ? typeof(TripDetailsActivity) : typeof(FlightDetailsActivity));

            if (isWholeOrder)
            {
                intent.PutExtra(AppConstants.ExtrasId.OrderId, orderKey);
                intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int)OwnerTypeEnum.Foreign);
                // This branch starts the activity through the fragment and the other branch
                // through the hosting activity; neither waits for a result.
                StartActivity(intent);
                EnableAnimationToNextScreen();
            }
            else
            {
                intent.PutExtra(AppConstants.ExtrasId.OrderId, orderKey);
                intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int)OwnerTypeEnum.Foreign);
                Activity.StartActivity(intent);
                EnableAnimationToNextScreen();

            }
        }

        /// <summary>
        /// Builds the extras from the widget's model (owner type, leg number, shared order key and
        /// sector index) and starts flight details for a result with the selected-tab request code.
        /// </summary>
        private void OnFlightDetailsWidgetTap(Core.FlightDetailsSectorScreenViewModel model)
        {
            var intent = new Intent(Activity, typeof(FlightDetailsActivity));
            var bundle = new Bundle();
            bundle.PutInt(AppConstants.ExtrasId.OwnerType, (int)model.OwnerType);
            bundle.PutInt(AppConstants.ExtrasId.LegNumber, model.LegNumber);
            bundle.PutString(AppConstants.ExtrasId.OrderId, model.SharedOrderKey);
            bundle.PutInt(AppConstants.ExtrasId.FlightPosition, model.SectorIndex);
            intent.PutExtras(bundle);
            Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);

            EnableAnimationToNextScreen();
        }
    }
}
