/*
 * Describes one flight sector: marketing and operating carriers, departure and arrival details,
 * stops, baggage, status, check-in data and amenities. Departure and arrival times resolve to best
 * times, which prefer OperationalTimes and fall back to the scheduled dates. The flight duration
 * is computed from those times after converting them to UTC with each airport's offset.
 * StopInfoModel describes one stop, and SectorCarrierAircraftComparer treats sectors as equal when
 * they share carrier and aircraft type.
 */
using BRIRIBEX.Web.Models.Amenities;
using BRIRIBEX.Web.Models.Enums;
using System;
using System.Collections.Generic;
using BRIRIBEX.Carriers.Models;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage;
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Flights
{
    public class ItineraryDetailsInnerSectorModel : IAmenitesInfoContainer
    {
        #region #### - CARRIER - ####
        public string MarketingCarrierId { get; set; }
        public string MarketingCarrier { get; set; }
        public string OperatingCarrierId { get; set; }
        public string OperatingCarrier { get; set; }
        public string MarketingFlightNumber { get; set; }
        public string OperatingFlightNumber { get; set; }
        public string FareOwnerCarrierID { get; set; }
        /// <summary>
        /// True only when an operating carrier name and a marketing carrier id are both present and
        /// the marketing id differs from the operating id. Marketing X1 with operating Y2 gives
        /// true, while a missing operating name gives false even if the ids differ.
        /// </summary>
        public bool DifferentOperatingCarrier
        {
            get
            {
                return !string.IsNullOrEmpty(OperatingCarrier) && !string.IsNullOrEmpty(MarketingCarrierId) && !MarketingCarrierId.Equals(OperatingCarrierId);
            }
        }
        public string AirlineRecordLocator { get; set; }
        #endregion

        #region #### - DEPARTURE INFO- ####
        public DateTime DepartureDate { get; set; }
        public string DepartureGate { get; set; }
        public GeoLocationAirportModel DepartureLocation { get; set; }
        public string DepartureTerminal { get; set; }
        #endregion

        #region #### - ARRIVAL INFO- ####
        public DateTime ArrivalDate { get; set; }
        public string Baggage { get; set; }
        public string ArrivalGate { get; set; }
        public GeoLocationAirportModel ArrivalLocation { get; set; }
        public string ArrivalTerminal { get; set; }
        #endregion

        #region #### - TRAVEL DURATION - ####
        public string FlightDaysDifference { get; set; }
        public double GroundDurationHours { get; set; }
        #endregion

        #region #### - FLIGHT OVERNIGHT - ####
        public bool OvernightRequired { get; set; }
        public bool AirportChangeRequired { get; set; }
        #endregion

        public bool TightConnection { get; set; }
        public bool WarningTightConnection { get; set; }
        public bool IsNotLastSector { get; set; }

        public AmenitiesNativeApiResponse AmenitiesDetails { get; set; }

        /// <summary>
        /// This and the next two properties mirror stored fields under the names
        /// IAmenitesInfoContainer uses.
        /// </summary>
        public string AircraftTypeToConvert => AircraftType;

        public AmenitiesNativeApiResponse AmenitiesToConvert => AmenitiesDetails;

        public AircraftTransportType TransportTypeToConvert => TransportType;

        #region #### - STOPS - ####

        public bool IsStop1LocationExists => 
            !string.IsNullOrEmpty(Stop1Location);

        public bool IsStop2LocationExists => 
            !string.IsNullOrEmpty(Stop2Location);

        /// <summary>
        /// Needs both a non-empty Stops list and non-empty NumStops text; the Stop1 and Stop2
        /// fields play no part.
        /// </summary>
        public bool StopsExists => Stops != null && Stops.Count > 0 && !string.IsNullOrEmpty(NumStops);
        
        public string NumStops { get; set; }
        public string Stop1Location { get; set; }
        public string Stop2Location { get; set; }
        public string Stop1DurationHrs { get; set; }
        public string Stop2DurationHrs { get; set; }
        public List<StopInfoModel> Stops { get; set; }
        #endregion

        #region #### - FLIGHT INFO - ####
        /// <summary>
        /// Hours from departure to arrival, after moving both best times to UTC by subtracting each
        /// location's offset. Departing 10:00 at offset -5 (15:00 UTC) and arriving 22:00 at offset
        /// +1 (21:00 UTC) gives 6 hours.
        /// </summary>
        public double FlightDurationHours
        {
            get
            {
                // A missing location or an unknown best time gives 0 instead of a duration.
                if (ArrivalLocation == null || DepartureLocation == null || ArrivalBest == DateTime.MinValue || DepartureBest == DateTime.MinValue)
                {
                    return 0;
                }

                var arrivalTimeInUtc = ArrivalBest.AddHours(-ArrivalLocation.TimeOffsetHrs);
                var departureTimeInUtc = DepartureBest.AddHours(-DepartureLocation.TimeOffsetHrs);
                
                if (departureTimeInUtc != DateTime.MinValue && arrivalTimeInUtc != DateTime.MinValue)
                {
                    return (arrivalTimeInUtc - departureTimeInUtc).TotalHours;
                }
                
                return 0;
            }
        }

        /// <summary>
        /// In Miles
        /// </summary>
        public int FlightLengthMiles { get; set; }
        public AircraftCabinEnum CabinTypeValue { get; set; } // booking sector cabin type
        public DateTime CheckInDate { get; set; }
        public CheckInEligibilityModel[] CheckInEligibility { get; set; }
        public OperationalTimesModel OperationalTimes { get; set; }
        /// <summary>
        /// The operational best departure (actual, then estimated, then scheduled) wins when
        /// present; otherwise the stored DepartureDate is used.
        /// </summary>
        public DateTime DepartureBest => OperationalTimes == null || !OperationalTimes.DepartureBest.HasValue ? DepartureDate : OperationalTimes.DepartureBest.Value;
        /// <summary>
        /// Same fallback for arrival, ending at the stored ArrivalDate.
        /// </summary>
        public DateTime ArrivalBest => OperationalTimes == null || !OperationalTimes.ArrivalBest.HasValue ? ArrivalDate : OperationalTimes.ArrivalBest.Value;
        public string AircraftType { get; set; }
        public string AircraftTypeOriginal { get; set; } // AircraftType backup if code must be changed for UI. Fill only if AircraftType changed.
        public AircraftTransportType TransportType { get; set; }
        public bool AllowedBaggageKnown { get; set; }
        public string BaggageAllowType { get; set; }
        public BaggageAllowanceType BaggageAllowTypeValue { get; set; }
        public int BaggageAllowUnits { get; set; }
        public string FareBasis { get; set; }
        public string SectorId { get; set; }
        public string VirtualSectorId { get; set; }
        public string Status { get; set; }
        public SectorStatusTypeEnum SectorStatus { get; set; }
        public bool IsScheduleChange { get; set; }
        public bool IsReviewNotify { get; set; }
        public string Seats { get; set; }
        public bool ChangeOfGauge { get; set; }

        public AuxiliaryBaggageInfoModel AuxiliaryBaggageInfo { get; set; }
        
        /// <summary>
        /// Only for sync in booking process
        /// </summary>
        public bool Deactivated { get; set; } 
        #endregion
    }

    /// <summary>
    /// One stop of a sector: its location, airport, duration in hours, and the arrival and
    /// departure times there.
    /// </summary>
    public class StopInfoModel
    {
        public GeoLocationModel GeoLocation { get; set; }
        public string Airport { get; set; }
        public double DurationHours { get; set; }

        public DateTime DepartureDate { get; set; }

        public DateTime ArrivalDate { get; set; }
    }
        
    /// <summary>
    /// Lets sector lists be compared or de-duplicated by carrier and aircraft type.
    /// </summary>
    public class SectorCarrierAircraftComparer : IEqualityComparer<ItineraryDetailsInnerSectorModel>
    {
        /// <summary>
        /// Uses the operating carrier id when it is not null, else the marketing id. Because ??
        /// only replaces null, an empty operating id is compared as empty. Both parts ignore case.
        /// </summary>
        public bool Equals(ItineraryDetailsInnerSectorModel x, ItineraryDetailsInnerSectorModel y)
        {
            return (x.OperatingCarrierId ?? x.MarketingCarrierId).Equals(y.OperatingCarrierId ?? y.MarketingCarrierId, StringComparison.OrdinalIgnoreCase) &&
                x.AircraftType.Equals(y.AircraftType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hashes the carrier id and aircraft type joined into one string.
        /// </summary>
        public int GetHashCode(ItineraryDetailsInnerSectorModel obj)
        {
            return string.Format("{0}{1}", (obj.OperatingCarrierId ?? obj.MarketingCarrierId), obj.AircraftType).GetHashCode();
        }
    }
}
