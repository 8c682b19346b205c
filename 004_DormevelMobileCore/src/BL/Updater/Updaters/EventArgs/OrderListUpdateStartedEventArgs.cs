/*
 * Started event for an OrderList update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class OrderListUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public OrderListUpdateStartedEventArgs() : base(UpdateType.OrderList)
        {

        }
    }
}
