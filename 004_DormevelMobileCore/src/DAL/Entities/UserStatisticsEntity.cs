/*
 * Holds whether approved airline review photos exist and, if any, when the latest approved one was
 * posted.
 */
using System;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public class UserStatisticsEntity
    {
        public bool HasApprovedAirlineReviewPhotos { get; set; }
        public DateTime? LastApprovedPhotoDatePosted { get; set; }
    }
}
