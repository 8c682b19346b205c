/// @file OrderManager.cs

namespace Dormevel.Mobile.Core.BL.Data.Managers {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using AL.Notifications.Contracts;
    using AL.ViewModels.Entities.Order;
    using AL.ViewModels.Entities.Order.Extensions;
    using AL.ViewModels.Entities.Order.Mappers;
    using Auth.Contracts;
    using BL.Data.Enums;
    using BL.Data.Extension;
    using BL.Data.Managers.Contracts;
    using BL.Data.Models;
    using BL.ScheduleChangeRebooking;
    using BL.Updater.Common.Contracts;
    using BL.Updater.Enums;
    using BRIRIBEX.Web.ApiMessaging.Messages;
    using BRIRIBEX.Web.Models.Orders;
    using DAL.Entities;
    using DAL.Repositories.Contracts;
    using SL.Exceptions;
    using SL.Services.Contracts;
    using Utils;
    using Utils.Logger.Contracts;
    using Utils.WebClient;

    /**
     * @brief Order data management
     */
    public sealed class OrderManager : IOrderManager {
        /**
         * @brief Caller identifier
         */
        private const string Caller = "OrderManager";

        /**
         * @brief Local notification manager
         */
        private ILocalNotificationManager _localNotificationManager;

        /**
         * @brief Local notification manager or default
         */
        private ILocalNotificationManager LocalNotificationManager => _localNotificationManager ??
                                                                      (_localNotificationManager =
                                                                          App.IoCContainer
                                                                             .Resolve<
                                                                                  ILocalNotificationManager>());

        /**
         * @brief Order data management
         */
        public OrderManager(IRepository<OrderEntity> orderRepository,
                            ICarrierUriRepository carrierUrisRepository,
                            ILogger logger,
                            IOrderService orderService,
                            IBadgeManager badgeManager,
                            IUpdateManager updateManager,
                            IAuthenticationManager authManager) {
            // Dependencies are stored as given and none is checked for null here, so a missing one
            // only fails at its first use.
            _orderRepository = orderRepository;
            _carrierUrisRepository = carrierUrisRepository;
            _logger = logger;
            _orderService = orderService;
            _badgeManager = badgeManager;
            _updateManager = updateManager;
            _authManager = authManager;
        }

        /**
         * @brief Get list of orderModels that will take place within next 24 hours
         * @return List of orderModels that will take place within next 24 hours or empty collection
         */
        public List<OrderViewModel> GetAllUpcomings() {
            // Upcoming means whatever OrderExtensions.IsOrderUpcomingByAir accepts. The badge
            // count and the recent-landing lookup both build on this same list.
            return GetOrdersWhere(OrderExtensions.IsOrderUpcomingByAir)
                  .ToList();
        }

        /**
         * @brief Get order, that filtered by the specified predicate
         * @param predicate Filter predicate
         * @return Filtered order, that filtered by the specified predicate or empty collection
         */
        public IEnumerable<OrderViewModel> GetOrdersWhere(Func<OrderEntity, bool> predicate) {
            // Rows with an empty Order payload are skipped rather than deserialized. Such rows do
            // exist, because a failed first sync inserts a placeholder entity with no payload.
            return _orderRepository.Where(predicate)
                                  .Where(m => !string.IsNullOrEmpty(m.Order))
                                  .Select(m => BaseEntity.Deserialize<OrderViewModel>(m.Order));
        }

        /**
         * @brief Get order with the greatest current priority (sooner or current sector in the order)
         *  with the last leg of the journey being not later than three hours ago,
         *  or null if such order wasn't found
         *
         * @return Order with the greatest current priority
         *  with the last leg of the journey being not later than three hours ago,
         *  or null if such order wasn't found
         */
        public OrderResultModel<OrderViewModel> GetMostPriorityOrder() {
            // The three-hour window is measured from the stored best arrival time. An order that
            // landed 2 hours ago is kept and one that landed 4 hours ago is dropped. A future
            // arrival gives a negative difference, so it always passes.
            var orders = _orderRepository.Where(o => !OrderExtensions.IsOrderCancelled(o.OrderReservationStatus) &&
                                   (SystemTime.UtcNow - o.ArrivalDateBestUtc).TotalHours <= 3)
                                    .Where(m => !string.IsNullOrEmpty(m.Order))
                                    .Select(m => BaseEntity.Deserialize<OrderViewModel>(m.Order));

            // Every order contributes its sector results with their indexes, and the single most
            // urgent one is then picked across all orders at once.
            var resultModels = orders.SelectMany(order => order.GetResultModelsWithDiffAndIndexes<OrderViewModel>())
                                     .ToList();
            var sectorModel = resultModels.GetMostPrioritySectorResult();

            // No qualifying sector means null is returned, not an empty model.
            if (sectorModel is null) {
                return null;
            }

            // LegNumber is used as an index into the legs of the best itinerary, so it must come
            // from that same itinerary.
            sectorModel.PlacecoverMetroId = sectorModel.Order.Air.AirItineraryBest.Legs[sectorModel.LegNumber]
                                                       .ArrivalLocation.MetroID;
            return sectorModel;
        }

