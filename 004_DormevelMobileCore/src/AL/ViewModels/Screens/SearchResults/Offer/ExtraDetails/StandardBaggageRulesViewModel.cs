/*
 * Screen model for the generic baggage rules, exposing only its localized title.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails
{
    public class StandardBaggageRulesViewModel : BaseScreenViewModel
    {
        public string ScreenTitle => AppStrings.StandardBaggageRules_ScreenTitle;
    }
}
