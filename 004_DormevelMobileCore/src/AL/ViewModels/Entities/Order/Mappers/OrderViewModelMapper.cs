/*
 * Copies an order model's id, status and permission and banner flags onto an order view model,
 * creating it when absent, and hands the air itinerary to the air mapper, which chooses between
 * baseline and diff.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
	public static class OrderViewModelMapper
	{
		public static OrderViewModel Map(this OrderViewModel orderViewModel, BRIRIBEX.Web.Models.Orders.OrderModel orderModel)
		{
			if (orderModel == null)
			{
				return orderViewModel;
			}
			if (orderViewModel == null)
			{
				orderViewModel = new OrderViewModel();
			}
			orderViewModel.OrderId = orderModel.OrderId;
			orderViewModel.Status = orderModel.Status;
			// The existing Air view model is passed in so its baseline, diff and local flags carry
			// over across refreshes.
			orderViewModel.Air = OrderAirViewModelMapper.Map(orderViewModel.Air, orderModel.AirItinerary);
			orderViewModel.IsCanCancel = orderModel.IsCanCancel;
			orderViewModel.IsCanModify = orderModel.IsCanModify;
			orderViewModel.ShouldDisplayBookWithConfidenceBanner = orderModel.ShouldDisplayBookWithConfidenceBanner;
			orderViewModel.ShouldDisplayCoronavirusWaiverOptionsInfo = orderModel.ShouldDisplayCoronavirusWaiverOptionsInfo;
			orderViewModel.ShouldDisplayScheduleChangeRebookingRequiredDialog =
				orderModel.ShouldDisplayScheduleChangeRebookingRequiredDialog;
			return orderViewModel;
		}
	}
}
