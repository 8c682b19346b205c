/*
 * Backs the sign-up screen by exposing localized texts and a prefilled email to the view. SignUp
 * checks that the API is reachable, registers the trimmed user details through the authentication
 * manager, records an analytics event, and turns failures into dialogs. The footer links open the
 * terms of use and the privacy policy in a web view launcher that is fetched from the IoC
 * container on first use.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
    using Dormevel.Mobile.Core.AL.WebView;
    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.Utils.Dialogs;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using static GlobalConstants;

    public class SignUpScreenViewModel : BaseAuthScreenViewModel<AuthScreenNavigationParameter>
    {
        private const string Caller = nameof(SignUpScreenViewModel);

        public string PrefilledEmail
        {
            get
            {
                // Only a subscriber whose onboarding status is SubscriberWithEmail gets a
                // prefilled address, and every other status yields an empty string. That status
                // can still yield null if the subscriber or its email is missing.
                if (_authManager.OnboardingStatus != BL.Auth.OnboardingStatus.SubscriberWithEmail)
                {
                    return "";
                }

                return _authManager?.Subscriber?.Email;
            }
        }

        public string FooterLine1 => $"{AppStrings.SignUp_FooterLine1Txt_Title} {AppStrings.SignUp_FooterLine2ToOurTxt_Title}";

        public string FooterLine2And => AppStrings.SignUp_FooterLine2AndTxt_Title;

        public string FooterLine2TermsOfUse => AppStrings.SignUp_FooterLine2TermsOfUseOurTxt_Title;

        public string FooterLine2Policy => AppStrings.SignUp_FooterLine2PrivacyPolictTxt_Title;

        private IWebViewLauncher _webViewLauncher;
        /// <summary>
        /// The launcher is resolved from the container on first access and cached in the field, so
        /// later calls reuse the same instance.
        /// </summary>
        private IWebViewLauncher WebViewLauncher => _webViewLauncher ?? (_webViewLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());

        public string FirstNamePlaceholder = AppStrings.SignUp_FirstNameFld_Placeholder;
        public string LastNamePlaceholder = AppStrings.SignUp_LastNameFld_Placeholder;
        public string ConfirmPasswordPlaceholder = AppStrings.SignUp_ConfirmPasswordFld_Placeholder;
        public string SignupHeaderText = AppStrings.SignUp_HeaderTxt_Title;
        /// <summary>
        /// Upper-casing with the invariant culture keeps the title the same whatever the device
        /// locale is.
        /// </summary>
        public string SignupButtonTitle = AppStrings.SignUp_SignUpBtn_Title.ToUpperInvariant();

        public SignUpScreenViewModel(IAuthenticationManager authManager) : base(authManager) { }

        public async Task SignUp(string username, string firstName, string lastName, string password)
        {
            // When the API can't be reached, the method returns before logging or registering
            // anything.
            var isApiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);
            if (!isApiReachable)
            {
                return;
            }

            Logger.Debug(Caller, $"SignUp started for user {username}");
            try
            {
                // The user name and both name fields are trimmed, so " Ann " becomes "Ann". The
                // password is passed unchanged, so its spaces count.
                var trimmmedUsername = username.Trim();
                var trimmedFirstName = firstName.Trim();
                var trimmedLastName = lastName.Trim();
                await _authManager.Register(trimmmedUsername, trimmedFirstName, trimmedLastName, password);
                // The event is tracked only after Register completes without throwing, and a
                // missing navigation parameter sends an empty screen source.
                AnalyticsTracker.TrackEvent(AnalyticsEvents.SignUp, new Dictionary<string, string>
                    {
                        { AnalyticsEvents.SignUp_Method, AnalyticsEvents.sign_in_up_method.email.ToString() },
                        { AnalyticsEvents.SignUp_ScreenSource, NavigationParameter?.AnalyticsScreenSourceCode ?? string.Empty }
                    });
            }
            catch (DormevelException e)
            {
                // Domain errors show their own message under the login-failed title.
                Logger.Error("SignUp", e.Message);
                AlertHelper.ShowOkDialog(e.Message, AppStrings.Error_LoginFailed, AppStrings.Message_Ok);
            }
            catch (NetworkException netEx)
            {
                Logger.Error("SignUp", "Network error occured", netEx);
                AlertHelper.ShowOkDialog(netEx.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
            }
            catch (System.Exception e)
            {
                Logger.Error("SignUp", e.Message, e);
                // Any remaining exception falls back to the shared generic error dialog, with the
                // exception passed along.
                ShowSomethingWentWrong(null, e);
            }
        }

        public void OpenTermsOfUse()
        {
            // The privacy policy link below uses the same arguments, and only the target page
            // differs.
            var arg = new UrlWebViewArguments(WebSite.TermsOfUse, string.Empty, false, true, false);
            WebViewLauncher.LaunchWebView(arg);
        }

        public void OpenPrivacyPolicy()
        {
            var arg = new UrlWebViewArguments(WebSite.PrivacyPolicy, string.Empty, false, true, false);
            WebViewLauncher.LaunchWebView(arg);
        }
    }
}
