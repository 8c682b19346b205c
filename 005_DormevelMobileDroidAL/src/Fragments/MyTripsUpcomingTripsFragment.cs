/*
 * Lists the user's upcoming trips through a WidgetTripsAdapter and turns a tapped row into a
 * navigation. Row 0 may hold an upcoming-order widget ahead of the order list. A flight widget
 * opens flight details for its sector. A trip widget or a list row opens trip details for its
 * order id. Both screens are started for a result with the SelectedTabIndex request code.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Java.Lang;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class MyTripsUpcomingTripsFragment :
        BaseOrderListFragment<UpcomingTripsScreenViewModel, OrderListItemViewModel>
    {
        private TripsAdapter _adapter;
        /// <summary>
        /// The adapter the base list fragment works with; it stays null until InitView runs.
        /// </summary>
        protected override RecyclerView.Adapter Adapter => _adapter;

        #region Lifecycle

        public static MyTripsUpcomingTripsFragment NewInstance()
        {
            var fragment = new MyTripsUpcomingTripsFragment();

            return fragment;
        }

        #endregion

        protected override void InitView()
        {
            // Created before base.InitView so Adapter is already set when the base class sets up
            // the list.
            _adapter = new WidgetTripsAdapter(ViewModel, ViewModel.Items);
            _adapter.ItemClick += OnItemClick;

            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            // Pushes the current items into the existing adapter rather than building a new one.
            _adapter.UpdateOrders(ViewModel.Items);
        }

        private void OnItemClick(object sender, int position)
        {
            string orderId;
            // Position 0 is the widget slot when the view model has an upcoming order widget.
            var upcomingOrderWidget = position == 0;
            if (upcomingOrderWidget && ViewModel.UpcomingOrderWidget is FlightWidgetViewModel flightWidgetViewModel)
            {
                OnFlightDetailsWidgetTap(flightWidgetViewModel.GetModel());
                return;
            }

            if (upcomingOrderWidget && ViewModel.UpcomingOrderWidget is TripWidgetViewModel tripWidgetViewModel)
            {
                // A tapped trip widget supplies its own order id directly.
                orderId = tripWidgetViewModel.Id;
            }
            else
            {
                // With a widget in row 0, list rows are shifted down by one. For example, tapping
                // position 3 opens Items[2], and a tap on row 0 with a widget of another type
                // becomes -1.
                if (ViewModel.UpcomingOrderWidget != null)
                    position--;

                orderId = ViewModel.Items.ToList().ElementAtOrDefault(position)?.Id;

                // Out-of-range positions and orders without an id do nothing.
                if (string.IsNullOrEmpty(orderId))
                    return;
            }

            var intent = new Intent(Activity, typeof(TripDetailsActivity));
            intent.PutExtra(AppConstants.ExtrasId.OrderId, orderId);
            intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int) OwnerTypeEnum.Personal);
            // The result returns to the hosting activity under the SelectedTabIndex request code.
            Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);
            EnableAnimationToNextScreen();
        }

        private void OnFlightDetailsWidgetTap(Core.FlightDetailsSectorScreenViewModel model)
        {
            var intent = new Intent(Activity, typeof(FlightDetailsActivity));
            var bundle = new Bundle();
            // The bundle identifies the sector by owner type, order id, leg number and sector
            // index; the sector index goes in as FlightPosition.
            bundle.PutInt(AppConstants.ExtrasId.OwnerType, (int) model.OwnerType);
            bundle.PutString(AppConstants.ExtrasId.OrderId, model.OrderId);
            bundle.PutInt(AppConstants.ExtrasId.LegNumber, model.LegNumber);
            bundle.PutInt(AppConstants.ExtrasId.FlightPosition, model.SectorIndex);
            intent.PutExtras(bundle);

            Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);
            EnableAnimationToNextScreen();
        }
    }
}
