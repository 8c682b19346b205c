/*
 * Parameter for a single filter screen that carries only the search flow type inherited from the
 * base.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class SingleFilterNavParam : BaseFilterNavigationParameter
    {
    }
}
