/*
 * Holds adult, child and infant passenger counts in one process-wide instance, built by the static
 * constructor; the private constructor blocks other instances, and any caller can read or
 * overwrite the counts.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public class FavoriteItineraryPassengersCache
    {
        public int AdultsAmount { get; set; }

        public int ChildrenAmount { get; set; }

        public int InfantsAmount { get; set; }

        public static FavoriteItineraryPassengersCache Instance { get; }

        static FavoriteItineraryPassengersCache()
        {
            Instance = new FavoriteItineraryPassengersCache();
        }

        private FavoriteItineraryPassengersCache()
        {
        }
    }
}