        /**
         * @brief Get order by orderId
         * @param orderId Id of order to get
         * @return Order with specified id or null if not found
         * @exception ArgumentNullException If parameter orderId is null or empty
         */
        public OrderViewModel Get(string orderId) {
            // An empty id is rejected the same way as a null one.
            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException();
            }

            var entity = GetEntity(orderId);
            // A row that exists but has no payload is treated as not found and returns null.
            if (!string.IsNullOrEmpty(entity?.Order)) {
                return BaseEntity.Deserialize<OrderViewModel>(entity.Order);
            }

            _logger.Warning("OrderManager.Get(" + orderId + ")", "Order Not Found");
            return null;
        }

        /**
         * @brief Update order in database
         *
         * @param order Order to update
         *
         * @exception ArgumentNullException If parameter order is null
         */
        public void Update(OrderViewModel order) {
            if (order is null) {
                throw new ArgumentNullException(nameof(order));
            }

            // Update never inserts. An order with no stored row is silently ignored.
            var entity = GetEntity(order.OrderId);
            if (entity is null) {
                return;
            }

            // The column data is refreshed from the model first, so the queryable columns and the
            // serialized payload describe the same order.
            entity.MapOrderSectorData(order);

            // update serialized string
            entity.Order = BaseEntity.Serialize(order);

            // Whatever fields the caller changed on the model are persisted here in one write.
            _orderRepository.Update(entity);
        }

        /**
         * @brief Update order entity with the specified properties from orderModel
         * @param orderId Order id to update
         * @param order Order model from API
         * @return FALSE if parameter order is null or TRUE
         * @exception ArgumentNullException If parameter orderId is null or empty
         */
        public bool UpdateEntity(string orderId, OrderModel order) {
            // A null order is not rejected. It counts as a failed sync and is recorded as one
            // below.
            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            var success = false;
            var entityExist = false;
            var badgeDiff = 0;
            OrderEntity entity = null;
            OrderViewModel orderViewModel = null;

            try {
                // Everything from here is wrapped so that the finally block always writes the sync
                // result, even if mapping or serialization throws.
                entity = GetEntity(orderId);

                if (entity != null) {
                    entityExist = true;
                    if (order != null) {
                        // The old payload is read before mapping so the schedule-change state from
                        // before the refresh can be compared with the state after it.
                        var oldOrder = string.IsNullOrEmpty(entity.Order)
                                        ? new OrderViewModel()
                                        : BaseEntity.Deserialize<OrderViewModel>(entity.Order);
                        var oldOrdersHadChange = OrderExtensions.IsAnyScheduleChangeInOrder(oldOrder);

                        orderViewModel = OrderViewModelMapper.Map(oldOrder, order);
                        // Only upcoming orders move the badge. A past order gaining or losing a
                        // change leaves the count alone.
                        if (orderViewModel.IsOrderUpcomingByAir()) {
                            badgeDiff = DiffBadgeCountForOrder(orderViewModel, oldOrdersHadChange);
                        }
                        // A successful refresh clears the outdated mark that a failed sync or the
                        // pre-departure rule may have set earlier.
                        orderViewModel.Air.IsOutdated = false;
                        orderViewModel.Air.OutdatedSectorVirtualId = string.Empty;

                        entity.Order = BaseEntity.Serialize(orderViewModel);
                        success = true;
                    }
                } else if (order != null) {
                    // A new order starts from an empty view model, so there is no earlier state to
                    // compare against.
                    orderViewModel = OrderViewModelMapper.Map(new OrderViewModel(), order);
                    entity = new OrderEntity {
                        OrderId = orderId,
                        CreateDateUtc = DateTime.UtcNow,
                        Order = BaseEntity.Serialize(orderViewModel)
                    };

                    // For a new upcoming order, an existing change can only add to the badge, by
                    // exactly one.
                    if (orderViewModel.IsOrderUpcomingByAir() && orderViewModel.IsAnyScheduleChangeInOrder()) {
                        badgeDiff = 1;
                    }

                    success = true;
                }
            } finally {
                // ReSharper disable once ConvertIfToOrExpression
                if (entity is null) {
                    // When nothing could be loaded or built, a bare row is still created. This
                    // keeps a record of the failed attempt, and the attempt can then be retried.
                    entity = new OrderEntity {
                        OrderId = orderId,
                        CreateDateUtc = DateTime.UtcNow
                    };
                }

                // A failure dates the row back by one OrderUpdateInterval. The order then already
                // looks due for another refresh instead of waiting a full interval.
                entity.UpdateDateUtc = success
                                        ? DateTime.UtcNow
                                        : DateTime.UtcNow
                                                  .Add(-GlobalConstants.Update.OrderUpdateInterval);
                // The failure count grows by one per consecutive failure and resets to zero on the
                // first success.
                entity.FailUpdateCount = success ? 0 : entity.FailUpdateCount + 1;
                entity.UpdateResult = success
                                        ? UpdateResult.Success
                                        : UpdateResult.Fail;
                // Only a failed sync can flag a trip as outdated, and only when the stored payload
                // and the departure rules allow it.
                if (!success) {
                    MarkOrderIfOutdated(entity);
                }

                // orderViewModel is null when no model was built, so the mapping extension has to
                // cope with null.
                entity.MapOrderSectorData(orderViewModel);

                // entityExist reflects the row found at the start, not the placeholder, so an
                // insert happens exactly when no row existed before.
                if (entityExist) {
                    _logger.Debug("OrderManager.UpdateEntity(" + orderId + ")", "Update Entity");
                    _orderRepository.Update(entity);
                } else {
                    _logger.Debug("OrderManager.UpdateEntity(" + orderId + ")", "Insert Entity");
                    _orderRepository.Insert(entity);
                }
            }

            // This runs after the write so that the notification check reads the stored state. It
            // runs whether or not the sync succeeded.
            LocalNotificationManager
               .CheckParticularAirInfo(new[] { entity.OrderId });

            // The badge is adjusted by a difference rather than recounted, and only when the
            // payload was actually replaced.
            if (success && badgeDiff != 0) {
                _badgeManager
                   .SetBadgeDiff(BadgeType.ScheduleChange, badgeDiff);
            }

            return success;
        }

