/*
 * Navigation parameter carrying only an order id, set once by the constructor.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class TripCancellationNavigationParameter
    {
   
        public string OrderId { get ; }

        public TripCancellationNavigationParameter(string orderId)
        {
            this.OrderId = orderId;
        }
    }
}
