/*
 * Holds one category of survey questions: its name, type and position, whether photos may be
 * attached, and the questions it contains.
 */
using System;
using BRIRIBEX.MiscModels.Surveys;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class QuestionCategoryViewModel
    {
        #region Public Properties
        public string ExternalId { get; set; }
        public string SurveyId { get; set; }
        public string CategoryName { get; set; }
        public int Index { get; set; }
        public bool EnablePhoto { get; set; }
        public QuestionCategoryTypeEnum CategoryType { get; set; } 
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Filled by the category mapper in source order, with each entry also registered in the
        /// survey's AllQuestions list.
        /// </summary>
        public QuestionViewModel[] Questions { get; set; }
        #endregion
    }
}
