/*
 * Holds one photo attached to a survey: the image bytes, rotation, comment, approval and state,
 * together with both the external id and the local id.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class SurveyPhotoViewModel
    {
        #region Public Properties
        public string ExternalId { get; set; }
        public string CategoryId { get; set; }
        public string SurveyStatId { get; set; }
        public DateTime DatePosted { get; set; }
        public string ImageType { get; set; }
        public byte[] Photo { get; set; }
        public int PhotoRotateAngle { get; set; }
        public string Url { get; set; }
        public string Comment { get; set; }
        public bool Approved { get; set; }
        public EntityStateEnum State { get; set; }
        public int LocalId { get; set; }
        public string SurveyId { get; set; }
        public string SectorId { get; set; }
        public string CategoryName { get; set; }
        public string ApprovedTitle { get; set; }
        #endregion

        #region Constructors
        public SurveyPhotoViewModel()
        {
            // -1 marks a photo with no local record yet. The entity mapper copies LocalId onto an
            // entity only when it is above -1 and the entity's Id is 0.
            LocalId = -1;
            // Defaults to the creation time in UTC; mapping from a model or entity replaces it.
            DatePosted = DateTime.UtcNow;
        }
        #endregion

        public override string ToString()
        {
            // A null Photo is reported with length 0 instead of failing.
            var photo = Photo ?? new byte[0];
            return $"LocalId: {LocalId}, ExternalId: {ExternalId}, CategoryId: {CategoryId}, ImageType: {ImageType}, State: {State}, Photo: [{photo.Length}]";
        }
    }
}
