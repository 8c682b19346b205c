/*
 * Vehicle types numbered 1 to 9 after Undefined, including Bus and Train, which are not aircraft.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum AircraftTypeNativeApiResponse
    {
        Undefined = 0,
        Bus = 1,
        Helicopter = 2,
        Jumbo = 3,
        LargerRegionalJet = 4,
        Narrowbody = 5,
        SmallerRegionalJet = 6,
        Train = 7,
        TurboProp = 8,
        WideBody = 9,
    }
}
