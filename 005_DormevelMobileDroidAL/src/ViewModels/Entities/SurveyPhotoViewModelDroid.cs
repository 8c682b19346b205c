/*
 * An Android view model for a survey photo. It adds a selection flag and a decoded Bitmap to the
 * shared SurveyPhotoViewModel.
 */
using Android.Graphics;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;

namespace Dormevel.Mobile.Droid.AL.ViewModels.Entities
{
    public class SurveyPhotoViewModelDroid : SurveyPhotoViewModel
    {
        public bool Selected { get; set; }

        public Bitmap Bitmap { get; set; }

        public SurveyPhotoViewModelDroid()
        {

        }

        /// <summary>
        /// Copies each listed base property. Selected starts false and Bitmap starts null. A base
        /// property not listed here is left at its default in the copy.
        /// </summary>
        public SurveyPhotoViewModelDroid(SurveyPhotoViewModel photoViewModel)
        {
            LocalId = photoViewModel.LocalId;
            ExternalId = photoViewModel.ExternalId;
            CategoryId = photoViewModel.CategoryId;
            SurveyStatId = photoViewModel.SurveyStatId;
            DatePosted = photoViewModel.DatePosted;
            ImageType = photoViewModel.ImageType;
            Photo = photoViewModel.Photo;
            PhotoRotateAngle = photoViewModel.PhotoRotateAngle;
            Url = photoViewModel.Url;
            Comment = photoViewModel.Comment;
            Approved = photoViewModel.Approved;
            State = photoViewModel.State;
            SurveyId = photoViewModel.SurveyId;
            CategoryName = photoViewModel.CategoryName;
            SectorId = photoViewModel.SectorId;
            ApprovedTitle = photoViewModel.ApprovedTitle;
        }
    }
}
