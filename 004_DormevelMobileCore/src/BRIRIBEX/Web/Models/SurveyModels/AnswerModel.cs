/*
 * Survey answer model that can lead on to dependent questions and a next question.
 */
using Newtonsoft.Json;
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class AnswerModel
    {
        /// <summary>
        /// Stamps LastUpdate with the current UTC time on creation; Json.NET deserialization can
        /// overwrite it afterwards.
        /// </summary>
        public AnswerModel()
        {
            LastUpdate = DateTime.UtcNow;
        }

        public string ExternalID { get; set; }
        public string QuestionId { get; set; }
        public string AnswerText { get; set; }
        public double Weight { get; set; }

        public int Index { get; set; }
        public DateTime LastUpdate { get; set; }

        public QuestionModel[] DependentQuestions { get; set; }

        /// <summary>
        /// Serialized as a Json.NET reference, so a question reached from several answers is
        /// written once and later occurrences refer back to it.
        /// </summary>
        [JsonProperty(IsReference = true)] 
        public QuestionModel NextQuestion { get; set; }
    }
}
