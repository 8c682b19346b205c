using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Contracts
{
    /// <summary>
    /// Each validator returns a success flag and, alongside it, an error description for display.
    /// </summary>
    public interface IAuthViewModel
    {
        IConnectionCheckUtil ConnectionHelper { get; }
        /// <summary>
        /// Records which method was used to sign in or sign up.
        /// </summary>
        void TrackSignin(GlobalConstants.AnalyticsEvents.sign_in_up_method method);
        (bool success, string errorDescription) IsValidPassword(string password);
        (bool success, string errorDescription) IsFirstName(string firstName);
        (bool success, string errorDescription) IsLastName(string lastName);
        (bool success, string errorDescription) IsConfirmPassValid(string pass, string confirmation);
        (bool success, string errorDescription) IsValidEmail(string email);
        (bool success, string errorDescription) IsValidPin(string pin);
        void OpenSearchForm();
    }
}
