/*
 * Copies a shared trip model onto a view model, creating the target when it is null. The order and
 * the sector are filled by their own Map extensions, which receive the target's current Order and
 * Sector so nested data follows the same target-plus-source pattern.
 */
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip.Mappers
{
    using BL.Data.Extensions;
    using BRIRIBEX.Web.Models.Flights;
    using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
    using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers;

    public static class SharedTripViewModelMapper
    {
        public static SharedTripViewModel Map(this SharedTripViewModel sharedTripViewModel, SharedTripModel sharedTripModel)
        {
            // A null source returns the target untouched, which is still null if the caller passed
            // null.
            if (sharedTripModel == null)
            {
                return sharedTripViewModel;
            }

            if (sharedTripViewModel == null)
            {
                sharedTripViewModel = new SharedTripViewModel();
            }

            sharedTripViewModel.OrderId = sharedTripModel.OrderId;
            sharedTripViewModel.Key = sharedTripModel.Key;
            sharedTripViewModel.OrderId = sharedTripModel.OrderId;
            // ContactInfo goes through CloneJson instead of plain assignment.
            sharedTripViewModel.ContactInfo = sharedTripModel.ContactInfo.CloneJson();
            sharedTripViewModel.Order = sharedTripViewModel.Order.Map(sharedTripModel.Order);
            sharedTripViewModel.Sector = sharedTripViewModel.Sector.Map(sharedTripModel.Sector, null, 0);

            return sharedTripViewModel;
        }
    }
}
