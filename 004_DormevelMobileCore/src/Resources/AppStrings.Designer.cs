namespace Dormevel.Mobile.Core.Resources
{
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан библиотекой классов StronglyTypedResourceBuilder
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class AppStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppStrings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dormevel.Mobile.Core.Resources.AppStrings", typeof(AppStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   подстановки ресурсов с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Don’t have account? Sign up.
        /// </summary>
        public static string Auth_CreateAccountTxt_Title {
            get {
                return ResourceManager.GetString("Auth_CreateAccountTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Continue with email.
        /// </summary>
        public static string Auth_SignInEmailBtn_Title {
            get {
                return ResourceManager.GetString("Auth_SignInEmailBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Continue with Facebook.
        /// </summary>
        public static string Auth_SignInFacebookBtn_Title {
            get {
                return ResourceManager.GetString("Auth_SignInFacebookBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Continue with Google.
        /// </summary>
        public static string Auth_SignInGoogleBtn_Title {
            get {
                return ResourceManager.GetString("Auth_SignInGoogleBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email is not valid!.
        /// </summary>
        public static string Error_Email_Invalid {
            get {
                return ResourceManager.GetString("Error_Email_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password is not valid.
        ///Password should have at least 6 chars and contain letters and numbers!.
        /// </summary>
        public static string Error_Password_Invalid {
            get {
                return ResourceManager.GetString("Error_Password_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string SignIn_EmailFld_Placeholder {
            get {
                return ResourceManager.GetString("SignIn_EmailFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password.
        /// </summary>
        public static string SignIn_PasswordFld_Placeholder {
            get {
                return ResourceManager.GetString("SignIn_PasswordFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Don’t have account? Sign up.
        /// </summary>
        public static string SignIn_RegisterTxt_Title {
            get {
                return ResourceManager.GetString("SignIn_RegisterTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Restore password.
        /// </summary>
        public static string SignIn_RestorePasswordTxt_Title {
            get {
                return ResourceManager.GetString("SignIn_RestorePasswordTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign in.
        /// </summary>
        public static string SignIn_SignInBtn_Title {
            get {
                return ResourceManager.GetString("SignIn_SignInBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign in with Facebook.
        /// </summary>
        public static string SignIn_SignInFacebookBtn_Title {
            get {
                return ResourceManager.GetString("SignIn_SignInFacebookBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign in with Apple.
        /// </summary>
        public static string SignIn_SignInAppleBtn_Title {
            get {
                return ResourceManager.GetString("SignIn_SignInAppleBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign in with Google.
        /// </summary>
        public static string SignIn_SignInGoogleBtn_Title {
            get {
                return ResourceManager.GetString("SignIn_SignInGoogleBtn_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Hi, {0}!.
        ///</summary>
        public static string WeakSignIn_UserGreeting_Text {
            get {
                return ResourceManager.GetString("WeakSignIn_UserGreeting_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Not {0}?.
        ///</summary>
        public static string WeakSignIn_NotUser_Text {
            get {
                return ResourceManager.GetString("WeakSignIn_NotUser_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Change.
        ///</summary>
        public static string WeakSignIn_Change_Text {
            get {
                return ResourceManager.GetString("WeakSignIn_Change_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Login to manage your bookings and reservations.
        ///</summary>
        public static string WeakSignIn_Login_Text {
            get {
                return ResourceManager.GetString("WeakSignIn_Login_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign in with your Dormevel account to manage your bookings and reservations.
        /// </summary>
        public static string SignIn_WithYouAccountTxt_Title {
            get {
                return ResourceManager.GetString("SignIn_WithYouAccountTxt_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancelled.
        /// </summary>
        public static string MyTrips_CancelledTab_Title {
            get {
                return ResourceManager.GetString("MyTrips_CancelledTab_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Past.
        /// </summary>
        public static string MyTrips_PastTab_Title {
            get {
                return ResourceManager.GetString("MyTrips_PastTab_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Shared.
        /// </summary>
        public static string MyTrips_SharedTab_Title {
            get {
                return ResourceManager.GetString("MyTrips_SharedTab_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Upcoming.
        /// </summary>
        public static string MyTrips_UpcomingTab_Title {
            get {
                return ResourceManager.GetString("MyTrips_UpcomingTab_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Play Sound.
        /// </summary>
        public static string Settings_PlaySoundItem_Title {
            get {
                return ResourceManager.GetString("Settings_PlaySoundItem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign Out.
        /// </summary>
        public static string Settings_SignOutBtn_Title {
            get {
                return ResourceManager.GetString("Settings_SignOutBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Fahrenheits and miles per hour.
        /// </summary>
        public static string Settings_WeatherUnitFarMphOption_Title {
            get {
                return ResourceManager.GetString("Settings_WeatherUnitFarMphOption_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Credits.
        /// </summary>
        public static string Settings_CreditsTxt_Title {
            get {
                return ResourceManager.GetString("Settings_CreditsTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Notifications.
        /// </summary>
        public static string Settings_NotificationsCategory_Title {
            get {
                return ResourceManager.GetString("Settings_NotificationsCategory_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Push Notifications.
        /// </summary>
        public static string Settings_PushNotificationsItem_Title {
            get {
                return ResourceManager.GetString("Settings_PushNotificationsItem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Notifications.
        /// </summary>
        public static string Settings_NotificationsItem_Title {
            get {
                return ResourceManager.GetString("Settings_NotificationsItem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reviews.
        /// </summary>
        public static string Settings_RevievsItem_Title {
            get {
                return ResourceManager.GetString("Settings_RevievsItem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time &amp; Units.
        /// </summary>
        public static string Settings_TimeAndUnitsCategory_Title {
            get {
                return ResourceManager.GetString("Settings_TimeAndUnitsCategory_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Units of Measurement.
        /// </summary>
        public static string Settings_UnitsSystem_Title {
            get {
                return ResourceManager.GetString("Settings_UnitsSystem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Imperial.
        /// </summary>
        public static string Settings_UnitsSystem_Imperial_Title {
            get {
                return ResourceManager.GetString("Settings_UnitsSystem_Imperial_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Metric.
        /// </summary>
        public static string Settings_UnitsSystem_Metric_Title {
            get {
                return ResourceManager.GetString("Settings_UnitsSystem_Metric_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Settings.
        /// </summary>
        public static string Settings_Title {
            get {
                return ResourceManager.GetString("Settings_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Vibrate on Activation.
        /// </summary>
        public static string Settings_VibrateItem_Title {
            get {
                return ResourceManager.GetString("Settings_VibrateItem_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Back.
        /// </summary>
        public static string SignUp_BackTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_BackTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirm password.
        /// </summary>
        public static string SignUp_ConfirmPasswordFld_Placeholder {
            get {
                return ResourceManager.GetString("SignUp_ConfirmPasswordFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string SignUp_EmailAddressFld_Placeholder {
            get {
                return ResourceManager.GetString("SignUp_EmailAddressFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First name.
        /// </summary>
        public static string SignUp_FirstNameFld_Placeholder {
            get {
                return ResourceManager.GetString("SignUp_FirstNameFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на By creating an account, you agree to.
        /// </summary>
        public static string SignUp_FooterLine1Txt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine1Txt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на and.
        /// </summary>
        public static string SignUp_FooterLine2AndTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine2AndTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Privacy Policy.
        /// </summary>
        public static string SignUp_FooterLine2PrivacyPolictTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine2PrivacyPolictTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Terms of Use.
        /// </summary>
        public static string SignUp_FooterLine2TermsOfUseOurTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine2TermsOfUseOurTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на , to our.
        /// </summary>
        public static string SignUp_FooterLine2ToOurTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine2ToOurTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на .
        /// </summary>
        public static string SignUp_FooterLine2Txt_Title {
            get {
                return ResourceManager.GetString("SignUp_FooterLine2Txt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Create account.
        /// </summary>
        public static string SignUp_HeaderTxt_Title {
            get {
                return ResourceManager.GetString("SignUp_HeaderTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last name.
        /// </summary>
        public static string SignUp_LastNameFld_Placeholder {
            get {
                return ResourceManager.GetString("SignUp_LastNameFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password.
        /// </summary>
        public static string SignUp_PasswordFld_Placeholder {
            get {
                return ResourceManager.GetString("SignUp_PasswordFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sign up.
        /// </summary>
        public static string SignUp_SignUpBtn_Title {
            get {
                return ResourceManager.GetString("SignUp_SignUpBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No Internet connection.
        ///Please, try again later..
        /// </summary>
        public static string Error_Internet_NoConnection {
            get {
                return ResourceManager.GetString("Error_Internet_NoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The Dormevel API is not reachable.
        ///Please, try again later..
        /// </summary>
        public static string Error_App_Api_IsNotReachable {
            get {
                return ResourceManager.GetString("Error_App_Api_IsNotReachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email Customer Support.
        /// </summary>
        public static string CustomerSupport_ContactSupportEmailBtn_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_ContactSupportEmailBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Back.
        /// </summary>
        public static string RestorePassword_BackBtn_Title {
            get {
                return ResourceManager.GetString("RestorePassword_BackBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string CustomerSupport_ReserveEmailBtn_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_ReserveEmailBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirm password.
        /// </summary>
        public static string RestorePassword_ConfirmPasswordFld_Placeholder {
            get {
                return ResourceManager.GetString("RestorePassword_ConfirmPasswordFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 24/7 - All hours including weekends.
        /// </summary>
        public static string CustomerSupport_BusinessHoursTxt_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHoursTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email.
        /// </summary>
        public static string RestorePassword_EmailFld_Placeholder {
            get {
                return ResourceManager.GetString("RestorePassword_EmailFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Before we restore your password, please, go and get the email from us..
        /// </summary>
        public static string RestorePassword_HeaderStep1Txt_Title {
            get {
                return ResourceManager.GetString("RestorePassword_HeaderStep1Txt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please, set your new password..
        /// </summary>
        public static string RestorePassword_HeaderStep2Txt_Title {
            get {
                return ResourceManager.GetString("RestorePassword_HeaderStep2Txt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The password has been sucessefully updated. Please, log in with your new password..
        /// </summary>
        public static string RestorePassword_HeaderStep3Txt_Title {
            get {
                return ResourceManager.GetString("RestorePassword_HeaderStep3Txt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на New password.
        /// </summary>
        public static string RestorePassword_NewPasswordFld_Placeholder {
            get {
                return ResourceManager.GetString("RestorePassword_NewPasswordFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin.
        /// </summary>
        public static string RestorePassword_PinFld_Placeholder {
            get {
                return ResourceManager.GetString("RestorePassword_PinFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reset Password.
        /// </summary>
        public static string RestorePassword_ResetPasswordBtn_Title {
            get {
                return ResourceManager.GetString("RestorePassword_ResetPasswordBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirm pin.
        /// </summary>
        public static string RestorePassword_ConfirmPinBtn_Title {
            get {
                return ResourceManager.GetString("RestorePassword_ConfirmPinBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Set password.
        /// </summary>
        public static string RestorePassword_SetNewPasswordBtn_Title {
            get {
                return ResourceManager.GetString("RestorePassword_SetNewPasswordBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Processing....
        /// </summary>
        public static string Loader_Processing {
            get {
                return ResourceManager.GetString("Loader_Processing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This field should contain only letters!.
        /// </summary>
        public static string Error_OnlyLetters {
            get {
                return ResourceManager.GetString("Error_OnlyLetters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First name can not be empty!.
        /// </summary>
        public static string Error_FirstName_Empty {
            get {
                return ResourceManager.GetString("Error_FirstName_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last name can not be empty!.
        /// </summary>
        public static string Error_LastName_Empty {
            get {
                return ResourceManager.GetString("Error_LastName_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password and Confirm password do not match!.
        /// </summary>
        public static string Error_Password_DoNotMatch {
            get {
                return ResourceManager.GetString("Error_Password_DoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Duplicate email!
        ///Try using a different email address..
        /// </summary>
        public static string Error_Email_Duplicate {
            get {
                return ResourceManager.GetString("Error_Email_Duplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email can not be empty!.
        /// </summary>
        public static string Error_Email_Empty {
            get {
                return ResourceManager.GetString("Error_Email_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Password can not be empty!.
        /// </summary>
        public static string Error_Password_Empty {
            get {
                return ResourceManager.GetString("Error_Password_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на App version: {0}.
        /// </summary>
        public static string Settings_ApplicationVersionTxt_Title {
            get {
                return ResourceManager.GetString("Settings_ApplicationVersionTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirm password :.
        /// </summary>
        public static string RestorePassword_ConfirmPassword_Title {
            get {
                return ResourceManager.GetString("RestorePassword_ConfirmPassword_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email :.
        /// </summary>
        public static string RestorePassword_Email_Title {
            get {
                return ResourceManager.GetString("RestorePassword_Email_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin :.
        /// </summary>
        public static string RestorePassword_Pin_Title {
            get {
                return ResourceManager.GetString("RestorePassword_Pin_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin can not be empty!.
        /// </summary>
        public static string Error_Pin_Empty {
            get {
                return ResourceManager.GetString("Error_Pin_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mobile phone.
        /// </summary>
        public static string ShareScreen_ContactPhone_Label {
            get {
                return ResourceManager.GetString("ShareScreen_ContactPhone_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Mobile phone.
        /// </summary>
        public static string ShareScreen_ContactPhone_Placeholder {
            get {
                return ResourceManager.GetString("ShareScreen_ContactPhone_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Insert the email addresses of the people you would like to share the trip with.
        /// </summary>
        public static string ShareScreen_EmailsInput_Placeholder {
            get {
                return ResourceManager.GetString("ShareScreen_EmailsInput_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email is invalid!.
        /// </summary>
        public static string ShareScreen_Error_EmailsInput_InvalidEmail {
            get {
                return ResourceManager.GetString("ShareScreen_Error_EmailsInput_InvalidEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Flights share with.
        /// </summary>
        public static string ShareScreen_Flight_EmailsInput_Label {
            get {
                return ResourceManager.GetString("ShareScreen_Flight_EmailsInput_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Share your flight.
        /// </summary>
        public static string ShareScreen_Flight_Header_Title {
            get {
                return ResourceManager.GetString("ShareScreen_Flight_Header_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Share.
        /// </summary>
        public static string ShareScreen_ShareButton_Title {
            get {
                return ResourceManager.GetString("ShareScreen_ShareButton_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Trips share with.
        /// </summary>
        public static string ShareScreen_Trip_EmailsInput_Label {
            get {
                return ResourceManager.GetString("ShareScreen_Trip_EmailsInput_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Share your trip.
        /// </summary>
        public static string ShareScreen_Trip_Header_Title {
            get {
                return ResourceManager.GetString("ShareScreen_Trip_Header_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Confirm.
        /// </summary>
        public static string Auth_Link_ConfirmBtn_Title {
            get {
                return ResourceManager.GetString("Auth_Link_ConfirmBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please, enter six letter pin, wich you received in your email to link your Dormevel account with your existing Eagle account.
        /// </summary>
        public static string Auth_Link_Header {
            get {
                return ResourceManager.GetString("Auth_Link_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin.
        /// </summary>
        public static string Auth_Link_PinFld_Placeholder {
            get {
                return ResourceManager.GetString("Auth_Link_PinFld_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Incorrect pin! Please, enter the correct pin..
        /// </summary>
        public static string Error_Incorrect_Pin {
            get {
                return ResourceManager.GetString("Error_Incorrect_Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You reached the maximum attempts to enter the Pin!
        ///For additional assistance, please, contact our customer support..
        /// </summary>
        public static string Error_Pin_Linking_Attempts_Ended {
            get {
                return ResourceManager.GetString("Error_Pin_Linking_Attempts_Ended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  Pin is incorrect. You have {0} more {1} and your pin will expire.
        ///Please check your email again!.
        /// </summary>
        public static string Error_Pin_Tries_Left {
            get {
                return ResourceManager.GetString("Error_Pin_Tries_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Book your Flight.
        /// </summary>
        public static string MyTrips_BookFlightBtn_Title {
            get {
                return ResourceManager.GetString("MyTrips_BookFlightBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Monday - Friday.
        /// </summary>
        public static string CustomerSupport_BusinessHoursMonFrTxt_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHoursMonFrTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Customer Support.
        /// </summary>
        public static string CustomerSupport_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Saturday.
        /// </summary>
        public static string CustomerSupport_BusinessHoursSatTxt_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHoursSatTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sunday.
        /// </summary>
        public static string CustomerSupport_BusinessHoursSunTxt_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHoursSunTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancel.
        /// </summary>
        public static string Message_Cancel {
            get {
                return ResourceManager.GetString("Message_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No.
        /// </summary>
        public static string Message_No {
            get {
                return ResourceManager.GetString("Message_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OK.
        /// </summary>
        public static string Message_Ok {
            get {
                return ResourceManager.GetString("Message_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Yes.
        /// </summary>
        public static string Message_Yes {
            get {
                return ResourceManager.GetString("Message_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Email is not valid or empty!.
        /// </summary>
        public static string Error_Email_EmptyOrInvalid {
            get {
                return ResourceManager.GetString("Error_Email_EmptyOrInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Order not found!.
        /// </summary>
        public static string Error_Order_NotFound {
            get {
                return ResourceManager.GetString("Error_Order_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unexpected error!.
        /// </summary>
        public static string Error_Unexpected {
            get {
                return ResourceManager.GetString("Error_Unexpected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User has no orders!.
        /// </summary>
        public static string Error_UserHasNoOrders {
            get {
                return ResourceManager.GetString("Error_UserHasNoOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User not authorized!.
        /// </summary>
        public static string Error_User_NotAuthorized {
            get {
                return ResourceManager.GetString("Error_User_NotAuthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Username duplicates!.
        /// </summary>
        public static string Error_Username_Duplicates {
            get {
                return ResourceManager.GetString("Error_Username_Duplicates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Username info missing!.
        /// </summary>
        public static string Error_Username_InfoMissing {
            get {
                return ResourceManager.GetString("Error_Username_InfoMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The username does not exist! Please, use a different username!.
        /// </summary>
        public static string Error_Username_NotExist {
            get {
                return ResourceManager.GetString("Error_Username_NotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reset password failed!.
        /// </summary>
        public static string Error_Password_ResetFailedTitle {
            get {
                return ResourceManager.GetString("Error_Password_ResetFailedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin is incorrect!.
        /// </summary>
        public static string Error_Pin_Incorrect {
            get {
                return ResourceManager.GetString("Error_Pin_Incorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pin does not exist or has expired!.
        /// </summary>
        public static string Error_Pin_TimeOut {
            get {
                return ResourceManager.GetString("Error_Pin_TimeOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reservation Are Cancelled!.
        /// </summary>
        public static string TripDetails_OrderCancelTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderCancelTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Multicity.
        /// </summary>
        public static string TripDetails_OrderMulticityTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderMulticityTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reservation number.
        /// </summary>
        public static string TripDetails_OrderNumberTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderNumberTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} passengers.
        /// </summary>
        public static string TripDetails_OrderPassengersTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderPassengersTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record locator.
        /// </summary>
        public static string TripDetails_OrderRecordLocatorTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderRecordLocatorTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Status.
        /// </summary>
        public static string TripDetails_OrderStatusTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderStatusTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Baggage info.
        /// </summary>
        public static string TripDetails_BaggageInfo_Title {
            get {
                return ResourceManager.GetString("TripDetails_BaggageInfo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на no info.
        /// </summary>
        public static string TripDetails_BaggageInfo_NoInfo {
            get {
                return ResourceManager.GetString("TripDetails_BaggageInfo_NoInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Depart:.
        /// </summary>
        public static string MyTrips_Depart_Label {
            get {
                return ResourceManager.GetString("MyTrips_Depart_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Return:.
        /// </summary>
        public static string MyTrips_Return_Label {
            get {
                return ResourceManager.GetString("MyTrips_Return_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Schedule Change:.
        /// </summary>
        public static string MyTrips_ScheduleChange_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на h.
        /// </summary>
        public static string Time_h {
            get {
                return ResourceManager.GetString("Time_h", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на m.
        /// </summary>
        public static string Time_m {
            get {
                return ResourceManager.GetString("Time_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Leg Travel Time.
        /// </summary>
        public static string TripDetails_LegTravelTimeTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_LegTravelTimeTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Flight Duration.
        /// </summary>
        public static string TripDetails_SectorFlightDurationTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_SectorFlightDurationTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Layover.
        /// </summary>
        public static string TripDetails_SectorLayoverTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_SectorLayoverTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You already shared your flight with the following email addresses: .
        /// </summary>
        public static string ShareScreen_AlreadySharedFlight_Emails_Text {
            get {
                return ResourceManager.GetString("ShareScreen_AlreadySharedFlight_Emails_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You already shared your trip with the following email addresses: .
        /// </summary>
        public static string ShareScreen_AlreadySharedTrip_Emails_Text {
            get {
                return ResourceManager.GetString("ShareScreen_AlreadySharedTrip_Emails_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The flight {0} has been successfully shared!.
        /// </summary>
        public static string ShareScreen_ShareFlight_Success_Text {
            get {
                return ResourceManager.GetString("ShareScreen_ShareFlight_Success_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The trip has been successfully shared!.
        /// </summary>
        public static string ShareScreen_ShareTrip_Success_Text {
            get {
                return ResourceManager.GetString("ShareScreen_ShareTrip_Success_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Continue.
        /// </summary>
        public static string Message_Continue {
            get {
                return ResourceManager.GetString("Message_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Quit without changes.
        /// </summary>
        public static string TripDetails_CancelDialog_QuitWithouChanges_Button_Title {
            get {
                return ResourceManager.GetString("TripDetails_CancelDialog_QuitWithouChanges_Button_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This code requires a cancellation!  Reservation is cancelled.
        ///  .
        /// </summary>
        public static string TripDetails_OrderCancelledDialog_Message {
            get {
                return ResourceManager.GetString("TripDetails_OrderCancelledDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancel reservation.
        /// </summary>
        public static string TripDetails_CnacelDialog_CancelReservation_Button_Title {
            get {
                return ResourceManager.GetString("TripDetails_CnacelDialog_CancelReservation_Button_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reservation is Cancelled!.
        /// </summary>
        public static string TripDetails_OrderCancelledDialog_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderCancelledDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You have declined the schedule change and cancelled your flight.
        ///Please, contact customer support  without delay to receive your refund..
        /// </summary>
        public static string TtipDetails_OrderChangesAlert_DeclinePopup_Message {
            get {
                return ResourceManager.GetString("TtipDetails_OrderChangesAlert_DeclinePopup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на In response to the airlines update to your flight schedule, you have requested to receive a refund rather than flying on an alternative flight. 
        ///If this is an error, or if your plans have changed, please, contact our Customer Support as soon as possible it might be guaranteed..
        /// </summary>
        public static string TripDetails_OrderIssuedSheduleChangeAlert_LearnMore_Message {
            get {
                return ResourceManager.GetString("TripDetails_OrderIssuedSheduleChangeAlert_LearnMore_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CONTACT SUPPORT.
        /// </summary>
        public static string TripDetails_OrderChangesAlert_DeclinePopup_BtnSupport_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderChangesAlert_DeclinePopup_BtnSupport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reservation is Voided.
        /// </summary>
        public static string TripDetails_OrderVoidedDialog_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderVoidedDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your reservation has been successfully voided.
        /// </summary>
        public static string TripDetails_OrderVoidedDialog_Message {
            get {
                return ResourceManager.GetString("TripDetails_OrderVoidedDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your reservation has been successfully canceled. If you have any  questions regarding this action, you can contact our Customer Support team..
        /// </summary>
        public static string TripDetails_TicketlessOrderVoidedDialog_Message {
            get {
                return ResourceManager.GetString("TripDetails_TicketlessOrderVoidedDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аре you sure you want to cancel your reservation?.
        /// </summary>
        public static string TripDetails_OrderCancelConfirmDialog_Message {
            get {
                return ResourceManager.GetString("TripDetails_OrderCancelConfirmDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your reservation can not be voided in a proper way.  please, contact customer support for additional information.
        /// </summary>
        public static string TripDetails_OrderVoidErrorDialog_Message {
            get {
                return ResourceManager.GetString("TripDetails_OrderVoidErrorDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Your account had been locked because of password policy violation! Please, reset your password to retrieve access to it..
        /// </summary>
        public static string Error_Account_Locked {
            get {
                return ResourceManager.GetString("Error_Account_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The user does not belongs to any group. Please, contact customer support for information!.
        /// </summary>
        public static string Error_UserDoesNotBelongToAnyGroup {
            get {
                return ResourceManager.GetString("Error_UserDoesNotBelongToAnyGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Airport Changes:.
        /// </summary>
        public static string TripDetails_SectorAirportChangeTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_SectorAirportChangeTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на From&lt;br&gt;{0} ({1}).
        /// </summary>
        public static string TripDetails_HeaderTitleTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_HeaderTitleTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check In.
        /// </summary>
        public static string FlightStatus_CheckIn {
            get {
                return ResourceManager.GetString("FlightStatus_CheckIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Go to Gate.
        /// </summary>
        public static string FlightStatus_GoToGate {
            get {
                return ResourceManager.GetString("FlightStatus_GoToGate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Landed.
        /// </summary>
        public static string FlightStatus_Landed {
            get {
                return ResourceManager.GetString("FlightStatus_Landed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Please, note that all change fees and fare differences as well as possible booking extensions and quotes expire unless the itinerary and traveler names are accepted within 24 hours of purchase..
        /// </summary>
        public static string TripDetails_FooterTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_FooterTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Have more questions or ideas?.
        /// </summary>
        public static string TripDetails_ManageTripCaption {
            get {
                return ResourceManager.GetString("TripDetails_ManageTripCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Manage this trip.
        /// </summary>
        public static string TripDetails_ManageTripButtonTitle {
            get {
                return ResourceManager.GetString("TripDetails_ManageTripButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Get assistance.
        /// </summary>
        public static string TripDetails_GetAssistance_Btn_Title {
            get {
                return ResourceManager.GetString("TripDetails_GetAssistance_Btn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на N/A.
        /// </summary>
        public static string DefaultEmptyValue {
            get {
                return ResourceManager.GetString("DefaultEmptyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Are you sure you want to remove &quot;{0}&quot; booking?.
        /// </summary>
        public static string MyTrips_SharedWithMe_RemoveTripPopup_Message {
            get {
                return ResourceManager.GetString("MyTrips_SharedWithMe_RemoveTripPopup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Contact Phone is not correct.
        /// </summary>
        public static string Error_ContactPhone_Invalid {
            get {
                return ResourceManager.GetString("Error_ContactPhone_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Internal server error!.
        /// </summary>
        public static string Error_Internal_Server_Error {
            get {
                return ResourceManager.GetString("Error_Internal_Server_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid password!.
        /// </summary>
        public static string Error_Invalid_Password {
            get {
                return ResourceManager.GetString("Error_Invalid_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid username!.
        /// </summary>
        public static string Error_Invalid_Username {
            get {
                return ResourceManager.GetString("Error_Invalid_Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User has social registration!.
        /// </summary>
        public static string Error_User_Has_Social_Registration {
            get {
                return ResourceManager.GetString("Error_User_Has_Social_Registration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на User profile not found!.
        /// </summary>
        public static string Error_User_Profile_Not_Found {
            get {
                return ResourceManager.GetString("Error_User_Profile_Not_Found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Login failed. Please ensure your username and password are valid..
        /// </summary>
        public static string Error_LoginFailed {
            get {
                return ResourceManager.GetString("Error_LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Airline cabin class service is currently unavailable.
        ///Please, try again later..
        /// </summary>
        public static string Error_ExchangeServiceUnavailable {
            get {
                return ResourceManager.GetString("Error_ExchangeServiceUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на I have Passengers names for this reservation.
        /// </summary>
        public static string TripDetails_OrderPassengersRequestBtn_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderPassengersRequestBtn_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Arrive:.
        /// </summary>
        public static string MyTrips_Arrive_Label {
            get {
                return ResourceManager.GetString("MyTrips_Arrive_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cancelled.
        /// </summary>
        public static string OrderStatus_Cancelled {
            get {
                return ResourceManager.GetString("OrderStatus_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на REMOVE TRIP.
        /// </summary>
        public static string MyTrips_SharedTrips_BtnRemove_Title {
            get {
                return ResourceManager.GetString("MyTrips_SharedTrips_BtnRemove_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Archived.
        /// </summary>
        public static string OrderStatus_Archived {
            get {
                return ResourceManager.GetString("OrderStatus_Archived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Future Travel Voucher.
        /// </summary>
        public static string OrderStatus_FutureTravelVoucher {
            get {
                return ResourceManager.GetString("OrderStatus_FutureTravelVoucher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Schedule Change - Rebooking Requested.
        /// </summary>
        public static string OrderStatus_ScheduleChangeRebookingRequested {
            get {
                return ResourceManager.GetString("OrderStatus_ScheduleChangeRebookingRequested", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на shared by.
        /// </summary>
        public static string MyTrips_SharedTrips_TxtSharedBy_Title {
            get {
                return ResourceManager.GetString("MyTrips_SharedTrips_TxtSharedBy_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Awaiting Customer Alternate Payment.
        /// </summary>
        public static string OrderStatus_AwaitingCustomerAlternatePayment {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingCustomerAlternatePayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove trip.
        /// </summary>
        public static string MyTrips_SharedWithMe_RemoveTripPopup_Title {
            get {
                return ResourceManager.GetString("MyTrips_SharedWithMe_RemoveTripPopup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Awaiting Customer Approval.
        /// </summary>
        public static string OrderStatus_AwaitingCustomerApproval {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingCustomerApproval", resourceCulture);
            }
        }
    }
}
