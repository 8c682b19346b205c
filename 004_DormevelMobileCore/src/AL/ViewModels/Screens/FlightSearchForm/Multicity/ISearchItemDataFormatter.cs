/*
 * Formats a geo location and a date into display strings for a multicity search item. The
 * isflexible flag controls how the date is formatted.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public interface ISearchItemDataFormatter
    {
        string GetLocationFormatted(GeoLocationModel geoLocation);
        string GetDateFormatted(DateTime date, bool isflexible);
    }
}
