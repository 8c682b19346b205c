using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core
{

	/// <inheritdoc cref="IFlightDetailsParameters"/> 
	public class FlightDetailsParameters : IFlightDetailsParameters
	{
		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IMethodResultFactory ResultFactory { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IOrderManager OrderManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public ISharedTripManager SharedTripManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IUpdateManager UpdateManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IContentManager ContentManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IAirlineReviewFeedbackManager AirlineFeedbackManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public IPhotoManager PhotoManager { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public OwnerTypeEnum OwnerType { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public OrderAirItinerarySectorViewModel Sector { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public OrderAirItinerarySectorViewModel SectorDiff { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public List<WeatherForecastViewModel> WeatherForecasts { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public DateTime? NextSectorDepartureDate { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public bool CanShare { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public string OrderId { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public string SharedOrderKey { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public int LegNumber { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public bool IsOutdated { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public int SectorIndex { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public bool IsUpcomingOrder { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public string RemoveSharedPopupMessage { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public string RemoveSharedPopupTitle { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public bool IsSharedFlight { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public OrderViewModel Order { get; set; }

		/// <inheritdoc cref="IFlightDetailsParameters"/> 
		public SharedTripViewModel SharedTrip { get; set; }


		/// <summary>
		/// ctor
		/// </summary>
		public FlightDetailsParameters() { }
	}
}
