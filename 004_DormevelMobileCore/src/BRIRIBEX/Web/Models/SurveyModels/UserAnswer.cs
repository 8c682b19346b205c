/*
 * A user's response to one survey answer option, with free text, a weight and an enabled flag.
 */
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class UserAnswer
    {
        /// <summary>
        /// Both timestamps come from separate DateTime.UtcNow calls, so they are close but can
        /// differ slightly.
        /// </summary>
        public UserAnswer()
        {
            DatePosted = DateTime.UtcNow;
            LastUpdate = DateTime.UtcNow;
        }

        public string ExternalID { get; set; }
        public string AnswerId { get; set; }
        public string UserAnswerText { get; set; }
        public double Weight { get; set; }
        public string ChangedBy { get; set; }
        public DateTime LastUpdate { get; set; }
        public DateTime DatePosted { get; set; }
        public bool Enabled { get; set; }

        public AnswerModel Answer { get; set; }
    }
}
