/*
 * Picks the stored orders that are due for a refresh, fetches them from the order service in one
 * batch and stores each result, raising a started and a finished event per order.
 * GetItemsForUpdate filters the repository by arrival time and by elapsed-time windows, and
 * GetUpdateParams turns the result into an id list, setting aside orders that failed before.
 * ProceedUpdateWithParams can run notifications against the stored copy, then passes each model to
 * the order manager and throws after the loop if any order failed. PostUpdateProcessing separately
 * marks outdated upcoming air orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Orders;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Notifications.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
	public sealed class OrderUpdater : BaseUpdater, IPostProcessable
	{
		readonly IRepository<OrderEntity> _orderRepository;
		readonly IOrderManager _orderManager;
		readonly IOrderService _orderService;
		readonly INotificationManager _notificationManager;

		protected override string Caller => nameof(OrderUpdater);

		public OrderUpdater(UpdateType updateType, IUpdaterDeposit updaterDeposit, IAppSettingsManager settingsManager,
		                    IRepository<OrderEntity> orderRepository, IOrderManager orderManager, IOrderService orderService,
		                    INotificationManager notificationManager, ILogger logger)
			: base(updateType, updaterDeposit, settingsManager, logger)
		{
			_orderRepository = orderRepository;
			_orderManager = orderManager;
			_orderService = orderService;
			_notificationManager = notificationManager;
		}

		protected override BaseUpdateItem GetUpdateParams()
		{
			var methodName = Caller + ".GetUpdateParams()";
			try
			{
				// When nothing is due, or when an exception occurs, null is returned, and
				// ProceedUpdateWithParams then finishes without a service call.
				var itemsForUpdate = GetItemsForUpdate().ToArray();
				if (!itemsForUpdate.Any())
				{
					Logger.Debug(methodName, "No Orders for Update");
					return null;
				}

				var updateParams = new OrderUpdateParams();
				foreach (var item in itemsForUpdate)
				{
					// An order with a nonzero FailUpdateCount is closed out instead of fetched. It
					// is stamped as failed now, its counter is reset and saved, and it is left out
					// of this round.
					if (item.FailUpdateCount > 0)
					{
						item.UpdateDateUtc = SystemTime.UtcNow;
						item.UpdateResult = UpdateResult.Fail;
						item.FailUpdateCount = 0;
						_orderRepository.Update(item);
					}
					else
					{
						updateParams.OrderIdList.Add(item.OrderId);
					}
				}
				// If every due order had failures, the id list comes back empty, and
				// ProceedUpdateWithParams treats that as nothing to do.
				return updateParams;
			}
			catch (Exception e)
			{
				Logger.Error(methodName, e.Message, e);
				return null;
			}
		}

		protected override BaseUpdateItem GetForceUpdateParams(object[] args)
		{
			var updateParams = new OrderUpdateParams();
			updateParams.OrderIdList.Add(args[0].ToString());
			return updateParams;
		}

		protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
		{
			var methodName = Caller + ".ProceedUpdateWithParams";
			// The notification setting is read once, so it applies to every order in this run.
			var generateNotifications = IsPushNotificationsTurnedOn();
			var finishParams = new OrderUpdateFinishedEventArgs(false, string.Empty);

			if (updateParams == null)
			{
				// With no parameters, the finished event is raised unconditionally, carrying a
				// failed result and an empty order id.
				RaiseUpdateFinished(true, finishParams);
				return;
			}

			// A wrong item type or an empty id list ends the run here, and the item's RaiseEvents
			// flag decides whether the finished event is raised.
			if (!(updateParams is OrderUpdateParams orderParams) || orderParams.OrderIdList.Count == 0)
			{
				RaiseUpdateFinished(updateParams.RaiseEvents, finishParams);
				return;
			}

			var anyException = false;
			// One batch request covers all ids. An error from it propagates out of this method, so
			// no per-order events are raised.
			var orders = await GetOrderListByIds(orderParams.OrderIdList, priority).ConfigureAwait(false);
			foreach (var orderModel in orders)
			{
				var orderId = orderModel.OrderId;
				RaiseUpdateStarted(updateParams.RaiseEvents, new OrderUpdateStartedEventArgs(orderId));
				var orderFinishedArgs = new OrderUpdateFinishedEventArgs(false, orderId);
				try
				{
					// Notifications run before UpdateEntity, so ProcessNotificationsIfNeeded reads
					// the repository copy as the old state.
					ProcessNotificationsIfNeeded(generateNotifications, orderId, orderModel);
					orderFinishedArgs.IsSuccess = _orderManager.UpdateEntity(orderId, orderModel);
				}
				catch (Exception e)
				{
					// A failing order is logged and reported with its exception, and the loop goes
					// on to the remaining orders.
					Logger.Error($"{methodName}({orderId}, {generateNotifications})", e.Message, e);
					orderFinishedArgs = new OrderUpdateFinishedEventArgs(false, orderId, e);
					anyException = true;
				}
				finally
				{
					// The finished event is raised in finally, so every started event gets a
					// matching finished one.
					RaiseUpdateFinished(updateParams.RaiseEvents, orderFinishedArgs);
				}
			}

			// The throw comes only after all orders are processed, so one failure does not stop
			// the other orders from being stored.
			if (anyException)
				throw new DormevelException("Retry logic exception");
		}

		public void PostUpdateProcessing()
		{
			// Only orders matching IsOrderUpcomingByAir are checked, and only those the manager
			// reports as marked are written back.
			var outdatedOrders = _orderRepository.Where(OrderExtensions.IsOrderUpcomingByAir);
			foreach (var order in outdatedOrders)
			{
				var isMarked = _orderManager.MarkOrderIfOutdated(order);
				if (isMarked)
					_orderRepository.Update(order);
			}
		}

		void ProcessNotificationsIfNeeded(bool generateNotifications, string oldOrderId, OrderModel newOrderModel)
		{
			if (!generateNotifications)
				return;

			// The lookup ignores case by calling ToUpper on both sides. With no stored entity or
			// an empty serialized order, the old view model is null, and the last argument below
			// tells the notification manager whether an entity existed.
			var oldOrderEntity = _orderRepository.FirstOrDefault(m => m.OrderId.ToUpper() == oldOrderId.ToUpper());
			var oldOrderViewModel = string.IsNullOrEmpty(oldOrderEntity?.Order)
				? null
				: BaseEntity.Deserialize<OrderViewModel>(oldOrderEntity.Order);
			// Mapping into a JSON clone keeps oldOrderViewModel unchanged, so the two can be
			// compared.
			var newOrderViewModel = oldOrderViewModel.CloneJson();
			newOrderViewModel = OrderViewModelMapper.Map(newOrderViewModel, newOrderModel);
			if (newOrderViewModel.IsOrderCancelled())
				return;
			_notificationManager.ProcessOrderNotifications(oldOrderViewModel, newOrderViewModel, oldOrderEntity != null);
		}

		IEnumerable<OrderEntity> GetItemsForUpdate()
		{
			var itemsForUpdate = new List<OrderEntity>();
			var allowedTimeAfterLandingForUpdate = TimeSpan.FromDays(3);
			// Candidates are orders whose best arrival is at most three days past, in the future
			// (the difference is then negative), or unset as DateTime.MinValue. For example, an
			// arrival two days ago qualifies and one four days ago does not. The latest arrivals
			// come first.
			var notLandedOrders = _orderRepository
				.Where(o => SystemTime.UtcNow - o.ArrivalDateBestUtc <= allowedTimeAfterLandingForUpdate ||
				            o.ArrivalDateBestUtc == DateTime.MinValue)
				.OrderByDescending(o => o.ArrivalDateBestUtc);

			var all = _orderRepository.All();

			var firstBeforeDepSyncSpan = GlobalConstants.Update.SyncOrderBeforeDepatureSpan1;
			var secondBeforeDepSyncSpan = GlobalConstants.Update.SyncOrderBeforeDepatureSpan2;
			var halfAnHour = GlobalConstants.Update.SyncOrderBeforeArrival;
			var anHour = GlobalConstants.Update.SyncOrderAfterArrival;
			var timeForRoundingSeconds = TimeSpan.FromSeconds(30);

			foreach (var item in notLandedOrders)
			{
				var currenrUtcDatetime = SystemTime.UtcNow;
				// Thirty seconds are added to the elapsed time, so an order that falls just short
				// of an interval on this tick still counts as due.
				var elapsedTimeFromLastUpdate = (currenrUtcDatetime - item.UpdateDateUtc).Add(timeForRoundingSeconds);
				// The checks below run in order and the first match adds the order; an order
				// updated too recently is skipped outright.
				if (elapsedTimeFromLastUpdate < GlobalConstants.Update.UpdateInterval)
					continue;
				// An order with no serialized data is due as soon as UpdateInterval has passed.
				if (string.IsNullOrEmpty(item.Order))
				{
					itemsForUpdate.Add(item);
					continue;
				}

				if (elapsedTimeFromLastUpdate >= GlobalConstants.Update.OrderUpdateInterval)
				{
					itemsForUpdate.Add(item);
					continue;
				}

				if (item.OrderReservationStatus == ReservationStatusEnum.FutureTravelVoucher)
				{
					itemsForUpdate.Add(item);
					continue;
				}

				var orderModel = BaseEntity.Deserialize<OrderViewModel>(item.Order);
				// Past this point only air orders are considered, and each departure or arrival
				// rule needs its own minimum elapsed time.
				if (orderModel.Air == null)
				{
					continue;
				}

				if (orderModel.Status == ReservationStatusEnum.FutureTravelVoucher)
				{
					itemsForUpdate.Add(item);
					continue;
				}

				//need to update order status before departure first time
				if (elapsedTimeFromLastUpdate >= GlobalConstants.Update.SyncIntervalForDeparture1)
				{
					// Due when any sector departs in the future within the first span; sectors
					// with a default departure date are ignored. The second check repeats this
					// with the second span.
					var isNeededToSync1 = orderModel.Air.SectorsBest.Any(s =>
						s.DepartureDateBestUtc.IsNotDefaultDate()
						&& s.DepartureDateBestUtc - currenrUtcDatetime > TimeSpan.Zero
						&& s.DepartureDateBestUtc - currenrUtcDatetime <= firstBeforeDepSyncSpan);
					if (isNeededToSync1)
					{
						itemsForUpdate.Add(item);
						continue;
					}
				}

				//need to update order status before departure second time
				if (elapsedTimeFromLastUpdate >= GlobalConstants.Update.SyncIntervalForDeparture2)
				{
					var isNeededToSync2 = orderModel.Air.SectorsBest.Any(s =>
						s.DepartureDateBestUtc.IsNotDefaultDate()
						&& s.DepartureDateBestUtc - currenrUtcDatetime > TimeSpan.Zero
						&& s.DepartureDateBestUtc - currenrUtcDatetime <= secondBeforeDepSyncSpan);
					if (isNeededToSync2)
					{
						itemsForUpdate.Add(item);
						continue;
					}
				}

				//need to update order status when fly is close to landing
				if (elapsedTimeFromLastUpdate >= GlobalConstants.Update.SyncIntervalForArrival)
				{
					var isNeededToSyncAfterDep = orderModel.Air.SectorsBest.Any(s =>
					{
						// Due when a sector's arrival lies within halfAnHour ahead or anHour
						// behind, and its actual statuses do not include Landed.
						if (s.ArrivalDateBestUtc.IsNotDefaultDate())
						{
							if ((s.ArrivalDateBestUtc - currenrUtcDatetime <= halfAnHour &&
							     s.ArrivalDateBestUtc - currenrUtcDatetime > TimeSpan.Zero ||
							     currenrUtcDatetime - s.ArrivalDateBestUtc <= anHour &&
							     currenrUtcDatetime - s.ArrivalDateBestUtc > TimeSpan.Zero) &&
							    !s.ActualStatuses.IsOneOf(FlightStatusTypeEnum.Landed))
							{
								return true;
							}
						}
						return false;
					});
					if (isNeededToSyncAfterDep)
						itemsForUpdate.Add(item);
				}
			}

			/*details: in last step array can have dublicates, but actually the same item will have different values
				 * (by surcharge skip of Equals Method); we should remove the same items: */
			var comparer = new OrderEntityEqualityComparerById<OrderEntity>();
			// Distinct with the id comparer keeps the first entry for each OrderId, matched
			// ignoring case.
			itemsForUpdate = itemsForUpdate.Distinct(comparer).ToList();


			Logger.Info(Caller + ".GetItemsForUpdate()", $"{itemsForUpdate.Count} Items for Update");
			return itemsForUpdate;
		}

		Task<IEnumerable<OrderModel>> GetOrderListByIds(List<string> ids, RequestPriority priority)
		{
			// The task is returned without being awaited, so this catch sees only exceptions
			// thrown while building or starting the request, not failures of the request itself.
			try
			{
				var backRequest = new BatchRequest
				{
					Keys = ids,
					IncludePastOrders = true
				};
				return _orderService.GetOrderModels(priority, backRequest);
			}
			catch (Exception e)
			{
				Logger.Error(Caller + ".GetOrderListByIds", e.Message, e);
				throw;
			}
		}
	}

	public class OrderEntityEqualityComparerById<T> : IEqualityComparer<T> where T : OrderEntity
	{
		/// <summary>
		/// Two entities are equal when their OrderId strings match ignoring case.
		/// </summary>
		public bool Equals(T x, T y) => x.OrderId.Equals(y.OrderId, StringComparison.OrdinalIgnoreCase);

		public int GetHashCode(T obj)
		{
			var hashOrderId = obj.OrderId.GetHashCode();
			return hashOrderId;
		}
	}
}
