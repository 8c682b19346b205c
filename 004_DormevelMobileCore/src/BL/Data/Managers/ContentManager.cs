/*
 * Serves localized content topics, which are stored as one serialized blob in the first
 * ContentEntity, and picks a rotating background image for the upload-photo screen.
 * GetContentModels deserializes the blob and keeps only topics in the device language, falling
 * back to English. Every public lookup goes through it, so each call reads and deserializes
 * storage again. The background picker reads a comma-separated list of deposit labels from a topic
 * and avoids repeating the last shown one. It then loads the image bytes from the deposit
 * repository and records the choice there.
 */
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public sealed class ContentManager : IContentManager
   {
      private readonly IRepository<ContentEntity> _contentRepository;
      private readonly IRepository<DepositEntity> _depositRepository;
      private readonly ILogger _logger;
      public ContentManager(IRepository<ContentEntity> contentRepository,
                            IRepository<DepositEntity> depositRepository, ILogger logger)
      {
         _contentRepository = contentRepository;
         _depositRepository = depositRepository;
         _logger = logger;
      }

      private string _caller = "ContentManager";
      public IEnumerable<MobileTopicModel> GetAll() => GetContentModels().ToArray();

      public MobileTopicModel GetModel(MobileTopicKeyEnum key)
      {
         return GetContentModel(key);
      }

      public string GetStringValue(MobileTopicKeyEnum key)
      {
         var mobileTopicModel = GetContentModel(key);
         if (mobileTopicModel == null)
         {
            return string.Empty;
         }

         return mobileTopicModel.Content;
      }
      public byte[] GetBackgroundUploadPhotoScreenImage()
      {
         // Declared outside the try so the catch can log which background was being loaded.
         var backName = "";
         try
         {
            var model = GetContentModel(MobileTopicKeyEnum.Mobile_UploadPhoto_Backs);
            if (string.IsNullOrEmpty(model?.Content))
            {
               return null;
            }

            var lastBackground = _depositRepository.FirstOrDefault(p => p.Label.Equals(GlobalConstants.DepositLabel.AirlineReviewUploadPhotoScreenLastBackground));
            if (lastBackground == null)
            {
               // On the first call this creates the record that remembers the last shown
               // background, so previousName starts out unset.
               lastBackground = new DepositEntity { Label = GlobalConstants.DepositLabel.AirlineReviewUploadPhotoScreenLastBackground };
               _depositRepository.Insert(lastBackground);
            }
            
            var previousName = lastBackground.Data;

            // Spaces are stripped and duplicates and blanks dropped, so "a, b,,a" becomes a and b.
            var backNames = model.Content.Replace(" ", string.Empty).Split(',').Distinct().Where(n => !string.IsNullOrWhiteSpace(n));

            //do not show previous background, but if only one value - show that one at any case
            if (backNames.Count() > 1)
            {
               backNames = backNames.Where(n => !n.Equals(previousName));
            }

            // Sorting by fresh Guids shuffles the candidates; with a and b left and a shown last
            // time, b is the only choice.
            backName = backNames.OrderBy(x => Guid.NewGuid()).FirstOrDefault();
            var backData = _depositRepository.FirstOrDefault(p => p.Label.Equals(backName));

            var image = backData.BinaryData;

            // The name is remembered only when bytes were found, so an empty image is not excluded
            // on the next call.
            lastBackground.Data = image != null && image.Length > 0 ? backName : null;

            _depositRepository.Update(lastBackground);

            return image;
         }
         catch (Exception ex)
         {
            _logger.Error($"{_caller}.GetBackgroundUploadPhotoImage({backName})", ex.Message,ex);
            return null;
         }
      }

      private MobileTopicModel GetContentModel(MobileTopicKeyEnum key)
      {
         // Matches the enum member's name against the topic Key, ignoring case.
         return GetContentModels().FirstOrDefault(p => p.Key.Equals(key.ToString(), StringComparison.OrdinalIgnoreCase));
      }

      private IEnumerable<MobileTopicModel> GetContentModels()
      {
         ContentEntity contentEntity = _contentRepository.All().FirstOrDefault();

         IEnumerable<MobileTopicModel> models = contentEntity != null
             ? !string.IsNullOrEmpty(contentEntity.Content) ? BaseEntity.Deserialize<IEnumerable<MobileTopicModel>>(contentEntity.Content) : Enumerable.Empty<MobileTopicModel>()
             : Enumerable.Empty<MobileTopicModel>();

         var preferedLang = GetSystemLanguage();
         // Falls back to English topics only when none exist in the preferred language; the two
         // languages are never mixed in one result.
         return models.Any(x => x.Language == preferedLang) ? models.Where(p => p.Language == preferedLang) : models.Where(p => p.Language == SupportedLanguages.EN);
      }

      private SupportedLanguages GetSystemLanguage()
      {
         var currentCulture = CultureInfo.CurrentCulture;
         var twoLetterISOLanguageName = currentCulture.TwoLetterISOLanguageName;
         // Uses the current culture's two-letter code, parsed into SupportedLanguages ignoring
         // case; a code that does not parse yields EN.
         return Enum.TryParse<SupportedLanguages>(twoLetterISOLanguageName, true, out SupportedLanguages preferedLang) ? preferedLang : SupportedLanguages.EN;
      }
   }
}