        /**
         * @brief Acknowledge Schedule Change
         * @param orderId Id of order
         * @param sectorId Id of sector
         * @retval Task
         * @exception ArgumentNullException If orderId is null or empty
         * @exception DormevelException If order with orderId not found or specified sectorId not found
         */
        public async Task AcknowledgeScheduleChange(string orderId, string sectorId) {
            string caller = "OrderManager.AcknowledgeScheduleChange(" + orderId + "," + sectorId + ")";
            _logger.Debug(caller, string.Empty);

            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            var orderEntity = GetEntity(orderId);
            // A missing row and a row with no payload are reported the same way.
            if (string.IsNullOrEmpty(orderEntity?.Order)) {
                throw new DormevelException("Order with orderId not found");
            }

            var order = BaseEntity.Deserialize<OrderViewModel>(orderEntity.Order);
            var airItinerary = order.Air.AirItineraryBest;
            // An empty sectorId means every high-priority schedule change. In that case finding no
            // sectors is not an error and the request is still sent.
            var sectors = airItinerary.ExtractSectors()
                                      .Where(p => string.IsNullOrEmpty(sectorId)
                                                  ? p.IsHighPriorityScheduleChange
                                                  : p.SectorId == sectorId)
                                      .ToArray();
            // The sectors list is only used for this check. The request carries sectorId exactly
            // as given, possibly empty.
            if (!string.IsNullOrEmpty(sectorId) &&
                !sectors.Any()) {
                throw new DormevelException("Sector Not Found");
            }

            var request = new AcknowledgeSectorScheduleChangeRequest {
                OrderId = orderId,
                FlightSectorId = sectorId,
                AirItnyId = airItinerary.ItineraryId
            };
            // Local state is touched only after the service confirms the acknowledgement. A failed
            // call changes nothing on the device.
            var requestSuccess = await _orderService
                                      .AcknowledgeSceduleChange(request, RequestPriority.UserInitiated)
                                      .ConfigureAwait(false);

            if (requestSuccess) {
                var orderUpdated = false;

                // Added and cancelled flights are recorded as acknowledged locally. This stops
                // them from being reported again before the next refresh.
                var newFlightsByAmadeus = order.GetNewFlightsByAmadeus();
                if (newFlightsByAmadeus.Any()) {
                    _logger.Debug(caller, "Mark new flights added by amadeus as acknowledged");
                    foreach (var sector in newFlightsByAmadeus) {
                        sector.AcknowledgedAmadeusChangeType = AmadeusChangeTypeEnum.FlightAdded;
                    }
                    orderUpdated = true;
                }

                var canceledFlightsByAmadeus = order.GetCancelledFlightsByAmadeus();
                if (canceledFlightsByAmadeus.Any()) {
                    _logger.Debug(caller, "Mark canceled by amadeus flights as acknowledged");
                    foreach (var sector in canceledFlightsByAmadeus) {
                        sector.AcknowledgedAmadeusChangeType = AmadeusChangeTypeEnum.FlightCanceled;
                    }
                    orderUpdated = true;
                }

                // Nothing is written unless at least one sector flag was changed.
                if (orderUpdated) {
                    orderEntity.Order = BaseEntity.Serialize(order);
                    orderEntity.MapOrderSectorData(order);
                    _orderRepository.Update(orderEntity);
                }
            }
        }

