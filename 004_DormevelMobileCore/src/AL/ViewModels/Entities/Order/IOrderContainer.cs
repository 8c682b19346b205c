/*
 * Anything that exposes an order view model through a read-only property.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public interface IOrderContainer
    {
        OrderViewModel Order { get; }
    }
}
