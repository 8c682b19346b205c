/*
 * Extends TripsAdapter with an optional widget row at position 0, taken from UpcomingOrderWidget.
 * The item count, the position offset and IsWidgetPosition treat any non-null widget as present.
 * Only the widget layouts require a flight or trip widget type. Order rows still bind through the
 * base class because the overridden GetOrderByPosition shifts each position by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Adapters.DifferenceUtil;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class WidgetTripsAdapter : TripsAdapter
    {
        /// <summary>
        /// The binder is fixed to the upcoming order type.
        /// </summary>
        private TripWidgetViewHolderBinder _widgetBinder;
        private UpcomingTripsScreenViewModel _viewModel;

        public WidgetTripsAdapter(UpcomingTripsScreenViewModel viewModel, List<OrderListItemViewModel> orders) : base(orders)
        {
            _viewModel = viewModel;
            _widgetBinder = new TripWidgetViewHolderBinder(OrderTypeEnum.Upcoming);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (IsWidgetPosition(position))
                {
                    // The widget binder also receives the number of orders.
                    if (holder is FlightWidgetViewHolder viewHolder)
                        _widgetBinder.BindFlightWidget(_viewModel.UpcomingOrderWidget as FlightWidgetViewModel, viewHolder, _orders.Count);
                    else if (holder is TripWidgetViewHolder tripViewHolder)
                        _widgetBinder.BindTripWidget(_viewModel.UpcomingOrderWidget as TripWidgetViewModel, tripViewHolder, _orders.Count);
                }
                else
                {
                    // The base adapter reads the order through the overridden GetOrderByPosition,
                    // so with a widget this position is shifted by one.
                    base.OnBindViewHolder(holder, position);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so a failed row leaves its holder partly
                // bound.
                Logger.Error(nameof(WidgetTripsAdapter), exception.Message, exception);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == Resource.Layout.flight_widget_list_item)
                return new FlightWidgetViewHolder(InflateView(parent, viewType), OnClick);

            if (viewType == Resource.Layout.trip_widget_list_item)
                return new TripWidgetViewHolder(InflateView(parent, viewType), OnClick);

            // Every other type falls back to the base trip row.
            return base.OnCreateViewHolder(parent, viewType);
        }

        public override int GetItemViewType(int position)
        {
            // Take a widget that is neither a flight nor a trip widget. Position 0 then gets the
            // plain trip layout, and GetOrderByPosition(0) gives -1 and so null, so the base
            // binding leaves that row unfilled.
            if (IsWidgetPosition(position))
            {
                var (hasWidget, widgetType) = GetWidgetViewType();
                if (hasWidget)
                    return widgetType;
            }

            return base.GetItemViewType(position);
        }

        protected override int GetItemCount()
        {
            var itemCount = base.GetItemCount();

            // For example, 3 orders plus a widget gives 4 items.
            if (_viewModel?.UpcomingOrderWidget != null)
                itemCount++;

            return itemCount;
        }

        /// <summary>
        /// With a widget, position 1 maps to order index 0; position 0 maps to -1, which yields null
        /// in the base lookup. Without a widget, positions map to order indexes directly.
        /// </summary>
        protected override OrderListItemViewModel GetOrderByPosition(int position)
        {
            return base.GetOrderByPosition(_viewModel?.UpcomingOrderWidget != null ? position - 1 : position);
        }

        private (bool hasWidget, int viewType) GetWidgetViewType()
        {
            if (_viewModel?.UpcomingOrderWidget is FlightWidgetViewModel)
                return (true, Resource.Layout.flight_widget_list_item);

            if (_viewModel?.UpcomingOrderWidget is TripWidgetViewModel)
                return (true, Resource.Layout.trip_widget_list_item);

            return (false, -1);
        }

        private bool IsWidgetPosition(int position)
        {
            // This also requires a widget. Without one, position 0 is an ordinary order and goes
            // to the base binding.
            return position == 0 && _viewModel?.UpcomingOrderWidget != null;
        }
    }
}
