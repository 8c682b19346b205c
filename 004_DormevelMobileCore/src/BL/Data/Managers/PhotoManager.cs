/*
 * Stores photos attached to airline review surveys in a local repository and converts them to and
 * from SurveyPhotoViewModel. Lookups are scoped by sector and survey ids, compared without regard
 * to case. There are two save paths. SavePhoto, used by the public single and array saves,
 * enforces a per-review photo limit, sets the entity state and raises change events. The private
 * Save, used by the collection overload, only copies fields into a row found by LocalId or
 * ExternalId, with no limit or events. A photo without an ExternalId is deleted outright;
 * otherwise it is soft-deleted by setting its state to Deleted, which Count and GetPhotos can
 * filter out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class PhotoManager : IPhotoManager
    {
        private readonly ILogger _logger;
        private readonly IRepository<AirlineReviewPhotoEntity> _photoRepository;
        private readonly string _caller = "PhotoManager";
        /// <summary>
        /// Always receives a non-null array, which may be empty after a deletion or when a batch
        /// inserted nothing.
        /// </summary>
        public event Action<SurveyPhotoViewModel[]> OnImagesUpdated;
        public event Action<SurveyPhotoViewModel> OnImageUpdated;
        public event Action<SurveyPhotoViewModel> OnImageAdded;
        public event Action<int> OnImageDeleted;

        public PhotoManager(ILogger logger,
                            IRepository<AirlineReviewPhotoEntity> photoRepository)
        {
            _logger = logger;
            _photoRepository = photoRepository;
        }
        /// <summary>
        /// Soft-deleted photos are not counted, so they do not use up the per-review limit that
        /// SavePhoto enforces.
        /// </summary>
        public int Count(string sectorId, string surveyId)
        {
            return GetBySectorAndSurvey(sectorId, surveyId)
                .Where(p => p.State != EntityStateEnum.Deleted)
                .Count();
        }

        public IEnumerable<SurveyPhotoViewModel> GetPhotos(string sectorId, string surveyId, bool ignoreDeleted)
        {
            // With ignoreDeleted false, the result also includes photos in the Deleted state.
            // Mapping is deferred, so each enumeration creates new view models.
            if (ignoreDeleted)
            {
                return GetBySectorAndSurvey(sectorId, surveyId)
                    .Where(p => p.State != EntityStateEnum.Deleted)
                    .Select(p => SurveyPhotoViewModelMapper.Map(p, new SurveyPhotoViewModel()));
            }
            return GetBySectorAndSurvey(sectorId, surveyId)
                   .Select(p => SurveyPhotoViewModelMapper.Map(p, new SurveyPhotoViewModel()));
        }

        /// <summary>
        /// The lookup ignores State, so a soft-deleted photo is returned as well.
        /// </summary>
        public SurveyPhotoViewModel GetPhoto(string sectorId, string surveyId, int photoId)
        {
            var entity = GetBy3Ids(sectorId, surveyId, photoId);
            var notDeleted = SurveyPhotoViewModelMapper.Map(entity, new SurveyPhotoViewModel());
            return notDeleted;
        }
        public IEnumerable<SurveyPhotoViewModel> SavePhotos(SurveyPhotoViewModel[] photos)
        {
            // Null or empty input returns an empty sequence and raises no event.
            if (photos == null || photos.Length == 0)
            {
                return Enumerable.Empty<SurveyPhotoViewModel>();
            }

            var updatedPhotos = new List<SurveyPhotoViewModel>();
            foreach (var p in photos)
            {
                // Items without image bytes are logged and skipped, but they still appear
                // unchanged in the returned array.
                if (p.Photo == null || p.Photo.Length == 0)
                {
                    _logger.Error(_caller + ".Save()", "Unable update photo item without binary data");
                    continue;
                }

                // A changed LocalId marks a photo that SavePhoto inserted: inserts copy the new
                // entity Id back, while updates keep the old one. A photo refused by the limit
                // returns null and is not collected. Example: LocalId -1 before the save and 17
                // after adds the photo to updatedPhotos.
                var localIdBeforeSave = p.LocalId;
                var localIdAfterSave = SavePhoto(p, raiseEvent: false)?.LocalId;
                if (localIdAfterSave.HasValue && localIdBeforeSave != localIdAfterSave)
                {
                    updatedPhotos.Add(p);
                }
            }

            // A single batched event is raised after the loop, even when the array is empty, in
            // place of per-photo events.
            RaiseOnImagesUpdated(updatedPhotos.ToArray());

            // Returns the input array; its items have been updated in place with LocalId and
            // State.
            return photos;
        }

        public SurveyPhotoViewModel Save(SurveyPhotoViewModel photoModel)
        {
            var savedPhoto = SavePhoto(photoModel, raiseEvent: true);
            return savedPhoto;
        }

        private void RaiseOnImagesUpdated(SurveyPhotoViewModel[] items)
        {
            // Null is replaced by an empty array, so handlers need no null check.
            OnImagesUpdated?.Invoke(items ?? new SurveyPhotoViewModel[0]);
        }

        private void RaiseOnImageUpdated(SurveyPhotoViewModel item)
        {
            OnImageUpdated?.Invoke(item);
        }

        private void RaiseOnImageAdded(SurveyPhotoViewModel items)
        {
            OnImageAdded?.Invoke(items);
        }

        private void RaiseOnImageDeleted(int photoId)
        {
            OnImageDeleted?.Invoke(photoId);
        }

        public void MarkDeletedOrDelete(int photoId)
        {
            var entity = _photoRepository.Get(photoId);
            if (entity == null)
            {
                _logger.Error(nameof(MarkDeletedOrDelete), "Entity doesn't exist. Can't delete");
                return;
            }

            // A photo without an ExternalId is removed outright; one with an ExternalId is kept
            // with the Deleted state.
            if (string.IsNullOrWhiteSpace(entity.ExternalId))
            {
                _photoRepository.Delete(photoId);
            }
            else
            {
                entity.State = EntityStateEnum.Deleted;
                _photoRepository.Update(entity);
            }
            // OnImagesUpdated fires with an empty array before OnImageDeleted reports the id.
            RaiseOnImagesUpdated(null);
            RaiseOnImageDeleted(photoId);
        }

        /// <summary>
        /// Removes rows by LocalId directly, without checking state or raising any event.
        /// </summary>
        public void Delete(IEnumerable<SurveyPhotoViewModel> photos)
        {
            foreach (var photo in photos)
            {
                _photoRepository.Delete(photo.LocalId);
            }
        }

        public void Save(IEnumerable<SurveyPhotoViewModel> photos, bool updatePhotoContent = true)
        {
            if (photos == null)
            {
                throw new ArgumentNullException(nameof(photos));
            }
            // Each item goes to the private Save, which skips null items.
            foreach (var p in photos)
            {
                Save(p, updatePhotoContent);
            }
        }

        private void Save(SurveyPhotoViewModel photo, bool updatePhotoContent = true)
        {
            if (photo == null)
            {
                return;
            }

            AirlineReviewPhotoEntity entity = null;
            bool isExist;
            // A LocalId of -1 means no local row is known, so the ExternalId, when present, is
            // used to find one; otherwise the row is looked up by LocalId.
            if (photo.LocalId == -1)
            {
                if (string.IsNullOrWhiteSpace(photo.ExternalId))
                {
                    isExist = false;
                }
                else
                {
                    var existing = _photoRepository.FirstOrDefault(p => p.ExternalId == photo.ExternalId);

                    if (existing == null)
                    {
                        isExist = false;
                    }
                    else
                    {
                        entity = existing;
                        isExist = true;
                    }
                }
            }
            else
            {
                var existing = _photoRepository.FirstOrDefault(p => p.Id == photo.LocalId);
                if (existing == null)
                {
                    isExist = false;
                }
                else
                {
                    isExist = true;
                    entity = existing;
                }
            }

            // A missing row yields a new entity stamped with the current UTC creation time; saves
            // to an existing row keep its original stamp.
            if (!isExist)
            {
                entity = new AirlineReviewPhotoEntity
                {
                    CreateDateUtc = SystemTime.UtcNow
                };
            }

            entity.ExternalId = photo.ExternalId;
            entity.CategoryId = photo.CategoryId;
            entity.SurveyStatId = photo.SurveyStatId;
            entity.DatePosted = photo.DatePosted;
            entity.ImageType = photo.ImageType;
            // With updatePhotoContent false, the stored bytes are kept; for a new entity they stay
            // unset.
            entity.PhotoBytes = updatePhotoContent ? photo.Photo : entity.PhotoBytes;
            entity.PhotoRotateAngle = photo.PhotoRotateAngle;
            entity.Url = photo.Url;
            entity.Comment = photo.Comment;
            entity.Approved = photo.Approved;
            entity.State = photo.State;
            entity.SectorId = photo.SectorId;
            entity.SurveyId = photo.SurveyId;
            // Unlike SavePhoto, this path does not write the new Id back to the view model and
            // applies no limit or events.
            if (isExist)
            {
                _photoRepository.Update(entity);
            }
            else
            {
                _photoRepository.Insert(entity);
            }
        }

        private SurveyPhotoViewModel SavePhoto(SurveyPhotoViewModel updPhoto, bool raiseEvent)
        {
            // The limit applies only to new photos. With a limit of 5 and 5 non-deleted photos in
            // the same sector and survey, a new photo is refused with a warning and a null result,
            // while an existing one can still be edited.
            var numOfPhotos = Count(updPhoto.SectorId, updPhoto.SurveyId);
            var photoEntity = GetBy3Ids(updPhoto.SectorId, updPhoto.SurveyId, updPhoto.LocalId);
            bool isNew = photoEntity == null;

            if (numOfPhotos >= GlobalConstants.AirlineReview.MaximumPhotoPerReview && isNew)
            {
                _logger.Warning($"{_caller}.Save({updPhoto})", "Added max photo amount, ignore new one");
                return null;
            }

            // New photos are marked Inserted, and the entity Id read after Insert becomes the view
            // model's LocalId, which SavePhotos uses to detect inserts.
            if (isNew)
            {
                updPhoto.State = EntityStateEnum.Inserted;
                photoEntity = SurveyPhotoViewModelMapper.Map(updPhoto, photoEntity);
                _photoRepository.Insert(photoEntity);
                updPhoto.LocalId = (int)photoEntity.Id;
            }
            else
            {
                // An existing photo without an ExternalId stays Inserted; one with an ExternalId
                // becomes Updated.
                updPhoto.State = string.IsNullOrWhiteSpace(updPhoto.ExternalId)
                    ? EntityStateEnum.Inserted
                    : EntityStateEnum.Updated;
                _photoRepository.Update(SurveyPhotoViewModelMapper.Map(updPhoto, photoEntity));
            }

            if (raiseEvent)
            {
                // OnImagesUpdated is raised first, then exactly one of OnImageAdded or
                // OnImageUpdated.
                RaiseOnImagesUpdated(new[] { updPhoto });

                if (isNew)
                {
                    RaiseOnImageAdded(updPhoto);
                }
                else
                {
                    RaiseOnImageUpdated(updPhoto);
                }
            }
            return updPhoto;
        }

        private IEnumerable<AirlineReviewPhotoEntity> GetBySectorAndSurvey(string sectorId, string surveyId)
        {
            // Both ids are matched without regard to case; State is not filtered here, so callers
            // filter out Deleted themselves.
            return _photoRepository.Where(p => p.SectorId.Equals(sectorId, StringComparison.OrdinalIgnoreCase)
                    && p.SurveyId.Equals(surveyId, StringComparison.OrdinalIgnoreCase));
        }

        private AirlineReviewPhotoEntity GetBy3Ids(string sectorId, string surveyId, long id)
        {
            // State is not filtered, so soft-deleted rows are found too.
            return _photoRepository.FirstOrDefault(p => p.SectorId.Equals(sectorId, StringComparison.OrdinalIgnoreCase)
                && p.SurveyId.Equals(surveyId, StringComparison.OrdinalIgnoreCase)
                && p.Id == id);
        }
    }
}
