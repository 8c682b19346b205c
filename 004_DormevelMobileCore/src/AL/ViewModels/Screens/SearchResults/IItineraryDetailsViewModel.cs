/*
 * Contract for an itinerary details view model. It exposes button and stepper titles, a clear-all
 * control and whether it is visible, flight changes by signature, per-leg detail models, and the
 * offer detail rows. It inherits leg highlighting from ILegHighlighter.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public interface IItineraryDetailsViewModel :
        ILegHighlighter
    {
        string ContinueButtonTitle { get; }
        string StepperTitle { get; }
        string ClearAllText { get; }
        bool ClearAllButtonVisible { get; }
        void ChangeFlight(string flightSignature);
        void ClearAllFlights();
        /// <summary>
        /// legIndex selects which leg's LegDetailsViewModel is returned.
        /// </summary>
        LegDetailsViewModel GetLegDetailsViewModel(int legIndex);
        List<IOfferDetailsRow> OfferDetails { get; }
    }
}
