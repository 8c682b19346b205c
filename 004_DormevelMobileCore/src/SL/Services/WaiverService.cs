/*
 * Loads coronavirus waiver, book-with-confidence and offer-banner content over BaseService's
 * GetAsync and PostAsync, and turns each failure into a DormevelException. The two coronavirus
 * methods share the private CoronavirusOptions, which differs only in the URL constant and the
 * priority. The two banner methods post the caller's request and also require the returned State
 * to be OK. Any status other than 200 is rejected before ProccessUnexpectedErrors runs, so that
 * call only sees OK responses. No public method returns null.
 */
namespace Dormevel.Mobile.Core.SL.Services
{
    using System.Net;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.ApiMessaging.Messages;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
    using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;

    /// <summary>
    /// Represents Coronavirus Waiver Service
    /// </summary>
    public sealed class WaiverService : BaseService, IWaiverService
    {
        public WaiverService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            Caller = "WaiverService";
        }

        public Task<CoronavirusOptionsNativeApiResponse> CoronavirusWaiverOptions(
            string orderId,
            RequestPriority priority = RequestPriority.Background)
        {
            // Waiver variant: false selects the CoronavirusWaiverOptions URL, and the priority
            // defaults to Background.
            return CoronavirusOptions(orderId, false, priority);
        }

        /// <summary>
        /// Gets offer banner information data
        /// </summary>
        /// <param name="request">
        /// The request
        /// </param>
        /// <param name="priority">
        /// The priority
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<OfferBannerInfo> GetOfferInfoData(
            AirItineraryDetailsNativeApiRequest request,
            RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (request == null)
            {
                // A null request throws ArgumentException with "request" as its message, before
                // any network call.
                throw new System.ArgumentException(nameof(request));
            }

            var src = await this.PostAsync<OfferBannerInfo>(GlobalConstants.Api.OfferConfidenceBannerInfo, priority, request).ConfigureAwait(false);
            // A missing response and any status other than 200 both become the generic "something
            // went wrong" error; the server's error body is not used.
            if (src == null || src.StatusCode != HttpStatusCode.OK)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }
            // A 200 response is still rejected when its body is missing or its State is not OK.
            if (src.Value == null || src.Value.State != AirItineraryState.OK)
            {
                throw new DormevelException(NullResponse);
            }

            // Reached only with status OK, a body and State OK.
            ProccessUnexpectedErrors(src.Error);
            return src.Value;
        }

        /// <summary>
        /// Gets favorite itinerary banner information data
        /// </summary>
        /// <param name="request">
        /// The request
        /// </param>
        /// <param name="priority">
        /// The priority
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<OfferBannerInfo> GetFavoriteItineraryBannerInfo(
            FavoriteAirItineraryDetailsNativeApiRequest request,
            RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (request == null)
            {
                throw new System.ArgumentException(nameof(request));
            }

            // Same flow as GetOfferInfoData, but it posts the favorite request to the
            // favorite-itinerary endpoint.
            var src = await this.PostAsync<OfferBannerInfo>(
                          GlobalConstants.Api.FavoriteItineraryCoronavirusWaiverOptions,
                          priority,
                          request).ConfigureAwait(false);
            // As above, a null response and a non-200 status are treated alike.
            if (src == null || src.StatusCode != HttpStatusCode.OK)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }
            // Requires the same State OK as GetOfferInfoData.
            if (src.Value == null || src.Value.State != AirItineraryState.OK)
            {
                throw new DormevelException(NullResponse);
            }

            ProccessUnexpectedErrors(src.Error);
            return src.Value;
        }

        public Task<CoronavirusOptionsNativeApiResponse> CoronavirusBookWithConfidenceOptions(string orderId)
        {
            // Book-with-confidence variant: true selects the other URL constant, and the priority
            // is fixed at UserInitiated.
            return CoronavirusOptions(orderId, true, RequestPriority.UserInitiated);
        }

        private async Task<CoronavirusOptionsNativeApiResponse> CoronavirusOptions(string orderId, bool isBookWithConfidence, RequestPriority priority)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                // A null or empty order id throws ArgumentNullException before the URL is
                // formatted.
                throw new System.ArgumentNullException(nameof(orderId));
            }

            // orderId is the only format argument for whichever constant the flag selects.
            var url = string.Format(isBookWithConfidence ? GlobalConstants.Api.CoronavirusBookWithConfidence : GlobalConstants.Api.CoronavirusWaiverOptions, orderId);
            var src = await this.GetAsync<CoronavirusOptionsNativeApiResponse>(url, priority).ConfigureAwait(false);
            // A null response and any non-200 status become the same generic error.
            if (src == null || src.StatusCode != HttpStatusCode.OK)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }
            // Unlike the banner methods there is no State check; only a null body is rejected.
            if (src.Value == null)
            {
                throw new DormevelException(NullResponse);
            }

            ProccessUnexpectedErrors(src.Error);
            // The body is returned as is, and it is never null here.
            return src.Value;
        }
    }
}
