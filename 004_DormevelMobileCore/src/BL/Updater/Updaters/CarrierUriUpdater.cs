/*
 * Keeps a local copy of carrier baggage URIs in step with the server on a fixed interval.
 * GetUpdateParams reads a deposit row found by a fixed label to decide whether an update is due,
 * and passes the last stored hash to ProceedUpdateWithParams. ProceedUpdateWithParams sends that
 * hash to the URI service and replaces the whole stored list when models come back. It then writes
 * the outcome, the fail count and the new hash into that same row. Each call ends by passing a
 * finished event to RaiseUpdateFinished, and GetCarrierDeposit builds the row when it does not
 * exist yet.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public class CarrierUriUpdater : BaseUpdater
    {
        #region Constants

        /// <summary>
        /// Method Caller
        /// </summary>
        protected override string Caller => nameof(CarrierUriUpdater);

        #endregion Constants


        #region .  Variables  .
        private IUriService _uriService;
        private IRepository<DepositEntity> _depositRepository;        
        private ICarrierUriRepository _carrierUriRepository;
        #endregion .  Variables  .


        #region .  Construction  .

        public CarrierUriUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IUriService uriService,
            IRepository<DepositEntity> depositRepository,
            ICarrierUriRepository carrierUriRepository,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _uriService = uriService;
            _depositRepository = depositRepository;
            _carrierUriRepository = carrierUriRepository;
        }

        #endregion .  Construction  .



        #region .  Common Methods  .

        protected override BaseUpdateItem GetUpdateParams()
        {
            string methodName = Caller + ".GetUpdateParams()";

            // The label match ignores case, and the same lookup is repeated in the finally block
            // of ProceedUpdateWithParams.
            DepositEntity deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.CarrierUrisUpdatingLabel, StringComparison.OrdinalIgnoreCase));

            // On first run the row is inserted with only CreateDateUtc, Label and an empty Data
            // set, and an item without a hash is returned, asking for an update at once.
            if (deposit == null) // first launch
            {
                deposit = GetCarrierDeposit();
                _depositRepository.Insert(deposit);
                return new CarrierUrisUpdateItem();
            }

            // A failed run back-dates UpdateDateUtc by one interval and raises FailUpdateCount, so
            // the next check passes this test, takes the reset branch and returns null. E.g. a
            // failure at T stores T - interval, and a check at T+1s resets the stamp to T+1s. The
            // retry then waits a full interval after that.
            if (DateTime.UtcNow - deposit.UpdateDateUtc > GlobalConstants.Update.CarrierUrisUpdateInterval)
            {
                if (deposit.FailUpdateCount > 0)
                {
                    Logger.Debug(methodName, "Reset FailUpdateCount");
                    deposit.UpdateDateUtc = DateTime.UtcNow;
                    deposit.FailUpdateCount = 0;
                    _depositRepository.Update(deposit);
                    return null;
                }
                else
                {
                    Logger.Debug(methodName, "Going to update carrier uris");
                    // An empty or non-numeric Data makes TryParse leave hash at 0, and that 0 is
                    // still sent.
                    int.TryParse(deposit.Data, out int hash);
                    return new CarrierUrisUpdateItem(hash);
                }
            }
            else
            {
                return null;
            }
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem item, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            // IsSuccess turns true only on a non-empty answer or on the hash-equal exception; an
            // answer without models is recorded as a failure.
            var result = new UpdateFinishedEventArgs(false, UpdateType.CarrierUris, null);

            // A null item has no RaiseEvents, so the finished event is always raised for it.
            if (item == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            if ((item as CarrierUrisUpdateItem) == null)
            {
                RaiseUpdateFinished(item.RaiseEvents, result);
                return;
            }

            Logger.Debug(methodName, "Start Update");
            RaiseUpdateStarted(item.RaiseEvents, new UpdateStartedEventArgs(UpdateType.CarrierUris));

            // Starts as the sent hash, so the deposit keeps it unless a new list is stored.
            int? hash = ((CarrierUrisUpdateItem)item).HashCode;

            try
            {
                var request = new CarrierUrisRequest
                {
                    Hash = ((CarrierUrisUpdateItem)item).HashCode,
                    IncludeProps = false,
                    ResourceType = BRIRIBEX.Carriers.Models.Enums.CarrierUriResourceType.BaggageGeneralUri
                };


                // The request always uses Background priority rather than the priority argument.
                var responseCarriers = await _uriService.LoadCarrierUris(RequestPriority.Background, request);


                if (responseCarriers != null && responseCarriers.CarrierUriModels != null && responseCarriers.CarrierUriModels.Any())
                {
                    var carrierUriEntities = responseCarriers.CarrierUriModels.Select(c => new CarrierUriEntity(c)).ToArray();
                    // All stored URIs are deleted before the new set is inserted, so only the
                    // latest answer remains.
                    _carrierUriRepository.Delete();
                    _carrierUriRepository.Insert(carrierUriEntities);
                    hash = responseCarriers.Hash;
                    result.IsSuccess = true;
                    Logger.Info(methodName, "Carrier uris list successfully downloaded");
                }


            }
            catch (DormevelCarrierUrisHashEqualException ex)
            {
                // This exception is treated as success: the stored list is kept and the sent hash
                // is written back.
                Logger.Info(methodName, ex.Message);
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                // The rethrow takes effect only after the finally block has saved the failure and
                // raised the finished event.
                Logger.Error(methodName, ex.Message, ex);
                result.IsSuccess = false;
                throw;
            }
            finally
            {
                DepositEntity deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.CarrierUrisUpdatingLabel, StringComparison.OrdinalIgnoreCase));

                var isNew = false;

                // The row is read again here and built if missing, so it is inserted or updated
                // below to match.
                if (deposit == null)
                {
                    deposit = GetCarrierDeposit();
                    isNew = true;
                }

                deposit.UpdateDateUtc = result.IsSuccess ? DateTime.UtcNow : DateTime.UtcNow.Add(-GlobalConstants.Update.CarrierUrisUpdateInterval);
                deposit.FailUpdateCount = result.IsSuccess ? 0 : deposit.FailUpdateCount + 1;
                deposit.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;
                // A null hash is stored as an empty string, which GetUpdateParams later parses to
                // 0.
                deposit.Data = hash.HasValue ? hash.Value.ToString() : string.Empty;

                if (isNew)
                {
                    _depositRepository.Insert(deposit);
                }
                else
                {
                    _depositRepository.Update(deposit);
                }

                RaiseUpdateFinished(item.RaiseEvents, result);
            }
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Forced requests produce no item; given null, ProceedUpdateWithParams only raises a
            // finished event with a failed result.
            return null;
        }

        #endregion .  Common Methods  .


        #region .  Specific Methods  .

        /// <summary>
        /// Builds an unsaved row; UpdateDateUtc and FailUpdateCount keep their defaults, and
        /// callers insert it.
        /// </summary>
        private DepositEntity GetCarrierDeposit()
        {
            DepositEntity deposit = new DepositEntity();

            deposit.CreateDateUtc = DateTime.UtcNow;
            deposit.Label = GlobalConstants.DepositLabel.CarrierUrisUpdatingLabel;
            deposit.Data = string.Empty;

            return deposit;
        }

        #endregion .  Specific Methods  .
    }
}
