/*
 * Fetches server-managed content for the app — dynamic topics, named images, CMS pictures and FAQ
 * HTML — through BaseService's authenticated GET pipeline, including its relogin-and-retry on 401
 * or 403. Each method builds an address or query parameters, sends one request and maps the status
 * code. Some statuses are only logged and give a null or empty result, specific ones become typed
 * exceptions, and the rest go to ProccessUnexpectedErrors, which throws when an error object is
 * present. A missing response gives an empty sequence for dynamic content and null for the picture
 * methods, while the FAQ method throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using BRIRIBEX.Web.Models.MobileContent;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
    public sealed class ContentService : BaseService, IContentService
    {
        public ContentService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            // Names this service in the log entries and error messages written by BaseService.
            this.Caller = "ContentService";
        }

        public async Task<IEnumerable<MobileTopicModel>> GetDynamicContent(
            RequestPriority priority,
            SupportedLanguages? languageId = null,
            bool getPhotos = true)
        {
            IEnumerable<MobileTopicModel> result = null;

            // getPhotos is always sent, as "True" or "False" from bool.ToString.
            var additionalParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(
                    "getPhotos",
                    getPhotos.ToString()),
            };

            // Format "G" sends the enum member's name, or its number if the value matches no
            // member; the parameter is omitted when no language is given.
            if (languageId.HasValue)
            {
                additionalParams.Add(new KeyValuePair<string, string>(
                        "languageId",
                        languageId.Value.ToString("G")));
            }

            // Auth is required, so AddAuthParams appends the user's token or the subscriber's
            // cookie after these parameters.
            ResultResponse<IEnumerable<MobileTopicModel>> response = await
                this.GetAsync<IEnumerable<MobileTopicModel>>(
                    address: GlobalConstants.Api.DynamicContent,
                    priority: priority,
                    additionalParams,
                    isAuthRequired: true).ConfigureAwait(false);

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    result = response.Value;
                    Logger.Debug($"{Caller}.GetDynamicContent()", $"Dynamic content is successfully loaded");
                }
                else if (response.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    // The server signals an unsupported language with 406 Not Acceptable.
                    throw new DormevelLanguageIsNotSupportedException(AppStrings.Error_LanguageIsNotSupported);
                }
                else
                {
                    // Throws if the response carries an error; with no error object, execution
                    // falls through and an empty sequence is returned.
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            // Callers never receive null from this method, even when the response itself was null.
            return result ?? Enumerable.Empty<MobileTopicModel>();
        }

        public async Task<ContentModel> GetImageContent(string name, RequestPriority priority)
        {
            ContentModel result = null;
            this.Logger.Debug($"{Caller}.GetImageContent()", "Get image content by name: " + name);
            // The name is appended to the base path exactly as given.
            string address = GlobalConstants.Api.ContentModelPicture + name;
            var response = await this.GetAsync<ContentModel>(address, priority, (IEnumerable<KeyValuePair<string, string>>)null)
                .ConfigureAwait(false);
            if (response != null)
            {
                // A 200 with a null value or null Content skips the logged cases below and goes to
                // ProccessUnexpectedErrors.
                if (response.StatusCode == HttpStatusCode.OK && response.Value?.Content != null)
                {
                    result = response.Value;
                    this.Logger.Debug($"{Caller}.GetImageContent()", "Received image content by name: " + name);
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    this.Logger.Debug($"{Caller}.GetImageContent()", "Returned NotFound status with name: " + name);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    this.Logger.Debug($"{Caller}.GetImageContent()", "Returned BadRequest status with name: " + name);
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    this.Logger.Debug($"{Caller}.GetImageContent()", "Returned InternalServerError status with name: " + name);
                }
                else
                {
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return result;
        }

        public async Task<ContentModel> GetCmsPicture(RequestPriority priority, long attachmentId)
        {
            ContentModel result = null;
            this.Logger.Debug($"{Caller}.GetCmsPicture()", $"Get CMS image content by id: {attachmentId}");
            string address = $"{GlobalConstants.Api.CmsPicture}{attachmentId}";
            var response = await this.GetAsync<ContentModel>(address, priority, (IEnumerable<KeyValuePair<string, string>>)null)
                .ConfigureAwait(false);
            
            if (response != null)
            {
                // Only a 200 with non-null Content counts as success.
                if (response.StatusCode == HttpStatusCode.OK && response.Value?.Content != null)
                {
                    result = response.Value;
                    this.Logger.Debug($"{Caller}.GetCmsPicture()", $"Received CMS image content by id: {attachmentId}");
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        this.Logger.Debug($"{Caller}.GetCmsPicture()", $"Returned NotFound status. CMS attachmentId = : {attachmentId}");
                    }
                    else if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        this.Logger.Debug($"{Caller}.GetCmsPicture()", $"Returned InternalServerError. CMS attachmentId = : {attachmentId}");
                    }

                    // Unlike GetImageContent, the logged statuses also reach this call, so a 404
                    // or 500 that carries an error object throws.
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return result;
        }

        public async Task<FAQTopicNativeApiResponse> GetFAQHtmlContent(RequestPriority priority,
                                                                       string faqKey,
                                                                       SupportedLanguages? languageId = null)
        {
            // Both null and empty keys are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(faqKey))
            {
                throw new ArgumentNullException(nameof(faqKey));
            }

            // Without a language, an empty string fills the second slot of the FAQ address
            // template.
            string languageIdValue = languageId.HasValue ? languageId.Value.ToString("G") : string.Empty;
            string address = string.Format(GlobalConstants.Api.FAQ, faqKey, languageIdValue);

            var response = await this.GetAsync<FAQTopicNativeApiResponse>(address, priority, null).ConfigureAwait(false);
            // A missing response and any non-200 status give the same generic error.
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }

            if (response.Value == null)
            {
                throw new DormevelException(this.NullResponse);
            }

            // Reached only with a 200 and a value, yet a non-null error object still makes the
            // call throw here.
            ProccessUnexpectedErrors(response.Error);
            return response.Value;
        }
    }
}
