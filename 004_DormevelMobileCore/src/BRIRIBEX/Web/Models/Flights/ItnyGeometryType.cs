namespace BRIRIBEX.Web.Models.Flights
{
    public enum ItnyGeometryType
    {
        /// <summary> Undefined flight geometry type. </summary>
        UNDEFINED = 0,

        /// <summary> Special itinerary geometry for brokered (dealer) air fares including two tickets and central boundary mileage 30-80 miles.</summary>
        OneWayDoubled = 1,

        /// <summary> Standard round trip. </summary>
        RoundTrip = 2,

        /// <summary> One way. </summary>
        OneWay = 3,

        /// <summary> Multi destination itinerary geometry type.</summary>
        MultiCity = 4
    }
}
