/*
 * Computes the allowed departure date range for flight search. The earliest date is two days after
 * the earliest ticketing date found among the services parsed from an embedded XML constant. The
 * latest is a fixed number of days after today's UTC date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Dormevel.Mobile.Core.ATPCOCommon;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BRIRIBEXOrders;
using Dormevel.Mobile.Core.Utils.Serialization;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public class TicketingDateProvider : ITicketingDateProvider
    {
        public DateTime GetEarliestDepartureDate()
        {
            var earliestTicketingDate = GetEarliestTicketingDate();
            // If no ticketing date is found, the base is DateTime.MinValue, so the result is two
            // days after that.
            var selfValue = earliestTicketingDate.AddDays(2);
            return selfValue;
        }

        public DateTime GetMaxDepartureDate()
        {
            // ticking date: today + 11 months
            var currentDate = DateTime.UtcNow.Date;
            // The time part is dropped before adding, so the result is midnight UTC, 331 days on.
            var currentTicketingDate = currentDate.AddDays(331);
            return currentTicketingDate;
        }

        private static DateTime GetEarliestTicketingDate()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(GlobalConstants.Search.BusinessHoursAndServices);
            BusinessServices[] businessHoursAndServices = (BusinessServices[]) SerializationUtility.DeserializeObjectArray(xmlDoc["BusinessHoursAndServices"], typeof(BusinessServices));

            if (businessHoursAndServices == null)
            {
                return DateTime.MinValue;
            }

            List<DateTime> ticketingDates = new List<DateTime>();

            bool isClosed = false;
            foreach (var businessService in businessHoursAndServices)
            {
                // Only entries whose flags include Ticketing contribute. The first one reporting
                // closed still adds its date, then the loop stops and later entries are ignored.
                if (businessService != null && businessService.ServiceTypes.HasFlag(ServiceProviderTypes.Ticketing))
                {
                    ticketingDates.Add(businessService.GetEarliestTicketingDate(out isClosed));
                    if (isClosed)
                    {
                        break;
                    }
                }
            }

            if (ticketingDates.Count == 0)
            {
                return DateTime.MinValue; // default: we have not found any correct dates, so we'll use a minvalue date instead
            }

            // Ordering by the date part means two entries on the same day keep their list order,
            // so the earlier-added one wins. The list is non-empty here, so FirstOrDefault never
            // yields the default.
            return ticketingDates.OrderBy(dt => dt.Date).FirstOrDefault();
        }
    }
}
