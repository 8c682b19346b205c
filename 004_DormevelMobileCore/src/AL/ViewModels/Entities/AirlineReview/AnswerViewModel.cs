/*
 * Holds one answer option of a survey question: its text, weight and position, plus an optional
 * link to the question that follows when this answer is chosen.
 */
using Newtonsoft.Json;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class AnswerViewModel
    {
        #region Public Properties
        public string ExternalId { get; set; }
        public string QuestionId { get; set; }
        public string AnswerText { get; set; }
        public double Weight { get; set; }
        public int Index { get; set; }
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// IsReference makes Json.NET write the linked question once and refer back to it
        /// afterwards, so a question reached through several answers is not repeated.
        /// </summary>
        [JsonProperty(IsReference = true)]
        public QuestionViewModel NextQuestion { get; set; }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return $"id:{ExternalId}, questionId:{QuestionId}, index:{Index}";
        }
        #endregion

    }
}
