/*
 * Sealed model of four optional dates forming two start/end ranges, each of which may be null; it
 * is the Waiver part of the fare penalties model.
 */
using System;

namespace BRIRIBEX.Web.ApiMessaging
{
    public sealed class WaiverNativeApiModel
    {
        public DateTime? SeasonalityNewStart { get; set; }
        public DateTime? SeasonalityNewEnd { get; set; }
        public DateTime? SeasonalityNewNoFareDiffStart { get; set; }
        public DateTime? SeasonalityNewNoFareDiffEnd { get; set; }
    }
}
