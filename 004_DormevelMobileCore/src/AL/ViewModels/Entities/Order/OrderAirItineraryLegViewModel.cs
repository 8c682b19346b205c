/*
 * Holds one leg of an ordered air itinerary and derives its dates and duration from its sectors.
 * The computed properties are marked JsonIgnore, so only the stored properties serialize. Each
 * computed property returns the default value of its type when Sectors is null or empty.
 */
using BRIRIBEX.Web.Models.Flights;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	public sealed class OrderAirItineraryLegViewModel
	{
		public string LegId { get; set; }

		public double TravelDurationHours { get; set; }

		public GeoLocationAirportModel DepartureLocation { get; set; }

		public GeoLocationAirportModel ArrivalLocation { get; set; }

		public OrderAirItinerarySectorViewModel[] Sectors { get; set; }

		public string PrimaryFareOwnerID { get; set; }

		[JsonIgnore]
		public DateTime DepartureDate
		{
			get
			{
				// Departure values come from the first sector and arrival values from the last, so
				// Sectors must be in travel order.
				if (Sectors == null || Sectors.Any() != true)
				{
					return default(DateTime);
				}
				return Sectors.First().DepartureDate;
			}
		}

		[JsonIgnore]
		public DateTime DepartureDateBest
		{
			get
			{
				if (Sectors == null || Sectors.Any() != true)
				{
					return default(DateTime);
				}
				return Sectors.First().DepartureDateBest;
			}
		}

		[JsonIgnore]
		public DateTime ArrivalDate
		{
			get
			{
				if (Sectors == null || Sectors.Any() != true)
				{
					return default(DateTime);
				}
				return Sectors.Last().ArrivalDate;
			}
		}

		[JsonIgnore]
		public DateTime ArrivalDateBest
		{
			get
			{
				if (Sectors == null || Sectors.Any() != true)
				{
					return default(DateTime);
				}
				return Sectors.Last().ArrivalDateBest;
			}
		}

		[JsonIgnore]
		public TimeSpan TravelDurationBest
		{
			get
			{
				if (Sectors == null || Sectors.Length == 0)
				{
					return default(TimeSpan);
				}
				DateTime arrivalUtc = Sectors.Last().ArrivalDateBestUtc;
				DateTime departureUtc = Sectors.First().DepartureDateBestUtc;
				// A default UTC time at either end gives a zero span instead of a meaningless
				// difference. Otherwise departure at 08:00Z and arrival at 13:30Z give 5h30m,
				// because both ends are in UTC.
				if (arrivalUtc == default(DateTime) || departureUtc == default(DateTime))
				{
					return default(TimeSpan);
				}
				return arrivalUtc - departureUtc;
			}
		}
	}
}
