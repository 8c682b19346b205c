/*
 * Started event for an Order update, carrying the id of the order whose update is beginning.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class OrderUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public string OrderId { get; set; }

        public OrderUpdateStartedEventArgs(string orderId) : base(UpdateType.Order)
        {
            this.OrderId = orderId;
        }
    }
}
