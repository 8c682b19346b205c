/*
 * Fare-rules screen for an order, reusing the shared fare-rules fragment base with the order view
 * model and its navigation parameter type.
 */
using Android.OS;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules;
namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class OrderFareRulesFragment : BaseFareRulesFragment<OrderFareRulesViewModel, OrderFareRulesViewModelNavigationParameter>
    {
        public static OrderFareRulesFragment NewInstance()
        {
            return new OrderFareRulesFragment();
        }
    }
}
