/*
 * Defines an amenity cost flag (None, Paid, Free) and an amenity category type numbered 1 to 6
 * with no zero member.
 */
namespace BRIRIBEX.Web.Models.Flights
{
    public enum AirAmenityFlag
    {
        None = 0,
        Paid = 1,
        Free = 2
    }

    public enum AirAmenityType
    {
        Layout = 1,
        Seats = 2,
        Wifi = 3,
        Power = 4,
        Meal = 5,
        Entertainment = 6
    }
}
