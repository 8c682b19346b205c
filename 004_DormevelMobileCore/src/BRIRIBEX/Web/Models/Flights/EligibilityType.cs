/*
 * Change eligibility flags; bits 1 to 3, between ChangeNotAllowed and ChangeDate, are not used.
 */
using System;

namespace BRIRIBEX.Web.Models.Flights
{
    [Flags]
    public enum EligibilityType
    {
        Undefined = 0,
        ChangeNotAllowed = 1 << 0,
        ChangeDate = 1 << 4,
        ChangeLocation = 1 << 5
    }
}
