namespace BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary
{
    /// <summary>
    /// Pairs an itinerary signature with a search signature; the group list in the header list is
    /// keyed by these values.
    /// </summary>
    public sealed class FavoriteItineraryGroupNativeApiModel
    {
        /// <summary>
        ///     Signiture of GroupBy criteria value.
        /// </summary>
        public string ItinerarySignature { get; set; }

        /// <summary>
        ///     Signiture of GroupBy criteria value.
        /// </summary>
        public string SearchSignature { get; set; }
    }
}
