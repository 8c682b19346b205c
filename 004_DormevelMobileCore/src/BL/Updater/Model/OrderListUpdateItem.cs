/*
 * Update request for the OrderList type with two flags, both false unless passed, choosing whether
 * the update loads models and whether it loads past orders.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class OrderListUpdateItem : BaseUpdateItem
    {
        public bool IsLoadModels { get; set; }
        public bool IsLoadPastOrders { get; set; }

        public OrderListUpdateItem(bool isLoadModels = false, bool isLoadPastOrders = false) : base(UpdateType.OrderList)
        {
            this.IsLoadModels = isLoadModels;
            this.IsLoadPastOrders = isLoadPastOrders;
        }
    }
}
