/*
 * Supplies the earliest and latest allowed departure dates.
 */
using System;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface ITicketingDateProvider
    {
        DateTime GetEarliestDepartureDate();
        DateTime GetMaxDepartureDate();
    }
}
