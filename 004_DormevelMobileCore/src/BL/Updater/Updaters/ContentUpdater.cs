/*
 * Refreshes the dynamic mobile content and its background images on a fixed interval or on demand.
 * GetUpdateParams decides from the first stored content row whether a run is due, while
 * GetForceUpdateParams always returns an item. ProceedUpdateWithParams downloads the topics and
 * has LoadImages fetch each image listed under the upload-photo backs topic into its own deposit
 * row. It then serialises all topics into the content row. Finally it records success or failure,
 * the fail count and the update stamp in that row and raises the finished event.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.ApiMessaging.Models.Content;
using BRIRIBEX.Web.Models.MobileContent;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class ContentUpdater : BaseUpdater
    {
        #region .  Common Constants  .

        /// <inheritdoc />
        /// <summary>
        /// Method Caller
        /// </summary>
        protected override string Caller => nameof(ContentUpdater);

        #endregion .  Common Constants  .


        #region .  Variables  .

        private readonly IRepository<ContentEntity> _contentRepository;
        /// <summary>
        /// Stores downloaded images, one deposit row per image name, with the bytes in BinaryData.
        /// </summary>
        private readonly IRepository<DepositEntity> _depositRepository;

        private readonly IContentService _contentService;

        #endregion .  Variables  .


        #region .  Construction  .

        public ContentUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IRepository<ContentEntity> contentRepository,
            IRepository<DepositEntity> depositRepository,
            IContentService contentService,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _contentRepository = contentRepository;
            _depositRepository = depositRepository;
            _contentService = contentService;
        }

        #endregion .  Construction  .


        #region .  Common Methods  .

        /// <inheritdoc />
        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";

            try
            {
                Logger.Debug(methodName, "Check content");

                // The predicate matches any row, so the first stored content row drives the
                // decision.
                var entity = _contentRepository.FirstOrDefault(p => true);

                var mItem = new ContentUpdateItem();

                if (entity == null)
                {
                    // first launch
                    Logger.Debug(methodName, "Content needs to be updated");
                    return mItem;
                }

                if (DateTime.UtcNow - entity.UpdateDateUtc > GlobalConstants.Update.ContentUpdateInterval)
                {
                    // A failed run leaves FailUpdateCount above 0, so the first due check after it
                    // only resets the counter and date. It then falls through to return null, and
                    // the download waits one more full interval.
                    if (entity.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        entity.UpdateDateUtc = DateTime.UtcNow;
                        entity.FailUpdateCount = 0;
                        _contentRepository.Update(entity);
                    }
                    else
                    {
                        Logger.Debug(methodName, "Content needs to be updated");
                        return mItem;
                    }
                }

                Logger.Debug(methodName, "Content is Up to Date");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                // Any storage error is logged and treated as nothing to update.
                return null;
            }
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Forced requests skip both the interval check and the failure check.
            return new ContentUpdateItem();
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem item, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            var result = new ContentUpdateFinishedEventArgs(false);
            Logger.Debug(methodName, "Start Update Content");

            // A null item has no RaiseEvents, so the finished event is always raised for it.
            if (item == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            if (!(item is ContentUpdateItem))
            {
                RaiseUpdateFinished(item.RaiseEvents, result);
                return;
            }

            RaiseUpdateStarted(item.RaiseEvents, new ContentUpdateStartedEventArgs());

            // A missing row is built in memory with both dates set to now and is only inserted in
            // the finally block, once the outcome is known.
            var contentEntity = _contentRepository.FirstOrDefault(p => true);

            var isExistingEntity = false;

            if (contentEntity == null)
            {
                contentEntity = new ContentEntity
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.UtcNow,
                };
            }
            else
            {
                isExistingEntity = true;
            }

            try
            {
                // A null answer is not an error: IsSuccess stays false and the run is recorded as
                // failed.
                var models = await _contentService.GetDynamicContent(priority, null, true);

                if (models != null)
                {
                    var content = models.ToArray();
                    // Images are fetched one at a time before the content is serialised; their own
                    // failures are absorbed in LoadImage and do not change IsSuccess.
                    await LoadImages(content, priority);

                    // The whole topic array replaces the previously serialised content.
                    contentEntity.Content = BaseEntity.Serialize(content);

                    result.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                // The result is replaced so the finished event carries the exception; the rethrow
                // takes effect after the finally block has saved the row and raised that event.
                result = new ContentUpdateFinishedEventArgs(false, ex);
                throw;
            }
            finally
            {
                if (result.IsSuccess)
                {
                    contentEntity.UpdateDateUtc = DateTime.UtcNow;
                }
                else
                {
                    // On failure the stamp moves forward by FailUpdateInterval from its previous
                    // value, not from now. E.g. a stamp D becomes D + FailUpdateInterval, so
                    // GetUpdateParams sees the row as due that much later. A stamp still at
                    // DateTime.MinValue is measured from now instead.
                    contentEntity.UpdateDateUtc = (contentEntity.UpdateDateUtc == DateTime.MinValue)
                        ? DateTime.UtcNow.Add(GlobalConstants.Update.FailUpdateInterval)
                        : contentEntity.UpdateDateUtc.Add(GlobalConstants.Update.FailUpdateInterval);
                }

                contentEntity.FailUpdateCount = result.IsSuccess ? 0 : contentEntity.FailUpdateCount + 1;
                contentEntity.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;

                if (isExistingEntity)
                {
                    Logger.Debug(methodName, "Update Content Entity");
                    _contentRepository.Update(contentEntity);
                }
                else
                {
                    Logger.Debug(methodName, "Insert Content Entity");
                    _contentRepository.Insert(contentEntity);
                }

                RaiseUpdateFinished(item.RaiseEvents, result);
            }
        }

        #endregion .  Common Methods  .


        #region .  Specific Methods  .

        private async Task LoadImages(IEnumerable<MobileTopicModel> models, RequestPriority priority)
        {

            // Images are listed only under the topic whose key equals the name of
            // Mobile_UploadPhoto_Backs, ignoring case; without that topic nothing is loaded.
            var mobileTopicModel = models.FirstOrDefault(m => m.Key.Equals(MobileTopicKeyEnum.Mobile_UploadPhoto_Backs.ToString(), StringComparison.OrdinalIgnoreCase));

            if (mobileTopicModel != null)
            {
                // Spaces are stripped and the list is split on commas, so "a.png, , b.png" gives
                // a.png, then an empty entry that is skipped, then b.png.
                var images = mobileTopicModel.Content.Replace(" ", String.Empty).Split(',');

                foreach (var image in images)
                {
                    if (!string.IsNullOrEmpty(image))
                    {
                        await LoadImage(image, priority);
                    }
                }
            }

        }

        /// <summary>
        /// Downloads one image into the deposit row labelled with its name; errors are logged and
        /// swallowed, so the next image still loads.
        /// </summary>
        private async Task LoadImage(string name, RequestPriority priority)
        {
            var methodName = Caller + ".LoadImage()";
            Logger.Debug(methodName, "Name " + name);

            try
            {
                // The label match is an exact, case-sensitive comparison with the image name.
                var depositEntity = _depositRepository.FirstOrDefault(p => p.Label.Equals(name));

                var isExist = depositEntity != null;

                if (!isExist)
                {
                    depositEntity = new DepositEntity
                    {
                        Label = name,
                        CreateDateUtc = DateTime.UtcNow
                    };

                    // A new row is inserted before the download, so if the download throws, the
                    // row stays without BinaryData.
                    _depositRepository.Insert(depositEntity);
                }

                var imageContent = await _contentService.GetImageContent(name, priority);

                depositEntity.UpdateDateUtc = DateTime.UtcNow;
                depositEntity.BinaryData = imageContent.Content;

                _depositRepository.Update(depositEntity);
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
            }
        }

        #endregion .  Specific Methods  .
    }
}
