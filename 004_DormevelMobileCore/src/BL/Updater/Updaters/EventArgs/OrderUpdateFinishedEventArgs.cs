/*
 * Finished event for an Order update that adds the order id, an empty string unless passed, to the
 * base success, type and error fields.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class OrderUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public string OrderId { get; set; }

        public OrderUpdateFinishedEventArgs(bool isSuccess, string orderId = "", Exception error = null) : base(isSuccess, UpdateType.Order, error)
        {
            this.OrderId = orderId;
        }
    }
}
