/*
 * Builds the widget for the highest-priority upcoming order. It returns null when no order is
 * given. It returns a flight widget when departure is within seven days or the chosen sector is
 * not the first. Otherwise it returns a trip widget for the whole order.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory
{
    public class UpcomingOrderWidgetFactory : TripsWidgetBaseFactory
    {
        private readonly OrderResultModel<OrderViewModel> _mostPriorityOrder;

        public UpcomingOrderWidgetFactory(OrderResultModel<OrderViewModel> mostPriorityOrder)
        {
            _mostPriorityOrder = mostPriorityOrder;
        }

        public override WidgetViewModelBase Create()
        {
            if (_mostPriorityOrder == null)
            {
                return null;
            }

            OrderResultModel<OrderViewModel> model = _mostPriorityOrder ?? OrderManager.GetMostPriorityOrder();

            if (model == null)
            {
                return null;
            }

            InitOrderResultModel(model);

            var departureInLimit = model.SectorBest;

            // Example: a SectorBest departing in 6.5 days gives a flight widget. Eight days on the
            // first sector gives a trip widget, and so does a null SectorBest on the first sector,
            // since the lifted comparison is then false.
            if (departureInLimit?.DepartureIn.TotalDays <= 7 || !model.IsFirstSector)
            {
                return new FlightWidgetViewModel(model, OrderManager)
                {
                    Type = WidgetType.Flight,
                    PlaceCover = model.PlaceCover
                };
            }
            else
            {
                return new TripWidgetViewModel(model.Order)
                {
                    Type = WidgetType.Trip,
                    PlaceCover = model.PlaceCover
                };
            }
        }
    }
}
