/*
 * Fetches content from the server: dynamic topics, an image for a location, a CMS picture by
 * attachment id and FAQ HTML by key.
 */
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.MobileContent;
using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IContentService
    {
        /// <summary>
        /// languageId is nullable and optional, and getPhotos defaults to true; GetFAQHtmlContent
        /// shares the same nullable language default.
        /// </summary>
        Task<IEnumerable<MobileTopicModel>> GetDynamicContent(RequestPriority priority, SupportedLanguages? languageId = null, bool getPhotos = true);
        Task<ContentModel> GetImageContent(string locationId, RequestPriority priority);

        Task<ContentModel> GetCmsPicture(RequestPriority priority, long attachmentId);

        Task<FAQTopicNativeApiResponse> GetFAQHtmlContent(RequestPriority priority, string faqKey, SupportedLanguages? languageId = null);
    }
}
