/*
 * Describes one airline review photo. It holds survey, category, survey-stat and sector
 * identifiers, an EntityStateEnum state, the posting date, image type, URL, comment and approval
 * flag. It also carries optional raw image bytes and a rotation angle for display.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public class AirlineReviewPhotoEntity : BaseEntity
    {
        public string ExternalId { get; set; }
        public string SurveyId { get; set; }
        public string CategoryId { get; set; }
        public string SurveyStatId { get; set; }
        public string SectorId { get; set; }
        public EntityStateEnum State { get; set; }
        public DateTime DatePosted { get; set; }
        public string ImageType { get; set; }
        public string Url { get; set; }
        public string Comment { get; set; }
        public bool Approved { get; set; }
        public byte[] PhotoBytes { get; set; }
        public int PhotoRotateAngle { get; set; }
    }
}
