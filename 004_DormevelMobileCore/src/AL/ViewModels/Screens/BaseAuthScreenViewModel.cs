/*
 * Base for the auth screen view models. It exposes the texts the screens bind to and validates
 * email, PIN, password and name input. LoginCustomProfile first checks that the API is reachable,
 * then logs in through IAuthenticationManager on a background task. On success it records a
 * sign-in analytics event; each kind of failure is logged and shown in a dialog. Every navigation
 * method passes on the same navigation parameter, so the rationale text and analytics source
 * follow the user from one auth screen to the next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using BRIRIBEX.Web.ApiMessaging.Messages;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class BaseAuthScreenViewModel<TNavParam> : BaseScreenViewModel<TNavParam>, IAuthViewModel, IAnalyticsNextViewSource where TNavParam : AuthScreenNavigationParameter
    {
        protected readonly IAuthenticationManager _authManager;

        private IAnalyticsTracker _analyticsTracker;
        /// <summary>
        /// Resolved from App.IoCContainer on first read and then kept in _analyticsTracker, so the
        /// container is queried once per view model rather than at construction.
        /// </summary>
        protected IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        /// <summary>
        /// Fixed to the sign_in code, unlike TrackSignin, which reports the source carried in the
        /// navigation parameter.
        /// </summary>
        public string ScreenSourceCode => analytics_screen_source.sign_in.ToString();

        /// <summary>
        /// True only when a navigation parameter exists and its rationale is neither null nor
        /// empty; both members tolerate a missing parameter.
        /// </summary>
        public bool isRationaleText => !string.IsNullOrEmpty(NavigationParameter?.AuthScreenRationale);
        public string RationaleText => NavigationParameter?.AuthScreenRationale;

        public string EmailPlaceholder => AppStrings.SignIn_EmailFld_Placeholder;
        public string PasswordPlaceholder => AppStrings.SignIn_PasswordFld_Placeholder;
        public string RestorePasswordBtnTitle => AppStrings.SignIn_RestorePasswordTxt_Title;

        /// <summary>
        /// These titles are plain fields, set once when the view model is built, and ToUpper uses
        /// the current culture's casing rules.
        /// </summary>
        public string GoogleBtnTitle = AppStrings.SignIn_SignInGoogleBtn_Title;
        public string FacebookBtnTitle = AppStrings.SignIn_SignInFacebookBtn_Title;
        public string AppleButtonTitle = AppStrings.SignIn_SignInAppleBtn_Title;
        public string SignInBtnTitle = AppStrings.SignIn_SignInBtn_Title.ToUpper();
        public string SignInEmailBtnTitle = AppStrings.Auth_SignInEmailBtn_Title;
        public string RegisterBtnTitle = AppStrings.SignIn_RegisterTxt_Title.ToUpper();

        public BaseAuthScreenViewModel(IAuthenticationManager authManager)
        {
            _authManager = authManager;
        }

        public virtual void Init()
        {

        }

        public async Task LoginCustomProfile(string email, string password)
        {
            // When the check returns false, the method returns before any login request is built.
            bool isApiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);

            if (!isApiReachable)
            {
                return;
            }

            // The login and all of its error handling run inside Task.Run. The final catch takes
            // every Exception, so awaiting this method does not throw for login failures.
            await Task.Run(async () =>
            {
                var loginModel = new AuthenticationUserModel
                {
                    AuthType = AuthenticationMethodType.Custom,
                    Username = email,
                    Password = password,
                };

                try
                {
                    await _authManager.Login(loginModel);
                    TrackSignin(sign_in_up_method.email);
                }
                catch (DormevelSocialAuthCanceledException ex)
                {
                    // A canceled social auth is logged at info level, and no dialog is shown.
                    Logger.Info(nameof(LoginCustomProfile), ex.Message, ex);
                }
                catch (DormevelAccountIsLockedException ex)
                {
                    Logger.Error(nameof(LoginCustomProfile), ex.Message, ex);
                    // OnAccountLocked is passed as the dialog callback, so confirming the alert
                    // leads to password restore by default.
                    AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_LoginFailed, AppStrings.Message_Ok, OnAccountLocked);
                }
                catch (DormevelException ex)
                {
                    // Catches are matched from top to bottom, so the more specific Dormevel
                    // exceptions above must stay before this one to keep their own handling.
                    Logger.Error(nameof(LoginCustomProfile), ex.Message, ex);
                    AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_LoginFailed, AppStrings.Message_Ok);
                }
                catch (NetworkException ex)
                {
                    Logger.Error(nameof(LoginCustomProfile), ex.Message, ex);
                    AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(LoginCustomProfile), ex.Message, ex);
                    ShowSomethingWentWrong(null, ex);
                }
            });
        }

        public void TrackSignin(sign_in_up_method method)
        {
            // The screen source falls back to an empty string when the navigation parameter or its
            // code is null, so the dictionary gets no null value.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.SignIn, new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.SignIn_Method, method.ToString() },
                { GlobalConstants.AnalyticsEvents.SignIn_ScreenSource, NavigationParameter?.AnalyticsScreenSourceCode ?? string.Empty }
            });
        }

        public (bool isValid, string error) IsValidEmail(string email)
        {
            // The input is trimmed before the check, so surrounding spaces do not fail an
            // otherwise valid address; the argument must not be null, because Trim is called on
            // it.
            if (ValidationUtils.IsEmail(email.Trim())) return (true, string.Empty);

            return (false, AppStrings.Error_Email_Invalid);
        }

        public (bool isValid, string error) IsValidPin(string pin)
        {
            if (ValidationUtils.IsValidPin(pin.Trim())) return (true, string.Empty);

            return (false, AppStrings.Error_Incorrect_Pin);
        }

        public (bool isValid, string error) IsValidPassword(string password)
        {
            // Checks run in order (emptiness, then length, then ValidationUtils.IsPassword), and
            // the first failure decides the message. Unlike email, the password is not trimmed.
            if (string.IsNullOrEmpty(password))
            {
                return (false, AppStrings.Error_Password_Empty);
            }

            // Lengths 6 to 15 inclusive pass on to the format check; a 5-character or 16-character
            // password gets the length error.
            if (password.Length < 6 || password.Length > 15)
            {
                return (false, AppStrings.Error_Password_Length);
            }

            if (ValidationUtils.IsPassword(password)) return (true, string.Empty);

            return (false, AppStrings.Error_Password_Invalid);
        }

        public (bool isValid, string error) IsFirstName(string firstName)
        {
            // The name is trimmed before the test, so a name of only spaces counts as empty.
            if (firstName.Trim().Length == 0)
            {
                return (false, AppStrings.Error_FirstName_Empty);
            }

            if (ValidationUtils.IsName(firstName.Trim())) return (true, string.Empty);

            return (true, AppStrings.Error_OnlyLetters);
        }

        public (bool isValid, string error) IsLastName(string lastName)
        {
            if (lastName.Trim().Length == 0)
            {
                return (false, AppStrings.Error_LastName_Empty);
            }

            if (ValidationUtils.IsName(lastName.Trim())) return (true, string.Empty);

            return (true, AppStrings.Error_OnlyLetters);
        }

        public (bool isValid, string error) IsConfirmPassValid(string pass, string confirmation)
        {
            if (ValidationUtils.IsStringsEquals(pass, confirmation))
                return (true, string.Empty);

            return (false, AppStrings.Error_Password_DoNotMatch);
        }

        public void GoBack()
        {
            Navigator.Back(1);
        }

        public virtual void OnRestorePasswordSelected()
        {
            // This method is virtual and is also reached through OnAccountLocked, so an override
            // changes both the restore link and the locked-account flow.
            Navigator.NavigateTo(new SingleScreen(typeof(RestorePasswordEmailScreenViewModel), NavigationParameter));
        }

        public void OnRegisterSelected()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(SignUpScreenViewModel), NavigationParameter));
        }

        public void OnChangeSelected()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(AuthScreenViewModel), NavigationParameter));
        }

        public virtual void OnAccountLocked()
        {
            OnRestorePasswordSelected();
        }
    }
}
