/*
 * Contract for an action that applies something and returns whether it succeeded.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface IApplier
    {
        bool Apply();
    }
}
