/*
 * Connectivity availability levels. The zero default is NotAvailable, which is distinct from None.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum ConnectivityAvailableTypeNativeApiResponse
    {
        NotAvailable = 0,
        None = 1,
        Chance = 2,
        SmartphoneDataRoam = 3,
        WiFi = 4
    }
}
