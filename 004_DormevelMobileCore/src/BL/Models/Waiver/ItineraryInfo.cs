
/*
 * Pairs an itinerary id with its properties, both of which the constructor sets.
 */
namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class ItineraryInfo
    {
        public string Id { get; set; }
        public Property Properties { get; set; }

        public ItineraryInfo(string id, Property properties)
        {
            Id = id;
            Properties = properties;
        }
    }
}