        /**
         * @brief Update list of orderModels in database
         *
         * @param orders List of orderModels for update or empty collection (orderModels will be deleted in this case)
         * @param pastOrdersLoaded Are this orderModels all orderModels (including past)
         *
         * @return TRUE if operation completed successfully or FALSE if no orderModels to update and delete
         * @exception ArgumentNullException If parameter orders is null
         */
        public bool BulkUpdateEntities(IEnumerable<OrderModel> orders, bool pastOrdersLoaded) {
            if (orders is null) {
                throw new ArgumentNullException(nameof(orders));
            }

            // The input is materialized once, because it is read both by the removal step and by
            // the loop.
            var ordersArray = orders.ToArray();
            // An empty batch returns before the removal step, so an empty server response never
            // wipes the local orders.
            if (ordersArray.Length == 0) {
                return false;
            }

            var localOrders = _orderRepository.All()
                                              .ToArray();
            // remove all trip entities which was not loaded
            // if all trip was loaded
            if (pastOrdersLoaded) {
                RemoveEntitiesIfNeeded(ordersArray, localOrders);
            }

            var insertEntities = new List<OrderEntity>();
            var updateEntities = new List<OrderEntity>();

            foreach (var order in ordersArray) {
                var done = false;
                // Server and local ids are matched ignoring case, the same way GetEntity does.
                var entity = localOrders.FirstOrDefault(m => string.Equals(m.OrderId, order.OrderId,
                                                                    StringComparison.OrdinalIgnoreCase));
                try {
                    if (entity is null) {
                        insertEntities.Add(CreateEntityFromModel(order));
                        done = true;
                    } else {
                        UpdateEntityWithModel(entity, order);
                        updateEntities.Add(entity);
                        done = true;
                    }
                } catch {
                    // A failed new order is still inserted as an empty row, so it exists and can
                    // be retried. It gets a current update time and no payload.
                    if (entity is null) {
                        if (!done) {
                            insertEntities.Add(new OrderEntity {
                                OrderId = order.OrderId,
                                CreateDateUtc = DateTime.UtcNow,
                                UpdateDateUtc = DateTime.UtcNow
                            });
                        }
                    } else {
                        // A failed existing order is dated back by one OrderUpdateInterval and its
                        // failure count is raised, the same way UpdateEntity records a failure.
                        entity.UpdateDateUtc = DateTime.UtcNow
                                                       .Add(-GlobalConstants.Update.OrderUpdateInterval);
                        entity.FailUpdateCount += 1;
                        entity.UpdateResult = UpdateResult.Fail;
                        if (!done) {
                            updateEntities.Add(entity);
                        }
                    }
                }
            }

            var updated = false;
            if (insertEntities.Any()) {
                _orderRepository.Insert(insertEntities);
                updated = true;
            }

            if (updateEntities.Any()) {
                _orderRepository.Update(updateEntities);
                updated = true;
            }

            // Notifications are checked for every order touched, inserts and updates alike, failed
            // placeholders included.
            var orderIds = insertEntities.Concat(updateEntities)
                                         .Select(o => o.OrderId)
                                         .ToArray();

            LocalNotificationManager.CheckParticularAirInfo(orderIds);

            // After a bulk load the badge is fully recounted rather than adjusted, since many
            // orders may have changed at once.
            if (updated) {
                _badgeManager.SetBadgeCount(BadgeType.ScheduleChange, GetScheduleChangesCountInUpcomingTrips());
            }

            // Once the batch is non-empty this always returns true, even if every order failed.
            return true;
        }

        /**
         * @brief Mark order as viewed (may be need to review order)
         *
         * @param orderId Id of order
         * @param sectorVirtualId Virtual Id of sector
         *
         * @retval Task
         *
         * @exception ArgumentNullException If orderId or sectorVirtualId is null or empty
         */
        public Task MarkAsViewed(string orderId, string sectorVirtualId) {
            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            if (string.IsNullOrEmpty(sectorVirtualId)) {
                throw new ArgumentNullException(nameof(sectorVirtualId));
            }

            // The lookup and the write run on a worker thread. Argument errors are still thrown
            // synchronously, before the task starts.
            return Task.Run(() => {
                var order = Get(orderId);
                MarkAsViewed(order, sectorVirtualId);
            });
        }

        /**
         * @brief Check if order has any viewed schedule change
         *
         * @param order Order to check
         *
         * @return TRUE if order has viewed schedule change or FALSE otherwise
         */
        public bool IsOrderViewed(OrderViewModel order) {
            // "== true" turns a null order into false. Only sectors that are both viewed and still
            // pending count.
            return order?.Air.SectorsBest
                        .Any(p => p.State.StatusDetails.HasPendingChanges
                                  && p.IsViewed) == true;
        }

        /**
         * @brief Approve local change
         *
         * @param orderId Id of order where change should be approved
         * @param sectorId Id of sector where change should be approved
         * @param changeToApprove Change to approve
         *
         * @return TRUE if change was approved successfully or FALSE otherwise
         *
         * @exception ArgumentNullException If orderId is null or empty
         * @exception ArgumentNullException If sectorId is null or empty
         */
        public bool ApproveLocalChange(string orderId, string sectorId,
                                       FlightStatusTypeEnum changeToApprove) {
            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            if (string.IsNullOrEmpty(sectorId)) {
                throw new ArgumentNullException(nameof(sectorId));
            }

            //supported only for local approve
            if (!changeToApprove.IsOneOf(FlightStatusTypeEnum.LocalApprove)) {
                _logger.Debug(
                       $"{Caller}.ApproveLocalChange({orderId}, {sectorId}, {changeToApprove}",
                       "Specified change doesn't require local approval");
                return false;
            }

            var order = Get(orderId);
            // A missing order or an unknown sector both end as false, not as an exception.
            var sector = order?.Air.SectorsBest.FirstOrDefault(f => f.SectorId.Equals(sectorId,
                                                                StringComparison.OrdinalIgnoreCase));

            if (sector is null) {
                return false;
            }

            // The change must still be pending. Approving a change that was already cleared
            // upstream is a no-op and returns false.
            var changeExistsInPending = (sector.State.StatusDetails.PendingChanges & changeToApprove) !=
                                        FlightStatusTypeEnum.None;

            if (!changeExistsInPending) {
                return false;
            }

            // The before-state must be captured before the flag is set. Taken afterwards, the
            // badge difference would always be zero.
            var hadChange = order.IsAnyScheduleChangeInOrder();
            // Approval is OR-ed in, so approving the same change twice is harmless.
            sector.LocalApprovedChanges |= changeToApprove;
            Update(order);
            var badgeCountDiff = DiffBadgeCountForOrder(order, hadChange);
            if (badgeCountDiff != 0) {
                _badgeManager.SetBadgeDiff(BadgeType.ScheduleChange, badgeCountDiff);
            }

            return true;
        }

