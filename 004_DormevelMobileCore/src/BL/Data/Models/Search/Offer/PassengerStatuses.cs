/*
 * Flag set of passenger statuses. Bit 0x8 is not assigned, so Unaccompanied (0x4) is followed
 * directly by NegotiatedAccount (0x10).
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    [Flags]
    public enum PassengerStatuses
    {
        EMPTY = 0,
        SemanticsUnknown = 0x1,
        NoSeat = 0x2,
        Unaccompanied = 0x4,
        NegotiatedAccount = 0x10,
        Student = 0x20,
        Military = 0x40,
        Senior = 0x80
    }
}
