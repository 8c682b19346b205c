/*
 * Immutable navigation argument that carries the order identifier into the exchange information
 * screen.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public sealed class ExchangeInfoNavigationParams
    {
        #region Properties

        public string OrderId { get; }

        #endregion

        public ExchangeInfoNavigationParams(string orderId)
        {
            OrderId = orderId;
        }
    }
}
