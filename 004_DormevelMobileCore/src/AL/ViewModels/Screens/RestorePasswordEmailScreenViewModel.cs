/*
 * Starts password restore by asking the server to send a reset for an email address, then moves to
 * the PIN step. ResetPasswordRequest first checks that the API can be reached and stops if it
 * cannot. It then sends the trimmed email through the inherited _authManager, saves that email in
 * the inherited CurrentResetModel for later steps, and navigates to the PIN screen. Failures are
 * logged and shown in a dialog chosen by exception type.
 */
using System;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class RestorePasswordEmailScreenViewModel : RestorePasswordScreenViewModel
    {
        private const string Caller = "RestorePasswordEmailScreenViewModel";

        public string EnterEmailStepHeaderText => AppStrings.RestorePassword_HeaderStep1Txt_Title;

        public string EnterEmailStepButtonTitle => AppStrings.RestorePassword_ResetPasswordBtn_Title.ToUpperInvariant();

        public RestorePasswordEmailScreenViewModel(IAuthenticationManager authManager) : base(authManager)
        {
        }

        public async Task ResetPasswordRequest(string email)
        {
            // A false result ends the method here, so no request is sent and no navigation
            // happens.
            var isAvailable =
                       await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);

            if (!isAvailable)
                return;

            // The request and all its error handling run inside this lambda. Exceptions are caught
            // here, so the awaited task finishes normally even when the reset fails; a null email
            // also ends up in the general catch.
            await Task.Run(async () =>
            {
                try
                {
                    await _authManager.ResetPasswordRequest(email.Trim()).ConfigureAwait(false);
                    // The email is saved only after the request returns without throwing, so the
                    // PIN step reads an address the server accepted.
                    CurrentResetModel.Email = email.Trim();

                    GoToPinScreen();
                }
                catch (DormevelException ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Password_ResetFailedTitle);
                }
                catch (NetworkException ex)
                {
                    Logger.Error(Caller, ex.Message);
                    AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Network_Issue_Title);
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    ShowSomethingWentWrong(null, ex);
                }
            });
        }

        /// <summary>
        /// Passes the inherited GetNavParam() result as the parameter of the PIN screen.
        /// </summary>
        private void GoToPinScreen()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(RestorePasswordPinScreenViewModel),
                                                  GetNavParam()));
        }
    }
}
