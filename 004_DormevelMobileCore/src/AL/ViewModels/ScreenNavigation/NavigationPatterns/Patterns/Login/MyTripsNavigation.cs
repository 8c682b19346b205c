/*
 * Navigation pattern that goes back to the root and opens the My Trips tab, logging failures
 * instead of throwing them. ProceedNavigationIfNeeded runs the pattern only when some upcoming
 * order's nearest sector departs within 24 hours.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using System.Linq;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login
{
    public class MyTripsNavigation : BasePattern
    {
        public override async void ExecutePattern()
        {
            try
            {
                await NavService.BackToRoot();
                await NavService.NavigateTo(new MainTab(MainNavigationTab.MyTrips));
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(MyTripsNavigation), ex.Message, ex);
            }
        }

        public void ProceedNavigationIfNeeded()
        {
            try
            {
                var orderManager = App.IoCContainer.Resolve<IOrderManager>();
                var upcomingOrders = orderManager.GetAllUpcomings();

                // A null list of upcoming orders causes no navigation, just like an empty list.
                if (upcomingOrders != null)
                {
                    // For example, a departure 5 hours away passes and one 30 hours away does not.
                    // A negative span also passes. An order with no nearest sector gives null,
                    // which compares as false.
                    if (upcomingOrders.Any(u => u.GetNearestSector()?.DepartureIn <= TimeSpan.FromHours(24)))
                    {
                        ExecutePattern();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(MyTripsNavigation), ex.Message, ex);
            }
        }
    }
}
