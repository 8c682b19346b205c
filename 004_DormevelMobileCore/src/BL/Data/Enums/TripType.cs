/*
 * Trip shape; OneWay is zero, so it is the default value.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum TripType
    {
        OneWay,
        RoundTrip,
        MultiCity
    }
}
