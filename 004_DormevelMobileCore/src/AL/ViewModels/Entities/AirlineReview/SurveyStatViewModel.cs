/*
 * Holds one user's filled-in survey for an order and sector, with the answers given and the photos
 * attached. It also has two completion flags that the stat mapper neither reads nor writes.
 */
using System;
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class SurveyStatViewModel
    {
        #region Public Properties
        public string ExternalId { get; set; }
        public string SurveyId { get; set; }
        public string LanguageId { get; set; }
        public string UserId { get; set; }
        public DateTime DatePostedUtc { get; set; }
        public string OrderId { get; set; }
        public string SectorId { get; set; }
        public UserAnswerViewModel[] SurveyStatAnswers { get; set; }
        public SurveyPhotoViewModel[] Photos { get; set; }
        public bool IsPostFlightFinished { get; set; }
        public bool IsExperienceFinished { get; set; }
        #endregion

        #region Constructors
        public SurveyStatViewModel()
        {
            // Defaults to the creation time in UTC; mapping from a model replaces it with the
            // model's DatePosted.
            DatePostedUtc = DateTime.UtcNow;
        } 
        #endregion

        public override string ToString()
        {
            // A null answer or photo array is counted as 0.
            return $"Id: {ExternalId}, SurveyId: {SurveyId}, OrderId: {OrderId}, SectorId: {SectorId}, UserId: {UserId}, LanguageId: {LanguageId}, DatePosted: {DatePostedUtc}, AnswersTotal: {SurveyStatAnswers?.Length ?? 0}, PhotosTotal: {Photos?.Length ?? 0}";
        }
    }
}
