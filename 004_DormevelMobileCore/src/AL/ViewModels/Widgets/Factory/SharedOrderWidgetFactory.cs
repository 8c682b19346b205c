/*
 * Builds the widget for the highest-priority shared trip. It returns null when there is no shared
 * order. It returns a shared flight widget for a single shared sector, or when departure is near
 * or the sector is not the first. In all other cases it returns a shared trip widget. The base
 * class first fills the model with managers, factories and its place cover.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory
{
    public class SharedOrderWidgetFactory : TripsWidgetBaseFactory
    {
        private readonly OrderResultModel<SharedTripViewModel> _mostPriorityOrder;

        public SharedOrderWidgetFactory(OrderResultModel<SharedTripViewModel> mostPriorityOrder)
        {
            _mostPriorityOrder = mostPriorityOrder;
        }

        public override WidgetViewModelBase Create()
        {
            if(_mostPriorityOrder?.Order == null)
            {
                return null;
            }

            InitOrderResultModel(_mostPriorityOrder);

            // A shared sector without a full order always becomes a flight widget, before the
            // departure check is reached.
            if (_mostPriorityOrder.Order.Order == null && _mostPriorityOrder.Order.Sector != null)
            {
                return new SharedFlightWidgetViewModel(_mostPriorityOrder, OrderManager)
                {
                    Type = WidgetType.SharedFlight,
                    PlaceCover = _mostPriorityOrder.PlaceCover,
                };
            }

            var departureInLimit = _mostPriorityOrder.SectorBest;

            // Example: departure in 3 days gives a flight widget, while 10 days on the first
            // sector gives a trip widget. With SectorBest null the lifted comparison is false, so
            // only a later sector leads to a flight widget.
            if (departureInLimit?.DepartureIn.TotalDays <= 7 || !_mostPriorityOrder.IsFirstSector)
            {
                return new SharedFlightWidgetViewModel(_mostPriorityOrder, OrderManager)
                {
                    Type = WidgetType.SharedFlight,
                    PlaceCover = _mostPriorityOrder.PlaceCover,
                };
            }
            else
            {
                return new SharedTripWidgetViewModel(_mostPriorityOrder.Order)
                {
                    Type = WidgetType.SharedTrip,
                    PlaceCover = _mostPriorityOrder.PlaceCover
                };
            }
        }
    }
}
