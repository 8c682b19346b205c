/*
 * A search leg: origin and destination ids with radii in miles, a departure date, a nullable flag
 * to ignore the time, and byte offsets below and above the date.
 */
using System;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class LegNativeApiRequest
    {
        public string DepartureLocID;
        public int DepartureRadiusMiles;
        public string ArrivalLocID;
        public int ArrivalRadiusMiles;
        public DateTime DepartureDate;
        public bool? DepartureTimeIgnore;
        public byte DepartureDateOffsetNegative;
        public byte DepartureDateOffsetPositive;
    }
}
