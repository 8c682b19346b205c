/*
 * Account calls against the server: registration, login, linking-pin verification, the
 * password-reset request, pin check and reset, and subscribing a native or existing account. Every
 * method defaults to UserInitiated priority.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Users;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IAuthService
    {
        Task<SignInResponse> Register(RegisterRequest registerRequest, RequestPriority priority = RequestPriority.UserInitiated);
        /// <summary>
        /// Only Login takes retryOnError, which defaults to true.
        /// </summary>
        Task<SignInResponse> Login(IAuthenticationUserModel authUserModel, RequestPriority priority = RequestPriority.UserInitiated, bool retryOnError = true);
        Task<SignInResponse> VerifyLinkingPin(VerificationPinModel pinDataRequest, RequestPriority priority = RequestPriority.UserInitiated);
        Task ResetPasswordRequest(string email, RequestPriority priority = RequestPriority.UserInitiated);
        Task ResetPasswordCheckPin(CheckPinRequest pinRequest, RequestPriority priority = RequestPriority.UserInitiated);
        Task ResetPassword(ResetPasswordModel resetPasswordModel, RequestPriority priority = RequestPriority.UserInitiated);
        /// <summary>
        /// SubscribeNative starts from a cookie id and SubscribeExistingAccount from a user id;
        /// both return a SubscriberModel.
        /// </summary>
        Task<SubscriberModel> SubscribeNative(string cookieId, RequestPriority priority = RequestPriority.UserInitiated);
        Task<SubscriberModel> SubscribeExistingAccount(string userId, RequestPriority priority = RequestPriority.UserInitiated);
    }
}
