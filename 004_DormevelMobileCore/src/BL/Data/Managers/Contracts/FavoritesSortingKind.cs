/*
 * Sort orders for favorites: by last search or by departure.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public enum FavoritesSortingKind
    {
        LastSearch,
        Departure
    }
}
