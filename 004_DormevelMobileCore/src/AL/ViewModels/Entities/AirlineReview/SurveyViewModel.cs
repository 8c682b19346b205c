/*
 * Holds a survey definition with its categories, plus a flat AllQuestions list. The mappers fill
 * that list while they work, so answers can reuse question objects that have already been built.
 */
using System.Collections.Generic;
using BRIRIBEX.MiscModels.Surveys;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class SurveyViewModel
    {
        #region Constructors
        public SurveyViewModel()
        {
            AllQuestions = new List<QuestionViewModel>();
        }
        #endregion

        #region Public Properties
        public string ExternalId { get; set; }
        public string Description { get; set; }
        public byte? Chapters { get; set; }
        public SurveyTypeEnum SurveyType { get; set; }
        public bool IsActive { get; set; }
        public string LanguageId { get; set; }
        public QuestionCategoryViewModel[] Categories { get; set; }
        #endregion

        #region Public Properties
        /// <summary>
        /// Excluded from JSON, so a deserialized survey starts with the empty list the constructor
        /// creates.
        /// </summary>
        [JsonIgnore]
        public List<QuestionViewModel> AllQuestions { get; set; } 
        #endregion
    }
}
