/*
 * Short-stay warning: the length of the stay in hours and the location where it occurs.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class ShortStayWarningNativeApiModel
    {
        public double Hours { get; set; }
        public GeoLocationNativeApiModel Location { get; set; }
    }
}
