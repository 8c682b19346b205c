/*
 * Wraps an order result model and an order manager for a single flight sector widget. Each call to
 * GetModel builds a new flight details screen model. It copies sector, leg and order data into a
 * parameters object taken from the result model's factory and adds managers resolved from the app
 * container. GetHashCode combines the widget type, the best sector's virtual id and the cover
 * length, so two widgets that agree on these values hash alike.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget
{
    public sealed class FlightWidgetViewModel : BaseOrderWidgetViewModel
    {
        private readonly OrderResultModel<Entities.Order.OrderViewModel> _model;
        private readonly IOrderManager _orderManager;

        public FlightWidgetViewModel(OrderResultModel<Entities.Order.OrderViewModel> model, IOrderManager orderManager)
        {
            _orderManager = orderManager;
            _model = model;
        }

        public FlightDetailsSectorScreenViewModel GetModel()
        {
            var model = new FlightDetailsSectorScreenViewModel();
            var data = _model.ParametersFactory.GetFlightDetailsParameters();
            data.ResultFactory = _model.ResultFactory;
            data.Sector = _model.Sector;
            data.SectorDiff = _model.SectorDiff;
            data.CanShare = _model.SectorBest.CanShare();
            data.OwnerType = OwnerTypeEnum.Personal;
            data.Order = _model.Order;
            // When the result has no order, OrderId falls back to an empty string and
            // IsUpcomingOrder to false.
            data.OrderId = _model.Order != null ? _model.Order.OrderId : string.Empty;
            data.LegNumber = _model.LegNumber;
            data.SharedTripManager = _model.SharedTripManager;
            data.SectorIndex = _model.SectorIndex;
            data.IsUpcomingOrder = _model.Order != null && _model.Order.IsOrderUpcomingByAir();
            data.OrderManager = _orderManager;
            data.AirlineFeedbackManager = App.IoCContainer.Resolve<IAirlineReviewFeedbackManager>();
            data.UpdateManager = App.IoCContainer.Resolve<BL.Updater.Common.Contracts.IUpdateManager>();
            data.ContentManager = App.IoCContainer.Resolve<IContentManager>();
            // The parameters object is handed to the screen model only after every field above has
            // been set.
            model.SetData(data);

            return model;
        }



        public override int GetHashCode()
        {
            // Example: with the type hash h the value starts at 13 * 7 + h = 91 + h. A non-empty
            // sector id and then a non-null cover of length n each multiply by 7 and add. A null
            // _model or SectorBest, or an empty id, skips that step.
            var hashCode = 13;
            hashCode = (hashCode * 7) + Type.GetHashCode();
            var sectorId = _model?.SectorBest?.SectorVirtualId;
            if (!string.IsNullOrEmpty(sectorId))
            {
                hashCode = (hashCode * 7) + sectorId.GetHashCode();
            }

            if (PlaceCover != null)
            {
                hashCode = (hashCode * 7) + PlaceCover.Length;
            }
            
            return hashCode;
        }
    }
}
