/*
 * Models one flight sector of an order's air itinerary and works out its live state from the
 * scheduled dates, optional operational times and each airport's UTC offset. Scheduled and "best"
 * dates are local to their airport, and their UTC forms subtract that airport's TimeOffsetHrs.
 * When OperationalTimes supplies UTC values directly, those values take precedence. The phase
 * checks (check-in, go to gate, en route, landed) and the delay checks feed GetPossibleStatuses,
 * which combines them with the Status code into the flag set read through ActualStatuses.
 * Signatures and the two Equals overloads match sectors on airport codes, carrier id and flight
 * number.
 */
using System;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.States;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	/// <summary>
	/// The part of the air for the order.
	/// </summary>
    public sealed class OrderAirItinerarySectorViewModel : IEquatable<OrderAirItinerarySectorViewModel>, IEquatable<ItineraryDetailsInnerSectorModel>
    {
        /// <summary>
        /// Kept out of JSON; the constructor sets it to a before-departure state bound to this
        /// sector.
        /// </summary>
        [JsonIgnore]
        internal States.State State;

        /// <summary>
        /// Recomputed from the current clock on every read, so it is neither stored nor serialized
        /// and can change between two reads.
        /// </summary>
        [JsonIgnore]
        public FlightStatusTypeEnum ActualStatuses => GetPossibleStatuses();

        public FlightStatusTypeEnum LocalApprovedChanges { get; set; }

        public OrderAirItinerarySectorViewModel()
        {
            State = new BeforeDepartureState(this);
        }

        public string SectorId { get; set; }

        public string SectorVirtualId { get; set; }

        public int SectorIndex { get; set; }

        public string Status { get; set; }

        public SectorStatusTypeEnum SectorStatus { get; set; }

        public string AircraftType { get; set; }

        public string MarketingCarrier { get; set; }

        public string MarketingCarrierId { get; set; }

		/// <summary>
		/// The airline code that operates the flight. Note that marketing airlines code may operates the flight for the other airline.
		/// </summary>
        public string OperatingCarrier { get; set; }

        public string OperatingCarrierId { get; set; }

        public string MarketingFlightNumber { get; set; }

        public string OperatingFlightNumber { get; set; }

        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// Local time at the departure airport: the operational best departure when it has a value,
        /// otherwise the scheduled DepartureDate.
        /// </summary>
        [JsonIgnore]
        public DateTime DepartureDateBest
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.DepartureBest.HasValue)
                {
                    return OperationalTimes.DepartureBest.Value;
                }

                return DepartureDate;
            }
        }

        public GeoLocationAirportModel DepartureLocation { get; set; }

        public string DepartureGate { get; set; }

        public string DepartureTerminal { get; set; }

        public DateTime ArrivalDate { get; set; }

        /// <summary>
        /// Arrival counterpart of DepartureDateBest, in the arrival airport's local time.
        /// </summary>
        [JsonIgnore]
        public DateTime ArrivalDateBest
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.ArrivalBest.HasValue)
                {
                    return OperationalTimes.ArrivalBest.Value;
                }

                return ArrivalDate;
            }
        }

        public GeoLocationAirportModel ArrivalLocation { get; set; }

        public string ArrivalGate { get; set; }

        public string ArrivalTerminal { get; set; }

        public double GroundDurationHours { get; set; }

		/// <summary>
		/// The duration of flight in hours.
		/// </summary>
        public double FlightDurationHours { get; set; }

	    /// <summary>
	    /// The cabin of the flight (first, business, etc).
	    /// </summary>
		public AircraftCabinEnum FlightCabinType { get; set; }

		/// <summary>
		/// Free standard checked baggage.
		/// </summary>
	    public string Baggage { get; set; }

		/// <summary>
		///  Free standard seat.
		/// </summary>
	    public string Seats { get; set; }

        public OperationalTimesModel OperationalTimes { get; set; }

        public bool IsDomestic { get; set; }

        public bool IsAirportChangeRequired { get; set; }

        public bool IsNotLastSector { get; set; }

        public bool IsHighPriorityScheduleChange { get; set; }

        public AmadeusChangeTypeEnum AmadeusChangeType { get; set; }

        public AmadeusChangeTypeEnum AcknowledgedAmadeusChangeType { get; set; }

        public bool IsViewed { get; set; }

        public bool IsReviewNotify { get; set; }

        /// <summary>
        /// <see cref="OrderAirItinerarySectorViewModelAdapter.IsStopSector"/>
        /// </summary>
        public bool IsStopSector { get; set; }

        public bool IsFallbackNotificationShown { get; set; }

        /// <summary>
        /// A flag which defines if amenity info was successfully loaded for the specified sector.
        /// </summary>
        public bool AllowedBaggageKnown { get; set; }

        public string BaggageAllowType { get; set; }

        public BaggageAllowanceType BaggageAllowTypeValue { get; set; }

        public int BaggageAllowUnits { get; set; }

        public string FareOwnerCarrierID { get; set; }

        public AmenitiesViewModel<AmenityViewModel> Amenities { get; set; }

        public bool IsAuxiliaryBaggageInfoAvailable { get; set; }

        public bool Deactivated { get; set; }

		/// <summary>
		/// Converts the <see cref="FlightCabinType"/> to the correct representation.
		/// </summary>
        [JsonIgnore]
		public string CabinTypeString
        {
            get
            {
                switch(FlightCabinType)
                {
                    case AircraftCabinEnum.FirstClass:
                        return AppStrings.FlightCabinType_First;

                    case AircraftCabinEnum.BusinessClass:
                        return AppStrings.FlightCabinType_Business;

                    case AircraftCabinEnum.EconomyClass:
                        return AppStrings.FlightCabinType_Economy;

                    case AircraftCabinEnum.PremimumEconomyClass:
                        return AppStrings.FlightCabinType_PremiumEconomy;

                    // Any other cabin value, including an unset one, maps to the unknown-cabin
                    // string.
                    default:
                        return AppStrings.FlightCabinType_Unknown;
                }
            }
        }

		/// <summary>
		/// Returns the route title.
		/// <example>
		/// Los Angeles Intl. Airport (LAX) - Maya B.-Heydar Int. Airport (AZD)
		/// </example>
		/// </summary>
        [JsonIgnore]
        public string RouteTitle => $"{DepartureLocation.ShortName} ({DepartureLocation.LocationID}) - {ArrivalLocation.ShortName} ({ArrivalLocation.LocationID})";

		/// <summary>
		/// A short version of <see cref="RouteTitle"/>.
		/// </summary>
        [JsonIgnore]
        public string RouteTitleShort => $"{DepartureLocation.LocationID} - {ArrivalLocation.LocationID}";

		/// <summary>
		/// Flight number in format: YK 898
		/// </summary>
        [JsonIgnore]
        public string FlightNumber => $"{MarketingCarrierId} {MarketingFlightNumber}";

        /// <summary>
        /// Elapsed share of the flight: the duration minus the time left until the local best
        /// arrival (with now shifted into arrival local time), divided by the duration, times 100
        /// and truncated. A 4-hour flight with 1 hour left gives (4 - 1) / 4 * 100 = 75. The value
        /// isn't clamped, so it is negative before departure and above 100 after arrival.
        /// </summary>
        [JsonIgnore]
        public int PercentOfProgress => (int)(((TimeSpan.FromHours(FlightDurationHours).TotalSeconds - (ArrivalDateBest - DateTime.UtcNow.AddHours(ArrivalLocation.TimeOffsetHrs)).TotalSeconds) / TimeSpan.FromHours(FlightDurationHours).TotalSeconds) * 100);

        /// <summary>
        /// Time left until departure, which turns negative once departure has passed. The
        /// operational UTC value is used when it is set. Otherwise the local best departure is
        /// compared with now moved into departure local time: a 14:00 departure at offset +2 with
        /// 10:30 UTC now gives 14:00 - 12:30 = 1h30.
        /// </summary>
        [JsonIgnore]
        public TimeSpan DepartureIn
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.DepartureBestUtc.IsNotNullOrDefaultDate())
                {
                    return OperationalTimes.DepartureBestUtc.Value - DateTime.UtcNow;
                }

                return DepartureDateBest - DateTime.UtcNow.AddHours(DepartureLocation.TimeOffsetHrs);
            }
        }

        /// <summary>
        /// Same calculation as DepartureIn, but for the arrival and using the arrival airport's
        /// offset.
        /// </summary>
        [JsonIgnore]
        public TimeSpan LandingIn
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.ArrivalBestUtc.IsNotNullOrDefaultDate())
                {
                    return OperationalTimes.ArrivalBestUtc.Value - DateTime.UtcNow;
                }

                return ArrivalDateBest - DateTime.UtcNow.AddHours(ArrivalLocation.TimeOffsetHrs);
            }
        }

        /// <summary>
        /// Opposite sign to LandingIn, so it is positive once the arrival time has passed; it reads
        /// SystemTime.UtcNow rather than DateTime.UtcNow.
        /// </summary>
        [JsonIgnore]
        public TimeSpan TimeAfterLanding
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.ArrivalBestUtc.IsNotNullOrDefaultDate())
                {
                    return SystemTime.UtcNow - OperationalTimes.ArrivalBestUtc.Value;
                }

                return SystemTime.UtcNow.AddHours(ArrivalLocation.TimeOffsetHrs) - ArrivalDateBest;
            }
        }

        /// <summary>
        /// True only when the best UTC arrival lies from now up to, but not including, ten days
        /// ahead and the sector is neither cancelled nor landed. A missing arrival yields the
        /// default DateTime, which gives a large negative day count and so false.
        /// </summary>
        [JsonIgnore]
        public bool IsNeedWeather =>
            (ArrivalDateBestUtc - DateTime.UtcNow).TotalDays is var daysForArrival && daysForArrival >= 0 && daysForArrival < 10 && !IsCancelled && !GetIsLanded(out _);

        /// <summary>
        /// Zero or negative hours give TimeSpan.Zero instead of a negative span.
        /// </summary>
        [JsonIgnore]
        public TimeSpan FlightDuration
        {
            get
            {
                if (FlightDurationHours <= 0)
                {
                    return TimeSpan.Zero;
                }

                return TimeSpan.FromHours(FlightDurationHours);
            }
        }

        /// <summary>
        /// The four delay and advance checks compare each best-known time with its scheduled one
        /// through the date extensions, all using the same AllowedDelayPeriod; departure and
        /// arrival are judged separately.
        /// </summary>
        [JsonIgnore]
        public bool IsDelayed
        {
            get
            {
                return DepartureDateBest.IsDelay(DepartureDate, GlobalConstants.FlightSpecific.AllowedDelayPeriod);
            }
        }

        [JsonIgnore]
        public bool IsAdvance
        {
            get
            {
                return DepartureDateBest.IsAdvanced(DepartureDate, GlobalConstants.FlightSpecific.AllowedDelayPeriod);
            }
        }

        [JsonIgnore]
        public bool IsArrivalDelayed
        {
            get
            {
                return ArrivalDateBest.IsDelay(ArrivalDate, GlobalConstants.FlightSpecific.AllowedDelayPeriod);
            }
        }

        [JsonIgnore]
        public bool IsArrivalAdvance
        {
            get
            {
                return ArrivalDateBest.IsAdvanced(ArrivalDate, GlobalConstants.FlightSpecific.AllowedDelayPeriod);
            }
        }

        /// <summary>
        /// The check-in window ends at departure (the operational best if set, else
        /// DepartureDateBest) and starts a domestic or international check-in period earlier. It is
        /// compared with now in departure local time, with the start included and the departure
        /// excluded. With a 2-hour period and a 14:00 departure, it is true from 12:00 until just
        /// before 14:00.
        /// </summary>
        [JsonIgnore]
        public bool IsCheckInTime =>
            ((OperationalTimes != null && OperationalTimes.DepartureBest.IsNotNullOrDefaultDate()
                ? OperationalTimes.DepartureBest.Value
                : DepartureDateBest) is var departureTimeAfterPlan && (IsDomestic ? departureTimeAfterPlan.AddHours(-GlobalConstants.FlightSpecific.DomesticFlightCheckinPeriod) : departureTimeAfterPlan.AddHours(-GlobalConstants.FlightSpecific.InternationalFlightCheckinPeriod)) is var checkInStart) && DateTime.UtcNow.AddHours(DepartureLocation.TimeOffsetHrs) >= checkInStart && DateTime.UtcNow.AddHours(DepartureLocation.TimeOffsetHrs) < departureTimeAfterPlan;

        /// <summary>
        /// True when departure is at most GoToGateTimePeriod ahead and not yet passed, with both
        /// ends included, measured in departure local time.
        /// </summary>
        [JsonIgnore]
        public bool IsGoToGate
        {
            get
            {
                DateTime? departureTimeAfterPlan = OperationalTimes != null && OperationalTimes.DepartureBest.IsNotNullOrDefaultDate() ? OperationalTimes.DepartureBest : DepartureDateBest;
                TimeSpan? result = departureTimeAfterPlan - DateTime.UtcNow.AddHours(DepartureLocation.TimeOffsetHrs);
                return result <= GlobalConstants.FlightSpecific.GoToGateTimePeriod && result >= TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Actual data is checked first: Status "A", or an actual departure (UTC, or local at the
        /// departure airport) already passed while the best UTC arrival is still ahead. Either case
        /// sets estimated to false. Otherwise estimated is true, and the result is whether now lies
        /// from the best UTC departure up to, but not including, the best UTC arrival. Status must
        /// not be null here, because ToUpper is called on it.
        /// </summary>
        public bool GetIsEnRoute(out bool estimated)
        {
            // Read once because each access of the property re-runs its operational-or-scheduled
            // fallback.
            var arrivalDateBestUtc = ArrivalDateBestUtc;

            if (Status.ToUpper().Equals("A") || (OperationalTimes != null && OperationalTimes.ActualDepartureUtc.IsNotNullOrDefaultDate() && OperationalTimes.ActualDepartureUtc.Value <= SystemTime.UtcNow &&
                                                 SystemTime.UtcNow < arrivalDateBestUtc) || (OperationalTimes != null && OperationalTimes.ActualDeparture.IsNotNullOrDefaultDate() &&
                                                                                             OperationalTimes.ActualDeparture.Value <= SystemTime.UtcNow.AddHours(DepartureLocation.TimeOffsetHrs) && SystemTime.UtcNow <
                                                                                             arrivalDateBestUtc))
            {
                estimated = false;
                return true;
            }

            estimated = true;
            return DepartureDateBestUtc <= SystemTime.UtcNow && SystemTime.UtcNow < arrivalDateBestUtc;
        }

        /// <summary>
        /// True while the best local arrival is at or after now in arrival local time.
        /// </summary>
        [JsonIgnore]
        public bool IsNotFinished
        {
            get
            {
                return ArrivalDateBest >= DateTime.UtcNow.AddHours(ArrivalLocation.TimeOffsetHrs);
            }
        }

        /// <summary>
        /// Follows the same pattern as GetIsEnRoute. Status "L", or an actual arrival (UTC or
        /// arrival-local) already reached, gives a non-estimated landing. Otherwise the landing is
        /// estimated from the best UTC arrival having passed, so a missing arrival date (the
        /// default DateTime) counts as landed.
        /// </summary>
        public bool GetIsLanded(out bool estimated)
        {
            if (Status.ToUpper().Equals("L") || (OperationalTimes != null && OperationalTimes.ActualArrivalUtc.IsNotNullOrDefaultDate() && OperationalTimes.ActualArrivalUtc.Value <= SystemTime.UtcNow) ||
                (OperationalTimes != null && OperationalTimes.ActualArrival.IsNotNullOrDefaultDate() && OperationalTimes.ActualArrival.Value <= SystemTime.UtcNow.AddHours(ArrivalLocation.TimeOffsetHrs)))
			{
				estimated = false;
				return true;
			}

			estimated = true;
            return ArrivalDateBestUtc <= SystemTime.UtcNow;
        }

        [JsonIgnore]
        public bool IsCancelled
        {
            get
            {
                // Cancelled by a case-insensitive "C" status, by any SectorStatus that includes
                // the X flag, or by deactivation.
                return string.Equals(Status, "C", StringComparison.OrdinalIgnoreCase) || SectorStatus.HasFlag(SectorStatusTypeEnum.X) || Deactivated;
            }
        }

        /// <summary>
        /// Uses the operational UTC value if set. Otherwise it takes the local best departure minus
        /// the airport offset, so 10:00 local at +3 gives 07:00 UTC. A default local date stays
        /// default, which also keeps AddHours from going below DateTime.MinValue when the offset is
        /// positive.
        /// </summary>
        [JsonIgnore]
        public DateTime DepartureDateBestUtc
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.DepartureBestUtc.IsNotNullOrDefaultDate())
                {
                    return OperationalTimes.DepartureBestUtc.Value;
                }

                return DepartureDateBest.IsNotDefaultDate() ? DepartureDateBest.AddHours(-DepartureLocation.TimeOffsetHrs) : default;
            }
        }

        /// <summary>
        /// Arrival counterpart of DepartureDateBestUtc, using the arrival airport's offset.
        /// </summary>
        [JsonIgnore]
        public DateTime ArrivalDateBestUtc
        {
            get
            {
                if (OperationalTimes != null && OperationalTimes.ArrivalBestUtc.IsNotNullOrDefaultDate())
                {
                    return OperationalTimes.ArrivalBestUtc.Value;
                }

                return ArrivalDateBest.IsNotDefaultDate() ? ArrivalDateBest.AddHours(-ArrivalLocation.TimeOffsetHrs) : default;
            }
        }

        /// <summary>
        /// True when the DelayedFor extension, measuring the best arrival against the scheduled
        /// one, reaches delayedTime; the departure version follows.
        /// </summary>
        public bool IsArrivalDelayedFor(TimeSpan delayedTime) => ArrivalDateBest.DelayedFor(ArrivalDate) >= delayedTime;

        public bool IsDepartureDelayedFor(TimeSpan delayedTime) => DepartureDateBest.DelayedFor(DepartureDate) >= delayedTime;

        /// <summary>
        /// Schedule change and cancellation flags are added independently. The phase flags exclude
        /// each other and are tried in order: landed, en route, go to gate (skipped for stop
        /// sectors), then check-in (first sector only). A departure delay excludes a departure
        /// advance, and likewise for arrival. The Status code then adds one more flag.
        /// </summary>
        private FlightStatusTypeEnum GetPossibleStatuses()
        {
            var result = FlightStatusTypeEnum.None;

            if (IsHighPriorityScheduleChange)
            {
                result |= FlightStatusTypeEnum.ScheduleChange;
            }

            if (SectorStatus == SectorStatusTypeEnum.X || Deactivated)
            {
                result |= FlightStatusTypeEnum.Canceled;
            }

            if (GetIsLanded(out var isLandedEstimated))
			{
				result |= isLandedEstimated ? FlightStatusTypeEnum.LandedEst : FlightStatusTypeEnum.Landed;
			}
			else if (GetIsEnRoute(out var isEnRouteEstimated))
			{
				result |= isEnRouteEstimated ? FlightStatusTypeEnum.EnRouteEst : FlightStatusTypeEnum.EnRoute;
			}
            else if (!IsStopSector && IsGoToGate)
            {
                result |= FlightStatusTypeEnum.GoToGate;
            }
            else if (SectorIndex == 0 && IsCheckInTime)
            {
                result |= FlightStatusTypeEnum.CheckIn;
            }

            if (IsDelayed)
            {
                result |= FlightStatusTypeEnum.DepartureDelay;
            }
            else if (IsAdvance)
            {
                result |= FlightStatusTypeEnum.DepartureAdvance;
            }

            if (IsArrivalDelayed)
            {
                result |= FlightStatusTypeEnum.ArrivalDelay;
            }
            else if (IsArrivalAdvance)
            {
                result |= FlightStatusTypeEnum.ArrivalAdvance;
            }

            // Empty and unrecognized codes both add Scheduled, so Scheduled can appear together
            // with a phase flag such as Landed.
            switch (Status.ToUpper())
            {
                case "":
                    result |= FlightStatusTypeEnum.Scheduled;
                    break;
                case "C":
                    result |= FlightStatusTypeEnum.Canceled;
                    break;
                case "D":
                    result |= FlightStatusTypeEnum.Diverted;
                    break;
                case "DN":
                    result |= FlightStatusTypeEnum.DataSourceNeeded;
                    break;
                case "NO":
                    result |= FlightStatusTypeEnum.NotOperational;
                    break;
                case "R":
                    result |= FlightStatusTypeEnum.Redirected;
                    break;
                default:
                    result |= FlightStatusTypeEnum.Scheduled;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Joins departure code, arrival code, carrier id and flight number with no separator, so
        /// "LAX" + "AZD" + "YK" + "898" gives "LAXAZDYK898"; a null location adds an empty string.
        /// </summary>
        public string GetSignature() => DepartureLocation?.LocationID + ArrivalLocation?.LocationID + MarketingCarrierId + MarketingFlightNumber;

        /// <summary>
        /// Builds the same key from the server-side sector model so the two kinds can be matched; a
        /// null input gives an empty string.
        /// </summary>
        public static string GetSignature(ItineraryDetailsInnerSectorModel other)
        {
            if (other == null)
            {
                return string.Empty;
            }

            return other.DepartureLocation?.LocationID + other.ArrivalLocation?.LocationID + other.MarketingCarrierId + other.MarketingFlightNumber;
        }

        /// <summary>
        /// Sharing is allowed only for a sector that is not cancelled, has not landed (actual or
        /// estimated), and has IsNotLastSector false.
        /// </summary>
        internal bool CanShare() => !IsCancelled && !GetIsLanded(out _) && !IsNotLastSector;
        
	    /// <summary>
	    /// Returns false when other or either of its locations is null. Otherwise it matches
	    /// case-insensitively on departure code, carrier id and flight number, and the arrival code
	    /// is not compared.
	    /// </summary>
	    public bool Equals(OrderAirItinerarySectorViewModel other)
	    {
            if (other?.DepartureLocation is null || other.ArrivalLocation is null)
                return false;

			return string.Equals(DepartureLocation?.LocationID, other.DepartureLocation.LocationID, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(MarketingCarrierId, other.MarketingCarrierId, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(MarketingFlightNumber, other.MarketingFlightNumber, StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// Applies the same null rule as the other overload but also compares the arrival code.
        /// </summary>
        public bool Equals(ItineraryDetailsInnerSectorModel other)
        {
            if (other?.DepartureLocation is null || other.ArrivalLocation is null)
                return false;

            return string.Equals(DepartureLocation?.LocationID, other.DepartureLocation.LocationID, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(ArrivalLocation?.LocationID, other.ArrivalLocation.LocationID, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(MarketingCarrierId, other.MarketingCarrierId, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(MarketingFlightNumber, other.MarketingFlightNumber, StringComparison.OrdinalIgnoreCase);
        }
    }
}
