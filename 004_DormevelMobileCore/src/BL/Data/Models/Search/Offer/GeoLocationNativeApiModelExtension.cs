/*
 * Picks the identifier a location matched on. LocationId wins when the LocationID flag is set,
 * then MetroId when MetroID is set; with neither flag set, it returns an empty string.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public static class GeoLocationNativeApiModelExtension
    {
        public static string GetLocationId(this GeoLocationNativeApiModel model)
        {
            if ((model.LocationMatch & LocationMatch.LocationID) != 0)
            {
                return model.LocationId;
            }

            if ((model.LocationMatch & LocationMatch.MetroID) != 0)
            {
                return model.MetroId;
            }

            return string.Empty;
        }
    }
}
