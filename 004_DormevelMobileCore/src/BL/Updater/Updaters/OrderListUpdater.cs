/*
 * Keeps the local order list in step with the order service, either by syncing order ids or by
 * loading full order models in bulk. GetUpdateParams decides from a labelled deposit row whether a
 * scheduled sync is due, and GetForceUpdateParams reads two optional boolean flags for loading
 * models and past orders. ProceedUpdateWithParams runs SyncOrderIds or UpdateOrderModels and logs
 * and absorbs any exception. It then stamps the deposit row with the outcome and raises the
 * finished event. GetStatus exposes that same row as a loading status.
 */
using System;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Model;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class OrderListUpdater : BaseUpdater, ILoadingStatus
    {
        /// <inheritdoc />
        /// <summary>
        /// Method Caller
        /// </summary>
        protected override string Caller => nameof(OrderListUpdater);


        #region .  Variables  .

        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly IRepository<OrderEntity> _orderRepository;

        private readonly IOrderManager _orderManager;
        private readonly IOrderService _orderService;

        #endregion .  Variables  .


        #region .  Construction  .
        public OrderListUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IRepository<DepositEntity> depositRepository,
            IRepository<OrderEntity> orderRepository,
            IOrderManager orderManager,
            IOrderService orderService,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _depositRepository = depositRepository;
            _orderRepository = orderRepository;
            _orderManager = orderManager;
            _orderService = orderService;
        }

        #endregion .  Construction  .


        #region .  Common Methods  .
        /// <inheritdoc />
        protected override BaseUpdateItem GetUpdateParams()
        {
            string methodName = Caller + ".GetUpdateParams()";

            try
            {
                Logger.Debug(methodName, "Check Order List");
                // The row is not created here; ProceedUpdateWithParams inserts it after the first
                // run.
                var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.OrderListEntityLabel, StringComparison.OrdinalIgnoreCase));
                if (deposit == null)
                {
                    Logger.Debug(methodName, "Considering first launch Order List need to be Updated");
                    return new OrderListUpdateItem(false);
                }

                if (DateTime.UtcNow - deposit.UpdateDateUtc > GlobalConstants.Update.OrderListUpdateInterval)
                {
                    // After a failure the row is back-dated by one interval with a non-zero count,
                    // so the next check lands here, resets the count and date, and returns null.
                    // The following attempt comes one full interval later.
                    if (deposit.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        deposit.UpdateDateUtc = DateTime.UtcNow;
                        deposit.FailUpdateCount = 0;
                        _depositRepository.Update(deposit);
                    }
                    else
                    {
                        Logger.Debug(methodName, "Order List Need to Update");
                        return new OrderListUpdateItem(false);
                    }

                }
                Logger.Debug(nameof(OrderListUpdater) + ".GetBackgroundUpdateParams()", "Order List is Up to Date");
                return null;
            }
            catch (Exception ex)
            {
                // Storage errors are logged and treated as up to date.
                Logger.Error(nameof(OrderListUpdater) + ".GetBackgroundUpdateParams()", ex.Message, ex);
                return null;
            }
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Each flag is read from its position only when present, so null or empty args give
            // (false, false) and { true } gives (true, false). A non-bool element throws
            // InvalidCastException.
            var isLoadModels = args != null && (args.Length > 0) && (bool)args[0];
            var isLoadPastOrders = args != null && (args.Length > 1) && (bool)args[1];

            return new OrderListUpdateItem(isLoadModels, isLoadPastOrders);
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            var result = new OrderListUpdateFinishedEventArgs(false);
            Logger.Debug(methodName, "Start Update Order List");

            // A null updateParams has no RaiseEvents flag, so the finished event is raised
            // directly with a failed result.
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            if (!(updateParams is OrderListUpdateItem))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            RaiseUpdateStarted(updateParams.RaiseEvents, new OrderListUpdateStartedEventArgs());

            try
            {
                // IsLoadModels selects a bulk model load, with or without past orders; otherwise
                // only the id list is synchronised.
                var item = (OrderListUpdateItem)updateParams;

                if (item.IsLoadModels)
                {
                    Logger.Info(methodName, "Update Order Models");
                    result.IsSuccess = await UpdateOrderModels(item.IsLoadPastOrders, priority);
                }
                else
                {
                    Logger.Info(methodName, "Sync Order IDs");
                    result.IsSuccess = await SyncOrderIds(priority);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                // The exception is not rethrown: it travels in the finished event args, and the
                // run is recorded as a failure.
                result = new OrderListUpdateFinishedEventArgs(false, ex);
            }
            finally
            {
                var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.OrderListEntityLabel, StringComparison.OrdinalIgnoreCase));

                var isExist = deposit != null;

                if (!isExist)
                {
                    // GetNewUpdaterDeposit builds the row with the order list label, and it is
                    // inserted rather than updated below.
                    deposit = GetNewUpdaterDeposit(GlobalConstants.DepositLabel.OrderListEntityLabel);
                }

                // Failure stamps one interval in the past; e.g. a failure at T stores T -
                // OrderListUpdateInterval, which makes the next GetUpdateParams call take the
                // reset branch.
                deposit.UpdateDateUtc = result.IsSuccess ? DateTime.UtcNow : DateTime.UtcNow.Add(-GlobalConstants.Update.OrderListUpdateInterval);
                deposit.FailUpdateCount = result.IsSuccess ? 0 : deposit.FailUpdateCount + 1;
                deposit.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;

                if (isExist)
                {
                    Logger.Debug(methodName, "Update Order List Entity");
                    _depositRepository.Update(deposit);
                }
                else
                {
                    Logger.Debug(methodName, "Insert Order List Entity");
                    _depositRepository.Insert(deposit);
                }

                RaiseUpdateFinished(updateParams.RaiseEvents, result);
            }
        }
        #endregion .  Common Methods  .

        /// <summary>
        /// Reads the same deposit row with a case-sensitive label match and lets GetLoadingStatus
        /// interpret it; the row may be null before the first run.
        /// </summary>
        public LoadingStatus GetStatus()
        {
            var deposit = _depositRepository.FirstOrDefault(p => p.Label.Equals(GlobalConstants.DepositLabel.OrderListEntityLabel));
            
            return GetLoadingStatus(deposit);
        }

        #region .  Specific Methods  .
        private async Task<bool> UpdateOrderModels(bool isLoadPastOrders, RequestPriority priority)
        {
            // For past orders a batch request that asks for them is sent; otherwise the plain
            // overload is called.
            var models = isLoadPastOrders
                ? await _orderService.GetOrderModels(priority, new BatchRequest { IncludePastOrders = isLoadPastOrders })
                : await _orderService.GetOrderModels(priority);

            // Success needs both a non-null answer and a true result from BulkUpdateEntities; with
            // a null answer the manager is not called.
            return  (models != null && _orderManager.BulkUpdateEntities(models, isLoadPastOrders));
        }

        /// <summary>
        /// Brings the local order rows in line with the server's id list. Local ids missing
        /// remotely are deleted, and remote ids missing locally are inserted as bare rows. E.g.
        /// local {A, B} and remote {B, C} delete A and insert C.
        /// </summary>
        private async Task<bool> SyncOrderIds(RequestPriority priority)
        {
            var orderIds = await _orderService.GetOrderIds(priority);
            var orderIdArray = orderIds as string[] ?? orderIds.ToArray();
            var localIdArray = _orderRepository.All().Select(m => m.OrderId).ToArray();

            // Except compares ids case-sensitively and drops duplicates, while the delete lookup
            // below ignores case and removes only the first matching row.
            var localExceptRemote = localIdArray.Except(orderIdArray).ToArray();
            foreach (var idForDelete in localExceptRemote)
            {
                var entityForDelete = _orderRepository.FirstOrDefault(m => string.Equals(m.OrderId, idForDelete, StringComparison.CurrentCultureIgnoreCase));
                if (entityForDelete != null)
                {
                    _orderRepository.Delete(entityForDelete.Id);
                }
            }

            var remoteExceptLocal = orderIdArray.Except(localIdArray).ToArray();
            foreach (var idForInsert in remoteExceptLocal)
            {
                // New rows carry only the OrderId, with UpdateDateUtc set to DateTime.MinValue.
                var newEntity = new OrderEntity()
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.MinValue,
                    OrderId = idForInsert
                };

                _orderRepository.Insert(newEntity);
            }

            // Returns true whenever the loops finish; a service or storage error surfaces as an
            // exception instead.
            return true;
        }
        #endregion .  Specific Methods  .
    }
}
