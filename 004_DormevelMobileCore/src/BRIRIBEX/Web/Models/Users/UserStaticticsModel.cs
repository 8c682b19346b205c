using System;

namespace BRIRIBEX.Web.Models.Users
{
    /// <summary>
    /// Photo review status for a user; the date is null when no photo has been approved.
    /// </summary>
    public class UserStaticticsModel
    {
        /// <summary>
        /// Indicates if User has approved  Airline Review Photos
        /// </summary>
        public bool HasApprovedAirlineReviewPhotos { get; set; }

        /// <summary>
        /// Photo's Date Posted
        /// </summary>
        public DateTime? LastApprovedPhotoDatePosted { get; set; }
    }
}
