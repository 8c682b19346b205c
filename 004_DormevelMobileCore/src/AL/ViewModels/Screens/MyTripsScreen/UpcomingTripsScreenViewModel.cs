/*
 * Lists upcoming air orders sorted by departure and registers for UpcomingOrdersOnly updates. If
 * the manager has a most-priority order, that order becomes UpcomingOrderWidget, its place cover
 * is published on EventHub, and it is left out of the rows. Otherwise there is no widget and the
 * active order's row is highlighted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
	public sealed class UpcomingTripsScreenViewModel : BaseOrderListScreenViewModel<OrderListItemViewModel>
	{
		private readonly IOrderManager _orderManager;

		public BaseOrderWidgetViewModel UpcomingOrderWidget;

		protected override string EmptyListText => AppStrings.MyTrips_UpcomingEmptyList_Text;

		protected override string EmptyListTripTypeText => AppStrings.MyTrips_UpcomingTrips;

		protected override string Caller => nameof(UpcomingTripsScreenViewModel);

		public override bool IsEmptyList => base.IsEmptyList && UpcomingOrderWidget == null;

		public UpcomingTripsScreenViewModel(IOrderManager orderManager) : base(UpdateType.UpcomingOrdersOnly)
		{
			_orderManager = orderManager;
		}

		protected override List<OrderListItemViewModel> LoadDataFromStorage()
		{
			var upcomingOrders = _orderManager.GetOrdersWhere(OrderExtensions.IsOrderUpcomingByAir).SortByDeparture();
			var mostPriorityOrder = _orderManager.GetMostPriorityOrder();

			if (mostPriorityOrder?.Order == null)
			{
				UpcomingOrderWidget = null;

				// Highlighting applies only in this branch; rows built below alongside a widget
				// keep the default false.
				string highlightedOrderId = upcomingOrders.GetActiveOrderId();

				return upcomingOrders
					.Select(p => new OrderListItemViewModel(p, highlightedOrderId.Equals(p.OrderId, StringComparison.OrdinalIgnoreCase)))
					.ToList();
			}

			var widgetFactory = new UpcomingOrderWidgetFactory(mostPriorityOrder);
			UpcomingOrderWidget = widgetFactory.Create() as BaseOrderWidgetViewModel;

			// Must come after the widget assignment, because the event carries that widget's
			// PlaceCover.
			EventHub.Publish(new PlaceCoverPrepared(UpcomingOrderWidget.PlaceCover));

			// The widget's order is dropped from the rows by a case-insensitive OrderId match, so
			// it is not shown twice.
			return upcomingOrders.Where(x => !x.OrderId.Equals(mostPriorityOrder.Order.OrderId, StringComparison.OrdinalIgnoreCase))
								 .Select(p => new OrderListItemViewModel(p))
								 .ToList();
		}
	}
}
