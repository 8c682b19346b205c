/*
 * Represents a shared flight in the widget list and, on request, builds its flight details screen.
 * GetModel copies sector data, services and factories from the order result model into flight
 * details parameters, and marks the order as foreign and not shareable. It then adds the sharer's
 * name and the shared key to the screen model. The hash code mixes the widget type, the key and
 * the cover length.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget
{
    /// <summary>
    ///     Current widget represents latest upcoming trip from shared trips
    /// </summary>
    public class SharedFlightWidgetViewModel : BaseOrderWidgetViewModel
    {
        private readonly OrderResultModel<ViewModels.Entities.SharedTrip.SharedTripViewModel> _model;
        private readonly BL.Data.Managers.Contracts.IOrderManager _orderManager;

        public string Key { get; private set; }
        public string MakerName { get; private set; }

        public SharedFlightWidgetViewModel(OrderResultModel<ViewModels.Entities.SharedTrip.SharedTripViewModel> model, BL.Data.Managers.Contracts.IOrderManager orderManager)
        {
            _model = model;
            _orderManager = orderManager;
        }

        #region Public Methods

        /// <summary>
        /// The model must already have gone through InitOrderResultModel, since ParametersFactory,
        /// ResultFactory and SharedTripManager are read from it here.
        /// </summary>
        public FlightDetailsSectorScreenViewModel GetModel()
        {
            var result = new FlightDetailsSectorScreenViewModel();
            var parameters = _model.ParametersFactory.GetFlightDetailsParameters();

            parameters.ResultFactory = _model.ResultFactory;
            parameters.Sector = _model.Sector;
            parameters.SectorDiff = _model.SectorDiff;

            parameters.CanShare = false;

			//For now SharedTrip has only foreign orders #5472 #comment-211188
			parameters.OwnerType = BL.Data.Enums.OwnerTypeEnum.Foreign;

			// OrderId is set only for a whole shared order. A single shared sector has no order,
			// so OrderId stays null and IsUpcomingOrder is false.
			parameters.OrderId = _model.Order.Order != null ? _model.Order.OrderId : null;
			parameters.SharedOrderKey = _model.Order.Key;

			parameters.LegNumber = _model.LegNumber;
            parameters.SharedTripManager = _model.SharedTripManager;

			parameters.SectorIndex = _model.SectorIndex;
			parameters.IsUpcomingOrder = _model.Order.Order != null && _model.Order.Order.IsOrderUpcomingByAir();
			parameters.OrderManager = _orderManager;

			// These managers are resolved from the IoC container on each call rather than taken
			// from the model.
			parameters.AirlineFeedbackManager = App.IoCContainer.Resolve<BL.Data.Managers.Contracts.IAirlineReviewFeedbackManager>();
			parameters.UpdateManager = App.IoCContainer.Resolve<BL.Updater.Common.Contracts.IUpdateManager>();
			parameters.ContentManager = App.IoCContainer.Resolve<BL.Data.Managers.Contracts.IContentManager>();
			parameters.SharedTrip = _model.Order;

			result.SetData(parameters);

			result.MakerName = string.Format(Resources.AppStrings.MyTrips_SharedTrips_TxtSharedBy_Title, _model.Order.MakerName);
			result.SharedOrderKey = _model.Order.Key;
			return result;
        }

        #endregion Public Methods

        #region Public Overrides

        /// <summary>
        /// Starts at 13, then multiplies by 7 and adds the type hash. It repeats the multiply-by-7
        /// step, adding the key hash when Key is not empty and the cover length when a cover
        /// exists. Example: with no key and a cover of length 2000, the result is ((91 + typeHash)
        /// * 7) + 2000.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 13;

            hashCode = (hashCode * 7) + Type.GetHashCode();
            if (!string.IsNullOrEmpty(Key))
            {
                hashCode = (hashCode * 7) + Key.GetHashCode();
            }

            if (PlaceCover != null)
            {
                hashCode = (hashCode * 7) + PlaceCover.Length;
            }

            return hashCode;
        }


        #endregion Public Overrides
    }
}
