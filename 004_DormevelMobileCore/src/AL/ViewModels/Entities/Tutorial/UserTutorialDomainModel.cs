/*
 * Holds one tutorial with its pages and display condition. The mapper fills every field except
 * CreateDateUtc and UpdateDateUtc, which keep DateTime's default unless assigned.
 */
using System;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial
{
    public sealed class UserTutorialDomainModel
    {
        public string ExternalId { get; set; }

        public TutorialType TutorialType { get; set; }

        public string LanguageId { get; set; }

        public string Header { get; set; }

        public int ContentHashKey { get; set; }

        public PortionOfJourneyDisplayCondition PortionOfJourneyDisplayCondition { get; set; }

        /// <summary>
        /// Null on a plain new instance; the mapper sets it to a new list.
        /// </summary>
        public List<UserTutorialPageDomainModel> Pages { get; set; }

        public DateTime CreateDateUtc { get; set; }

        public DateTime UpdateDateUtc { get; set; }

        public UserTutorialDomainModel() : base()
        {
        }
    }
}
