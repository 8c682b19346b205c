/*
 * Flag set of passenger categories; Adult | Child equals 3, and EMPTY is 0.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    [Flags]
    public enum PassengerTypes
    {
        EMPTY = 0,

        Adult = 1,

        Child = 2
    }
}
