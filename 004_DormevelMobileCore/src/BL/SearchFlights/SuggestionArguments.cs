using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    /// <summary>
    /// Input for one suggestion request; the manager trims SearchTerm in place, so the caller's
    /// object is changed.
    /// </summary>
    public class SuggestionArguments
    {
        /// <summary>
        /// Current term entered by user for recipient to search.
        /// Retrieve or search locations and other possible options according this term. 
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        /// "Opposite" location to recepient's one.
        /// If the recipient is for origin location - this key is for destination location and vise versa.
        /// Could be null, empty or IATA code.
        /// </summary>
        public string OppositeLocationKey { get; set; }

        /// <summary>
        /// Choose to show airport suggestions and other related 
        /// features available on multicity search suggest editbox
        /// </summary>
        public TripType TripType { get; set; }

        /// <summary>
        /// Trip change type.
        /// There can be some different options according the current type of the trip.
        /// </summary>
        public FlowType FlowType { get; set; }

        /// <summary>
        /// Default search options.
        /// </summary>
        public SuggestionArguments()
        {

        }
    }
}
