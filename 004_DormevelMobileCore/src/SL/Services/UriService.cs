/*
 * Posts a carrier URI request and returns the server's CarrierUrisResponse. The server answers 302
 * Found to mean the carrier URIs have not changed, and this is reported as
 * DormevelCarrierUrisHashEqualException. Callers that expect an unchanged result must therefore
 * catch that exception instead of testing for null.
 */
namespace Dormevel.Mobile.Core.SL.Services
{
    using System;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.ApiMessaging.Messages;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Responses;

    public sealed class UriService : BaseService, IUriService
    {
        public UriService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            this.Caller = "UriService";
        }

        public async Task<CarrierUrisResponse> LoadCarrierUris(RequestPriority priority, CarrierUrisRequest request)
        {
            // A null request fails with ArgumentNullException before any network call.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var src = await this.PostAsync<CarrierUrisResponse>(
                GlobalConstants.Api.CarrierUris,
                priority,
                request).ConfigureAwait(false);
            if (src != null)
            {
                if (src.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return src.Value;
                }
                else if (src.StatusCode == System.Net.HttpStatusCode.Found)
                {
                    // Thrown for 302 even though the call succeeded, so that "unchanged" is kept
                    // apart from a real response.
                    throw new DormevelCarrierUrisHashEqualException("Carrier Uris were not changed");
                }

                this.ProccessUnexpectedErrors(src.Error);
            }

            // Null after a null response, or after an unexpected status whose handler returned.
            return src?.Value;
        }
    }
}
