/*
 * Lists past trips. The base class gets PastOrdersOnly updates and the past-trip empty texts.
 * LoadDataFromStorage turns every order accepted by IsOrderPastByAir into a row, sorted with
 * SortByDepartureUpsideDown. Rows are built with the single-argument constructor, so no row is
 * highlighted as the active trip.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
	public sealed class PastTripsScreenViewModel : BaseOrderListScreenViewModel<OrderListItemViewModel>
	{
		private readonly IOrderManager _orderManager;

		protected override string EmptyListText => AppStrings.MyTrips_PastEmptyList_Text;

		protected override string EmptyListTripTypeText => AppStrings.MyTrips_PastTrips;

		protected override string Caller => nameof(PastTripsScreenViewModel);

		public PastTripsScreenViewModel(IOrderManager orderManager) : base(UpdateType.PastOrdersOnly)
		{
			_orderManager = orderManager;
		}

		protected override List<OrderListItemViewModel> LoadDataFromStorage()
		{
			return _orderManager.GetOrdersWhere(OrderExtensions.IsOrderPastByAir)
					.SortByDepartureUpsideDown()
					.Select(p => new OrderListItemViewModel(p))
					.ToList();
		}
	}
}
