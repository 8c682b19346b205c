/*
 * Ordered WiFi likelihood from Some (1) up to Full (4).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum WiFiChanceNativeApiResponse
    {
        Undefined = 0,
        Some = 1,
        Good = 2,
        VeryGood = 3,
        Full = 4
    }
}
