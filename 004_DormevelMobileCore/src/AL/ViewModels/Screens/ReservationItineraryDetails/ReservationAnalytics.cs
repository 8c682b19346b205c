/*
 * Sends analytics events for the reservation itinerary details screen through the tracker handed
 * to the base class. A continue tap is reported with its deal tag, plus confidence and
 * details-type tags. The details-opened event is sent at most once per instance. Other offer
 * events go through the shared OfferDetailsAnalytics instance.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using System.Collections.Generic;
using Dormevel.Mobile.Core.Utils;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails
{
    public sealed class ReservationAnalytics : BaseItineraryOfferDetailsAnaytics, IReservationAnalytics
    {
        /// <summary>
        /// Set after the first open event, so repeat calls to OnReservationDetailsOpened send
        /// nothing.
        /// </summary>
        private bool _openFavoriteDetailsTracked = false;

        public OfferDetailsAnalytics OfferAnalytics => OfferDetailsAnalytics.Instance;

        public ReservationAnalytics(IAnalyticsTracker analyticsTracker) 
            : base(analyticsTracker)
        {
        }

        public void OnContinueSelected(IOfferValueTag valueTag, bool confidenceApplicable)
        {
            var dealTag = ItineraryAnalyticsHelper.GetItineraryAnalyticTagValue(valueTag);
            var analyticsTags = new Dictionary<string, string>
            {
                {FullResults.DealTag, dealTag}
            };

            // Both helpers add to the same dictionary, so the one ContinueSelected event carries
            // the deal tag together with these tags.
            InsertConfidence(confidenceApplicable, analyticsTags);
            InsertDetailsType(ItineraryDetailsType.reservation, analyticsTags);

            AnalyticsTracker.TrackEvent(OfferDetails.ContinueSelected, analyticsTags);
        }

        public void OnReservationDetailsOpened()
        {
    		if (_openFavoriteDetailsTracked)
			{
				return;	
			}

			AnalyticsTracker.TrackEvent(OrderReservation.OpenReservationDetails);
			_openFavoriteDetailsTracked = true;
        }
    }
}
