/*
 * Supplies the cancelled-trips tab: it reacts to order list updates and fills its items from the
 * stored orders that pass OrderExtensions.IsOrderCancelled. It shows no empty-list prompt text.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
    public sealed class CancelledTripsScreenViewModel : BaseOrderListScreenViewModel<OrderListItemViewModel>
    {
        private readonly IOrderManager _orderManager;

        protected override string Caller => nameof(CancelledTripsScreenViewModel);
        protected override string EmptyListText => string.Empty; // do not show any prompt since it's a special tab
        protected override string EmptyListTripTypeText => string.Empty; // do not show any prompt since it's a special tab

        public CancelledTripsScreenViewModel(IOrderManager orderManager) : base(UpdateType.OrderList)
        {
            _orderManager = orderManager;
        }

        protected override List<OrderListItemViewModel> LoadDataFromStorage()
        {
            // Filters stored orders by the cancellation check, orders them with
            // SortByDepartureUpsideDown and wraps each in a list item built with false as its
            // second argument.
            return _orderManager.GetOrdersWhere(OrderExtensions.IsOrderCancelled)
                        .SortByDepartureUpsideDown()
                        .Select(p => new OrderListItemViewModel(p, false))
                        .ToList();
        }
    }
}
