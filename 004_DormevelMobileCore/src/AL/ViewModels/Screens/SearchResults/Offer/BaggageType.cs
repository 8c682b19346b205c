/*
 * Baggage categories: carry-on bag, checked bags and sports equipment.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum BaggageType
    {
        CarryOnBag,
        CheckedBags,
        SportsEquipment,
    }
}
