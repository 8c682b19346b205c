/*
 * Static helpers for itinerary-detail and per-leg screens. They build the multi-city stepper text
 * and count how many per-leg screens lie after a given leg. They also work out which rows of the
 * flattened offer-detail list belong to a leg so it can be highlighted, and show the confirmation
 * dialogs for changing or clearing flights. Services such as the search wizard and the alert
 * helper are resolved from the IoC container on each call.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Controls;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public static class ItineraryDetailsViewModelExtension
    {
        /// <summary>
        /// Formats the selected count against the number of search legs, e.g. selectedCount 2 with
        /// 3 legs gives format arguments 2 and 3; a search with no legs gives an empty string.
        /// </summary>
        public static string GetStepperTitle(this IItineraryDetailsViewModel viewModel, int selectedCount)
        {
            var searchWizard = App.IoCContainer.Resolve<ISearchWizard>();
            var searchModelLegs = searchWizard.GetSearchModel().Flights.Legs;

            if (searchModelLegs.Count == 0)
            {
                return string.Empty;
            }
            
            return string.Format(AppStrings.MultiCity_SummaryBlock_SelectedDescriptionFormat, selectedCount,
                searchModelLegs.Count);
        }

        public static bool ClearAllButtonVisible(this IItineraryDetailsViewModel viewModel, int selectedCount)
        {
            // The clear-all button is shown only once at least two flights are selected.
            return selectedCount > 1;
        }
        
        /// <summary>
        /// Returns how many entries follow legSignature in SelectedLegIds, e.g. [A, B, C] with A
        /// gives 3 - 1 - 0 = 2 and with C gives 0; a null parameter, a null list or an unknown
        /// signature gives -1.
        /// </summary>
        public static int GetCountPerLegScreensToSkip(this ILegHighlighterParams navParams, string legSignature)
        {
            if (navParams?.SelectedLegIds == null)
                return -1;

            var currentLegFlightIndex = navParams.SelectedLegIds.IndexOf(legSignature);
            if (currentLegFlightIndex >= 0)
                return navParams.SelectedLegIds.Count - 1 - currentLegFlightIndex;

            return -1;
        }
        
        public static int GetCountPerLegExchangeScreensToSkip(this ILegHighlighterParams navParams, string legSignature, ISearchWizard searchWizard)
        {
            if (navParams?.SelectedLegIds == null)
                return -1;
        
            var currentLegFlightIndex = navParams.SelectedLegIds.IndexOf(legSignature);
            if (currentLegFlightIndex < 0)
                return -1;
        
            // Starts at -1 so the result is the qualifying-leg count minus one, matching the
            // -1-based result of GetCountPerLegScreensToSkip.
            var stepCounter = -1;
            // Walks from the last selected position down to the leg's own position inclusive and
            // counts only legs the wizard lets modify and that are not fixed. For example, with 3
            // selected, the leg at 0 and all legs qualifying the result is 2; if position 1 is
            // fixed it is 1; if none qualify it stays -1.
            for (var i = navParams.SelectedLegIds.Count - 1; i >= currentLegFlightIndex; i--)
            {
                if (searchWizard.CanModifyLeg(i) && !searchWizard.IsLegFixed(i))
                {
                    stepCounter += 1;
                }
            }
            return stepCounter;
        }

        /// <summary>
        /// Returns null when the screen does not highlight legs; otherwise returns the row range of
        /// the OfferDetails entry at legIndex.
        /// </summary>
        public static HighlightItineraryLegModel CalculateItemsToHighlight(this IItineraryDetailsViewModel viewModel, int legIndex)
        {
            if (!viewModel.ShouldHighlightLeg)
            {
                return null;
            }

            var startPosition = 0;
            var length = 0;

            for (var i = 0; i < viewModel.OfferDetails.Count; i++)
            {
                // Every OfferDetails entry adds one position, and every expandable section before
                // the target adds its RowCount. For example, with sections of 3 and 2 rows and
                // legIndex 1, the result is StartIndex 1 + 3 + 1 = 5 and Length 2.
                startPosition++;
                var sectionItem = viewModel.OfferDetails[i] as IExpandableSection;
                if (sectionItem == null)
                {
                    // Entries that are not expandable sections can never match legIndex, so
                    // pointing at one, or past the end, yields Length 0.
                    continue;
                }
                if (legIndex == i)
                {
                    length = sectionItem.RowCount;
                    break;
                }
                startPosition += sectionItem.RowCount;
            }

            return new HighlightItineraryLegModel {LegIndex = legIndex, StartIndex = startPosition, Length = length};
        }

        public static void PromptChangingFlight(this IItineraryDetailsViewModel viewModel, Action changeAction)
        {
            var alertHelper = App.IoCContainer.Resolve<IAlertHelper>();
            alertHelper.ShowOptionsDialog(
                AppStrings.Multicity_ChangeFlight_AlertMessage,
                AppStrings.Multicity_ChangeFlight_AlertTitle,
                new List<DialogOption>
                {
                    new DialogOption
                    {
                        // Cancel carries no action and only dismisses the dialog; only Continue
                        // runs changeAction.
                        Kind = DialogOptionKind.Positive,
                        Title = AppStrings.Message_Cancel,
                        OptionAction = null
                    },
                    new DialogOption
                    {
                        Kind = DialogOptionKind.Negative,
                        Title = AppStrings.Message_Continue,
                        OptionAction = changeAction
                    }
                });
        }

        public static void PromptClearAllFlights(this IItineraryDetailsViewModel viewModel, Action clearAllAction)
        {
            var alertHelper = App.IoCContainer.Resolve<IAlertHelper>();
            alertHelper.ShowOptionsDialog(
                AppStrings.Multicity_ClearAllFlights_AlertMessage,
                AppStrings.Multicity_ClearAllFlights_AlertTitle,
                new List<DialogOption>
                {
                    new DialogOption
                    {
                        // Same two-option layout as PromptChangingFlight; only Continue runs
                        // clearAllAction.
                        Kind = DialogOptionKind.Positive,
                        Title = AppStrings.Message_Cancel,
                        OptionAction = null
                    },
                    new DialogOption
                    {
                        Kind = DialogOptionKind.Negative,
                        Title = AppStrings.Message_Continue,
                        OptionAction = clearAllAction
                    }
                });
        }
    }
}
