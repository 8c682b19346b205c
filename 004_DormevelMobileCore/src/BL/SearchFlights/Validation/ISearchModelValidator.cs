/*
 * Validates a SearchModel piece by piece. Each check returns SearchModelValidationResult flags,
 * where Success (zero) means the check passed. The short-stay check returns a bool and fills two
 * out lists.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    public interface ISearchModelValidator
    {
        bool IsShortStaySuspect(SearchModel model, out List<GeoLocationModel> geoLocShortStayList, out List<double> shortStayEstimateHrsList);
        SearchModelValidationResult ValidateDatesNonStrict(SearchModel model);
        SearchModelValidationResult ValidateDepartureAndReturnDates(SearchModel model);
        SearchModelValidationResult ValidateFlights(SearchModel model);
        SearchModelValidationResult ValidateOriginAndDestination(SearchModel model);
        SearchModelValidationResult ValidatePassengers(SearchModel model);
    }
}
