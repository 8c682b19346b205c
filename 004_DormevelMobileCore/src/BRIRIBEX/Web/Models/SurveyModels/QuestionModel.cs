/*
 * Survey question model holding its answers; each answer may point to further questions, so the
 * models form a tree.
 */
using BRIRIBEX.MiscModels.Surveys;
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class QuestionModel
    {
        /// <summary>
        /// Sets LastUpdate to the current UTC time when the object is built.
        /// </summary>
        public QuestionModel()
        {
            LastUpdate = DateTime.UtcNow;
        }

        public string ExternalID { get; set; }
        public string CategoryID { get; set; }
        public string LanguageId { get; set; }
        public string QuestionText { get; set; }
        public QuestionTypeEnum QuestionType { get; set; }
        public ShowTypeEnum ShowType { get; set; }
        public bool IsRequired { get; set; }

        public int Index { get; set; }
        /// <summary>
        /// Nullable byte, so a question may have no chapter; SurveyModel.Chapters uses the same
        /// type.
        /// </summary>
        public byte? Chapter { get; set; }
        public DateTime LastUpdate { get; set; }
        public double Weight { get; set; }

        public AnswerModel[] Answers { get; set; }
    }
}
