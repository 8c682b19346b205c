/*
 * Models a service provider's business calendar (weekly hours, holidays and ticketing latencies)
 * and works out when the provider is open and when ticketing or a reply can happen. Each class
 * reads or writes itself through Serialize, where the output flag sets the direction, and makes
 * deep copies through Copy. The static helpers pick entries from a BusinessServices array by
 * ServiceProviderTypes flags and then call the instance methods. Those methods walk BusinessHrs
 * and Holidays and test times with DateTimeDay.ValidateDate, using either a date the caller passes
 * or UtcNow shifted by the server offset constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Dormevel.Mobile.Core.ATPCOCommon;
using Dormevel.Mobile.Core.Utils.Extentions.Monads;
using Dormevel.Mobile.Core.Utils.Serialization;

namespace Dormevel.Mobile.Core.BRIRIBEXOrders
{
    /// <summary>
    /// One opening window. DateTime holds the days of the week and the start and end times, and the
    /// two double fields use double.MinValue to mean unset; GetReplyDeadline reads an unset value
    /// as zero hours.
    /// </summary>
    public class BusinessHours : IXORSerialize
    {
        public ATPCOCommon.DateTimeDay DateTime;
        public double TicketingCutoffBeforeClosingHrs = double.MinValue;
        public double TicketingLatencyHrs = double.MinValue;
        public BusinessHours()
        {
        }
        public BusinessHours(XmlNode nd)
        {
            Serialize(nd, false);
        }

        /// <summary>
        /// With output true, appends the window and both optional doubles under nd; otherwise reads
        /// them back. On read, DateTime is replaced only when a child named by the DateTimeDay full
        /// type name exists.
        /// </summary>
        public void Serialize(XmlNode nd, bool output)
        {
            if (output)
            {
                SerializationUtility.AppendObject(nd, DateTime, null);
                SerializationUtility.AppendOptionalDouble(nd, "TicketingCutoffBeforeClosingHrs", TicketingCutoffBeforeClosingHrs);
                SerializationUtility.AppendOptionalDouble(nd, "TicketingLatencyHrs", TicketingLatencyHrs);
            }
            else
            {
                if (nd["Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay"] != null)
                {
                    DateTime = new ATPCOCommon.DateTimeDay((XmlNode)nd["Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay"]);
                }
                TicketingCutoffBeforeClosingHrs = SerializationUtility.GetDoubleValue(nd, "TicketingCutoffBeforeClosingHrs");
                TicketingLatencyHrs = SerializationUtility.GetDoubleValue(nd, "TicketingLatencyHrs");

            }
        }

        /// <summary>
        /// Deep copy made through DateTimeDay.Copy, so that IsBusinessOpen can zero the copy's
        /// start time without changing the stored window.
        /// </summary>
        public BusinessHours Copy()
        {
            var result = new BusinessHours();
            if (DateTime != null)
            {
                result.DateTime = DateTime.Copy();
            }
            result.TicketingCutoffBeforeClosingHrs = TicketingCutoffBeforeClosingHrs;
            result.TicketingLatencyHrs = TicketingLatencyHrs;
            return result;
        }
    }

    /// <summary>
    /// Business calendar for one provider, tagged with the ServiceProviderTypes flags it serves.
    /// </summary>
    public class BusinessServices : IXORSerialize
    {
        public ServiceProviderTypes ServiceTypes;
        public GeoLocation Location;
        public BusinessHours[] BusinessHrs;
        public DateTimeDay[] Holidays;
        public TicketingLatency[] TicketingLatencies;
        public bool ETicketImmediate;

        public BusinessServices()
        {
        }
        public BusinessServices(XmlNode nd)
        {
            Serialize(nd, false);
        }

        /// <summary>
        /// Each array is wrapped in its own named child element and is written only when it is
        /// non-null. On read, that wrapper element is handed to DeserializeObjectArray, and
        /// ServiceTypes falls back to UNDEFINED when it is absent.
        /// </summary>
        public void Serialize(XmlNode nd, bool output)
        {
            if (output)
            {
                SerializationUtility.AppendOptionalEnum(nd, "ServiceTypes", (int)ServiceTypes);
                SerializationUtility.AppendObject(nd, Location, null);
                if (BusinessHrs != null)
                {
                    SerializationUtility.AppendObjectArray(nd.AppendChild(nd.OwnerDocument.CreateElement("BusinessHrs")), BusinessHrs, null);
                }
                if (Holidays != null)
                {
                    SerializationUtility.AppendObjectArray(nd.AppendChild(nd.OwnerDocument.CreateElement("Holidays")), Holidays, null);
                }
                if (TicketingLatencies != null)
                {
                    SerializationUtility.AppendObjectArray(nd.AppendChild(nd.OwnerDocument.CreateElement("TicketingLatencies")), TicketingLatencies, null);
                }
                SerializationUtility.AppendBool(nd, "ETicketImmediate", ETicketImmediate);
            }
            else
            {
                ServiceTypes = (ServiceProviderTypes)SerializationUtility.GetEnumValue(nd, "ServiceTypes", ServiceProviderTypes.UNDEFINED);
                if (nd["Dormevel.Mobile.Core.ATPCOCommon.GeoLocation"] != null)
                {
                    Location = new ATPCOCommon.GeoLocation((XmlNode)nd["Dormevel.Mobile.Core.ATPCOCommon.GeoLocation"]);
                }
                BusinessHrs = (BusinessHours[])SerializationUtility.DeserializeObjectArray((XmlNode)nd["BusinessHrs"], typeof(BusinessHours));
                Holidays = (ATPCOCommon.DateTimeDay[])SerializationUtility.DeserializeObjectArray((XmlNode)nd["Holidays"], typeof(ATPCOCommon.DateTimeDay));
                TicketingLatencies = (TicketingLatency[])SerializationUtility.DeserializeObjectArray((XmlNode)nd["TicketingLatencies"], typeof(TicketingLatency));
                SerializationUtility.GetBool(nd, "ETicketImmediate", ref ETicketImmediate);
            }
        }

        /// <summary>
        /// Copies every array element. An empty source array comes out as null in the copy, because
        /// an nLen of 0 selects null rather than a zero-length array.
        /// </summary>
        public BusinessServices Copy()
        {
            var result = new BusinessServices();
            result.ServiceTypes = ServiceTypes;
            if (Location != null)
            {
                result.Location = Location.Copy(true);
            }
            int nLen = BusinessHrs == null ? 0 : BusinessHrs.Length;
            result.BusinessHrs = (nLen == 0 ? null : new BusinessHours[nLen]);
            for (int i = 0; i < nLen; i++)
            {
                result.BusinessHrs[i] = BusinessHrs[i].Copy();
            }
            nLen = (Holidays == null ? 0 : Holidays.Length);
            result.Holidays = (nLen == 0 ? null : new DateTimeDay[nLen]);
            for (int i = 0; i < nLen; i++)
            {
                result.Holidays[i] = Holidays[i].Copy();
            }
            nLen = (TicketingLatencies == null ? 0 : TicketingLatencies.Length);
            result.TicketingLatencies = (nLen == 0 ? null : new TicketingLatency[nLen]);
            for (int i = 0; i < nLen; i++)
            {
                result.TicketingLatencies[i] = TicketingLatencies[i].Copy();
            }
            result.ETicketImmediate = ETicketImmediate;
            return result;
        }

        /// <summary>
        /// Returns the first non-null entry whose ServiceTypes contains every bit of functionType.
        /// An entry flagged for Ticketing and another service matches a request for Ticketing
        /// alone, but a request that combines two flags needs both of them set. A null list or
        /// UNDEFINED gives null.
        /// </summary>
        public static BusinessServices GetBusinessServicesFirstByFunction(BusinessServices[] busServicesList, ServiceProviderTypes functionType)
        {
            if (busServicesList == null || functionType == ServiceProviderTypes.UNDEFINED)
            {
                return null;
            }
            for (int n = 0; n < busServicesList.Length; n++)
            {
                if (busServicesList[n] != null && ((busServicesList[n].ServiceTypes & functionType) == functionType))
                {
                    return busServicesList[n];
                }
            }
            return null;
        }

        public DateTime GetEarliestDepartureDate(string[] userAndParentIDs, bool eTicket, DateTime bookingDate)
        {
            if (Location == null || BusinessHrs == null || userAndParentIDs == null)
            {
                return DateTime.MinValue; //no timing can be applied
            }

            DateTime localLatencyBookingDate;
            DateTime localTicketingCutoffEndDate;

            DateTime ticketingSupplierLocalDate = Location.ConvertDateTimeToGMT(bookingDate);
            localLatencyBookingDate = ticketingSupplierLocalDate.AddHours(-Location.GetGMTOffset());//now local for provider
            if (Holidays != null)
            {
                for (int i = 0; i < Holidays.Length; i++)
                {
                    if (Holidays[i].ValidateDate(localLatencyBookingDate))
                    {
                        break;
                    }
                }
            }
            System.Collections.Generic.List<DateTime> checkList = (new System.Collections.Generic.List<DateTime>());
            checkList.Add(localLatencyBookingDate);
            localTicketingCutoffEndDate = DateTime.MinValue;
            for (int i = 0; i < checkList.Count; i++)
            {
                for (int n = 0; n < BusinessHrs.Length; n++)
                {
                    if (BusinessHrs[n].DateTime.ValidateDate(checkList[i]))
                    {
                        localTicketingCutoffEndDate = checkList[i];
                        break;
                    }
                }
            }
            TicketingLatency latency = null;
            int LatencyNum = (TicketingLatencies == null ? 0 : TicketingLatencies.Length);
            for (int nLT = 0; nLT < LatencyNum; nLT++)
            {
                for (int n = 0; n < userAndParentIDs.Length; n++)
                {
                    if (TicketingLatencies[nLT].UserID == userAndParentIDs[n])
                    {
                        latency = TicketingLatencies[nLT];
                        break;
                    }
                }
                if (latency != null)
                {
                    break;
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Stops at the first entry that matches all bits of functionType, has BusinessHrs and is
        /// open at date, and returns that entry through bussServicesApplied. Each entry that gets
        /// checked overwrites holidayException, so after a false result it reflects the last entry
        /// tested.
        /// </summary>
        public static bool IsBusinessOpen(BusinessServices[] busServicesList, ServiceProviderTypes functionType,
                                                                                    DateTime date, bool applyFutureTime, out BusinessServices bussServicesApplied, out bool holidayException)
        {
            holidayException = false;
            bussServicesApplied = null;
            if (busServicesList == null || functionType == ServiceProviderTypes.UNDEFINED ||
                        date == DateTime.MinValue)
            {
                return false;
            }
            for (int n = 0; n < busServicesList.Length; n++)
            {
                if (busServicesList[n] != null && ((busServicesList[n].ServiceTypes & functionType) == functionType))
                {
                    if (busServicesList[n].BusinessHrs != null)
                    {
                        if (busServicesList[n].IsBusinessOpen(date, applyFutureTime, out holidayException))
                        {
                            bussServicesApplied = busServicesList[n];
                            return true;
                        }
                    }

                }
            }
            return false;

        }
        /// <summary>
        /// Same search, for callers that do not need the matched entry.
        /// </summary>
        public static bool IsBusinessOpen(BusinessServices[] busServicesList, ServiceProviderTypes functionType,
                                            DateTime date, bool applyFutureTime, out bool holidayException)
        {
            BusinessServices bussServicesApplied;
            return IsBusinessOpen(busServicesList, functionType, date, applyFutureTime, out bussServicesApplied, out holidayException);
        }

        /// <summary>
        /// Holidays take priority: a holiday that validates date sets holidayException and returns
        /// false before any hours are checked. Otherwise only the windows whose DayOfWeek set
        /// contains the weekday of date are tested, each on its own copy.
        /// </summary>
        public bool IsBusinessOpen(DateTime date, bool applyFutureTime, out bool holidayException)
        {
            holidayException = false;
            if (BusinessHrs == null || date == DateTime.MinValue)
            {
                return false;
            }

            if (Holidays != null)
            {
                for (int i = 0; i < Holidays.Length; i++)
                {
                    if (Holidays[i].ValidateDate(date))
                    {
                        holidayException = true;
                        return false;
                    }
                }
            }
            for (int n = 0; n < BusinessHrs.Length; n++)
            {
                if (BusinessHrs[n] != null && BusinessHrs[n].DateTime != null && DateTimeDay.Contains(BusinessHrs[n].DateTime.DayOfWeek, date.DayOfWeek))
                {
                    if (BusinessHrs[n].DateTime != null)
                    {
                        // The copy comes first because the next step edits HourMinuteStart, and
                        // the stored window must stay as it was loaded.
                        var pBusinessHrs = (BusinessHrs[n] as BusinessHours).Copy();
                        if (applyFutureTime)
                        {
                            //ignore start time
                            pBusinessHrs.DateTime.HourMinuteStart = 0;
                        }
                        if (pBusinessHrs.DateTime.ValidateDate(date))
                        {
                            return true;
                        }

                    }

                }
            }
            return false;
        }
        /// <summary>
        /// Tries five moments in server time: now, then 10:00 on each of the next four days, all
        /// with applyFutureTime, and returns the first one that is open. holidayException turns
        /// true once any tried day hits a holiday and stays true even if a later day opens. If none
        /// opens, it returns tomorrow at 10:00, the same value GetDefaultTicketingDate gives.
        /// </summary>
        public DateTime GetEarliestTicketingDate(out bool holidayException)
        {
            holidayException = false;
            var now = DateTime.UtcNow.Add(GlobalConstants.Api.DefaultServerTimeOffset);
            DateTime date;
            bool isHoliday;
            for (int n = 0; n < 5; n++)
            {
                if (n == 0)
                {
                    date = now;
                }
                else
                {
                    // For example, n = 2 gives 10:00 two days after today's server date.
                    date = DateTime.UtcNow.Add(GlobalConstants.Api.DefaultServerTimeOffset).Date.AddDays(n).AddHours(10);
                }
                if (IsBusinessOpen(date, true, out isHoliday))
                {
                    return date;
                }
                if (isHoliday)
                {
                    holidayException = true;
                }
            }
            return DateTime.UtcNow.Add(GlobalConstants.Api.DefaultServerTimeOffset).Date.AddDays(1).AddHours(10);
        }
        /// <summary>
        /// Calculates earliest ticketing date
        /// </summary>
        /// <param name="busServicesList"></param>
        public static DateTime GetEarliestTicketingDate(BusinessServices[] busServicesList)
        {
            if (busServicesList == null)
            {
                return DateTime.MinValue;
            }
            var candidates = new List<DateTime>();
            bool holidayEx = false;
            foreach (var busServicesItem in busServicesList)
            {
                // Here any Ticketing bit is enough (!= 0), unlike the all-bits match in the
                // helpers above. Collection stops after the first entry that reports a holiday.
                if (busServicesItem != null && (busServicesItem.ServiceTypes & ServiceProviderTypes.Ticketing) != 0)
                {
                    candidates.Add(busServicesItem.GetEarliestTicketingDate(out holidayEx));
                    if (holidayEx)
                    {
                        break;//whatever we do  - the day is closed anyway
                    }
                }
            }
            // A null list, or a list with no ticketing entry, gives DateTime.MinValue.
            if (candidates.Count == 0)
            {
                return DateTime.MinValue;
            }
            // Candidates are ordered by calendar day only, and OrderBy is stable. When two
            // candidates fall on the same day, the one from the earlier list entry wins even if
            // its time of day is later.
            return candidates.OrderBy(dt => dt.Date).FirstOrDefault();
        }
        /// <summary>
        /// Fallback value: tomorrow at 10:00, server time.
        /// </summary>
        public static DateTime GetDefaultTicketingDate()
        {
            return DateTime.UtcNow.Add(GlobalConstants.Api.DefaultServerTimeOffset).Date.AddDays(1).AddHours(10);
        }

        public DateTime GetReplyDeadline()
        {
            return GetReplyDeadline(DateTime.UtcNow);
        }

        /// <summary>
        /// Location and BusinessHrs must be set, because both are dereferenced. Starting from local
        /// midnight, each window's end time minus its cutoff is tried in array order, and the first
        /// time that beats now plus latency and passes that window's ValidateDate becomes the
        /// deadline. If no window qualifies, the next day is tried.
        /// </summary>
        public DateTime GetReplyDeadline(DateTime utcNow)
        {
            var now = utcNow.AddHours(Location.GetGMTOffset(utcNow));
            // Starting from midnight means deadlines earlier today are still candidates; the
            // now-plus-latency test is what rejects those already passed.
            var result = now.Date; //turn midnight
            var found = false;
            do
            {
                foreach (var businessHour in BusinessHrs)
                {
                    if (businessHour.DateTime == null)
                    {
                        continue;
                    }
                    var cutoffHrs = businessHour.TicketingCutoffBeforeClosingHrs == double.MinValue ? 0 : businessHour.TicketingCutoffBeforeClosingHrs;
                    var latencyHrs = businessHour.TicketingLatencyHrs == double.MinValue ? 0 : businessHour.TicketingLatencyHrs;
                    // HourMinuteEnd is read as hours times 100 plus minutes. An end of 1730 gives
                    // 17*60 + 30 = 1050 minutes, and a 1.5-hour cutoff subtracts 90, which places
                    // the deadline at 16:00.
                    var currentDeadLine = result.AddMinutes(businessHour.DateTime.HourMinuteEnd / 100 * 60 + businessHour.DateTime.HourMinuteEnd % 100 - cutoffHrs * 60);
                    // With a latency of 1 hour and a local now of 14:30, the 16:00 deadline passes
                    // because it is later than 15:30. The break leaves only the foreach; found is
                    // what ends the outer loop.
                    if (currentDeadLine > now.AddHours(latencyHrs) && businessHour.DateTime.ValidateDate(currentDeadLine) && !Holidays.Mo(x => x.Any(h => h.ValidateDate(currentDeadLine)), false))
                    {
                        result = currentDeadLine;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // The midnight base moves forward one day, and all windows are tried again
                    // against that date.
                    result = result.AddDays(1);
                }
            } while (!found);

            return result;
        }

    }

    /// <summary>
    /// Latency entry keyed by a user id string; TimeLatencyHrs uses double.MinValue to mean unset,
    /// as BusinessHours does.
    /// </summary>
    public class TicketingLatency : IXORSerialize
    {
        public string UserID;
        public bool ETicket;
        public double TimeLatencyHrs = double.MinValue;
        public TicketingLatency()
        {
        }
        public TicketingLatency(XmlNode nd)
        {
            Serialize(nd, false);
        }

        public void Serialize(XmlNode nd, bool output)
        {
            if (output)
            {
                SerializationUtility.AppendOptionalString(nd, "UserID", UserID);
                SerializationUtility.AppendOptionalDouble(nd, "TimeLatencyHrs", TimeLatencyHrs);
                SerializationUtility.AppendBool(nd, "ETicket", ETicket);
            }
            else
            {
                UserID = SerializationUtility.GetStringValue(nd, "UserID");
                TimeLatencyHrs = SerializationUtility.GetDoubleValue(nd, "TimeLatencyHrs");
                SerializationUtility.GetBool(nd, "ETicket", ref ETicket);
            }
        }

        public TicketingLatency Copy()
        {
            var result = new TicketingLatency();
            result.UserID = UserID;
            result.TimeLatencyHrs = TimeLatencyHrs;
            result.ETicket = ETicket;
            return result;
        }
    }
}
