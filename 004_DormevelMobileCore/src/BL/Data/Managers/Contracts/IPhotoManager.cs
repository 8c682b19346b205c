/*
 * Contract for survey photos addressed by sector id and survey id, with events for bulk updates,
 * single updates, additions and deletions. Reads can include or skip deleted photos, and removal
 * goes either through MarkDeletedOrDelete by id or Delete on view models.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IPhotoManager
    {
        event Action<SurveyPhotoViewModel[]> OnImagesUpdated;
        event Action<SurveyPhotoViewModel> OnImageUpdated;
        event Action<SurveyPhotoViewModel> OnImageAdded;
        /// <summary>
        /// A deletion is reported by int id only, the same id type that GetPhoto and
        /// MarkDeletedOrDelete take.
        /// </summary>
        event Action<int> OnImageDeleted;

        int Count(string sectorId, string surveyId);

        IEnumerable<SurveyPhotoViewModel> GetPhotos(string sectorId, string surveyId, bool ignoreDeleted = false);

        SurveyPhotoViewModel GetPhoto(string sectorId, string surveyId, int photoId);

        IEnumerable<SurveyPhotoViewModel> SavePhotos(SurveyPhotoViewModel[] photos);

        SurveyPhotoViewModel Save(SurveyPhotoViewModel photo);

        void MarkDeletedOrDelete(int photoId);

        void Delete(IEnumerable<SurveyPhotoViewModel> photos);

        /// <summary>
        /// Unlike the single-photo Save and SavePhotos, this overload returns nothing, and
        /// updatePhotoContent defaults to true.
        /// </summary>
        void Save(IEnumerable<SurveyPhotoViewModel> photos, bool updatePhotoContent = true);
    }
}
