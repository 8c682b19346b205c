/*
 * Checks the PIN the user received against the email saved by the email step. On success it stores
 * the trimmed PIN in CurrentResetModel and navigates to the set-password screen. This step has no
 * try/catch, so a failed check propagates to whoever awaits ConfirmPin.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class RestorePasswordPinScreenViewModel : RestorePasswordScreenViewModel
    {
        private const string Caller = "RestorePasswordPinScreenViewModel";

        public string EnterPinStepHeaderText => AppStrings.RestorePassword_HeaderStep2Txt_Title;

        public string EnterPinStepPinPlaceholder => AppStrings.RestorePassword_PinFld_Placeholder;

        public string EnterPinStepButtonTitle => AppStrings.RestorePassword_ConfirmPinBtn_Title.ToUpperInvariant();

        public RestorePasswordPinScreenViewModel(IAuthenticationManager authManager) : base(authManager)
        {
        }

        public async Task ConfirmPin(string pin)
        {
            var isAvailable =
                       await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);

            if (!isAvailable)
                return;

            // The email comes from the earlier step's CurrentResetModel, not from this screen.
            // Because of ConfigureAwait(false), storing the PIN and navigating may resume off the
            // caller's context.
            await _authManager.ResetPasswordCheckPin(CurrentResetModel.Email, pin.Trim()).ConfigureAwait(false);
            // The PIN is stored only after the check returns without throwing, so the final step
            // never receives an unchecked PIN.
            CurrentResetModel.Pin = pin.Trim();

            GoToSettingPassword();
        }

        private void GoToSettingPassword()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(RestorePasswordSetPasswordScreenViewModel),
                                                  GetNavParam()));
        }
    }
}