        /**
         * @brief Approve all local changes in order
         *
         * @param orderId Id of order
         *
         * @return TRUE if changes was successully approved, FALSE otherwise
         *
         * @exception ArgumentNullException If orderId is null or empty
         */
        public bool ApproveLocalChanges(string orderId) {
            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            _logger.Debug("OrderManager.ApproveLocalChanges(" + orderId + ")", string.Empty);

            var order = Get(orderId);
            if (order is null) {
                return false;
            }

            // Captured before approving, for the same reason as in ApproveLocalChange.
            var anyChangeInOrder = order.IsAnyScheduleChangeInOrder();
            foreach (var sector in order.Air.SectorsBest) {
                var pendingStatus = sector.State.StatusDetails;
                // Only the locally approvable part of each sector's pending changes is approved,
                // and other pending flags stay as they are.
                var localApproveFlags = pendingStatus.PendingChanges.IntersectWith(FlightStatusTypeEnum.LocalApprove);
                if (!localApproveFlags.IsNone()) {
                    sector.LocalApprovedChanges |= localApproveFlags;
                }
            }

            // The order is saved and returns true even when no sector had anything to approve.
            Update(order);
            var badgeCountDiff = DiffBadgeCountForOrder(order, anyChangeInOrder);
            if (badgeCountDiff != 0) {
                _badgeManager.SetBadgeDiff(BadgeType.ScheduleChange, badgeCountDiff);
            }

            return true;
        }

        /**
         * @brief Get title of trip's route
         * @param orderId Id of order
         * @param legNumber Leg number in trip or null
         * @return Title of trip's route of empty string
         */
        public string GetRouteTitle(string orderId, int? legNumber) {
            if (string.IsNullOrWhiteSpace(orderId)) {
                return string.Empty;
            }

            var order = Get(orderId);
            if (order?.Air?.AirItineraryBest is null) {
                return string.Empty;
            }

            if (legNumber != null) {
                var legs = order.Air.AirItineraryBest.Legs;

                // An out-of-range or negative leg number yields an empty title instead of an index
                // error.
                if (legNumber.Value < 0 || legs is null || legNumber.Value >= legs.Length) {
                    return string.Empty;
                }

                // The leg title comes from the leg's last sector. A leg with no sectors would
                // throw here.
                var sector = legs[legNumber.Value]
                            .Sectors.Last();

                if (sector != null) {
                    return sector.RouteTitleShort;
                }

                return string.Empty;
            }

            return order.Air.AirItineraryBest.ItineraryShortRouteTitle;
        }

        /**
         * @brief Get info about the most recent landed sector, which arrival time is not greater than the current GMT time
         * @param onlyUpcomings TRUE if need only upcomings trips , FALSE - all trips
         * @return RecentLandedSectorInfoModel or null
         */
        public RecentLandedSectorInfoModel GetRecentLastLandedSectorInfo(bool onlyUpcomings) {
            _logger.Debug("GetRecentLastLandedSectorInfo", "Start");

            List<OrderViewModel> orders = null;
            if (onlyUpcomings) {
                orders = GetAllUpcomings();
            } else {
                // This path keeps cancelled orders out, but unlike the upcoming path it does not
                // filter on time.
                orders = _orderRepository.Where(o => !OrderExtensions.IsOrderCancelled(o.OrderReservationStatus))
                                 .Where(s => s.Order != null)
                                 .Select(m => BaseEntity.Deserialize<OrderViewModel>(m.Order))
                                 .ToList();
            }

            if (orders == null || orders.Count == 0) {
                return null;
            }

            // Errors while scanning payloads are logged and turned into null, so a bad order
            // cannot break the caller.
            try {
                // ReSharper disable once ConstantNullCoalescingCondition
                var result = orders.Where(orderViewModel => orderViewModel?.Air?.AirItineraryBest?.Legs != null)
                                   .SelectMany(orderViewModel => orderViewModel.Air.SectorsBest, (orderViewModel, lastSector) =>
                                                                                                    new {
                                                                                                        orderViewModel,
                                                                                                        lastSector
                                                                                                    })
                                   .Where(a => !a.lastSector.IsCancelled
                                               && !a.lastSector.IsNotLastSector
                                               && !(a.lastSector.ArrivalDateBestUtc > DateTime.UtcNow))
                                   .Select(a => new RecentLandedSectorInfoModel {
                                        SectorVirtualId = a.lastSector.SectorVirtualId,
                                        Id = a.orderViewModel.OrderId,
                                        ArrivalDateUtc = a.lastSector.ArrivalDateBestUtc
                                    })
                                   .OrderByDescending(s => s.ArrivalDateUtc)
                                   .FirstOrDefault();

                return result;
            } catch (Exception e) {
                _logger.Error("GetRecentLastLandedSectorInfo", e.Message, e);
                return null;
            }
        }

