/*
 * Describes one stop within a leg: its start and end location ids, the layover type, and whether
 * it is an intermediate stop.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class StopViewModel
    {
        public string StartLocationId;
        public string EndLocationId;
        public LayoverTypeNativeApiModel LayoverType;
        public bool IsIntermediateStop;
    }
}
