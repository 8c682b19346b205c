/*
 * Flag set of penalty kinds, for example Change | NonRefundable = 18. PerTicket (256) can mark
 * either kind.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    [Flags]
    public enum PenaltyTypes
    {
        UNDEFINED = 0,
        Cancellation = 1,
        Change = 2,
        NonRefundable = 16,
        NonChangeable = 32,
        PerTicket = 256
    }
}
