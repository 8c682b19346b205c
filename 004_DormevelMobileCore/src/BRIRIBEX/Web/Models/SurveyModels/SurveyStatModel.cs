/*
 * One user's submitted survey: links survey, user, order and sector ids with that user's answers
 * and photos, plus moderation fields.
 */
using BRIRIBEX.MiscModels.Surveys;
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class SurveyStatModel
    {
        /// <summary>
        /// DatePosted defaults to the current UTC time at construction.
        /// </summary>
        public SurveyStatModel()
        {
            DatePosted = DateTime.UtcNow;
        }

        public string ExternalID { get; set; }
        public string SurveyId { get; set; }
        public string LanguageId { get; set; }
        public string UserId { get; set; }
        public DateTime DatePosted { get; set; }
        public string OrderId { get; set; }
        public string SectorId { get; set; }
        public bool ReviewNotified { get; set; }
        public AdminFlagEnum AdminFlag { get; set; }
        public DateTime AdminFlagLastUpdated { get; set; }
        public string AdminUser { get; set; }

        /// <summary>
        /// Each UserAnswer can reference the AnswerModel it responds to.
        /// </summary>
        public UserAnswer[] SurveyStatAnswers { get; set; }

        public SurveyPhotoModel[] Photos { get; set; }
    }
}
