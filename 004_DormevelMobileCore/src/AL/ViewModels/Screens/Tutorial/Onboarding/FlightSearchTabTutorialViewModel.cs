/*
 * Onboarding page for the flight search tab, with a bold tip and the Next button text but an empty
 * regular tip.
 */
using System;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class FlightSearchTabTutorialViewModel : PageViewModelBase
    {
        public override string TipTextBold => AppStrings.SearchTab_OnboardingTutorial_Tip;

        public override string TipTextRegular => string.Empty;

        public override string ButtonText => AppStrings.NextButton_Text;

        public override Action ButtonAction { get; set; }
    }
}
