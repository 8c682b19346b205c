/*
 * Checks a flight search model and reports every problem found as combined
 * SearchModelValidationResult flags. It starts from Success, and each check ORs in its own flags.
 * ValidateFlights runs the location, date and passenger checks in turn. The date checks share a
 * validity flag: once an earlier failure clears it, the later arrival estimate does not run on bad
 * dates. Arrival estimates use the distance between locations, an assumed speed and, for dates
 * without a time, an inferred departure hour; they drive both the local date checks and short-stay
 * detection. Passenger rules are parsed from an XML constant of logical expressions on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Utils.LogicalExpressions;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    public class SearchModelValidator : ISearchModelValidator
    {
        #region Static Fields

        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so this is midnight of 1 January 0001, the
        /// value an unselected date holds.
        /// </summary>
        protected static readonly DateTime DefaultDateTime = new DateTime().Date;

        #endregion Static Fields

        #region Properties

        protected ITicketingDateProvider TicketingDateProvider { get; }

        /// <summary>
        /// Max available departure date
        /// </summary>
        protected static DateTime MaxFutureDate
        {
            // Recomputed on every read from the current UTC clock plus the configured server time
            // offset, then moved 331 days ahead; the time of day is kept, not cut to midnight.
            get
            {
                var departureMaxDate = DateTime.UtcNow;
                departureMaxDate = departureMaxDate.Add(GlobalConstants.Api.DefaultServerTimeOffset);
                return departureMaxDate
                    .AddDays(331);
            }
        }

        #endregion Properties

        #region Constructors

        public SearchModelValidator(ITicketingDateProvider ticketingDateProvider)
        {
            TicketingDateProvider = ticketingDateProvider;
        }

        #endregion Constructors

        #region Methods

        public virtual SearchModelValidationResult ValidateFlights(SearchModel model)
        {
            SearchModelValidationResult result = SearchModelValidationResult.Success;

            // The three results are ORed together, so problems from all checks are reported at
            // once; ValidateOriginAndDestination throws when there are no legs, which ends the
            // whole call.
            result |= ValidateOriginAndDestination(model);
            result |= ValidateDepartureAndReturnDates(model);
            result |= ValidatePassengers(model);

            return result;
        }

        public virtual SearchModelValidationResult ValidateOriginAndDestination(SearchModel model)
        {
            SearchModelValidationResult result = SearchModelValidationResult.Success;

            // A missing or empty leg list throws instead of returning a flag.
            if(model.Flights?.Legs == null || model.Flights.Legs.Count == 0)
            {
                throw new InvalidOperationException("There are no selected flights.");
            }

            var checkedOrigins = new HashSet<string>();
            var checkedDestinations = new HashSet<string>();

            for(int i = 0; i < model.Flights.Legs.Count; i++)
            {
                var currentFlight  = model.Flights.Legs[i];
                var previousFlight = i > 0 ? model.Flights.Legs[i - 1] : null;

                if(IsLocationInvalid(currentFlight.Origin))
                {
                    result |= SearchModelValidationResult.InvalidOrigin;
                }

                if(IsLocationInvalid(currentFlight.Destination))
                {
                    result |= SearchModelValidationResult.InvalidDestination;
                }

                // A missing origin or destination stops the loop, so later legs are not checked.
                // It also guarantees that any previous leg used below has both ends set.
                if(currentFlight.Origin == null || currentFlight.Destination == null)
                {
                    break;
                }

                // Origin and destination count as the same place when either their location ids or
                // their metro ids match; each id pair is compared only when both sides are set.
                if((currentFlight.Origin.LocationID != null && 
                   currentFlight.Destination.LocationID != null && 
                   currentFlight.Origin.LocationID.Equals(currentFlight.Destination.LocationID)) ||
                   (currentFlight.Origin.MetroID != null &&
                   currentFlight.Destination.MetroID != null &&
                   currentFlight.Origin.MetroID.Equals(currentFlight.Destination.MetroID)))
                {
                    result |= SearchModelValidationResult.OriginAndDestinationAreTheSame;
                }

                // A repeated origin is flagged only when this leg does not start where the
                // previous one ended. Example: A→B, C→D, A→E flags the third leg, while A→B, B→A
                // does not. A flagged metro is not added again, and a null metro is never added.
                if(previousFlight != null && previousFlight.Destination.MetroID != currentFlight.Origin.MetroID &&
                    checkedOrigins.Contains(currentFlight.Origin.MetroID))
                {
                    result |= SearchModelValidationResult.DuplicateOrigin;
                }
                else if(currentFlight.Origin.MetroID != null)
                {
                    checkedOrigins.Add(currentFlight.Origin.MetroID);
                }

                // Destinations mirror this rule: a repeat is ignored when it equals the previous
                // leg's origin, so the second leg of A→B, B→A passes.
                if(previousFlight != null && previousFlight.Origin.MetroID != currentFlight.Destination.MetroID &&
                   checkedDestinations.Contains(currentFlight.Destination.MetroID))
                {
                    result |= SearchModelValidationResult.DuplicateDestination;
                }
                else if(currentFlight.Destination.MetroID != null)
                {
                    checkedDestinations.Add(currentFlight.Destination.MetroID);
                }
            }

            return result;
        }

        /// <summary>
        /// check dates, skipping legs whose departure date is not selected yet
        /// </summary>
        public virtual SearchModelValidationResult ValidateDatesNonStrict(SearchModel model)
        {
            var result = SearchModelValidationResult.Success;

            var isTravelDatesValid = true;

            // Follows the same steps as ValidateDepartureAndReturnDates, except that unselected
            // dates are skipped in the too-early check and round-trip checks run only once every
            // leg has a date.
            result |= CheckDepartureInFuture(model, ref isTravelDatesValid);
            result |= CheckTooEarlyDepartureNonStrict(model, ref isTravelDatesValid);

            if(model.Flights.TripType == TripType.RoundTrip)
            {
                // The round-trip check estimates arrival from the departure date, and that
                // estimate throws on DateTime.MinValue, so both dates must be chosen first.
                var isValidDepDate = model.Flights.Legs.All(l => l.DepartureDate != default(DateTime));
                if (isValidDepDate)
                    result |= ValidateRoundTripDates(model, isTravelDatesValid);
                return result;
            }

            result |= ValidateMultiCityDates(model, isTravelDatesValid);

            return result;
        }

        public virtual SearchModelValidationResult ValidateDepartureAndReturnDates(SearchModel model)
        {
            var result = SearchModelValidationResult.Success;

            var isTravelDatesValid = true;

            // Each of these checks stops at the first offending leg and clears isTravelDatesValid,
            // which then holds back the arrival estimate in the round-trip or multi-city step.
            result |= CheckDepartureInFuture(model, ref isTravelDatesValid);
            result |= CheckTooEarlyDeparture(model, ref isTravelDatesValid);

            if(model.Flights.TripType == TripType.RoundTrip)
            {
                // Round trips return here; every other trip type, one-way included, goes through
                // the pairwise multi-city check, which adds nothing for a single leg.
                result |= ValidateRoundTripDates(model, isTravelDatesValid);
                return result;
            }

            result |= ValidateMultiCityDates(model, isTravelDatesValid);

           return result;
           
        }

        public virtual SearchModelValidationResult ValidatePassengers(SearchModel model)
        {
            var result = SearchModelValidationResult.Success;

            // A total of zero or less flags that no passengers were chosen; the rule checks below
            // still run.
            if (model.Adults + model.Children + model.Infants <= 0)
            {
                result |= SearchModelValidationResult.PassengersNotSelected;
            }

            var xmlAllRestrictions = new XmlDocument();
            // Only element children of the root are used, and each is expected to carry a
            // LogicalExpression child.
            xmlAllRestrictions.LoadXml(GlobalConstants.Search.PassengerTypeRestrictions);

            var allRestrictions = new List<LogicalExpressionEvaluator>();
            foreach(XmlNode node in xmlAllRestrictions.DocumentElement.ChildNodes)
            {
                if(node.NodeType == XmlNodeType.Element)
                {
                    allRestrictions.Add(new LogicalExpressionEvaluator(node["LogicalExpression"]));
                }
            }

            foreach(var curRestriction in allRestrictions)
            {
                var importedVars = curRestriction.ImportedQuantities;

                // Each imported quantity name is filled from the model by GetPassengerCount; names
                // it does not know get 0.
                for(var i = 0; i < importedVars.Count; i++)
                {
                    var key = importedVars.Keys.ElementAt(i);
                    importedVars[key] = GetPassengerCount(key, model);
                }

                string resultExpression = curRestriction.GetResult();
                // A result starting with errMsg: names a flag. The rest is parsed as a
                // SearchModelValidationResult member name, and Enum.Parse throws if it matches
                // none. Any other result, null included, adds nothing.
                if (resultExpression != null && resultExpression.StartsWith("errMsg:", StringComparison.Ordinal))
                {
                    result |= (SearchModelValidationResult)System.Enum.Parse(typeof(SearchModelValidationResult), resultExpression.Substring("errMsg:".Length));
                }
            }

            return result;
        }

        public virtual bool IsShortStaySuspect(SearchModel model, out List<GeoLocationModel> geoLocShortStayList, out List<double> shortStayEstimateHrsList)
        {
            // Both lists are always created, so callers get empty lists rather than null when
            // nothing is found; for multi-city they hold one entry per flagged stop, in leg order.
            geoLocShortStayList     = new List<GeoLocationModel>();
            shortStayEstimateHrsList = new List<double>();

            switch(model.Flights.TripType)
            {
                case TripType.OneWay:
                    {
                        return false;
                    }
                case TripType.RoundTrip:
                    {
                        // Round trips compare the outbound arrival with the return departure and
                        // need at least two legs.
                        var firstLeg = model.Flights.Legs[0];
                        var lastLeg  = model.Flights.Legs[1];

                        if(IsShortStaySuspect(firstLeg, lastLeg.DepartureDate, out var geoLocShortStay,
                            out double shortStayEstimateHrs))
                        {
                            geoLocShortStayList.Add(geoLocShortStay);
                            shortStayEstimateHrsList.Add(shortStayEstimateHrs);
                            return true;
                        }

                        break;
                    }
                case TripType.MultiCity:
                    {
                        var result = false;

                        // Every consecutive pair is checked and all hits are collected; the loop
                        // does not stop at the first.
                        for(var i = 0; i < model.Flights.Legs.Count - 1; ++i)
                        {
                            var currentFlight  = model.Flights.Legs[i];
                            var follwingFlight = model.Flights.Legs[i + 1];

                            if(IsShortStaySuspect(currentFlight, follwingFlight.DepartureDate,
                                out var geoLocShortStay, out double shortStayEstimateHrs))
                            {
                                geoLocShortStayList.Add(geoLocShortStay);
                                shortStayEstimateHrsList.Add(shortStayEstimateHrs);
                                result = true;
                            }
                        }

                        return result;
                    }
            }

            // Trip types not handled above, and round trips that pass, end here as not suspect.
            return false;
        }

        protected static bool IsShortStaySuspect(LegSearchModel leg, DateTime returnDate,
            out GeoLocationModel geoLocShortStay, out double shortStayEstimateHrs)
        {
            // The stay runs from this leg's estimated arrival to the next leg's departure date;
            // the estimate throws for null locations or a MinValue departure date.
            var arrivalDate = GetApproximateCheckIn(leg.Origin, leg.Destination, leg.DepartureDate);
            return IsShortStaySuspect(leg.Origin, leg.Destination, arrivalDate, returnDate, out geoLocShortStay,
                    out shortStayEstimateHrs);
        }

        private static bool IsLocationInvalid(GeoLocationModel location) =>
            string.IsNullOrEmpty(location?.LocationID) && string.IsNullOrEmpty(location?.MetroID);

        private static bool IsShortStaySuspect(GeoLocationModel departureLocation, GeoLocationModel arrivalLocation,
            DateTime arrivalDateTime, DateTime nextFlightDateTime,
            out GeoLocationModel geoLocShortStay, out double shortStayDurationHrs)
        {
            geoLocShortStay       = null;
            shortStayDurationHrs = double.MinValue;

            var dtSpan = nextFlightDateTime - arrivalDateTime;
            var flightDurHrs = dtSpan.TotalHours;

            // Any gap of 24 hours or less is suspect, zero or negative gaps included. Example:
            // arrival 18:00 Monday and next flight 10:00 Tuesday give 16 hours and are flagged.
            if(flightDurHrs <= 24)
            {
                geoLocShortStay       = arrivalLocation;
                shortStayDurationHrs = flightDurHrs;
                return true;
            }

            // intercontinental  flight
            if(flightDurHrs <= 48 && !GeoLocationModel.IsDomestic(departureLocation, arrivalLocation) && 
               GeoLocationModel.DistanceKm(departureLocation, arrivalLocation) >= 3000)
            {
                // Reached only for gaps over 24 and up to 48 hours on non-domestic routes of 3000
                // km or more. Example: a 40-hour gap on such a route is flagged, while the same
                // gap on a domestic route is not.
                shortStayDurationHrs = flightDurHrs;
                geoLocShortStay       = arrivalLocation;
                return true;
            }

            // A longer gap, or a 24–48 hour gap on a shorter or domestic route, is not suspect;
            // the outputs stay null and double.MinValue.
            return false;
        }

        /// <summary>
        /// Only the date part is compared, so any time on 1 January 0001 counts as unselected.
        /// </summary>
        protected static bool IsDefaultValue(DateTime d) => d.Date == DefaultDateTime;

        private static int GetPassengerCount(string key, SearchModel model)
        {
            // Keys are matched after trimming and lowercasing, so " CNT_Adult " reads Adults.
            switch(key.Trim().ToLower())
            {
                case "cnt_infant":
                    return model.Infants;
                case "cnt_child":
                    return model.Children;
                case "cnt_adult":
                    return model.Adults;
                default:
                    return 0;
            }
        }

        protected static DateTime GetApproximateCheckIn(GeoLocationModel departureLocation, GeoLocationModel arrivalLocation, DateTime departureDateTime)
        {
            return GetApproximateArrivalDateTime(departureLocation, arrivalLocation, departureDateTime);
        }

        private static DateTime GetApproximateArrivalDateTime(GeoLocationModel departureLocation, GeoLocationModel arrivalLocation, DateTime departureDateTime)
        {
            DateTime? arrivalDateTimeMin = null;
            DateTime? arrivalDateTimeDest = null;
            double? inferredDepartureTime = null;

            // Null locations or a MinValue departure date throw ArgumentException; the validation
            // paths in this class check that dates are selected before calling.
            if(departureLocation == null || arrivalLocation == null || departureDateTime == DateTime.MinValue)
            {
                throw new ArgumentException("Parameters validation failed");
            }

            // NaN marks an unknown distance when either location fails IsValid; it later switches
            // the flight time to a fixed 8 hours.
            var distanceKm = (!departureLocation.IsValid() || !arrivalLocation.IsValid()) ? 
                double.NaN : GeoLocationModel.DistanceKm(arrivalLocation, departureLocation);

            int avgAirplaneSpeedKmPerHr = 800;

            // Hour 0 is taken to mean no time was given, so a real midnight departure also gets an
            // inferred hour. The value is split into whole hours and minutes; e.g. 16.0 adds 16
            // hours and 0 minutes.
            if(departureDateTime.Hour == 0)
            {
                /* 
                 * when flight record is taken from the availability search.
                 * these searches have no departure time. Therefore a good guess for departure time should be infered based on
                 * departure area and destination departure area.
                 */
                inferredDepartureTime = InferDefaultDepartureTime(departureLocation, arrivalLocation);
                var inferredDepartureHrs = Math.Floor(inferredDepartureTime.Value);
                var inferredDepartureMins = (inferredDepartureTime.Value - inferredDepartureHrs) * 60;

                departureDateTime = departureDateTime.AddHours((int)Math.Floor(inferredDepartureHrs))
                                                      .AddMinutes((int)Math.Floor(inferredDepartureMins));
            }

            // estimated avg speed = 700-800 km/hr
            if(!double.IsNaN(distanceKm) && distanceKm > 5000)
            {
                // Beyond 5000 km the assumed speed drops from 800 to 700 km/h.
                avgAirplaneSpeedKmPerHr = 700;
            }

            // select max arrival require utc. 
            arrivalDateTimeMin = departureLocation.ConvertToOtherLocationDateTime(departureDateTime, arrivalLocation.TimeOffsetHrs);
            // The start point is the departure time converted to the arrival location's offset.
            // Flight time is distance divided by speed plus 2 hours: 1600 km gives 1600/800 + 2 =
            // 4 hours, and 7000 km gives 7000/700 + 2 = 12 hours. An unknown distance gives 8
            // hours.
            arrivalDateTimeDest = arrivalDateTimeMin.Value.AddHours((!double.IsNaN(distanceKm) && distanceKm >= 0) ? (distanceKm / avgAirplaneSpeedKmPerHr + 2) : 8);

            // if arrival time is night, it counts for the day earlier
            if(arrivalDateTimeDest.Value.Hour >= 5)
            {
                return arrivalDateTimeDest.Value;
            }
            else
            {
                // Estimates before 05:00 are moved back a day, e.g. 02:00 on the 11th becomes
                // 02:00 on the 10th.
                return arrivalDateTimeDest.Value.AddDays(-1);
            }
        }

        private static double InferDefaultDepartureTime(GeoLocationModel originLoc,
                                                                GeoLocationModel destLoc)
        {
            var defTime = 11.0;// default time

            // Non-intercontinental routes always get 11.0. Intercontinental routes get an hour
            // based on the origin and destination area ids and, within one area, on whether the
            // bearing lies strictly between 90 and 270 degrees. Any pair not listed below also
            // falls back to 11.
            if(!GeoLocationModel.IsIntercontinental(originLoc, destLoc))
            {
                return defTime;
            }
            var bearing = GeoLocationModel.Bearing(originLoc, destLoc);

            if(originLoc.AreaID == "1")
            {
                if(destLoc.AreaID == "1")
                {
                    // Within area "1", a bearing of 180 gives 16 and a bearing of 45 gives 21;
                    // exactly 90 or 270 takes the else branch.
                    if(bearing > 90 && bearing < 270)
                    {
                        return 16;
                    }
                    else
                    {
                        return 21;
                    }
                }

                if(destLoc.AreaID == "2")
                {
                    return 16;
                }

                if(destLoc.AreaID == "3")
                {
                    return 21;
                }
            }

            if(originLoc.AreaID == "2")
            {
                if(destLoc.AreaID == "2")
                {
                    if(bearing > 90 && bearing < 270)
                    {
                        return 16;
                    }
                    else
                    {
                        return 15;
                    }
                }

                if(destLoc.AreaID == "1")
                {
                    return 14;
                }

                if(destLoc.AreaID == "3")
                {
                    return 14;
                }
            }

            if(originLoc.AreaID == "3")
            {
                if(destLoc.AreaID == "3")
                {
                    if(bearing > 90 && bearing < 270)
                    {
                        return 16;
                    }
                    else
                    {
                        return 11;
                    }
                }

                if(destLoc.AreaID == "1")
                {
                    return 13;
                }

                if(destLoc.AreaID == "2")
                {
                    return 12;
                }
            }

            return defTime;
        }

        protected virtual SearchModelValidationResult CheckDepartureInFuture(SearchModel model, ref bool isTravelDatesValid)
        {
            // Returns on the first leg past MaxFutureDate; an unselected default date can never
            // exceed that limit, so no skip is needed.
            for(var i = 0; i < model.Flights.Legs.Count; ++i)
            {
                var leg = model.Flights.Legs[i];

                if(leg.DepartureDate > MaxFutureDate)
                {
                    isTravelDatesValid = false;
                    return SearchModelValidationResult.DepartureDateTooFarInFuture;
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected virtual SearchModelValidationResult CheckTooEarlyDeparture(SearchModel model, ref bool isTravelDatesValid)
        {
            // Compares with the date part of the provider's earliest date, so any time on that day
            // is accepted; the first offending leg ends the check.
            var minDepartureDatetime = TicketingDateProvider.GetEarliestDepartureDate();

            foreach(var leg in model.Flights.Legs)
            {
                if(leg.DepartureDate < minDepartureDatetime.Date)
                {
                    isTravelDatesValid = false;
                    return SearchModelValidationResult.DepartureDateTooEarly;
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected virtual SearchModelValidationResult CheckTooEarlyDepartureNonStrict(SearchModel model, ref bool isTravelDatesValid)
        {
            var minDepartureDatetime = TicketingDateProvider.GetEarliestDepartureDate();

            foreach(var leg in model.Flights.Legs)
            {
                // Skipping unselected legs is the only difference from CheckTooEarlyDeparture.
                if(leg.DepartureDate == default(DateTime))
                    continue;
                if(leg.DepartureDate < minDepartureDatetime.Date)
                {
                    isTravelDatesValid = false;
                    return SearchModelValidationResult.DepartureDateTooEarly;
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected virtual SearchModelValidationResult ValidateRoundTripDates(SearchModel model, bool isTravelDatesValid)
        {
            var result = SearchModelValidationResult.Success;
            var departureLeg = model.Flights.Legs.First();
            // A return date exists only with exactly two legs; any other count reports
            // ReturnDateMissing.
            DateTime? returnDate = (model.Flights.Legs.Count == 2) ? model.Flights.Legs[1].DepartureDate : (DateTime?)null;

            if(!returnDate.HasValue)
            {
                isTravelDatesValid = false;
                result |= SearchModelValidationResult.ReturnDateMissing;
            }

            // These two flags exclude each other: a return date past the limit is not also
            // compared with the departure date.
            if(returnDate.HasValue && returnDate.Value > MaxFutureDate)
            {
                isTravelDatesValid = false;
                result |= SearchModelValidationResult.ReturnDateTooFarInFuture;
            }
            else if(returnDate.HasValue && departureLeg.DepartureDate > returnDate.Value)
            {
                isTravelDatesValid = false;
                result |= SearchModelValidationResult.ReturnDateBeforeDepartureDate;
            }

            // Runs only when no date problem was found, which also ensures returnDate has a value.
            // The return fails when the estimated arrival is at or after 23:59:59 of the return
            // day.
            if(isTravelDatesValid && departureLeg.Origin != null && departureLeg.Destination != null)
            {
                /*
                 * double checking for local errors
                 */
                var returnDateEnd = returnDate.Value.Date.Add(new TimeSpan(23, 59, 59));
                var estCheckinDateUtc = GetApproximateCheckIn(departureLeg.Origin,
                                                              departureLeg.Destination,
                                                              departureLeg.DepartureDate);

                if(estCheckinDateUtc >= returnDateEnd)
                {
                    result |= SearchModelValidationResult.ReturnDateTooEarly;
                }
            }

            return result;
        }

        protected virtual SearchModelValidationResult ValidateMultiCityDates(SearchModel model, bool isTravelDatesValid)
        {
            SearchModelValidationResult result = SearchModelValidationResult.Success;

            // The flag is passed by reference to each adjacent pair, so once one pair clears it,
            // every later pair skips its arrival estimate; fewer than two legs add nothing.
            for(int i = 0; i < model.Flights.Legs.Count - 1; ++i)
            {
                var curFlight  = model.Flights.Legs[i];
                var nextFlight = model.Flights.Legs[i + 1];

                result |= ValidateMulticityPair(ref isTravelDatesValid, curFlight, nextFlight);
            }

            return result;
        }

        public DateTime GetOverallMaxCalendarDate()
        {
            // Taken from the ticketing provider, separately from the MaxFutureDate limit the date
            // checks use.
            var maxDate = TicketingDateProvider.GetMaxDepartureDate();
            return maxDate;
        }

        protected static SearchModelValidationResult ValidateMulticityPair(ref bool isTravelDatesValid, LegSearchModel leg, 
            LegSearchModel nextLeg)
        {
            SearchModelValidationResult result = SearchModelValidationResult.Success;

            // departure dates must be chosen before valid test is started. Otherwise we might get false results.
            var areDepDatesSelected = !IsDefaultValue(leg.DepartureDate) && !IsDefaultValue(nextLeg.DepartureDate);

            // Unselected dates only clear the flag and add no result, so they are not reported
            // from here.
            if(!areDepDatesSelected)
            {
                isTravelDatesValid = false;
            }

            // A next leg departing on an earlier date reports the same flag round trips use; equal
            // dates pass.
            if(areDepDatesSelected && leg.DepartureDate > nextLeg.DepartureDate)
            {
                isTravelDatesValid = false;
                result |= SearchModelValidationResult.ReturnDateBeforeDepartureDate;
            }

            if(isTravelDatesValid && leg.Origin != null && leg.Destination != null)
            {
                /*
                 * double checking for local errors
                 */
                var returnDateEnd     = nextLeg.DepartureDate.Date.Add(new TimeSpan(23, 59, 59));
                // The pair fails when this leg's estimated arrival reaches 23:59:59 of the next
                // leg's departure day.
                var estCheckinDateUtc = GetApproximateCheckIn(leg.Origin, leg.Destination, leg.DepartureDate);

                if(estCheckinDateUtc >= returnDateEnd)
                {
                    result |= SearchModelValidationResult.McArrivalLaterNextDeparture;
                }
            }

            return result;
        }

        #endregion Methods
    }
}
