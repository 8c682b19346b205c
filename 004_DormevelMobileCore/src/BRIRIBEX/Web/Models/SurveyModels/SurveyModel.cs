/*
 * Root of the survey tree: a survey holds categories, which hold questions, which hold answers.
 */
using BRIRIBEX.MiscModels.Surveys;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class SurveyModel
    {
        public string ExternalID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Null means no chapter count is set for the survey.
        /// </summary>
        public byte? Chapters { get; set; }
        public SurveyTypeEnum SurveyType { get; set; }
        public bool IsActive { get; set; }
        public string LanguageID { get; set; }
        public QuestionCategoryModel[] Categories { get; set; }
    }
}
