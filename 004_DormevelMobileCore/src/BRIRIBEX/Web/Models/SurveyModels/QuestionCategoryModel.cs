/*
 * Groups questions under one survey category, with a flag that allows photos.
 */
using BRIRIBEX.MiscModels.Surveys;
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class QuestionCategoryModel
    {
        public string ExternalID { get; set; }
        public string SurveyId { get; set; }
        public string CategoryName { get; set; }
        public QuestionCategoryTypeEnum CategoryType { get; set; }

        public int Index { get; set; }
        public bool EnablePhoto { get; set; }
        /// <summary>
        /// No constructor sets this, unlike in the question and answer models, so it stays
        /// DateTime.MinValue unless assigned.
        /// </summary>
        public DateTime LastUpdate { get; set; }
        public QuestionModel[] Questions { get; set; }
    }
}
