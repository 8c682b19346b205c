/*
 * Contract for opening web content: a web view built from URL arguments, waiver or FAQ info pages,
 * and an in-app browser. The LaunchWebView overload that takes a LoadingScreenType, and that enum
 * itself, are marked Obsolete.
 */
using System;

namespace Dormevel.Mobile.Core.AL.WebView
{
    public interface IWebViewLauncher
    {
        void LaunchWebView(UrlWebViewArguments webViewArguments);
        void LoadWaiverMoreInfoData(WaiverInfo infoType, string additionalInfo);
        void OpenInAppBrowser(string url);

        /// <summary>
        /// itineraryHash defaults to null, so callers can leave it out.
        /// </summary>
        [Obsolete]
        void LaunchWebView(
            LoadingScreenType loadingScreenType,
            bool addAuthParam,
            string itineraryHash = null);

        void LoadFAQInfoData(string faqKey);
    }

    [Obsolete]
    public enum LoadingScreenType
    {
        Default,
        SearchFlights
    }

    /// <summary>
    /// Selects which waiver or confidence info page LoadWaiverMoreInfoData loads. Undefined is the
    /// zero default.
    /// </summary>
    public enum WaiverInfo
    {
        Undefined,
        CancelWaiverInfo,
        OfferConfidenceBannerInfo,
        FavoriteItineraryConfidenceBannerInfo,
        TripBookWithConfidence,
        ExchangeWaiverInfo
    }
}
