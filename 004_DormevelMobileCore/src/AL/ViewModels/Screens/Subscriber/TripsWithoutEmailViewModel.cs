/*
 * Trips prompt variant that only swaps the prompt label for AppStrings.AlredyHaveAccount.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Subscriber
{
    public class TripsWithoutEmailViewModel : TripsSignInLessPromptViewModel
    {
        public override string PromptLabelText => AppStrings.AlredyHaveAccount;
    }
}
