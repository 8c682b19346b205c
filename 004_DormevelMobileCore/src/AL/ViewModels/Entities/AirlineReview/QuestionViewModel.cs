/*
 * Holds one survey question with its text, type, display kind, required flag, position, chapter,
 * weight and answer options. Because answers can link on to a following question, questions form a
 * graph rather than a flat list.
 */
using BRIRIBEX.MiscModels.Surveys;
using Newtonsoft.Json;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class QuestionViewModel
    {
        #region Public Properties
        public string ExternalId { get; set; }
        public string CategoryId { get; set; }
        public string LanguageId { get; set; }
        public string QuestionText { get; set; }
        public QuestionTypeEnum QuestionType { get; set; }
        public ShowTypeEnum ShowType { get; set; }
        public bool IsRequired { get; set; }
        public int Index { get; set; }
        public byte? Chapter { get; set; }
        public DateTime LastUpdate { get; set; }
        public double Weight { get; set; }
        /// <summary>
        /// An answer's NextQuestion may be an instance shared through the survey's AllQuestions
        /// list, so changing it affects every answer that points to it.
        /// </summary>
        public AnswerViewModel[] Answers { get; set; }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return $"id:{ExternalId}, catId:{CategoryId}, index:{Index}, required:{IsRequired}, type: {QuestionType}";
        }
        #endregion
    }
}
