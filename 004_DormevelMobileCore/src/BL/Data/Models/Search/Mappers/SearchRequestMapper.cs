/*
 * Turns a search model into request bodies for a search and for an exchange search. Both use the
 * same client key and leg mapping. Only the plain search adds cabin and passenger counts, and only
 * the exchange request adds the order id and accessible flags.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using BRIRIBEX.Web.Models.ClassMap.Converters;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
	public static class SearchRequestMapper
	{
		/// <summary>
		/// Returns null for a null model. Otherwise Flights and its Legs must be set, because they
		/// are read without checks.
		/// </summary>
		public static AirItinerarySearchNativeApiRequest GetRequestModel(this SearchModel searchModel)
		{
			if(searchModel == null)
			{
				return null;
			}

			var request = new AirItinerarySearchNativeApiRequest
			{
				ClientKey = GlobalConstants.WebSite.SearchClientKey,
				Cabin = MapCabin(searchModel),
				Passengers = MapPassengers(searchModel),
				Legs = MapLegs<LegNativeApiRequest>(searchModel).ToList()
			};

			return request;
		}

		/// <summary>
		/// exchangeEligibilityResult is read without a null check, so it must be non-null whenever
		/// searchModel is.
		/// </summary>
		public static AirItineraryExchangeSearchStartNativeApiRequest GetExchangeRequestModel(this SearchModel searchModel, string orderId, IExchangeEligibilityResult exchangeEligibilityResult)
		{
			if(searchModel == null)
			{
				return null;
			}

			var request = new AirItineraryExchangeSearchStartNativeApiRequest
			{
				OrderId = orderId,
				ClientKey = GlobalConstants.WebSite.SearchClientKey,
				Legs = MapLegs<LegNativeApiRequest>(searchModel).ToList(),
				AccessibleFlags = exchangeEligibilityResult.AccessibleFlags
			};
			return request;
		}

		static int MapCabin(SearchModel searchModel)
		{
			return searchModel.Flights.CabinType.ToRequestValue();
		}

		static PassengerNativeApiRequest MapPassengers(SearchModel searchModel)
		{
			return new PassengerNativeApiRequest
			{
				Adults = searchModel.Adults,
				Children = searchModel.Children,
				Infants = searchModel.Infants
			};
		}

		/// <summary>
		/// A lazy projection that callers materialize with ToList. The departure date keeps its
		/// ticks but is relabelled as UTC without conversion, so 10:00 local becomes 10:00 UTC.
		/// </summary>
		static IEnumerable<T> MapLegs<T>(SearchModel searchModel) where T : LegNativeApiRequest, new()
		{
			return searchModel.Flights.Legs.Select(leg => new T
			{
				DepartureLocID = leg.Origin.LocationKey,
				ArrivalLocID = leg.Destination.LocationKey,
				DepartureDate = new System.DateTime(leg.DepartureDate.Ticks, System.DateTimeKind.Utc),
				DepartureDateOffsetNegative = (byte)leg.DepartDateOffsetNegative,
				DepartureDateOffsetPositive = (byte)leg.DepartDateOffsetPositive
            });
		}

		/// <summary>
		/// Converts the cabin enum through CabinTypeConverter and sends the result as an integer.
		/// </summary>
		static int ToRequestValue(this BRIRIBEX.Web.Models.Enums.AircraftCabinEnum value)
		{
			return (int)CabinTypeConverter.ConvertFrom(value);
		}
	}
}
