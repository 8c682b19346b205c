/*
 * A priced leg made of sectors, with a primary-sector index and a total in hours. It builds a text
 * signature from the first sector's departure date followed by each sector's endpoints.
 */
using System;
using System.Text;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirFlightLegNativeApiModel
    {
        public int PrimarySectorIndex { get; set; }
        public FlightSectorNativeApiModel[] Sectors { get; set; }
        public double TravelDurationHours { get; set; }

        /// <summary>
        /// Returns null when there are no sectors or the first sector is null. With two sectors and
        /// physicalFlights off, the result is the date as yyyyMMdd followed by :A-B:B-C. A MinValue
        /// date leaves out the date prefix.
        /// </summary>
        public string GetLegSignature(bool physicalFlights)
        {
            if (Sectors == null || Sectors.Length == 0) return null;

            var firstLegSector = Sectors[0];

            if (firstLegSector == null) return null;

            var sb = new StringBuilder();

            if (firstLegSector.DepartureDate != DateTime.MinValue) sb.Append(firstLegSector.DepartureDate.ToString("yyyyMMdd"));

            foreach (var sector in Sectors)
            {
                sector.GetSectorSignature(sb, physicalFlights);
            }

            return sb.ToString();
        }
    }
}
