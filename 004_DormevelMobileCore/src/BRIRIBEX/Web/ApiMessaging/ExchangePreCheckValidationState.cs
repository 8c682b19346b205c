/*
 * Exchange pre-check result flags. Success (1) and Failure (2) use the low bits and reasons start
 * at 256, so Failure | TicketNotFound is 514.
 */
using System;

namespace BRIRIBEX.Web.ApiMessaging
{
    [Flags]
    public enum ExchangePreCheckValidationState
    {
        UNDEFINED = 0,
        Success = 1,
        Failure = 2,
        TicketInaccessible = 256,
        TicketNotFound = 512,
        TicketSuspended = 1024,
        PurgedPNR = 2048,
        InfantUpgradeRequired = 4096,
        ChildUpgradeRequired = 8192,
    }
}
