/*
 * Extends a waiver document with seasonality windows for new and original travel, rerouting flags,
 * a reissue cutoff date, travel restrictions, blackout date categories, a refund flag and a travel
 * completion limit.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class CoronavirusWaiverDocumentNativeApiModel : WaiverDocumentNativeApiModel
    {
        public DateTimeDayNativeApiModel SeasonalityNewNoFareDiff { get; set; }
        public bool SeasonalityNewNoFareDiffRerouting { get; set; }

        public DateTimeDayNativeApiModel SeasonalityNew { get; set; }
        public bool SeasonalityNewRerouting { get; set; }

        public DateTimeDayNativeApiModel SeasonalityOriginal { get; set; }

        /// <summary>
        /// A plain DateTime, unlike the surrounding windows, which use DateTimeDayNativeApiModel.
        /// </summary>
        public DateTime ReissueRestrictionLastDate { get; set; }

        public DateTimeDayNativeApiModel TravelRestrictions { get; set; }

        public BlackoutDatesNativeApiModel[] BlackoutDates { get; set; }

        public bool Refund { get; set; }

        // Number of days since the date of ticketing.
        public int TravelCompleteDaysAfterTicketing { get; set; }
    }
}
