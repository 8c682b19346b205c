/*
 * Central contract for the app's sign-in state. It exposes the current account, a weak sign-in
 * account, stored subscriber data, the onboarding status and the last silent relogin date, and it
 * raises events before logout, after logout and on login. Callers initialise the user either
 * directly or from a subscriber cookie GUID string, then register, log in through a user model,
 * log out, or relogin silently at a request priority. A password reset takes three calls: a
 * request by email, a PIN check, and the reset itself, which receives the email and PIN again.
 */
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
    public interface IAuthenticationManager
    {
        Account User { get; }

        Account WeakSignInAccount { get; }
        
        bool IsSubscriberStored { get; }

        SubscriberModel Subscriber { get; }

        OnboardingStatus OnboardingStatus { get; }

        bool IsLoggedIn { get; }

        DateTime LastSuccessfulSilentReloginDate { get; }
        
        event EventHandler<AuthStatusChangedEventArgs> OnLoggedIn;

        event EventHandler<UserLogoutEventArgs> OnLoggedOut;

        event EventHandler<UserLogoutEventArgs> OnBeforeLoggedOut;

        Task InitUser();

        Task InitUserFromSubscriber(string cookieGuid);

        string GetUserId();

        Task Register(string username, string firstName, string lastName, string password);

        Task Login(IAuthenticationUserModel authUserModel);

        Task Logout();

        Task SilentRelogin(RequestPriority priority);

        Task VerifyLinkingPin(IAuthenticationUserModel authenticatedUser, string email, string pin);

        Task ResetPasswordRequest(string email);

        Task ResetPasswordCheckPin(string email, string pin);

        Task ResetPassword(string email, string newPassword, string newPasswordConfirm, string pin);
    }
}
