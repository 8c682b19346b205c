/*
 * Finishes password restore by sending the new password, its confirmation, and the email and PIN
 * saved by the earlier steps. It checks API reachability first. After the reset, it calls the
 * inherited OnChangeSelected only when the auth manager reports that no user is logged in. Errors
 * are caught, logged and shown by exception type. Unlike the email step, this method does not wrap
 * the work in Task.Run.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class RestorePasswordSetPasswordScreenViewModel : RestorePasswordScreenViewModel
    {
        private const string Caller = "RestorePasswordSetPasswordScreenViewModel";

        public string NewPasswordPlaceHolder => AppStrings.RestorePassword_NewPasswordFld_Placeholder;

        public string ConfirmPasswordPlaceHolder => AppStrings.RestorePassword_ConfirmPasswordFld_Placeholder;

        public string ChangePasswordStepHeaderText => AppStrings.RestorePassword_HeaderStep3Txt_Title;

        public string ChangePasswordStepSetButtonTitle => AppStrings.RestorePassword_SetNewPasswordBtn_Title.ToUpperInvariant();

        public RestorePasswordSetPasswordScreenViewModel(IAuthenticationManager authManager) : base(authManager)
        {
        }

        public async Task ChangePassword(string password, string confirm)
        {
            var isAvailable =
                       await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);

            if (!isAvailable)
                return;

            try
            {
                // Password and confirm are passed exactly as typed, without trimming; only email
                // and PIN were trimmed in earlier steps.
                await _authManager.ResetPassword(CurrentResetModel.Email,
                                                 password, confirm, CurrentResetModel.Pin).ConfigureAwait(false);

                // If the reset leaves a user logged in, this method does nothing more after a
                // successful call.
                if (!_authManager.IsLoggedIn)
                {
                    OnChangeSelected();
                }
            }
            catch (DormevelException ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Password_ResetFailedTitle);
            }
            catch (NetworkException ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Network_Issue_Title);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                ShowSomethingWentWrong(null, ex);
            }
        }
    }
}
