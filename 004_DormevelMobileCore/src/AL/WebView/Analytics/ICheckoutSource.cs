/*
 * State read by checkout analytics: whether sign-in completed, the checkout source, whether the
 * itinerary is a favorite, and the flow. CheckoutTracked is settable, so a checkout can be marked
 * once it has been recorded.
 */
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.WebView.Analytics
{
    public interface ICheckoutSource
    {
        bool SigninRequestCompleted { get; }
        GlobalConstants.AnalyticsEvents.checkout_source Source { get; }
        bool CheckoutTracked { get; set; }
        bool IsFavoriteItinerary { get; }
        FlowType CheckoutMode { get; }
    }
}
