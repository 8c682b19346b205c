/*
 * Flags for exchange pre-check issues. OK is zero, meaning no flag is set, and issues combine, for
 * example PurgedPNR | NoShow = 33.
 */
using System;

namespace BRIRIBEX.Web.ApiMessaging
{
    [Flags]
    public enum PrecheckExchangePNRState
    {
        OK = 0,
        PurgedPNR = 1,
        ReservationAlreadyRefunded = 2,
        AirlineSupportRequired = 4,
        AgentSupportRequired = 8,
        TicketFareDecreaseIncreaseUpdateAccounting = 16,
        NoShow = 32,
        SynchronizationRequirement = 64
    }
}
