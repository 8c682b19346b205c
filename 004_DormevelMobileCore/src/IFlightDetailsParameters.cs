/*
 * Bundles what a flight details screen needs: a result factory and managers as services, the order
 * or shared trip, the sector and its diff, weather forecasts, position indexes, and flags and
 * texts for sharing and removing shared trips. Every member is settable, so an instance returned
 * by IParametersFactory can be filled in by the caller.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;

namespace Dormevel.Mobile.Core
{
    public interface IFlightDetailsParameters
    {
        IMethodResultFactory ResultFactory { get; set; }

        IOrderManager OrderManager { get; set; }

        ISharedTripManager SharedTripManager { get; set; }

        IUpdateManager UpdateManager { get; set; }

        IContentManager ContentManager { get; set; }

        IAirlineReviewFeedbackManager AirlineFeedbackManager { get; set; }

        /// <summary>
        /// OwnerType, OrderId, LegNumber and SectorIndex also appear in IFlightTabParameters, with
        /// the same types.
        /// </summary>
        OwnerTypeEnum OwnerType { get; set; }

        OrderAirItinerarySectorViewModel Sector { get; set; }

        /// <summary>
        /// SectorDiff has the same view model type as Sector.
        /// </summary>
        OrderAirItinerarySectorViewModel SectorDiff { get; set; }

        List<WeatherForecastViewModel> WeatherForecasts { get; set; }

        bool CanShare { get; set; }

        string OrderId { get; set; }

        string SharedOrderKey { get; set; }

        int LegNumber { get; set; }

        bool IsOutdated { get; set; }

        int SectorIndex { get; set; }

        bool IsUpcomingOrder { get; set; }

        string RemoveSharedPopupMessage { get; set; }

        string RemoveSharedPopupTitle { get; set; }

        bool IsSharedFlight { get; set; }

        OrderViewModel Order { get; set; }

        SharedTripViewModel SharedTrip { get; set; }
    }
}
