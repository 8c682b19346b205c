/*
 * Holds one answer a user gave. It points at the chosen answer option by id and optionally as an
 * object, and adds free text, weight and who changed it.
 */
using System;
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview
{
    public class UserAnswerViewModel
    {
        #region Public properties
        public string ExternalId { get; set; }
        public string AnswerId { get; set; }
        public string UserAnswerText { get; set; }
        public double Weight { get; set; }
        public string ChangedBy { get; set; }
        public DateTime LastUpdateUtc { get; set; }
        public DateTime DatePostedUtc { get; set; }
        public AnswerViewModel Answer { get; set; } 
        #endregion

        /// <summary>
        /// Both timestamps default to the creation time in UTC, read by two separate calls.
        /// </summary>
        public UserAnswerViewModel()
        {
            DatePostedUtc = DateTime.UtcNow;
            LastUpdateUtc = DateTime.UtcNow;
        }
    }
}
