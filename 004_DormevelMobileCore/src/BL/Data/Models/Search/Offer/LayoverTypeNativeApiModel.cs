/*
 * Flag set of layover conditions. Normal is zero, meaning no flag is set; the others combine, for
 * example 1 | 4 = 5.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    [Flags]
    public enum LayoverTypeNativeApiModel
    {
        Normal = 0,
        TightConnection = 1,
        OvernightRequired = 2,
        AirportChangeRequired = 4
    }
}
