/*
 * Keeps one tutorial record per type and language in a repository and keeps each tutorial's page
 * images on the file system in step with incoming tutorial data. Incoming DTOs are mapped to a
 * domain model, written onto the entity with SaveModel, and then inserted or updated. The image
 * keys of the stored and incoming pages are compared, so files for dropped keys are deleted and
 * only new keys are downloaded through the content service. The bulk update groups DTOs by type,
 * saves every entity first and then handles images once per group. Failures are recorded on the
 * entity with a back-dated update time, and GetTutorial only returns tutorials whose images
 * finished loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.AL.Localization;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using BRIRIBEX.Web.Models.MobileContent;

using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
	public sealed class TutorialManager : ITutorialManager
	{
		private static string Caller = nameof(TutorialManager);

		ILocalize _localizer;

		ILogger _logger;

		IRepository<TutorialEntity> _tutorialRepository;

		IFileSystemManager _fileSystemManager;

		IContentService _contentService;

		public TutorialManager(IRepository<TutorialEntity> tutorialRepository,
			IFileSystemManager fileSystemManager,
			IContentService contentService,
			ILocalize localizer, ILogger logger)
		{
			_tutorialRepository = tutorialRepository;
			_fileSystemManager = fileSystemManager;
			_contentService = contentService;
			_logger = logger;
			_localizer = localizer;
		}

		/// <summary>
		/// Only FlightPhotosTutorial has a built-in fallback, parsed from a JSON resource string on
		/// every call; any other type gives null.
		/// </summary>
		public UserTutorialDomainModel GetDefaultTutorial(TutorialType type)
		{
			_logger.Debug(Caller, $"GetDefaultTutorial: {type}");
			if (type == TutorialType.FlightPhotosTutorial)
			{
				return JsonConvert.DeserializeObject<UserTutorialDomainModel>(AppStrings.Tutorial_DefaultTutorialJson);
			}
			else
			{
				return null;
			}
		}

		public UserTutorialDomainModel GetTutorial(TutorialType type)
		{
			// The code is upper-cased before matching, so a stored tutorial is found only when its
			// LanguageId uses that same form.
			var languageId = _localizer.GetCurrentCultureCode().ToString().ToUpperInvariant();
			_logger.Debug(Caller, $"GetTutorial: {type}, {languageId}");
			// Records with empty tutorial text or with images not yet loaded are skipped, so a
			// half-processed tutorial yields null instead of pages that point at missing files.
			var tutorial = _tutorialRepository.FirstOrDefault(t => t.TutorialType == type
																 && t.LanguageId == languageId
																 && !string.IsNullOrEmpty(t.Tutorial)
																 && t.ImagesLoaded);

			return tutorial?.Model;
		}


		/// <summary>
		/// Returns false only for null or empty input. Failures of single tutorials are logged and
		/// recorded on their entities, and the method still returns true; groups run one after
		/// another.
		/// </summary>
		public async Task<bool> UpdateTutorial(IEnumerable<UserTutorialModel> tutorialDtos)
		{
			if (tutorialDtos == null || !tutorialDtos.Any())
			{
				return false;
			}

			_logger.Debug(Caller, $"{nameof(UpdateTutorial)}(Bulk): Going to update {tutorialDtos.Count()} tutorials");

			var toProcessAsGroup = tutorialDtos.GroupBy(gr => gr.TutorialType);
			foreach (var tutorialGroup in toProcessAsGroup)
			{
				await ProcessTutorialTypeGroup(tutorialGroup).ConfigureAwait(false);
			}

			// The UNDEFINED-type record is reset to success after all groups, even if some
			// tutorials in them failed.
			SetSuccessToScratchLoadEntity();
			return true;
		}

		/// <summary>
		/// Returns false for null input or when any step throws; the insert path returns true only
		/// when the repository reports exactly one inserted row.
		/// </summary>
		public async Task<bool> UpdateTutorial(UserTutorialModel tutorialDto)
		{
			if (tutorialDto == null)
			{
				return false;
			}

			_logger.Debug(Caller, $"{nameof(UpdateTutorial)}: Going to update {tutorialDto.TutorialType}, {tutorialDto.LanguageID}");

			var tutorialEntity = GetExistingTutorialEntity(tutorialDto);
			// isNew also tells ProcessAsFailed whether to insert or update the failure record.
			var isNew = tutorialEntity == null;

			try
			{
				if (isNew)
				{
					_logger.Debug(Caller, $"UpdateTutorial: New tutorial. Insert and load images");
					tutorialEntity = GetTutorialEntity(tutorialDto);
					tutorialEntity.Model = UserTutorialDomainModelMapper.Map(tutorialDto);
					// A new tutorial has no files yet, so every page image is fetched. A failed
					// download throws into the catch below, so reaching SaveModel means
					// ImagesLoaded is true.
					tutorialEntity.ImagesLoaded = await LoadImagesForTutorialPages(tutorialEntity.Model.Pages.Select(s => s).ToList(), tutorialDto.TutorialType.ToString()).ConfigureAwait(false);

					// SaveModel must come after the image load, because loading fills ImageName
					// and ImageLocalName on the model's pages.
					tutorialEntity.SaveModel();
					return _tutorialRepository.Insert(tutorialEntity) == 1;
				}
				else
				{
					_logger.Debug(Caller, $"UpdateTutorial: Existing tutorial. Update it and process images");
					// A stored entity without a model has no known files, so it is handled like a
					// new one and all images are downloaded.
					if (tutorialEntity.Model == null)
					{
						tutorialEntity.Model = UserTutorialDomainModelMapper.Map(tutorialDto);
						tutorialEntity.ImagesLoaded = await LoadImagesForTutorialPages(tutorialEntity.Model.Pages.Select(s => s).ToList(), tutorialDto.TutorialType.ToString()).ConfigureAwait(false);
						UpdateTutorialEntity(tutorialEntity, tutorialDto);

						tutorialEntity.SaveModel();
						_tutorialRepository.Update(tutorialEntity);
						return true;
					}

					// The old pages are copied before Model is replaced, because the diff needs
					// their stored local file names.
					var oldPages = tutorialEntity.Model.Pages.Select(s => s).ToList();
					tutorialEntity.Model = UserTutorialDomainModelMapper.Map(tutorialDto);
					var updatedPages = tutorialEntity.Model.Pages.Select(s => s).ToList();
					tutorialEntity.ImagesLoaded = await ProcessImagesForTutorialPages(oldPages, updatedPages, tutorialDto.TutorialType.ToString()).ConfigureAwait(false);
					UpdateTutorialEntity(tutorialEntity, tutorialDto);

					tutorialEntity.SaveModel();
					_tutorialRepository.Update(tutorialEntity);
					return true;
				}
			}
			catch (Exception exc)
			{
				_logger.Error(Caller, $"{nameof(UpdateTutorial)}: {tutorialDto.TutorialType}, {tutorialDto.LanguageID}. Error: {exc.Message}");
				// For a new tutorial this inserts a failed record, so the next update finds it as
				// an existing entity.
				ProcessAsFailed(tutorialEntity, isNew);
				return false;
			}
		}

		/// <summary>
		/// Marks every record of the type and language as freshly and successfully updated. The
		/// languageId is compared as given, not upper-cased. Returns false if the repository
		/// throws, which can happen after some records were already updated.
		/// </summary>
		public bool ResetTutorialLastUpdateDates(TutorialType type, string languageId)
		{
			string logPrefix = $"{nameof(ResetTutorialLastUpdateDates)}({type}, {languageId}):";
			_logger.Debug(Caller, $"{logPrefix} called");

			try
			{
				var resetEntities = _tutorialRepository.Where(t => t.TutorialType == type && t.LanguageId == languageId);
				foreach (var ent in resetEntities)
				{
					ent.UpdateDateUtc = SystemTime.UtcNow;
					ent.UpdateResult = UpdateResult.Success;
					ent.FailUpdateCount = 0;

					_tutorialRepository.Update(ent);
				}

				return true;
			}
			catch (Exception exc)
			{
				_logger.Error(Caller, $"{logPrefix} Error: {exc.Message}", exc);
				return false;
			}
		}

		public void ProcessAsFailedUpdate(TutorialType type, string languageId)
		{
			// The UNDEFINED record is matched without regard to language. It is back-dated by
			// UpdateInterval, while ProcessAsFailed uses UserTutorialUpdateInterval.
			if (type == TutorialType.UNDEFINED)
			{
				var entity = _tutorialRepository.FirstOrDefault(t => t.TutorialType == type);
				if (entity != null)
				{
					entity.UpdateResult = UpdateResult.Fail;
					//To allow upload ASAP
					entity.UpdateDateUtc = SystemTime.UtcNow.Add(-GlobalConstants.Update.UpdateInterval);
					entity.FailUpdateCount += 1;
					_tutorialRepository.Update(entity);
				}
			}
			else
			{
				//Here we need to find specific tutorial by its name and language
				var entity = _tutorialRepository.FirstOrDefault(t => t.TutorialType == type && t.LanguageId == languageId);

				if (entity != null)
				{
					// If no matching record exists, the failure is not recorded anywhere.
					ProcessAsFailed(entity, false);
				}
			}
		}

		/// <summary>
		/// Runs in two phases: every DTO is saved first, then images are handled once for the whole
		/// group. oldPages collects the pages of every existing entity of this type across
		/// languages, so an image key shared by two languages is downloaded only once.
		/// </summary>
		private async Task ProcessTutorialTypeGroup(IGrouping<TutorialType, UserTutorialModel> tutorialDtoByType)
		{
			var updatedEntities = new List<TutorialEntity>();
			var oldPages = new List<UserTutorialPageDomainModel>();
			foreach (var tutorialModel in tutorialDtoByType)
			{
				// Null entries are skipped without logging.
				if (tutorialModel != null)
				{
					var existingEntity = GetExistingTutorialEntity(tutorialModel);
					var isNewEntity = existingEntity == null;

					try
					{
						var processedEntity = ProcessTutorial(oldPages, tutorialModel, existingEntity, isNewEntity);
						updatedEntities.Add(processedEntity);
					}
					catch (Exception exc)
					{
						_logger.Error(Caller, $"{nameof(ProcessTutorialTypeGroup)} {tutorialModel.TutorialType}, {tutorialModel.LanguageID}. Error: {exc.Message}", exc);
						// A new DTO that failed gets a fresh entity inserted as failed. It is not
						// added to updatedEntities, so its images are not processed.
						ProcessAsFailed(existingEntity ?? GetTutorialEntity(tutorialModel), isNewEntity);
						continue;
					}
				}
			}

			_logger.Debug(Caller, $"{nameof(ProcessTutorialTypeGroup)} {updatedEntities.Count()} tutorials were updated");
			await ProcessTutorialTypeGroupImages(tutorialDtoByType, updatedEntities, oldPages).ConfigureAwait(false);
		}

		/// <summary>
		/// Adds to the caller's oldPages list. New entities start with ImagesLoaded false and
		/// existing ones are set to false here, so GetTutorial hides them until the group's images
		/// are done.
		/// </summary>
		private TutorialEntity ProcessTutorial(List<UserTutorialPageDomainModel> oldPages, UserTutorialModel tutorialModel, TutorialEntity tutorialEntity, bool isNewEntity)
		{
			if (isNewEntity)
			{
				tutorialEntity = GetTutorialEntity(tutorialModel);
			}
			else
			{
				UpdateTutorialEntity(tutorialEntity, tutorialModel);
				tutorialEntity.ImagesLoaded = false;
				if (tutorialEntity.Model != null)
				{
					oldPages.AddRange(tutorialEntity.Model.Pages);
				}
			}

			// The model is mapped only after the old pages have been captured, since this replaces
			// them.
			tutorialEntity.Model = UserTutorialDomainModelMapper.Map(tutorialModel);
			tutorialEntity.SaveModel();
			if (isNewEntity)
			{
				_tutorialRepository.Insert(tutorialEntity);
			}
			else
			{
				_tutorialRepository.Update(tutorialEntity);
			}

			return tutorialEntity;

		}

		/// <summary>
		/// One image result is applied to every entity of the group. If any step throws, all of
		/// them are marked as failed.
		/// </summary>
		private async Task ProcessTutorialTypeGroupImages(IGrouping<TutorialType, UserTutorialModel> tutorialDtoByType, List<TutorialEntity> processedEntities, List<UserTutorialPageDomainModel> oldPages)
		{
			_logger.Debug(Caller, $"{nameof(ProcessTutorialTypeGroupImages)} Going to process images");
			try
			{
				//Take processed pages
				var pagesToProcess = processedEntities.SelectMany(e => e.Model.Pages).ToList();

				// The subfolder is the type name, so all languages of a type share one image
				// folder; this is what lets files be reused across languages.
				var processingResult = await ProcessImagesForTutorialPages(oldPages, pagesToProcess, tutorialDtoByType.Key.ToString()).ConfigureAwait(false);
				foreach (var processedEntity in processedEntities)
				{
					processedEntity.ImagesLoaded = processingResult;
					processedEntity.SaveModel();
				}
				_tutorialRepository.Update(processedEntities);
			}
			catch (Exception exc)
			{
				_logger.Error(Caller, $"{nameof(ProcessTutorialTypeGroupImages)} {tutorialDtoByType.Key}. Error: {exc.Message}", exc);
				foreach (var processedEntity in processedEntities)
				{
					ProcessAsFailed(processedEntity, false);
				}
			}

			_logger.Debug(Caller, $"{nameof(ProcessTutorialTypeGroupImages)} Images were processed for type {tutorialDtoByType.Key}");
		}

		/// <summary>
		/// Exact match on type and the DTO's LanguageID, with no case change.
		/// </summary>
		private TutorialEntity GetExistingTutorialEntity(UserTutorialModel tutorialModel)
		{
			return _tutorialRepository.FirstOrDefault(t => t.TutorialType == tutorialModel.TutorialType && t.LanguageId == tutorialModel.LanguageID);
		}

		private void SetSuccessToScratchLoadEntity()
		{
			var entity = _tutorialRepository.FirstOrDefault(t => t.TutorialType == TutorialType.UNDEFINED);
			if (entity != null)
			{
				entity.UpdateResult = UpdateResult.Success;
				entity.UpdateDateUtc = SystemTime.UtcNow;
				entity.FailUpdateCount = 0;
				_tutorialRepository.Update(entity);
			}
		}

		/// <summary>
		/// When isNew is true the entity must not be stored yet, because it is inserted; otherwise
		/// it is updated.
		/// </summary>
		private void ProcessAsFailed(TutorialEntity tutorialEntity, bool isNew)
		{
			tutorialEntity.UpdateResult = UpdateResult.Fail;
			//To allow reload tutorial ASAP
			tutorialEntity.UpdateDateUtc = SystemTime.UtcNow.Add(-GlobalConstants.Update.UserTutorialUpdateInterval);
			tutorialEntity.FailUpdateCount += 1;

			if (isNew)
			{
				_tutorialRepository.Insert(tutorialEntity);
			}
			else
			{
				_tutorialRepository.Update(tutorialEntity);
			}
		}

		/// <summary>
		/// Builds an entity that is not yet persisted; Model is unset and FailUpdateCount keeps its
		/// default.
		/// </summary>
		private TutorialEntity GetTutorialEntity(UserTutorialModel tutorialDto)
		{
			var result = new TutorialEntity
			{
				CreateDateUtc = SystemTime.UtcNow,
				UpdateDateUtc = SystemTime.UtcNow,
				UpdateResult = UpdateResult.Success,
				ImagesLoaded = false,

				LanguageId = tutorialDto.LanguageID,
				TutorialType = tutorialDto.TutorialType,
				ContentHashKey = tutorialDto.ContentHashKey
			};
			return result;
		}

		/// <summary>
		/// Leaves Model and ImagesLoaded untouched; callers set those separately.
		/// </summary>
		private void UpdateTutorialEntity(TutorialEntity tutorialEntity, UserTutorialModel tutorialDto)
		{
			tutorialEntity.ContentHashKey = tutorialDto.ContentHashKey;
			tutorialEntity.UpdateDateUtc = SystemTime.UtcNow;
			tutorialEntity.UpdateResult = UpdateResult.Success;
			tutorialEntity.FailUpdateCount = 0;
		}

		/// <summary>
		/// Diffs image keys between the stored and incoming pages: keys no longer used get their
		/// files deleted, and only new keys are downloaded. Images whose key is in both sets are
		/// kept on disk, and new pages sharing such a key reuse the stored file names. It always returns
		/// true; a failure shows up only as an exception.
		/// </summary>
		private async Task<bool> ProcessImagesForTutorialPages(List<UserTutorialPageDomainModel> oldPages, List<UserTutorialPageDomainModel> updPages, string subfolder)
		{
			//Get keys of images assigned to pages
			var oldImageKeys = oldPages.Where(p => !string.IsNullOrEmpty(p.ImageLocalName)).Select(k => k.ImageCmsKey).ToArray().Distinct();
			var updImageKeys = updPages.Select(k => k.ImageCmsKey).ToArray().Distinct();

			//Select which one keys are unused and remove them
			var keyToDelete = oldImageKeys.Except(updImageKeys);
			if (keyToDelete.Any())
			{
				var fileNamesToBeDeleted = oldPages.Where(p => keyToDelete.Contains(p.ImageCmsKey)).Select(n => n.ImageLocalName);
				if (fileNamesToBeDeleted != null && fileNamesToBeDeleted.Any())
				{
					await RemoveImages(fileNamesToBeDeleted).ConfigureAwait(false);
				}
			}

			//Reuse stored file names for kept keys
			foreach (var page in updPages.Where(p => oldImageKeys.Contains(p.ImageCmsKey)))
			{
				// This lookup finds a match, because every key in oldImageKeys came from a page
				// with a local name.
				var oldPage = oldPages.First(p => p.ImageCmsKey == page.ImageCmsKey && !string.IsNullOrEmpty(p.ImageLocalName));
				page.ImageName = oldPage.ImageName;
				page.ImageLocalName = oldPage.ImageLocalName;
			}

			//Select new keys and load them
			var keysToLoad = updImageKeys.Except(oldImageKeys);
			if (keysToLoad.Any())
			{
				var pagesToLoad = updPages.Where(p => keysToLoad.Contains(p.ImageCmsKey)).ToList();
				await LoadImagesForTutorialPages(pagesToLoad, subfolder).ConfigureAwait(false);
			}

			return true;
		}

		/// <summary>
		/// Pages are grouped by image key so each key is downloaded at most once. Pages whose local
		/// file already exists are skipped. Returns only true; a failed download throws and stops
		/// the remaining groups.
		/// </summary>
		private async Task<bool> LoadImagesForTutorialPages(List<UserTutorialPageDomainModel> pages, string subfolder)
		{
			var groupedPages = pages.GroupBy(p => p.ImageCmsKey);
			foreach (var group in groupedPages)
			{
				var imageKey = group.Key;
				ContentModel imgInfo = null;
				foreach (var page in group)
				{
					if (string.IsNullOrEmpty(page.ImageLocalName) || !_fileSystemManager.IsFileExists(page.ImageLocalName))
					{
						if (imgInfo == null)
						{
							//If more than one page uses this image - just download once
							imgInfo = await DownloadAndSaveImage(page, subfolder).ConfigureAwait(false);
						}
						else
						{
							//Just fill page file name            
							FillImageNames(page, subfolder, imgInfo);
						}
					}
				}
			}

			return true;
		}

		private async Task<ContentModel> DownloadAndSaveImage(UserTutorialPageDomainModel page, string subfolder)
		{
			// ImageCmsKey is read through Value, so the page must have a key.
			var imgInfo = await _contentService.GetCmsPicture(RequestPriority.Background, page.ImageCmsKey.Value).ConfigureAwait(false);
			// An empty file name or empty content counts as a failed download and is thrown, so
			// the caller marks the entity as failed.
			if (string.IsNullOrEmpty(imgInfo.Filename) || imgInfo.Content.Length == 0)
			{
				throw new DormevelException($"{nameof(DownloadAndSaveImage)}(). Error while loading image by key: {page.ImageCmsKey} for tutorial page");
			}

			// The names are filled before saving, since SaveFile writes to page.ImageLocalName.
			FillImageNames(page, subfolder, imgInfo);
			//Save image to the FS
			_fileSystemManager.SaveFile(page.ImageLocalName, imgInfo.Content);
			return imgInfo;
		}

		private void FillImageNames(UserTutorialPageDomainModel page, string subfolder, ContentModel img)
		{
			// Example: Filename "p1" and Format "png" give ImageName "p1.png", and the local name
			// joins the subfolder with it.
			page.ImageName = $"{img.Filename}.{img.Format}";
			page.ImageLocalName = _fileSystemManager.Combine(subfolder, page.ImageName);
		}


		private Task<bool> RemoveImages(IEnumerable<string> names)
		{
			// Deletes run on a task-pool task and the result is always true; a delete that throws
			// faults the returned task.
			return Task.Factory.StartNew(() =>
			{
				foreach (var name in names)
				{
					_fileSystemManager.Delete(name);
				}

				return true;
			});
		}
	}
}
