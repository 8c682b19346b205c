/*
 * Reports analytics for a checkout flow shown in a web view. Setup binds a checkout source, clears
 * per-flow state and subscribes to page-loaded and web-view-closed messages. Each loaded URL is
 * matched against known checkout path fragments. A match fires a checkout event once per source,
 * then one event per distinct step. Every URL is also checked for an order-completion page.
 * Closing the web view drops the source and unsubscribes. One shared instance holds this state
 * between messages.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.WebView.Analytics
{
    public sealed class CheckoutTracker: ISubscriber<PageLoadedMessage>, ISubscriber<WebviewClosed>
    {

        /// <summary>
        /// Steps already reported since the last Setup, so each step fires its event once per flow;
        /// only Setup clears it, closing the web view does not.
        /// </summary>
        private readonly List<string> _trackedSteps;

        #region Checkout steps
        
        private const string contact = "contact-info";
        private const string passenger = "passenger";
        private const string customization = "customization";
        private const string customizationSeats = "customization/seats";
        private const string customizationBags = "customization/bags";
        private const string customizationFareupgrades = "customization/fareUpgrades";
        private const string payment = "payment";
        private const string completePayment = "complete-payment";

        private const string CompleteBookingHashtag = "#complete";

        /// <summary>
        /// Order matters because matching takes the first fragment found in the URL, so longer
        /// fragments precede the ones they contain: a URL with customization/seats also contains
        /// customization, and complete-payment contains payment, yet with this order they resolve
        /// to seats and complete-payment.
        /// </summary>
        private readonly string[] _checkoutSteps = new[] {contact, passenger, customizationSeats, customizationBags, customizationFareupgrades, customization, completePayment, payment};

        #endregion
        

        private ICheckoutSource _checkoutSource;
        
        private IEventAggregator _eventHub;
        private IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());
        
        private IAnalyticsTracker _analyticsTracker;
        private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        
        private static CheckoutTracker _instance;
        /// <summary>
        /// Created lazily on first access and then shared, so step history and the bound source
        /// persist across separate messages.
        /// </summary>
        public static CheckoutTracker Instance => _instance ?? (_instance = new CheckoutTracker());


        private CheckoutTracker()
        {
            _trackedSteps = new List<string>(_checkoutSteps.Length);
        }

        private string _trackedCompleteOrderUrl = string.Empty;


        #region Public API

        /// <summary>
        /// Must run before a checkout flow is shown; until then, and after WebviewClosed,
        /// HandleEvent ignores every page because the source is null.
        /// </summary>
        public void Setup(ICheckoutSource checkoutSource)
        {
            _checkoutSource = checkoutSource;
            _trackedSteps.Clear();
            // Null, like the empty string used on close, never equals a real path, so either value
            // resets the completion check.
            _trackedCompleteOrderUrl = null;
            EventHub.Subscribe<PageLoadedMessage>(this);
            EventHub.Subscribe<WebviewClosed>(this);
        }

        public void HandleEvent(PageLoadedMessage message)
        {
            if (_checkoutSource == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(message?.Url))
            {
                return;
            }

            var (isCheckoutStep, step) = ContainsCheckoutStep(message.Url);
            
            if (isCheckoutStep)
            {
                // The checkout-started flag lives on the source itself, so the event fires once
                // per source even if Setup is called again with the same source.
                if (!_checkoutSource.CheckoutTracked)
                {
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.WebviewCheckout, new Dictionary<string, string>
                    {
                        {GlobalConstants.AnalyticsEvents.WebviewCheckoutSigninParam, _checkoutSource.SigninRequestCompleted ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString() },
                        {GlobalConstants.AnalyticsEvents.WebviewCheckoutSourceParam, _checkoutSource.Source.ToString()},
                        {GlobalConstants.AnalyticsEvents.Webview_checkout_isFavorited, _checkoutSource.IsFavoriteItinerary ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString() },
                        {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, _checkoutSource.CheckoutMode.GetAnalyticsFlowType().ToString()}

                    });
                    _checkoutSource.CheckoutTracked = true;
                }

                TrackCheckoutSteps(step);
            }

            // Runs for every loaded URL, not only checkout steps, because a completion page need
            // not contain any step fragment.
            TrackCompleteOrderIfNeeded(new Uri(message.Url));
        }

        public void HandleEvent(WebviewClosed message)
        {
            _checkoutSource = null;
            _trackedCompleteOrderUrl = string.Empty;
            EventHub.Unsubscribe(this);
        }

        #endregion
        
        private (bool, string) ContainsCheckoutStep(string url)
        {
            foreach (var step in _checkoutSteps)
            {
                if (url.Contains(step))
                {
                    return (true, step);
                }
            }

            return (false, string.Empty);
        }
        
        private void TrackCheckoutSteps(string step)
        {
            // A step seen earlier in this flow is skipped, so reloading a step page sends nothing.
            if (_trackedSteps.Contains(step))
            {
                return;
            }

            Dictionary<string,string> analProperties = new Dictionary<string, string>{
                            {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, _checkoutSource.CheckoutMode.GetAnalyticsFlowType().ToString()}
                        };

            // Every fragment in _checkoutSteps has a case here; a fragment added to one list needs
            // a matching entry in the other to produce an event.
            switch (step) {
                case contact:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_contacts, analProperties);                    
                    break;
                case passenger:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_passengers, analProperties);
                    break;

                case customizationBags:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_bags, analProperties);
                    break;

                case customizationFareupgrades:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_fareupgrades, analProperties);
                    break;

                case customizationSeats:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_seatmap, analProperties);
                    break;

                case customization:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_optionals, analProperties);
                    break;

                case payment:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_payment, analProperties);
                    break;

                case completePayment:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_checkout_confirmation, analProperties);
                    break;
            }

            _trackedSteps.Add(step);
        }

        /// <summary>
        /// Reads _checkoutSource without a null check, so it relies on Setup having bound a source,
        /// as it has whenever HandleEvent reaches this call.
        /// </summary>
        public void TrackCompleteOrderIfNeeded(Uri uri)
        {
            if (string.IsNullOrEmpty(uri?.AbsolutePath))
            {
                return;
            }

            // The last reported path, compared ignoring case, keeps repeated loads of the same
            // completion page from firing twice; the fragment is not part of this comparison.
            if (string.Equals(_trackedCompleteOrderUrl, uri.AbsolutePath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            
            // Example: /Reservation/Details with fragment #complete matches the first test
            // (Uri.Fragment keeps the leading '#'), and /booking/abc/complete matches the second
            // whatever its fragment.
            var isReservationPage = (uri.AbsolutePath.StartsWith("/Reservation", StringComparison.OrdinalIgnoreCase)
                                    || uri.AbsolutePath.StartsWith("/booking", StringComparison.OrdinalIgnoreCase))
                                    && uri.Fragment == CompleteBookingHashtag;
            var isMobileShopIndexPage = uri.AbsolutePath.StartsWith("/booking", StringComparison.OrdinalIgnoreCase)
                                        && uri.AbsolutePath.EndsWith("/complete", StringComparison.OrdinalIgnoreCase);

            if (isReservationPage || isMobileShopIndexPage)
            {
                Dictionary<string,string> analProperties = new Dictionary<string, string>{
                            {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, _checkoutSource.CheckoutMode.GetAnalyticsFlowType().ToString()}
                        };
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Webview_complete_order, analProperties);
                _trackedCompleteOrderUrl = uri.AbsolutePath;
            }   
        }
    }
}
