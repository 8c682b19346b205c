/*
 * Lists trips shared with the user. It registers for SharedTripList updates and adds SharedTrip as
 * an additional update type. LoadDataFromStorage turns every stored shared trip into a row. When
 * the manager picks a most-priority shared trip that carries an order, that trip is shown as
 * OrderWidget instead of as a row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
	public sealed class SharedTripsScreenViewModel : BaseOrderListScreenViewModel<SharedTripListItemViewModel>
	{
		private readonly ISharedTripManager _sharedTripManager;

		public BaseOrderWidgetViewModel OrderWidget;

		protected override string EmptyListText => AppStrings.MyTrips_SharedTripsEmptyList_Text;

		protected override string EmptyListTripTypeText => AppStrings.MyTrips_SharedTrips;

		protected override string Caller => nameof(SharedTripsScreenViewModel);

		/// <summary>
		/// The screen counts as empty only when there are no rows and no widget.
		/// </summary>
		public override bool IsEmptyList => base.IsEmptyList && OrderWidget == null;

		public SharedTripsScreenViewModel(ISharedTripManager sharedTripManager) : base(UpdateType.SharedTripList)
		{
			_sharedTripManager = sharedTripManager;
		}

		protected override UpdateType[] GetAdditionalDataTypes() => new[] { UpdateType.SharedTrip };

		protected override List<SharedTripListItemViewModel> LoadDataFromStorage()
		{
			var orders = _sharedTripManager.GetAll();
			var mostPriorityOrder = _sharedTripManager.GetMostPriorityOrder(orders);

			if (mostPriorityOrder?.Order == null)
			{
				// The widget is cleared so a previous load's widget does not hide an otherwise
				// empty list.
				OrderWidget = null;
				return orders.Select(p => new SharedTripListItemViewModel(p)).ToList();
			}

			var widgetFactory = new SharedOrderWidgetFactory(mostPriorityOrder);
			OrderWidget = widgetFactory.Create() as BaseOrderWidgetViewModel;

			// Keys are compared ignoring case, so a trip keyed ab12 is dropped when the widget's
			// order key is AB12, and it appears only once.
			return orders.Where(x => !x.Key.Equals(mostPriorityOrder.Order.Key, StringComparison.OrdinalIgnoreCase))
								 .Select(p => new SharedTripListItemViewModel(p))
								 .ToList();
		}
	}
}
