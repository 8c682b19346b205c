/*
 * Declares asynchronous loads of a user's profile by id and of user statistics, which take no user
 * id; both default to UserInitiated.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.Users;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IUserProfileService
    {
        Task<UserProfileModel> GetUserProfile(string userId, RequestPriority priority = RequestPriority.UserInitiated);

        Task<UserStaticticsModel> GetUserStatistics(RequestPriority priority = RequestPriority.UserInitiated);
    }
}
