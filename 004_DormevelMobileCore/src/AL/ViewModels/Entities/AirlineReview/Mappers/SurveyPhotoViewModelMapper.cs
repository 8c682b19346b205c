/*
 * Converts survey photos between three shapes: the service model, the view model and the local
 * AirlineReviewPhotoEntity. Every method returns the given target untouched when the source is
 * null, and creates a target when none is passed. Two reduced variants fill only the key, or every
 * field except the image bytes. The entity mappings also carry rotation, approval, state, sector,
 * survey and local id, which the service-model mappings leave out.
 */
using System.Linq;
using BRIRIBEX.Web.Models.SurveyModels;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class SurveyPhotoViewModelMapper
    {
        /// <summary>
        /// ToArray makes a new byte array, so the view model does not hold the model's sequence; a
        /// null Photo makes this call fail.
        /// </summary>
        public static SurveyPhotoViewModel Map(this SurveyPhotoModel photoModel, SurveyPhotoViewModel photoViewModel)
        {
            if (photoModel == null) { return photoViewModel; }
            if (photoViewModel == null) { photoViewModel = new SurveyPhotoViewModel(); }
            photoViewModel.ExternalId = photoModel.ExternalID;
            photoViewModel.CategoryId = photoModel.CategoryID;
            photoViewModel.SurveyStatId = photoModel.SurveyStatID;
            photoViewModel.DatePosted = photoModel.DatePosted;
            photoViewModel.ImageType = photoModel.ImageType;
            photoViewModel.Photo = photoModel.Photo.ToArray();
            photoViewModel.Url = photoModel.Url;
            photoViewModel.Comment = photoModel.Comment;
            return photoViewModel;
        }

        public static SurveyPhotoModel Map(this SurveyPhotoViewModel photoViewModel, SurveyPhotoModel photoModel)
        {
            if (photoViewModel == null) { return photoModel; }
            if (photoModel == null) { photoModel = new SurveyPhotoModel(); }
            photoModel.ExternalID = photoViewModel.ExternalId;
            photoModel.CategoryID = photoViewModel.CategoryId;
            photoModel.SurveyStatID = photoViewModel.SurveyStatId;
            photoModel.DatePosted = photoViewModel.DatePosted;
            photoModel.ImageType = photoViewModel.ImageType;
            photoModel.Photo = photoViewModel.Photo;
            photoModel.Url = photoViewModel.Url;
            photoModel.Comment = photoViewModel.Comment;
            return photoModel;
        }

        /// <summary>
        /// Only ExternalId is set. A newly created model keeps defaults everywhere else, and a
        /// passed-in model keeps its other values.
        /// </summary>
        public static SurveyPhotoModel MapPKOnly(this SurveyPhotoViewModel photoViewModel, SurveyPhotoModel photoModel)
        {
            if (photoViewModel == null) { return photoModel; }
            if (photoModel == null) { photoModel = new SurveyPhotoModel(); }
            photoModel.ExternalID = photoViewModel.ExternalId;
            return photoModel;
        }

        /// <summary>
        /// Copies the same fields as the full Map except Photo. A new model carries no image bytes,
        /// and a passed-in model keeps whatever Photo it already had.
        /// </summary>
        public static SurveyPhotoModel MapMetaDataOnly(this SurveyPhotoViewModel photoViewModel, SurveyPhotoModel photoModel)
        {
            if (photoViewModel == null) { return photoModel; }
            if (photoModel == null) { photoModel = new SurveyPhotoModel(); }
            photoModel.ExternalID = photoViewModel.ExternalId;
            photoModel.CategoryID = photoViewModel.CategoryId;
            photoModel.SurveyStatID = photoViewModel.SurveyStatId;
            photoModel.DatePosted = photoViewModel.DatePosted;
            photoModel.ImageType = photoViewModel.ImageType;
            photoModel.Url = photoViewModel.Url;
            photoModel.Comment = photoViewModel.Comment;
            return photoModel;
        }

        /// <summary>
        /// The entity's Id is cast to int and stored as LocalId, so a photo read from an entity
        /// always carries its local id.
        /// </summary>
        public static SurveyPhotoViewModel Map(this AirlineReviewPhotoEntity entity, SurveyPhotoViewModel viewModel)
        {
            if (entity == null) { return viewModel; }
            if (viewModel == null) { viewModel = new SurveyPhotoViewModel(); }
            viewModel.ExternalId = entity.ExternalId;
            viewModel.CategoryId = entity.CategoryId;
            viewModel.SurveyStatId = entity.SurveyStatId;
            viewModel.DatePosted = entity.DatePosted;
            viewModel.ImageType = entity.ImageType;
            viewModel.Photo = entity.PhotoBytes;
            viewModel.PhotoRotateAngle = entity.PhotoRotateAngle;
            viewModel.Url = entity.Url;
            viewModel.Comment = entity.Comment;
            viewModel.Approved = entity.Approved;
            viewModel.LocalId = (int)entity.Id;
            viewModel.State = entity.State;
            viewModel.SectorId = entity.SectorId;
            viewModel.SurveyId = entity.SurveyId;
            return viewModel;
        }

        public static AirlineReviewPhotoEntity Map(this SurveyPhotoViewModel viewModel, AirlineReviewPhotoEntity entity)
        {
            if (viewModel == null) { return entity; }
            if (entity == null) { entity = new AirlineReviewPhotoEntity(); }
            // An external id is written only when the entity has none yet and the view model has a
            // non-blank one, so an existing id is never overwritten or cleared. Example: entity
            // blank and view model "b" gives "b"; entity "a" and view model "b" stays "a".
            if (entity.ExternalId != viewModel.ExternalId && string.IsNullOrWhiteSpace(entity.ExternalId) && !string.IsNullOrWhiteSpace(viewModel.ExternalId))
            {
                entity.ExternalId = viewModel.ExternalId;
            }
            // Same rule for the local id: an entity with Id 0 takes LocalId when LocalId is above
            // -1. Example: Id 0 and LocalId 5 gives 5; Id 7 and LocalId 5 stays 7. The view
            // model's default of -1 leaves Id at 0.
            if (entity.Id != viewModel.LocalId && entity.Id == 0 && viewModel.LocalId > -1)
            {
                entity.Id = viewModel.LocalId;
            }
            // All remaining fields are overwritten unconditionally, null values included.
            entity.CategoryId = viewModel.CategoryId;
            entity.SurveyStatId = viewModel.SurveyStatId;
            entity.DatePosted = viewModel.DatePosted;
            entity.ImageType = viewModel.ImageType;
            entity.PhotoBytes = viewModel.Photo;
            entity.PhotoRotateAngle = viewModel.PhotoRotateAngle;
            entity.Url = viewModel.Url;
            entity.Comment = viewModel.Comment;
            entity.Approved = viewModel.Approved;
            entity.State = viewModel.State;
            entity.SectorId = viewModel.SectorId;
            entity.SurveyId = viewModel.SurveyId;
            return entity;
        }
    }
}
