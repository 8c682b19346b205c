/*
 * Update request for the Order type; the order id list starts empty and callers add ids through
 * the read-only list reference.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class OrderUpdateParams : BaseUpdateItem
    {
        public List<string> OrderIdList { get; }

        public OrderUpdateParams() : base(UpdateType.Order)
        {
            OrderIdList = new List<string>();
        }
    }
}
