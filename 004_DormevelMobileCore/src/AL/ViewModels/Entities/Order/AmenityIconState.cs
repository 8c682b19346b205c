/*
 * Whether an amenity icon is shown active; InActive is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public enum AmenityIconState
    {
        InActive = 0,

        Active = 1
    }
}
