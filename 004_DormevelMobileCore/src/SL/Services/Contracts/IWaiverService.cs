/*
 * Contract for loading coronavirus waiver, book-with-confidence and offer-banner content, plus the
 * two response models it returns. Both models derive from HtmlContentModel; OfferBannerInfo adds
 * an itinerary State that WaiverService requires to be OK.
 */
namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    using System.Threading.Tasks;

    using Dormevel.Mobile.Core.BL.Data.Models;
    using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
    using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
    using Dormevel.Mobile.Core.Utils.WebClient;

    /// <summary>
    /// Interface of waiver service
    /// </summary>
    public interface IWaiverService
    {
        /// <summary>
        /// Defaults to Background priority, while the banner calls default to UserInitiated.
        /// </summary>
        Task<CoronavirusOptionsNativeApiResponse> CoronavirusWaiverOptions(
            string orderId,
            RequestPriority priority = RequestPriority.Background);

        Task<OfferBannerInfo> GetOfferInfoData(
            AirItineraryDetailsNativeApiRequest request,
            RequestPriority priority = RequestPriority.UserInitiated);

        Task<OfferBannerInfo> GetFavoriteItineraryBannerInfo(
            FavoriteAirItineraryDetailsNativeApiRequest request,
            RequestPriority priority = RequestPriority.UserInitiated);

        /// <summary>
        /// Takes no priority; WaiverService always uses UserInitiated.
        /// </summary>
        Task<CoronavirusOptionsNativeApiResponse> CoronavirusBookWithConfidenceOptions(string orderId);
    }

    public sealed class OfferBannerInfo : HtmlContentModel
    {
        /// <summary>
        /// WaiverService rejects a banner whose State is anything but AirItineraryState.OK.
        /// </summary>
        public AirItineraryState State { get; set; }
    }

    public sealed class CoronavirusOptionsNativeApiResponse : HtmlContentModel
    {
    }
}
