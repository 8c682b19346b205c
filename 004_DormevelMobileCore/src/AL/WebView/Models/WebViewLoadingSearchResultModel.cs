/*
 * Holds the origin, destination and dates shown while a web view loads search results. The search
 * wizard supplies them through Initialize, which has to run before the properties are read.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.WebView.Models
{
    public class WebViewLoadingSearchResultModel
    {
        private ISearchWizard _searchWizard;

        public string OriginCityName { get; set; }
        public string DestinationCityName { get; set; }

        public string OriginCode { get; set; }
        public string DestinationCode { get; set; }


        public string DepartureDate { get; set; }

        public string ReturnDate { get; set; }

        public WebViewLoadingSearchResultModel(ISearchWizard searchWizard)
        {
            _searchWizard = searchWizard;
        }

        public void Initialize()
        {
            var searchModel = _searchWizard.GetSearchModel();
            var origin = _searchWizard.GetOrigin();            
            var destination = _searchWizard.GetDestination();

            OriginCityName = origin?.ShortName;
            DestinationCityName = destination?.ShortName;
            // Cities are identified by MetroID and other locations by LocationID; a missing
            // location leaves both its name and code null.
            OriginCode = origin?.IsCity == true ? origin.MetroID : origin?.LocationID;
            DestinationCode = destination?.IsCity == true ? destination.MetroID : destination?.LocationID;
            DepartureDate =  _searchWizard?.GetDepartureDate()?.FormattedDate(true);

            // Only round trips get a return date, other trip types get an empty string;
            // searchModel and its Flights are used without null checks.
            ReturnDate =  searchModel.Flights.TripType == TripType.RoundTrip ? _searchWizard?.GetReturnDate()?.FormattedDate(true) : string.Empty;
        }
    }
}
