/*
 * Turns a search model into an https URL for the site's SearchFromBare page. GetSearchUrl encodes
 * as query parameters: the route, dates with optional flexibility offsets, cabin, passenger
 * counts, and optional itinerary and client keys. It then replaces the base URL's path, scheme and
 * port.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.AL.WebView.Resolvers
{
    public class WebViewUrlResolver
    {
        public Uri GetSearchUrl(string baseUrl, SearchModel searchModel, string itineraryHash = null)
        {
            // Parsing an empty string yields an empty HttpUtility collection; its ToString later
            // produces the URL-encoded a=b&c=d query.
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
            
            #region Search Route

            var tripType = searchModel.Flights.TripType;
            if (tripType == TripType.MultiCity)
            {
                // Multi-city legs get 1-based suffixes, so the first leg writes olc1, dlc1, dd1
                // and dfxd1; no trip parameter is sent for multi-city searches.
                for (var i = 0; i < searchModel.Flights.Legs.Count; i++)
                {
                    var iPos = i + 1;
                    if (searchModel.Flights.Legs[i].Origin != null)
                    {
                        queryParams.Add("olc" + iPos, searchModel.Flights.Legs[i].Origin.LocationKey);
                    }

                    if (searchModel.Flights.Legs[i].Destination != null)
                    {
                        queryParams.Add("dlc" + iPos, searchModel.Flights.Legs[i].Destination.LocationKey);
                    }

                    queryParams.Add("dd" + iPos, searchModel.Flights.Legs[i].DepartureDate.ToString("MM-dd-yyyy"));
                    // The larger of the two offsets is sent: offsets 2 and 3 give dfxd1=3, and
                    // when both are zero nothing is added.
                    var offset = Math.Max(searchModel.Flights.Legs[i].DepartDateOffsetNegative, searchModel.Flights.Legs[i].DepartDateOffsetPositive);
                    if (offset > 0) 
                    {  
                        queryParams.Add("dfxd" + iPos, offset.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
            else
            {
                // Other trip types read only the first leg, which therefore has to exist.
                if (searchModel.Flights.Legs[0].Origin != null)
                {
                    queryParams.Add("olc", searchModel.Flights.Legs[0].Origin.LocationKey);
                }

                if (searchModel.Flights.Legs[0].Destination != null)
                {
                    queryParams.Add("dlc", searchModel.Flights.Legs[0].Destination.LocationKey);
                }

                queryParams.Add("dd", searchModel.Flights.Legs[0].DepartureDate.ToString("MM-dd-yyyy"));
                var offset = Math.Max(searchModel.Flights.Legs[0].DepartDateOffsetNegative, searchModel.Flights.Legs[0].DepartDateOffsetPositive);
                if (offset > 0) 
                {  
                    queryParams.Add("dfxd", offset.ToString(CultureInfo.InvariantCulture));
                }

                // Set through the indexer, so the round-trip block below overwrites it with round
                // instead of adding a second trip value.
                queryParams["trip"] = "one";
            }

            // Search Return flight

            if (searchModel.Flights.TripType == TripType.RoundTrip)
            {
                // The return date comes from the second leg, so a round trip needs at least two
                // legs.
                queryParams.Add("rd", searchModel.Flights.Legs[1].DepartureDate.ToString("MM-dd-yyyy"));
                var offset = Math.Max(searchModel.Flights.Legs[1].DepartDateOffsetNegative, searchModel.Flights.Legs[1].DepartDateOffsetPositive);
                if (offset > 0) 
                {  
                    queryParams.Add("rfxd", offset.ToString(CultureInfo.InvariantCulture));
                }

                queryParams["trip"] = "round";
            }

            queryParams.Add("cab", searchModel.Flights.CabinType.GetStandardStringValue());

            //if www needs to search
            queryParams.Add("search", "true");
            #endregion
            
            queryParams.Add("na", searchModel.Adults.ToString(CultureInfo.InvariantCulture));
            queryParams.Add("nc", searchModel.Children.ToString(CultureInfo.InvariantCulture));
            queryParams.Add("ni", searchModel.Infants.ToString(CultureInfo.InvariantCulture));

            // The itinerary hash and client key are sent only when non-empty.
            if (!string.IsNullOrEmpty(itineraryHash))
            {
                queryParams.Add("itny", itineraryHash);
            }

            if (!string.IsNullOrEmpty(searchModel.ClientKey))
            {
                queryParams.Add("cid", searchModel.ClientKey);
            }

            // Path and query of baseUrl are replaced, and scheme and port are forced to https on
            // 443, which Uri omits as the https default.
            var uriBuilder = new UriBuilder(baseUrl)
            {
                Path = "SearchFromBare",
                Query = queryParams.ToString(),
                Scheme = Uri.UriSchemeHttps,
                Port = 443
            };

            return uriBuilder.Uri;
        }
    }
}
