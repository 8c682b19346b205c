/*
 * Contract for an authentication screen's view model. It exposes a connection check helper,
 * records sign-in analytics and opens the search form. Its field validators each return a validity
 * flag paired with an error string.
 */
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Contracts
{
    public interface IAuthViewModel
    {
        IConnectionCheckUtil ConnectionHelper { get; }
        /// <summary>
        /// Records which sign-in or sign-up method was used, as an analytics event.
        /// </summary>
        void TrackSignin(GlobalConstants.AnalyticsEvents.sign_in_up_method method);
        (bool isValid, string error) IsValidPassword(string password);
        (bool isValid, string error) IsFirstName(string firstName);
        (bool isValid, string error) IsLastName(string lastName);
        (bool isValid, string error) IsConfirmPassValid(string pass, string confirmation);
        (bool isValid, string error) IsValidEmail(string email);
        (bool isValid, string error) IsValidPin(string pin);
        void OpenSearchForm();
    }
}
