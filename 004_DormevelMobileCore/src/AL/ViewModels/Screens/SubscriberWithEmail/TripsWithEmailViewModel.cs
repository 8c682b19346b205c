/*
 * Trips prompt variant with the AlredyHaveAccount label. Its AuthButtonTitle returns
 * EmptyState_BottomButtonText, the same string as the base default.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithEmail
{
    public class TripsWithEmailViewModel : TripsSignInLessPromptViewModel
    {
        public override string AuthButtonTitle => AppStrings.EmptyState_BottomButtonText;
        public override string PromptLabelText => AppStrings.AlredyHaveAccount;
    }
}
