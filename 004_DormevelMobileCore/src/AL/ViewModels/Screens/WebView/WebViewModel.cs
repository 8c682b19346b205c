/*
 * Backs a web view screen that either loads a URL from InitialRequest or shows locally built HTML
 * for waiver or FAQ information. CanProceedWithUrl checks each URL the web view is about to open
 * for the #back, #gototrips and #addpaxnewsearch fragments, handles those itself, and blocks the
 * load. For local content, SetupWaiverInfo or SetupFAQInfo must run before LoadHtmlContent. They
 * set an empty URL and store the data, and LoadHtmlContent then fetches the content and puts its
 * FormattedText into the Page template. Both closing paths publish WebviewClosed on the event hub.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.WebClient;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.WebView
{
    public sealed class WebViewModel : BaseScreenViewModel
    {
        /// <summary>
        /// Uri.Fragment includes the leading '#', so each fragment constant includes it too; back
        /// and my-trips fragments match case-sensitively, the restart fragment case-insensitively.
        /// </summary>
        private const string BackHashtag = "#back";
        private const string GoToMyTripsHashtag = "#gototrips";
        private const string RestartSearchFragment = "#addpaxnewsearch";

        /// <summary>
        /// Query parameter keys for adult, child and infant counts in a restart-search URL.
        /// </summary>
        private const string AdultKey = "na";
        private const string ChildrenKey = "nc";
        private const string InfantKey = "ni";
        /// <summary>
        /// Must match the marker inside the Page template body, which Replace swaps for the loaded
        /// content.
        /// </summary>
        private const string HtmlInfoReplaceAnchor = "htmlcontenthere!";

        private readonly ISearchWizard _searchWizard;

        /// <summary>
        /// Defaults to 90 in the constructor; not read within this class.
        /// </summary>
        public int TimeoutIntervalSec;
        public UrlRequest InitialRequest;

        /// <summary>
        /// Set only by SetupWaiverInfo; LoadHtmlContent loads FAQ content only while this equals
        /// WaiverInfo.Undefined, and SetupFAQInfo does not change it.
        /// </summary>
        private WaiverInfo _infoType;
        /// <summary>
        /// Holds the order id, FAQ key or serialized JSON request, depending on which setup method
        /// ran and which info type was given.
        /// </summary>
        private string _additionalInfoData;

        public bool ConfirmNavigateBackAction { get; set; }

        public bool IsHtmlContentRequest;

        public string Title { get; private set; } = "";

        private IContentService _contentService;
        private readonly ILocalize _localizer;

        /// <summary>
        /// Resolved through the base class container on first use and cached.
        /// </summary>
        private IContentService ContentService
            => _contentService ?? (_contentService = IoCContainer.Resolve<IContentService>());

        public WebViewModel(ISearchWizard searchWizard, ILocalize localizer) : base()
        {
            TimeoutIntervalSec = 90;
            _searchWizard = searchWizard;
            _localizer = localizer;
        }


        /// <summary>
        /// Publishes after base cleanup; NavigateBack below publishes before navigating.
        /// </summary>
        public override void ViewDestroy()
        {
            base.ViewDestroy();
            EventHub.Publish(new WebviewClosed());
        }

        public override void NavigateBack()
        {
            EventHub.Publish(new WebviewClosed());
            base.NavigateBack();
        }

        /// <summary>
        /// Check new url to possibly back navigation or restart search
        /// </summary>
        /// <param name="newUrl"></param>
        /// <returns>True - if we are ok with this url, false - if we should prevent navigation</returns>
        public bool CanProceedWithUrl(Uri newUrl)
        {
            if (ShouldNavigateBack(newUrl))
            {
                AskToNavigateBack();
                return false;
            }

            if (ShouldNavigateToMyTrips(newUrl))
            {
                NavigateToMyTrips();
                return false;
            }

            if (ShouldRestartSearch(newUrl))
            {
                UpdatePaxAndNavigate(newUrl);
                return false;
            }

            return true;
        }

        public bool ShouldUseTopNavBar()
        {
            // Assumes InitialRequest has been set; a null request throws NullReferenceException
            // here.
            var url = InitialRequest.Url;
            if (string.IsNullOrEmpty(url))
            {
                return true;
            }

            // Local content (empty URL) always gets the top bar; other URLs get it only when
            // UrlUtils.IsDormevelLink rejects them.
            return !UrlUtils.IsDormevelLink(url);
        }

        public void AskToNavigateBack()
        {
            if (ConfirmNavigateBackAction)
            {
                // Passes the go-back title and message to the overload below, which may still skip
                // the dialog for some URLs.
                AskToNavigateBack(AppStrings.WebView_GoBack, AppStrings.WebView_GoBackAlertMessage);
            }
            else
            {
                NavigateBack();
            }
        }

        public void NavigateBackWithMessage(string title, string description)
        {
            // Navigation back happens only after the user confirms the OK dialog.
            AlertHelper.ShowOkDialog(description, title, AppStrings.Message_Ok, NavigateBack);
        }

        /// <summary>
        /// WaiverInfo.Undefined is ignored and leaves any previous setup in place.
        /// </summary>
        public void SetupWaiverInfo(WaiverInfo infoType, string additionalInfo)
        {
            if (infoType == WaiverInfo.Undefined)
            {
                return;
            }

            // An empty URL marks this as local content, so the back check treats it as a
            // non-Dormevel link and navigates back without asking.
            IsHtmlContentRequest = true;
            InitialRequest = new UrlRequest {Url = string.Empty};
            _infoType = infoType;
            _additionalInfoData = additionalInfo;
        }

        public void SetupFAQInfo(string faqKey)
        {
            IsHtmlContentRequest = true;
            InitialRequest = new UrlRequest {Url = string.Empty};
            _additionalInfoData = faqKey;
        }

        public async Task<string> LoadHtmlContent()
        {
            // The waiver setup takes precedence; otherwise the stored data is used as a FAQ key.
            if (_infoType != WaiverInfo.Undefined)
            {
                var result = await LoadWaiverContent();
                return result;
            }

            var httpContent = await LoadFAQContent();
            return httpContent;
        }

        private async Task<string> LoadFAQContent()
        {
            // Holds the current culture code, passed to the FAQ request as the language.
            var supportedLanguages = _localizer.GetCurrentCultureCode();
            var response = await ContentService.GetFAQHtmlContent(RequestPriority.UserInitiated, _additionalInfoData, supportedLanguages);

            // Title is updated from the response once the request completes; FAQ and banner
            // responses set it, while the order waiver responses below leave it unchanged.
            Title = response.Title;

            return Page.Replace(HtmlInfoReplaceAnchor, response.FormattedText);
        }

        private async Task<string> LoadWaiverContent()
        {
            // The waiver service is resolved from the container on every load rather than cached.
            var contentService = App.IoCContainer.Resolve<IWaiverService>();

            if (_infoType == WaiverInfo.TripBookWithConfidence)
            {
                var response = await contentService.CoronavirusBookWithConfidenceOptions(_additionalInfoData);

                return Page.Replace(HtmlInfoReplaceAnchor, response.FormattedText);
            }

            if (_infoType == WaiverInfo.CancelWaiverInfo || _infoType == WaiverInfo.ExchangeWaiverInfo)
            {
                // Cancel and exchange info share one request, made at Background priority; the
                // other content requests use UserInitiated.
                var response = await contentService.CoronavirusWaiverOptions(_additionalInfoData, RequestPriority.Background);
                return Page.Replace(HtmlInfoReplaceAnchor, response.FormattedText);
            }

            if (_infoType == WaiverInfo.OfferConfidenceBannerInfo)
            {
                // The stored data must be JSON for this request type; malformed JSON makes
                // JsonConvert throw, and the exception reaches the caller of LoadHtmlContent.
                var data = JsonConvert.DeserializeObject<AirItineraryDetailsNativeApiRequest>(_additionalInfoData);
                var response = await contentService.GetOfferInfoData(data, RequestPriority.UserInitiated);

                Title = response.Title;

                return Page.Replace(HtmlInfoReplaceAnchor, response.FormattedText);
            }

            if (_infoType == WaiverInfo.FavoriteItineraryConfidenceBannerInfo)
            {
                var data = JsonConvert.DeserializeObject<FavoriteAirItineraryDetailsNativeApiRequest>(_additionalInfoData);
                var response = await contentService.GetFavoriteItineraryBannerInfo(data, RequestPriority.UserInitiated);

                Title = response.Title;

                return Page.Replace(HtmlInfoReplaceAnchor, response.FormattedText);
            }

            // Any other info type gives an empty string rather than a page.
            return string.Empty;
        }

        private void AskToNavigateBack(string title, string description)
        {
            var url = InitialRequest?.Url;
            // Non-Dormevel pages and order details pages close without confirmation; only other
            // Dormevel pages ask.
            if (!UrlUtils.IsDormevelLink(url) || UrlUtils.IsOrderDetailsLink(url))
            {
                NavigateBack();
                return;
            }

            var options = new List<DialogOption>()
            {
                new DialogOption()
                {
                    Kind = DialogOptionKind.Negative,
                    Title = AppStrings.Message_Yes,
                    OptionAction = NavigateBack
                },
                new DialogOption()
                {
                    Kind = DialogOptionKind.Neutral,
                    Title = AppStrings.Message_No,
                    OptionAction = null
                },
            };
            AlertHelper.ShowOptionsDialog(description, title, options);
        }

        private bool ShouldNavigateBack(Uri uri)
        {
            // Uri.Fragment is an empty string when the URL has no fragment, so this guard only
            // matters for a null uri.
            if (uri?.Fragment == null)
            {
                return false;
            }

            return uri.Fragment == BackHashtag;
        }

        private bool ShouldNavigateToMyTrips(Uri uri)
        {
            if (uri?.Fragment == null)
            {
                return false;
            }

            return uri.Fragment == GoToMyTripsHashtag;
        }

        private bool ShouldRestartSearch(Uri uri)
        {
            if (uri?.Fragment == null)
            {
                return false;
            }

            return string.Equals(uri.Fragment, RestartSearchFragment, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// async void: BackToRoot is awaited first so the tab navigation starts from the root
        /// screen.
        /// </summary>
        private async void NavigateToMyTrips()
        {
            await Navigator.BackToRoot();
            await Navigator.NavigateTo(new MainTab(MainNavigationTab.MyTrips));
        }

        private void UpdatePaxAndNavigate(Uri uri)
        {
            // Runs before BackTo so the search wizard already holds the new passenger counts when
            // the summary screen is reached.
            TryUpdatePax(uri);

            var parameter = new SearchWizardNavigationParameter
            {
                InputFlow = BL.SearchFlights.Contracts.FlowType.Edit,
                PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
            };

            Navigator.BackTo(new SingleScreen(typeof(SearchSummaryViewModel), parameter));
        }

        private void TryUpdatePax(Uri uri)
        {
            var urlParams = UrlUtils.GetUrlParameters(uri);
            // Without URL parameters, the passenger counts stay unchanged but navigation still
            // goes ahead.
            if (urlParams == null)
            {
                return;
            }

            // Missing or unparsable counts become 0; e.g. parameters na=2 and nc=x, with no ni,
            // give 2 adults, 0 children and 0 infants.
            var passengersCabin = new PassengersCabinModel();
            passengersCabin.AdultsAmount = TryGetPaxNumber(urlParams, AdultKey);
            passengersCabin.ChildrenAmount = TryGetPaxNumber(urlParams, ChildrenKey);
            passengersCabin.InfantsAmount = TryGetPaxNumber(urlParams, InfantKey);

            // set existing cabin type
            if (_searchWizard.GetSearchModel()?.Flights != null)
            {
                passengersCabin.CabinType = _searchWizard.GetSearchModel().Flights.CabinType;
            }
            else
            {
                passengersCabin.CabinType = BRIRIBEX.Web.Models.Enums.AircraftCabinEnum.EconomyClass;
            }

            _searchWizard.TrySetPassengersAndCabinType(passengersCabin);
        }

        /// <summary>
        /// Only values byte.TryParse accepts (0 to 255) are used; "300", "-1" or "two" give 0.
        /// </summary>
        private byte TryGetPaxNumber(Dictionary<string, string> urlParams, string key)
        {
            if (!urlParams.TryGetValue(key, out var valueString))
            {
                return 0;
            }

            if (!byte.TryParse(valueString, out var value))
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Returns the same literal on every access; its body holds only the anchor marker, so the
        /// loaded content becomes the whole body.
        /// </summary>
        private static string Page => @"<html lang=""en"">
<head>
    <meta charset=""UTF-8"">
    <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"">
    <meta http-equiv=""X-UA-Compatible"" content=""ie=edge"">
    <link href=""https://fonts.googleapis.com/css?family=Roboto:400,500"" rel=""stylesheet"">
    <title>Baggage rules</title>
    <style>
        html,
        body {
            margin: 10;
            padding: 0;
        }
        body {
            font: 400 16px/1.4em 'Roboto', Arial, Helvetica, sans-serif;
            color: #607b89;
        }
        .page {
            background: #fff;
        }
        .content {
            padding: 12px 25px 40px;
            line-height: 1.4;
            font-size: 14px;
        }
        h3 {
            margin-top: 15px;
            margin-bottom: 5px;
            font-size: 18px;
            font-weight: 400;
        }
        p {
            margin: 5;
        }
    </style>
</head>
<body>htmlcontenthere!</body>
</html>";
    }
}
