/*
 * Filter-list navigation parameter that adds a step holder and a trip type to the flow type
 * inherited from the base.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class FiltersListNavigationParameter : BaseFilterNavigationParameter
    {
        public StepHolder StepHolder;
        public TripType TripType { get; set; }
    }
}
