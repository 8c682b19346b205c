/*
 * Maps cabin values in both directions between the request's CabinRequestTypes and
 * AircraftCabinEnum. The two overloads mirror each other one to one, so converting a listed value
 * one way and then back returns the same value. A value that neither switch lists throws
 * InvalidCastException rather than falling back to UNKNOWN.
 */
using static BRIRIBEX.WCF.DTO.AirJourneyRequest;
using BRIRIBEX.Web.Models.Enums;
using System;
using System.Linq;

namespace BRIRIBEX.Web.Models.ClassMap.Converters
{
	public static class CabinTypeConverter
	{
		/// <summary>
		/// Convert from CabinRequestTypes to AircraftCabinEnum.
		/// </summary>
		public static AircraftCabinEnum ConvertFrom(CabinRequestTypes cabin)
		{
			// For example, CabinRequestTypes.PremiumEconomy becomes PremimumEconomyClass, and the
			// reverse overload maps it back to PremiumEconomy.
			switch (cabin)
			{
				case CabinRequestTypes.UNKNOWN: return AircraftCabinEnum.UNKNOWN;
				case CabinRequestTypes.Economy: return AircraftCabinEnum.EconomyClass;
				case CabinRequestTypes.Business: return AircraftCabinEnum.BusinessClass;
				case CabinRequestTypes.First: return AircraftCabinEnum.FirstClass;
				case CabinRequestTypes.PremiumEconomy: return AircraftCabinEnum.PremimumEconomyClass;
				default:
					// This is also reached by integers cast to the enum that match no named
					// member, and by any member added to the enum but not to this switch.
					throw new InvalidCastException("Unable to cast AirJourneyRequest.CabinRequestTypes into AircraftCabinEnum: unsupported source value");
			}
		}

		/// <summary>
		/// Convert from AircraftCabinEnum to CabinRequestTypes.
		/// </summary>
		public static CabinRequestTypes ConvertFrom(AircraftCabinEnum cabin)
		{
			// Any case added here needs a matching case in the other overload, or a round trip
			// will throw.
			switch (cabin)
			{
				case AircraftCabinEnum.UNKNOWN: return CabinRequestTypes.UNKNOWN;
				case AircraftCabinEnum.EconomyClass: return CabinRequestTypes.Economy;
				case AircraftCabinEnum.BusinessClass: return CabinRequestTypes.Business;
				case AircraftCabinEnum.FirstClass: return CabinRequestTypes.First;
				case AircraftCabinEnum.PremimumEconomyClass: return CabinRequestTypes.PremiumEconomy;
				default:
					throw new InvalidCastException("Unable to cast AircraftCabinEnum into AirJourneyRequest.CabinRequestTypes: unsupported source value");
			}
		}
	}
}
