/*
 * Abstract base that gives every filter navigation parameter a search flow type.
 */
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public abstract class BaseFilterNavigationParameter
    {
        public FlowType SearchType {get;set;}
    }
}
