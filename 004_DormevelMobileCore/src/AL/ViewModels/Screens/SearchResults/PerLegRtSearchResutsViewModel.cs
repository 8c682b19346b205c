/*
 * Drives the round-trip variant of the per-leg results screen by adding a selection bar and a
 * block that shows the leg picked at an earlier step. The constructor builds both widgets.
 * ViewCreated then lets the base class set StepHolder before refreshing them, because both refresh
 * methods read it. The bar's direction button reverses StepHolder's direction and reloads the
 * list, and the block's callbacks either open leg details or call Navigator.Back.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public class PerLegRtSearchResutsViewModel : PerLegSearchResutsViewModel
    {
        protected override string Caller => nameof(PerLegRtSearchResutsViewModel);

        public RoundTripSelectionBarViewModel SelectionBar { get; private set; }

        public SelectedLegBlockViewModel SelectedLegBlock { get; private set; }

        public PerLegRtSearchResutsViewModel(ISearchResultsFiltersManager filtersManager, IDeviceInfoService deviceInfo,
            IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
            : base(filtersManager, deviceInfo, favoriteStateSwitcherFactory)
        {
            InitNestedWidgets();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Null-related failures during the refresh return to the root screen. Any other
            // exception uses NavigateBack, which clears results and returns to root at step 0 and
            // otherwise goes back one screen.
            try
            {
                RefreshSelectionBar();
                RefreshSelectedLegBlock();
            }
            catch (ArgumentNullException ex)
            {
                ShowSomethingWentWrong(() => Navigator.BackToRoot(), ex);
            }
            catch (NullReferenceException ex)
            {
                ShowSomethingWentWrong(() => Navigator.BackToRoot(), ex);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(NavigateBack, ex);
            }
        }

        protected virtual void RefreshSelectedLegBlock()
        {
            var stepHolder = StepHolder;
            // At the first step nothing has been picked yet, so the block keeps its constructor
            // defaults and stays hidden, since IsVisible starts false.
            if (stepHolder.StepIndex == 0) return;

            var slb = SelectedLegBlock;
            var legs = SearchResultsManager.GetSelectedLegs(stepHolder);
            // Only the first selected leg is shown. A null or empty leg list leaves Leg null,
            // which hides the block.
            slb.Leg = legs?.FirstOrDefault();
            SelectedLegBlock.IsVisible = SelectedLegBlock.Leg != null;
            SelectedLegBlock.Enabled = true;

            if (SelectedLegBlock.IsVisible)
            {
                // The message names the leg picked at the previous step: outbound when the
                // direction is Forward and return otherwise. Both use the preselected price and
                // currency carried by the holder.
                SelectedLegBlock.SelectedLegMessage = stepHolder.SelectionDirection == Direction.Forward
                    ? string.Format(AppStrings.FullResults_SelectedOutbound.ToUpper(), stepHolder.PreselectedPrice.ToMoneyString(stepHolder.Currency, true, true))
                    : string.Format(AppStrings.FullResults_SelectedReturn.ToUpper(), stepHolder.PreselectedPrice.ToMoneyString(stepHolder.Currency, true, true));

                // Without a formatted total the text is left unchanged, which on a fresh block is
                // the empty string set by its constructor.
                if (!string.IsNullOrEmpty(stepHolder.TotalPriceFormatted))
                {
                    SelectedLegBlock.SelectedLegTotalPriceText = stepHolder.TotalPriceFormatted + " " +
                                                                 AppStrings.Total.ToUpperInvariant();
                }
            }
        }

        protected virtual void RefreshSelectionBar()
        {
            var index = StepHolder.StepIndex;
            SelectionBar.SelectLegMessage = GetSelectedLegMessage(StepHolder);
            // The per-adult sub-message appears only for mixed-passenger searches. At step 0 it
            // refers to round-trip prices, and at later steps to plain per-adult prices.
            SelectionBar.SubMessageVisible = IsMixedPaxSearch;
            if (SelectionBar.SubMessageVisible)
            {
                SelectionBar.SelectLegSubMessage = index == 0
                    ? AppStrings.FullResults_RoundTripPricesPerAdult
                    : AppStrings.FullResults_PricesPerAdult;
            }

            // Switching direction is offered only at step 0. The button names the opposite
            // direction, so Forward shows the return-flights label.
            SelectionBar.IsChangeDirectionButtonVisible = index == 0;
            if (SelectionBar.IsChangeDirectionButtonVisible)
            {
                SelectionBar.ChangeLegDirectionButtonText = StepHolder.SelectionDirection == Direction.Forward
                    ? AppStrings.FullResults_ReturnFlights
                    : AppStrings.FullResults_OutboundFlights;
            }
        }

        /// <summary>
        /// Step 0 asks for the leg in the current direction and step 1 for the other leg. Forward
        /// gives outbound then return, and the reversed direction gives return then outbound.
        /// </summary>
        protected string GetSelectedLegMessage(StepHolder stepHolder)
        {
            if (stepHolder.SelectionDirection == Direction.Forward)
            {
                return stepHolder.StepIndex == 0
                    ? AppStrings.FullResults_SelectOutbound.ToUpper()
                    : AppStrings.FullResults_SelectReturn.ToUpper();
            }

            return stepHolder.StepIndex == 0
                ? AppStrings.FullResults_SelectReturn.ToUpper()
                : AppStrings.FullResults_SelectOutbound.ToUpper();
        }

        private void InitNestedWidgets()
        {
            // Runs from the constructor, so both widgets exist before ViewCreated refreshes them.
            SelectionBar = new RoundTripSelectionBarViewModel(ChangeLegSelectionDirection);
            SelectedLegBlock = new SelectedLegBlockViewModel(OnSelectedLegTap, OnSelectedLegChangeTap)
            {
                ChangeSelectedLegButtonText = AppStrings.ChangeText
            };
        }

        private void OnSelectedLegTap()
        {
            NavigateToLegDetails(StepHolder, LegDetailsBottomButtonAction.Close);
        }

        private void OnSelectedLegChangeTap()
        {
            Navigator.Back(2);
        }

        private void ChangeLegSelectionDirection()
        {
            // Reversing the direction changes the bar's message, its button text and the result
            // set, so the bar and the list are rebuilt afterwards and analytics receives the new
            // direction.
            StepHolder.ReverseDirection();

            RefreshSelectionBar();
            // SelectionBar is still the same instance, so a change notification is raised for the
            // property after its values have been updated.
            RaisePropertyChanged(() => SelectionBar);

            RefreshResultsList();
            SearchResultAnalytics.OnSwitchLeg(StepHolder.SelectionDirection, NavigationParameter.InputFlow);
        }
    }
}
