/*
 * Round-trip per-leg results for exchanges, plus a helper for the change-leg button caption.
 * Selecting a leg moves to the next step or opens the exchange offer details. Every refresh
 * rebuilds the selected-leg block and the selection bar from the wizard's per-leg rules: a leg is
 * changeable only if it is modifiable and not fixed. The bar's sub-message states whether prices
 * are per adult and whether they include only a fee or a penalty.
 */
using System;
using System.Text;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges
{
	public sealed class PerLegRtExchangeResutsViewModel : PerLegRtSearchResutsViewModel
	{
		protected override Type OfferDetailsScreenType => typeof(ExchangeItineraryOfferDetailsViewModel);

		protected override Type LegDetailsScreenType => typeof(ExchangeItineraryLegDetailsViewModel);

		protected override Type BaggageOptionsScreenType => typeof(ExchangeBaggageOptionsScreenViewModel);

		public override bool IsSearchResultsWasShownBefore => true;

		public PerLegRtExchangeResutsViewModel(ISearchResultsFiltersManager filtersManager,
			IDeviceInfoService deviceInfo, IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
			: base(filtersManager, deviceInfo, favoriteStateSwitcherFactory)
		{
		}

		public override void LoadLastKnownPriceIfNeeded(bool force = false)
		{
		}

		public override void OnSelectedSearch(IItineraryViewModel itinerary)
		{
			if (!(itinerary is PerLegItineraryViewModel legItinerary))
			{
				return;
			}

			if (SearchWizard.GetNextStepIndex(StepHolder.StepIndex).Available)
			{
				NavigateToNextLegSelection(legItinerary);
			}
			else
			{
				NavigateToOfferDetails(legItinerary);
			}

			// The list position is passed to analytics 0-based.
			SearchResultAnalytics.OnPerLegTap(legItinerary, Results.IndexOf(legItinerary), 0,
				NavigationParameter.InputFlow);
		}

		protected override void RefreshResultsList()
		{
			base.RefreshResultsList();
			RefreshSelectedLegBlock();
			RefreshSelectionBar();
			RaisePropertyChanged(() => SelectedLegBlock);
			RaisePropertyChanged(() => SelectionBar);
		}

		protected override void RefreshSelectedLegBlock()
		{
			base.RefreshSelectedLegBlock();

			// The block refers to the leg before the current step, so at step 0 the index is −1
			// and the block is disabled. The wizard is still queried with −1, and the caption is
			// built from those answers.
			var legIndex = StepHolder.StepIndex - 1;
			var isLegModifiable = SearchWizard.CanModifyLeg(legIndex);
			var isLegFixed = SearchWizard.IsLegFixed(legIndex);
			var isEnabled = legIndex >= 0 && isLegModifiable && !isLegFixed;
			SelectedLegBlock.Enabled = isEnabled;
			SelectedLegBlock.ChangeSelectedLegButtonText = TextHelper.GetChangeLegButtonTitle(isLegModifiable, isLegFixed);
		}

		protected override void RefreshSelectionBar()
		{
			var stepIndex = StepHolder.StepIndex;
			var subMessageBuilder = new StringBuilder(string.Empty);

			SelectionBar.SelectLegMessage = GetSelectedLegMessage(StepHolder);
			SelectionBar.SubMessageVisible = true;

			if (IsMixedPaxSearch)
			{
				// With mixed passengers, the first step quotes round-trip prices per adult and
				// later steps quote per-adult prices, joined to the penalty text by a comma.
				// Otherwise, a prices word and a space lead in.
				subMessageBuilder.Append(stepIndex == 0
					? AppStrings.FullResults_RoundTripPricesPerAdult
					: AppStrings.FullResults_PricesPerAdult);
				subMessageBuilder.Append(", ");
			}
			else
			{
				subMessageBuilder.Append(AppStrings.Exchange_prices_word);
				subMessageBuilder.Append(" ");
			}

			var isPenaltyFreePeriod = SearchWizard.IsInPenaltyFreePeriod();
			subMessageBuilder.Append(isPenaltyFreePeriod
				? AppStrings.Exchange_Includes_only_fee
				: AppStrings.Exchange_Includes_penalty);

			SelectionBar.SelectLegSubMessage = subMessageBuilder.ToString();
			// The direction button is offered only on the first step, and even then only if the
			// other leg can still be changed.
			SelectionBar.IsChangeDirectionButtonVisible = stepIndex == 0;

			if (SelectionBar.IsChangeDirectionButtonVisible)
			{
				// Forward means the other leg is index 1 and the button reads as return flights.
				// Any other direction targets index 0 with the outbound flights caption.
				var otherLegIndex = StepHolder.SelectionDirection != Direction.Forward
				    ? 0
				    : 1;
				var isLegModifiable = SearchWizard.CanModifyLeg(otherLegIndex);
				var isLegFixed = SearchWizard.IsLegFixed(otherLegIndex);
				var isEnabled = isLegModifiable && !isLegFixed;
				SelectionBar.IsChangeDirectionButtonVisible = isEnabled;
				SelectionBar.ChangeLegDirectionButtonText =
					StepHolder.SelectionDirection == Direction.Forward
						? AppStrings.FullResults_ReturnFlights
						: AppStrings.FullResults_OutboundFlights;
			}
		}

		protected override BaseWaiverModel GetConfidenceModel() => new ExchangeSearchResultWaiverModel { Visible = false };
	}

	public static class TextHelper
	{
		/// <summary>
		/// The not-modifiable case is checked first, so a leg that is both unmodifiable and fixed
		/// gets the flown caption.
		/// </summary>
		public static string GetChangeLegButtonTitle(bool modifiableLeg, bool fixedLeg)
		{
			if (!modifiableLeg)
			{
				return AppStrings.FlownText;
			}

			if (fixedLeg)
			{
				return AppStrings.TicketedText;
			}

			return AppStrings.ChangeText;
		}
	}
}
