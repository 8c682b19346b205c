/*
 * Flags for price prediction caching: Disabled is 0, and EnabledApi | EnabledApp is 3.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    [Flags]
    public enum PricePredictionCache
    {
        Disabled = 0,

        EnabledApi = 1,

        EnabledApp = 2
    }
}