        /**
         * @brief Mark order entity for force update if all conditions are met:
         *  - departs in less then X
         *  - isn't synced for Y
         *
         * @param orderEntity Order entity to mark as outdated
         *
         * @return TRUE if order was marked as outdated or FALSE otherwise
         */
        public bool MarkOrderIfOutdated(OrderEntity orderEntity) {
            // With no payload there is nothing to flag, so the row stays as it is.
            if (string.IsNullOrEmpty(orderEntity?.Order)) {
                return false;
            }

            try {
                var order = BaseEntity.Deserialize<OrderViewModel>(orderEntity.Order);

                // go in nested order
                // if first doesn't change - go second

                if (MarkAsOutdated(orderEntity, order, GlobalConstants.Update.SyncOrderBeforeDepatureSpan2,
                                   GlobalConstants.Update.SyncIntervalForDeparture2) ||
                    MarkAsOutdated(orderEntity, order, GlobalConstants.Update.SyncOrderBeforeDepatureSpan1,
                                   GlobalConstants.Update.SyncIntervalForDeparture1)) {
                    // Only the payload is rewritten here. Saving the row is left to the caller, as
                    // UpdateEntity does in its finally block.
                    orderEntity.Order = BaseEntity.Serialize(order);
                    return true;
                }
            } catch (Exception e) {
                _logger.Error("OrderManager.MarkOrderIfOutdated()", e.Message, e);
                return false;
            }

            return false;
        }

        /**
         * @brief Get order baggage info
         * @param order Order
         * @param sectorId Sector Id
         * @return Order baggage info
         */
        public BaggageInfo GetBaggageInfo(OrderViewModel order, string sectorId) {
            // Every missing input returns an empty info object rather than null, so callers can
            // bind it directly.
            if (string.IsNullOrEmpty(sectorId)) {
                return new BaggageInfo();
            }

            if (order is null) {
                return new BaggageInfo();
            }

            // Unlike the other sector lookups, this one compares ids case-sensitively.
            var sector = order.Air?.SectorsBest?.FirstOrDefault(s => s.SectorId.Equals(sectorId));

            if (sector is null) {
                return new BaggageInfo();
            }

            var result = new BaggageInfo {
                FareOwnerCarrierID = sector.FareOwnerCarrierID,
                IsBaggageInfoAvailable = sector.AllowedBaggageKnown,
                Units = sector.BaggageAllowUnits,
                UnitsType = sector.BaggageAllowType,
                BaggageAllowTypeValue = sector.BaggageAllowTypeValue,
            };

            if (order.Air?.AirItineraryBest?.Passengers != null) {
                result.PassengerCount = order.Air.AirItineraryBest.Passengers.Length;
            }

            // The link is set only when the carrier has a known rules address. Otherwise it keeps
            // its default.
            var baggageRulesUri = _carrierUrisRepository.GetBaggageRulesUri(sector.FareOwnerCarrierID);
            if (baggageRulesUri != null) {
                result.BaggageInfoLink = baggageRulesUri;
            }

            return result;
        }

        /**
         * @brief Get trip baggage model
         *
         * @param order Order
         *
         * @return trip baggage model
         */
        public TripBaggageModel GetBaggageInfo(OrderViewModel order) {
            if (order is null) {
                return null;
            }

            if (order.Air?.SectorsBest is null) {
                return null;
            }

            var tripBaggageModel = new TripBaggageModel();
            // AirItineraryBest is not null-checked here, unlike SectorsBest above.
            if (order.Air.AirItineraryBest.Passengers != null) {
                tripBaggageModel.PassengerCount = order.Air.AirItineraryBest.Passengers.Length;
            }

            tripBaggageModel.BaggageInfo = new List<TripBaggageInfo>();

            foreach (var leg in order.Air.AirItineraryBest.Legs) {
                var baggageInfo = new TripBaggageInfo();
                baggageInfo.FareOwnerCarrierID = leg.PrimaryFareOwnerID;
                baggageInfo.DepartureLocationId = leg.DepartureLocation?.LocationID ?? String.Empty;
                baggageInfo.ArrivalLocationId = leg.ArrivalLocation?.LocationID ?? String.Empty;

                var baggageRulesUri = _carrierUrisRepository.GetBaggageRulesUri(baggageInfo.FareOwnerCarrierID);
                baggageInfo.BaggageInfoLink = baggageRulesUri;

                // Allowance is reported only when every sector in the leg knows its baggage.
                // Otherwise the leg is added with its location data only.
                if (leg.Sectors.All(s => s.AllowedBaggageKnown)) {
                    // The leg shows its strictest sector. With sectors allowing 2 and 1 units, 1
                    // is reported, taken from the first sector holding that minimum. On an empty
                    // sector list, All is true and the minimum is 0, but no sector matches, so the
                    // fields stay at their defaults.
                    var minBaggageCount = leg.Sectors.DefaultIfEmpty()
                                             .Min(m => m == null ? 0 : m.BaggageAllowUnits);

                    var sector = leg.Sectors.FirstOrDefault(s => s.BaggageAllowUnits == minBaggageCount);
                    if (sector != null) {
                        baggageInfo.IsBaggageInfoAvailable = sector.AllowedBaggageKnown;
                        baggageInfo.Units = sector.BaggageAllowUnits;
                        baggageInfo.UnitsType = sector.BaggageAllowType;
                        baggageInfo.BaggageAllowTypeValue = sector.BaggageAllowTypeValue;
                        baggageInfo.IsPaidBaggageInfoAvailable = sector.IsAuxiliaryBaggageInfoAvailable;
                    }
                }

                tripBaggageModel.BaggageInfo.Add(baggageInfo);
            }

            return tripBaggageModel;
        }

