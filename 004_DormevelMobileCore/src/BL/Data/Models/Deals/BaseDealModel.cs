/*
 * Common fields for a deal, shared by deal models such as AirPastSearchModel: route ids and names,
 * dates with their UTC offsets, and the time it was viewed.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Deals
{
    using Newtonsoft.Json;
    using System;

    public class BaseDealModel : IDealModel
    {
        public long ExternalId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Location ids and names start as empty strings rather than null.
        /// </summary>
        public string DepartureLocationId { get; set; } = string.Empty;

        public string DepartureLocationName { get; set; } = string.Empty;

        public string ArrivalLocationId { get; set; } = string.Empty;

        public string ArrivalLocationName { get; set; } = string.Empty;

        public DateTime DepartureDate { get; set; }

        public long DepartureDateUtcTicks { get; set; }

        public DateTime? ReturnDate { get; set; }

        public double DepartureOffsetHrs { get; set; }

        public double ArrivalOffsetHrs { get; set; }

        public DateTime ViewDateUtc { get; set; }

        public DateTime DatePosted { get; set; }

        /// <summary>
        /// A ViewDateUtc still at default(DateTime), which is DateTime.MinValue, means the deal was
        /// never viewed.
        /// </summary>
        public bool IsViewed()
        {
            return this.ViewDateUtc != default(DateTime);
        }
    }
}
