/*
 * Holds a signed-in user's state: an id and auth token on top of the authentication user model,
 * credits, profile and statistics. It also keeps creation, update and scheduled-update times, the
 * last update result and a count of failed updates.
 */
using System;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Users;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public sealed class Account : Auth.Models.AuthenticationUserModel
    {
        /// <summary>
        /// Volatile, so a token written on one thread is seen by reads on other threads without a
        /// lock.
        /// </summary>
        private volatile string _authToken;

        public string Id { get; set; }

        public string AuthToken
        {
            get
            {
                return _authToken;
            }

            set
            {
                _authToken = value;
            }
        }

        public string Credits { get; set; }

        public UserProfileModel UserProfile { get; set; }

        public UserStatisticsEntity UserStatistics { get; set; }

        public DateTime CreateDateUtc { get; set; }

        public DateTime UpdateDateUtc { get; set; }

        public DateTime ScheduleUpdateDateUtc { get; set; }

        public UpdateResult UpdateResult { get; set; }

        public int FailUpdateCount { get; set; }
    }
}