        /**
         * @brief Get count schedule changes in all upcomings orders
         * @return count schedule changes
         */
        public int GetScheduleChangesCountInUpcomingTrips() {
            // The count is of upcoming orders that have any change, not of individual changes.
            // This matches the ±1 steps used elsewhere.
            return GetAllUpcomings()
                  .Count(ord => ord.IsAnyScheduleChangeInOrder());
        }

        /**
         * @brief Returns number of upcomings trips from API service
         *
         * @return number of upcomings trips
         */
        public async Task<int> GetUpcomingsCount() {
            try {
                var result = await _orderService.GetUpcomingsCount(RequestPriority.UserInitiated);

                return result.UpcomingTripsCount;
            } catch (Exception e) {
                _logger.Error("OrderManager.GetUpcomingsCount()", e.Message, e.InnerException);
                return 0;
            }
        }

        /**
         * @brief Process rebooking request
         *
         * @param rebookingWizard Rebooking wizard
         *
         * @return result of the call
         */
        public async Task<ScheduleChangeRebookingOutcome> ProcessRebookingRequest(
            IScheduleChangeRebookingWizard rebookingWizard) {
            var orderId = rebookingWizard.OrderId;
            var request = rebookingWizard.RebookingRequest;

            if (string.IsNullOrEmpty(orderId)) {
                throw new ArgumentNullException(nameof(orderId));
            }

            // An UNDEFINED rebooking type is rejected as if no request had been given.
            if (request is null || request.Type == RequestType.UNDEFINED) {
                throw new ArgumentNullException(nameof(request));
            }

            var outcome = await _orderService.HandleScheduleChangeRebookingRequest(orderId, request,
                                                  RequestPriority.UserInitiated)
                                             .ConfigureAwait(false);

            // The local copy is refreshed only when the service asks for it. The outcome is
            // returned either way.
            if (outcome.HasFlag(ScheduleChangeRebookingOutcome.ClientRefreshRequired)) {
                await UpdateOrderAndBadges(orderId)
                   .ConfigureAwait(false);
            }

            return outcome;
        }

        /**
         * @brief Mark order entity if update necessity rule is met
         *
         * @param orderEntity      Order to be marked as outdated
         * @param orderModel       Order's view model
         * @param departsIn        Rule check: how much time before departure mark is to be appilied
         * @param failedUpdateSpan Rule check: mark order as outdated if update failed for the span
         *
         * @return TRUE if order was marked as outdated or FALSE otherwise
         */
        private bool MarkAsOutdated(OrderEntity orderEntity, OrderViewModel orderModel,
                                    TimeSpan departsIn, TimeSpan failedUpdateSpan) {
            var sector = GetSectorByDeparture(orderModel, departsIn);

            // Both parts are needed: a sector must depart inside the window, and the last sync
            // must have failed or be older than failedUpdateSpan.
            if (sector != null && (orderEntity.UpdateResult == UpdateResult.Fail ||
                                   DateTime.UtcNow - orderEntity.UpdateDateUtc > failedUpdateSpan)) {
                orderModel.Air.IsOutdated = true;
                // The flagged sector is remembered so the UI can point at the trip that needs
                // refreshing. A later successful sync clears it.
                orderModel.Air.OutdatedSectorVirtualId = sector.SectorVirtualId;

                return true;
            }

            return false;
        }

        /**
         * @brief Get sector that departs in time span from parameter departsIn
         *
         * @param order Order to check for outdated sector
         * @param departsIn Rule check: how much time before departure mark is to be appilied
         *
         * @return sector or NULL
         */
        private OrderAirItinerarySectorViewModel GetSectorByDeparture(OrderViewModel order, TimeSpan departsIn) {
            // Cancelled or empty orders are never considered outdated.
            if (order.IsNullEverywhere() || OrderExtensions.IsOrderCancelled(order)) {
                return null;
            }

            var sectorToExpand = order.Air.SectorsBest
                                      .Where(sec => !sec.IsCancelled)
                                      .Select(sec => new { sec, departureIn = sec.DepartureIn })
                                      .Where(a => a.departureIn > TimeSpan.Zero && a.departureIn <= departsIn)
                                      .Select(a => a.sec)
                                      .OrderBy(s => s.DepartureDateBestUtc)
                                      .FirstOrDefault();

            return sectorToExpand;
        }

        /**
         * @brief Remove local entities if they aren't existing on server
         * @param apiItems Items from api
         * @param localItems Local orderModels
         */
        private void RemoveEntitiesIfNeeded(IEnumerable<OrderModel> apiItems,
                                            IEnumerable<OrderEntity> localItems) {
            // Any local id not present in the server batch is deleted.
            var idsToRemove = localItems.Select(lo => lo.OrderId)
                                        .Except(apiItems.Select(ro => ro.OrderId));
            var entitiesToRemove = localItems.Where(ent => idsToRemove.Contains(ent.OrderId))
                                             .ToArray();
            _orderRepository.Delete(entitiesToRemove);
        }

