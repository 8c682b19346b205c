namespace Dormevel.Mobile.Core.SL.Services
{
    using System;
    using System.Net;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.Models.Users;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Exceptions.Auth;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Responses;

    /// <summary>
    /// User Profile service implementation
    /// </summary>
    public sealed class UserProfileService : BaseService, IUserProfileService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserProfileService"/> class
        /// </summary>
        /// <param name="restClient">
        /// The rest client
        /// </param>
        /// <param name="authManager">
        /// The authentication manager
        /// </param>
        /// <param name="logger">
        /// The logger
        /// </param>
        public UserProfileService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            this.Caller = "UserProfileService";
        }

        /// <summary>
        /// Gets user profile
        /// </summary>
        /// <param name="userId">
        /// User Unique Id
        /// </param>
        /// <param name="priority">
        /// Request priority, default value is RequestPriority.UserInitiated
        /// </param>
        /// <returns>
        /// User profile model
        /// </returns>
        /// <exception cref="DormevelUserIdEmptyException">
        /// Thrown in case UserId is empty
        /// </exception>
        /// <exception cref="DormevelUserProfileNotFoundException">
        /// Thrown in case user profile is not found
        /// </exception>
        /// <exception cref="DormevelMappingError">
        /// Thrown in case values were not mapped to client values
        /// </exception>
        public async Task<UserProfileModel> GetUserProfile(
            string userId, 
            RequestPriority priority = RequestPriority.UserInitiated)
        {
            // Returned only when the error handler does not throw, so callers may get an empty
            // profile instead of null.
            var result = new UserProfileModel();
            // The user id is formatted into the URL without checking it; the server rejects an
            // empty id with 400.
            var url = string.Format(GlobalConstants.Api.UserProfile, userId);

            var src = await this.GetAsync<UserProfileModel>(url, priority).ConfigureAwait(false);
            if (src.StatusCode == HttpStatusCode.OK)
            {
                return src.Value;
            }

            switch (src.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                    // All three specific failures share one user-facing message and differ only by
                    // exception type.
                    throw new DormevelUserIdEmptyException(AppStrings.Error_FailedUpdateUserDetails);

                case HttpStatusCode.NotFound:
                    throw new DormevelUserProfileNotFoundException(AppStrings.Error_FailedUpdateUserDetails);

                // A 206 from this endpoint is treated as a mapping failure.
                case HttpStatusCode.PartialContent: // Not complete implemented http status code
                    throw new DormevelMappingError(AppStrings.Error_FailedUpdateUserDetails);
                default:
                    this.ProccessUnexpectedErrors(src.Error);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets user statistics
        /// </summary>
        /// <param name="priority">
        /// Request priority, default value is RequestPriority.UserInitiated
        /// </param>
        /// <returns>
        /// User statistics model
        /// </returns>
        /// <exception cref="DormevelNotFoundException">
        /// Thrown in case user statistics is not available for current user
        /// </exception>
        public async Task<UserStaticticsModel> GetUserStatistics(
            RequestPriority priority = RequestPriority.UserInitiated)
        {
            // The current user is implied by the authenticated request, so no user id is sent.
            var src = await this.GetAsync<UserStaticticsModel>(GlobalConstants.Api.UserStatistics, priority).ConfigureAwait(false);
            if (src.StatusCode == HttpStatusCode.OK)
            {
                return src.Value;
            }
            else if (src.StatusCode == HttpStatusCode.NotFound)
            {
                throw new DormevelNotFoundException("UserStatistics(): Unable to retreive statistics for user");
            }

            this.ProccessUnexpectedErrors(src.Error);
            // Reached only when the error handler returns without throwing.
            return null;
        }
    }
}
