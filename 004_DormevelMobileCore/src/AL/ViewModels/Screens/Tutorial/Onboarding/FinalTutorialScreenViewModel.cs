/*
 * Last onboarding page, with the Finish button text. The regular tip is built by passing "&" as
 * both format arguments of FinalScreen_OnboardingTutorial_Tip2.
 */
using System;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class FinalTutorialScreenViewModel : PageViewModelBase
    {
        public override string TipTextBold => AppStrings.FinalScreen_OnboardingTutorial_Tip;
        public override string TipTextRegular => string.Format(AppStrings.FinalScreen_OnboardingTutorial_Tip2, "&", "&");
        public override string ButtonText => AppStrings.FinishButton_Text;
        public override Action ButtonAction { get; set; }
    }
}