        /**
         * @brief Create OrderEntity from OrderModel
         * @param order OrderModel
         * @return OrderEntity OrderEntity
         */
        private static OrderEntity CreateEntityFromModel(OrderModel order) {
            // New rows start as a successful sync with no failures.
            var result = new OrderEntity {
                OrderId = order.OrderId,
                CreateDateUtc = DateTime.UtcNow,
                UpdateDateUtc = DateTime.UtcNow,
                UpdateResult = UpdateResult.Success
            };

            var orderViewModel = OrderViewModelMapper.Map(new OrderViewModel(), order);
            result.MapOrderSectorData(orderViewModel);

            result.Order = BaseEntity.Serialize(orderViewModel);
            return result;
        }

        /**
         * @brief Update OrderEntity with values from OrderModel
         * @param entity OrderEntity
         * @param order OrderModel
         */
        private static void UpdateEntityWithModel(OrderEntity entity, OrderModel order) {
            var viewModel = new OrderViewModel();
            // An existing row without a payload is mapped onto a fresh model, just like a new
            // order.
            if (!string.IsNullOrEmpty(entity.Order)) {
                viewModel = BaseEntity.Deserialize<OrderViewModel>(entity.Order);
            }

            var orderViewModel = OrderViewModelMapper.Map(viewModel, order);
            // The outdated mark is cleared on every successful bulk refresh, as in UpdateEntity.
            orderViewModel.Air.IsOutdated = false;
            orderViewModel.Air.OutdatedSectorVirtualId = string.Empty;

            entity.MapOrderSectorData(orderViewModel);
            entity.Order = BaseEntity.Serialize(orderViewModel);

            entity.UpdateDateUtc = DateTime.UtcNow;
            entity.FailUpdateCount = 0;
            entity.UpdateResult = UpdateResult.Success;
        }

        /**
         * @brief Diff between old and new badge count in specified updated order
         * @param updatedOrder Updated order
         * @param hadChange Did order have changes before the update
         * @return Diff between old and new badge count in specified updated order
         */
        private int DiffBadgeCountForOrder(OrderViewModel updatedOrder, bool hadChange) {
            // The badge counts orders, so a single order can only move it by −1, 0 or +1, whatever
            // number of changes it holds.
            var anyChangeInNew = updatedOrder.IsAnyScheduleChangeInOrder();

            if (hadChange && !anyChangeInNew) {
                return -1;
            }

            if (!hadChange && anyChangeInNew) {
                return 1;
            }

            return 0;
        }

        /**
         * @brief Force update order and update badge count.
         *  This method called automatically after receive result from rebooking process
         * @param orderId Order id to update
         */
        private async Task UpdateOrderAndBadges(string orderId) {
            try {
                // The single order is force-refreshed, and then the badge is fully recounted,
                // because the rebooking may have changed which trips are upcoming. Failures are
                // logged and not rethrown, so the outcome still reaches the caller.
                await _updateManager.ForceUpdate(UpdateType.Order, RequestPriority.UserInitiated,
                                        true, false, orderId)
                              .ConfigureAwait(false);

                _badgeManager.SetBadgeCount(BadgeType.ScheduleChange, GetScheduleChangesCountInUpcomingTrips());
            } catch (Exception e) {
                _logger.Error("UpdateOrderAndBadges", e.Message, e);
            }
        }

        /**
         * @brief Orders repository
         */
        private readonly IRepository<OrderEntity> _orderRepository;

        /**
         * @brief Urls of carrier
         */
        private readonly ICarrierUriRepository _carrierUrisRepository;

        /**
         * @brief Logger
         */
        private readonly ILogger _logger;

        /**
         * @brief Service for access orders
         */
        private readonly IOrderService _orderService;

        /**
         * @brief Badge manager
         */
        private readonly IBadgeManager _badgeManager;

        /**
         * @brief Update manager
         */
        private readonly IUpdateManager _updateManager;

        /**
         * @brief Manager for authentication
         */
        private readonly IAuthenticationManager _authManager;

        /**
         * @brief Get entity by orderId
         * @param orderId Id of order to get
         * @return Order entity with specified id or null if not found
         */
        private OrderEntity GetEntity(string orderId) {
            // Ids are matched ignoring case, so ids differing only by case resolve to the same
            // row.
            return _orderRepository.FirstOrDefault(m => string.Equals(m.OrderId, orderId,
                                                                StringComparison.OrdinalIgnoreCase));
        }

        /**
         * @brief Bool viewed for sector
         *
         * @param order Order of sector
         * @param sectorVirtualId Virtual Id of sector
         */
        private void MarkAsViewed(OrderViewModel order, string sectorVirtualId) {
            if (order is null) {
                return;
            }

            var sector = order.Air.SectorsBest.FirstOrDefault(p => p.SectorVirtualId
                                                                    .Equals(
                                                                         sectorVirtualId,
                                                                         StringComparison.OrdinalIgnoreCase));

            // A sector that is already viewed is left as it is, which avoids a needless database
            // write.
            if (sector is null || sector.IsViewed) {
                return;
            }
            sector.IsViewed = true;

            Update(order);
        }
    }
}
