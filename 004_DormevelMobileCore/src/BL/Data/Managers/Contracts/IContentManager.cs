/*
 * Read access to mobile content topics looked up by MobileTopicKeyEnum, as whole models or as
 * string values, plus image bytes for the photo-upload screen background.
 */
using System.Collections.Generic;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.ApiMessaging.Models.Content;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IContentManager
    {
        IEnumerable<MobileTopicModel> GetAll();

        MobileTopicModel GetModel(MobileTopicKeyEnum key);

        /// <returns><c>null</c> if value is missing</returns>
        string GetStringValue(MobileTopicKeyEnum key);

        byte[] GetBackgroundUploadPhotoScreenImage();
    }
}
