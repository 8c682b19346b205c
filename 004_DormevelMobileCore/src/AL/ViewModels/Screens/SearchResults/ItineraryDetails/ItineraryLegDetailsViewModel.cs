/*
 * Shows the legs picked so far in a multi-city search as expandable sections, each with a change
 * button. After the base class loads the leg details, ObtainLegDetails replaces the rows with one
 * ExpandableLegViewModel per translated leg, and the leg named by the navigation parameter starts
 * expanded. Changing a flight or clearing all flights goes back over per-leg result screens and
 * reports the action to multi-city analytics. A leg is highlighted only once: SetLegHighlighted
 * keeps the computed highlight and turns ShouldHighlightLeg off.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails
{
	/// <summary>
	/// Leg details of a multi-city search: every leg picked so far is an expandable section with a
	/// change button that goes back to that leg's results.
	/// </summary>
	public class ItineraryLegDetailsViewModel : LegDetailsScreenViewModel, IItineraryDetailsViewModel
	{
		private IMulticityAnalytics _multicityAnalytics;
		private bool _legHighlighted;
		private HighlightItineraryLegModel _legToHighlight; // kept once highlighted: the list flashes it later

		protected IMulticityAnalytics MulticityAnalytics => _multicityAnalytics ?? (_multicityAnalytics = IoCContainer.Resolve<IMulticityAnalytics>());

		public string ContinueButtonTitle => BottomButtonTitle;

		public string StepperTitle => this.GetStepperTitle(SelectedLegsCount);

		public string ClearAllText => AppStrings.ItineraryDetails_ClearAllText;

		public bool ClearAllButtonVisible => GetClearAllButtonVisible();

		public List<IOfferDetailsRow> OfferDetails => LegDetails;

		/// <summary>
		/// True only before SetLegHighlighted runs, when a leg to highlight was passed and the rows
		/// exist.
		/// </summary>
		public bool ShouldHighlightLeg => !_legHighlighted && NavigationParameter?.LegToHighlight != null && LegDetails != null;

		/// <summary>
		/// Once stored, the kept value wins. Before that it is computed from the passed leg index
		/// on each read, or null when no highlight is due.
		/// </summary>
		public HighlightItineraryLegModel LegToHighlight => _legToHighlight ?? (ShouldHighlightLeg ? this.CalculateItemsToHighlight(NavigationParameter.LegToHighlight.Value) : null);

		private int SelectedLegsCount => NavigationParameter?.SelectedLegIds?.Count ?? 0;

		public ItineraryLegDetailsViewModel(ILegDetailsManager legDetailsManager, ISearchResultsManager searchResultsManager, ISearchWizard searchWizard)
			: base(legDetailsManager, searchResultsManager, searchWizard)
		{
		}

		public void SetLegHighlighted()
		{
			// LegToHighlight is read before the flag is set, so the computed value gets stored. In
			// the reverse order ShouldHighlightLeg would already be false and null would be kept.
			_legToHighlight = LegToHighlight;
			_legHighlighted = true;
		}

		public LegDetailsViewModel GetLegDetailsViewModel(int legIndex)
		{
			return DetailsTranslator.Legs[legIndex];
		}

		public virtual void ChangeFlight(string flightSignature)
		{
			// A negative count stops here with no navigation. Zero goes back at once, and a
			// positive count asks the user first.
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
			// The count is taken from the first selected leg. With no selection, null is passed
			// in.
			var screensToSkip = NavigationParameter.GetCountPerLegScreensToSkip(NavigationParameter.SelectedLegIds?.FirstOrDefault());
			if (screensToSkip < 0)
				return;

			// Unlike a single change, clearing always asks before going back.
			this.PromptClearAllFlights(() =>
			{
				Navigator.BackTo(new SingleScreen(typeof(PerLegMcSearchResutsViewModel)), screensToSkip);
				MulticityAnalytics.OnMulticityClearAllFlights(_searchWizard.GetSearchModel().Flights.TripType, NavigationParameter.InputFlow);
			});
		}

		protected override async Task ObtainLegDetails()
		{
			// The base load has to finish first, because the sections are built from
			// DetailsTranslator.Legs after it.
			await base.ObtainLegDetails();
			LegDetails = ConstructItineraryLegDetails(DetailsTranslator.Legs);
		}

		protected virtual List<IOfferDetailsRow> ConstructItineraryLegDetails(IList<LegDetailsViewModel> legs)
		{
			var result = new List<IOfferDetailsRow>(legs.Count);

			for (var i = 0; i < legs.Count; i++)
			{
				// Each section gets its leg index and this view model, and its change button
				// always shows here.
				result.Add(new ExpandableLegViewModel(i, this, ShouldExpandSelectedLeg(i))
				{
					ChangeButtonVisible = true,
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

			// Analytics takes a one-based position: the signature at index 0 is reported as 1. A
			// signature that is not in the list gives IndexOf -1 and is reported as 0.
			MulticityAnalytics.OnMulticityChangeFlight(
				NavigationParameter.SelectedLegIds.IndexOf(flightSignature) + 1,
				_searchWizard.GetSearchModel().Flights.TripType,
				NavigationParameter.InputFlow);
		}
	}
}
