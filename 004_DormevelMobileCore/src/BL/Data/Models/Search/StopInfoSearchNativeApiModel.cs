/*
 * A stop in a leg summary: start and end location ids, the layover type and whether it is an
 * intermediate stop.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class StopInfoSearchNativeApiModel
    {
        public string StartStopLocationId { get; set; }
        public string EndStopLocationId { get; set; }
        public LayoverTypeNativeApiModel LayoverType { get; set; }
        public bool IsIntermediateStop { get; set; }
    }
}
