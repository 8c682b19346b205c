/*
 * Shows a multi-city itinerary picked leg by leg as one expandable section per leg, on top of the
 * common offer details. Each TranslateResult rebuilds the sections from Translator.Legs and
 * carries over which ones were expanded, while the leg named by the navigation parameter always
 * opens expanded. The change and clear-all actions go back over per-leg result screens and report
 * to the injected multi-city analytics. A leg is highlighted only once, and after that the
 * computed highlight is kept.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails
{
	/// <summary>
	/// Offer details of a multi-city itinerary picked leg by leg: each leg is an expandable
	/// section with a change button that goes back to that leg's results.
	/// </summary>
	public class ItineraryOfferDetailsViewModel : OfferDetailsViewModel<OfferDetailsForPerLegNavigationParamter>, IItineraryDetailsViewModel
	{
		private bool _legHighlighted;
		private HighlightItineraryLegModel _legToHighlight; // kept once highlighted: the list flashes it later

		protected IMulticityAnalytics MulticityAnalytics { get; }

		public string StepperTitle => this.GetStepperTitle(SelectedLegsCount);

		public string ClearAllText => AppStrings.ItineraryDetails_ClearAllText;

		public bool ClearAllButtonVisible => GetClearAllButtonVisible();

		/// <summary>
		/// True until SetLegHighlighted runs, and only when a leg to highlight was passed and the
		/// detail rows exist.
		/// </summary>
		public bool ShouldHighlightLeg => !_legHighlighted && NavigationParameter?.LegToHighlight != null && OfferDetails != null;

		public HighlightItineraryLegModel LegToHighlight => _legToHighlight ?? (ShouldHighlightLeg ? this.CalculateItemsToHighlight(NavigationParameter.LegToHighlight.Value) : null);

		private int SelectedLegsCount => NavigationParameter?.SelectedLegIds?.Count ?? 0;

		public ItineraryOfferDetailsViewModel(
			IOfferDetailsManager flightDetailsManager,
			ISearchWizard searchWizard,
			IMulticityAnalytics multicityAnalytics,
			IItineraryFavoritesManager favoritesManager)
			: base(flightDetailsManager, searchWizard, favoritesManager)
		{
			MulticityAnalytics = multicityAnalytics;
		}

		public void SetLegHighlighted()
		{
			// LegToHighlight is read before the flag is set so the computed value is stored. If
			// the order were reversed, ShouldHighlightLeg would be false and null would be kept.
			_legToHighlight = LegToHighlight;
			_legHighlighted = true;
		}

		public LegDetailsViewModel GetLegDetailsViewModel(int legIndex)
		{
			return Translator.Legs[legIndex];
		}

		public virtual void ChangeFlight(string flightSignature)
		{
			// A negative count does nothing. Zero goes back without a prompt, and a positive count
			// asks first.
			var screensToSkip = NavigationParameter.GetCountPerLegScreensToSkip(flightSignature);
			if (screensToSkip < 0)
				return;

			if (screensToSkip > 0)
				this.PromptChangingFlight(() => ChangeFlightAction(flightSignature, screensToSkip));
			else
				ChangeFlightAction(flightSignature, screensToSkip);
		}

		public virtual void ClearAllFlights()
		{
			var screensToSkip = NavigationParameter.GetCountPerLegScreensToSkip(NavigationParameter.SelectedLegIds?.FirstOrDefault());
			if (screensToSkip < 0)
				return;

			this.PromptClearAllFlights(() =>
			{
				Navigator.BackTo(new SingleScreen(typeof(PerLegMcSearchResutsViewModel)), screensToSkip);
				MulticityAnalytics.OnMulticityClearAllFlights(_searchWizard.GetSearchModel().Flights.TripType, NavigationParameter.InputFlow);
			});
		}

		/// <summary>
		/// Legs become expandable sections; a rebuild keeps the expand state of the old sections.
		/// </summary>
		protected override void TranslateResult()
		{
			// The old sections are captured before the base call replaces OfferDetails, because
			// their expand state would be lost afterwards. Only rows that are expandable sections
			// are kept.
			var oldSections = OfferDetails?.OfType<IExpandableSection>().ToArray();
			base.TranslateResult();

			// Without translated legs, the flat rows from the base translation stay as they are.
			if (Translator?.Legs != null)
				OfferDetails = ConstructItineraryDetails(oldSections, Translator.Legs);
		}

		protected virtual List<IOfferDetailsRow> ConstructItineraryDetails(IExpandableSection[] oldSections, IList<LegDetailsViewModel> legs)
		{
			// Old expand states are reused only when the counts match, for example three old
			// sections for three legs. Any mismatch drops all of them.
			var hasOldSections = oldSections != null && oldSections.Length == legs.Count;
			var result = new List<IOfferDetailsRow>(legs.Count);

			for (var i = 0; i < legs.Count; i++)
			{
				// && binds tighter than ||, so a leg expands if its old section was expanded or it
				// is the leg the screen was opened for.
				var expand = hasOldSections && oldSections[i].Expanded || ShouldExpandSelectedLeg(i);

				// Change buttons are hidden while _isItineraryWasAltered is set.
				result.Add(new ExpandableLegViewModel(i, this, expand)
				{
					ChangeButtonVisible = !_isItineraryWasAltered,
					ButtonTitle = AppStrings.ChangeText,
				});
			}

			return result;
		}

		protected virtual bool GetClearAllButtonVisible()
		{
			return ItineraryDetailsViewModelExtension.ClearAllButtonVisible(this, SelectedLegsCount);
		}

		/// <summary>
		/// The leg the screen was opened for starts expanded.
		/// </summary>
		protected bool ShouldExpandSelectedLeg(int legIndex)
		{
			return NavigationParameter?.LegToHighlight == legIndex;
		}

		private void ChangeFlightAction(string flightSignature, int screensToSkip)
		{
			Navigator.BackTo(new SingleScreen(typeof(PerLegMcSearchResutsViewModel)), screensToSkip);

			// Analytics gets a one-based position: index 0 is reported as 1, and a signature that
			// is not found gives 0.
			MulticityAnalytics.OnMulticityChangeFlight(
				NavigationParameter.SelectedLegIds.IndexOf(flightSignature) + 1,
				_searchWizard.GetSearchModel().Flights.TripType,
				NavigationParameter.InputFlow);
		}
	}
}
