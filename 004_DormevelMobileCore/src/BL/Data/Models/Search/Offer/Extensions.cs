/*
 * Maps a passenger type code to a passenger type. A null code, or a type other than Adult or
 * Child, gives Undefined.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public static class Extensions
    {
        public static PassengerType GetPassengerType(this PtcNativeApiModel ptc)
        {
            // Adults stay Adult whatever their status, since the switch returns the same value as
            // the line after it.
            if (ptc != null && ptc.Type == PassengerTypes.Adult)
            {
                switch (ptc.Status)
                {
                    case PassengerStatuses.EMPTY:
                    case PassengerStatuses.Student:
                    case PassengerStatuses.Military:
                        return PassengerType.Adult;
                }
                return PassengerType.Adult;
            }
            else if (ptc != null && ptc.Type == PassengerTypes.Child)
            {
                // A child with NoSeat status becomes Infant; every other child status gives Child.
                switch (ptc.Status)
                {
                    case PassengerStatuses.NoSeat:
                        return PassengerType.Infant;
                    case PassengerStatuses.EMPTY:
                    case PassengerStatuses.Unaccompanied:
                    case PassengerStatuses.Military:
                        return PassengerType.Child;
                    default:
                        return PassengerType.Child;
                }
            }
            return PassengerType.Undefined;
        }
    }
}
