/*
 * Photo attached to a survey response, with fields for raw image bytes, a URL, a comment and
 * moderation data.
 */
using BRIRIBEX.MiscModels.Surveys;
using System;

namespace BRIRIBEX.Web.Models.SurveyModels
{
    public class SurveyPhotoModel
    {
        /// <summary>
        /// Defaults DatePosted to the current UTC time at construction.
        /// </summary>
        public SurveyPhotoModel()
        {
            DatePosted = DateTime.UtcNow;
        }

        public string ExternalID { get; set; }
        public string CategoryID { get; set; }
        public string SurveyStatID { get; set; }
        public DateTime DatePosted { get; set; }
        public string ImageType { get; set; }
        /// <summary>
        /// Stored as given; this class does not normalize the angle to any range.
        /// </summary>
        public int PhotoRotateAngle { get; set; }
        public byte[] Photo { get; set; }
        public string Url { get; set; }
        public string Comment { get; set; }
        public AdminFlagEnum AdminFlag { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays DateTime.MinValue until assigned.
        /// </summary>
        public DateTime AdminFlagLastUpdated { get; set; }
        public string AdminUser { get; set; }
    }
}
