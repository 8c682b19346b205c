/*
 * Finished event for an OrderList update, with a success flag and an optional exception; the
 * update type is fixed to OrderList.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class OrderListUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public OrderListUpdateFinishedEventArgs(bool isSuccess, Exception error = null)
            : base(isSuccess, UpdateType.OrderList, error)
        {
        }
    }
}
