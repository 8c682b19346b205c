/*
 * Decides whether to show the rate-this-app dialog and stores the user's answer. RateAppIfNeeded
 * reads one deposit record, found by the rate-app label, whose Data holds a serialized
 * RateAppModel. On first use it inserts that record. On later calls it checks the stored answer,
 * the record's timestamps and sector id, the trigger type and the latest landed sector from the
 * order manager before calling the caller's rate action. SaveRateDialogResult writes the chosen
 * answer into the same record, and any answer other than Later stops later prompts.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Models;
    using Dormevel.Mobile.Core.DAL.Entities;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using System;
    using System.Linq;

    public class RateAppManager : IRateAppManager
    {
        private const string Caller = nameof(RateAppManager);
        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly IOrderManager _orderManager;
        private readonly ILogger _logger;
        private readonly IInternetReachability _internetReachability;
        private readonly IOneShotActionManager _oneShotActionManager;

        public RateAppManager(ILogger logger, IRepository<DepositEntity> depositRepository, IOrderManager orderManager, IInternetReachability internetReachability, IOneShotActionManager oneShotActionManager)
        {
            this._logger = logger;
            this._depositRepository = depositRepository;
            this._orderManager = orderManager;
            this._internetReachability = internetReachability;
            this._oneShotActionManager = oneShotActionManager;
        }

        /// <summary>
        /// Returns true only when the rate action was reached, even if rateAction is null. Every
        /// other path returns false, including exceptions. Without internet it returns before
        /// touching storage, so no record is created.
        /// </summary>
        public bool RateAppIfNeeded(Action<RateAppModel> rateAction, RateDialogTriggerType triggerType = RateDialogTriggerType.LegLanded)
        {
            var methodName = $"{Caller}.{nameof(RateAppIfNeeded)}({triggerType})";
            _logger.Debug(methodName, "Start");
            if (!_internetReachability.HasInternetConnection)
            {
                return false;
            }

            try
            {
                var rateDeposit = _depositRepository.FirstOrDefault(rd => rd.Label.Equals(GlobalConstants.DepositLabel.RateAppInfoLabel));
                if (rateDeposit == null)
                {
                    _logger.Debug(methodName, "There is no previously saved data regarding last Rate App session");
                    // CreateDateUtc is set only here and later serves as a cutoff: a leg that
                    // landed before it never triggers the LegLanded prompt.
                    rateDeposit = new DepositEntity()
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        Label = GlobalConstants.DepositLabel.RateAppInfoLabel
                    };
                    var newRateModel = new RateAppModel()
                    {
                        Id = string.Empty,
                        SectorVirtualId = string.Empty,
                        RateDialogueResult = RateDialogOptionsEnum.Later
                    };
                    // On first use, review and day-before triggers prompt at once. They store
                    // empty ids with Later, so the user still counts as unanswered for later
                    // calls.
                    if (triggerType == RateDialogTriggerType.ReviewPassed ||
                        triggerType == RateDialogTriggerType.DayBeforeNotification)
                    {
                        InsertAndCall(rateAction, rateDeposit, newRateModel);
                        return true;
                    }

                    if (triggerType == RateDialogTriggerType.Performed2ndSearch)
                    {
                        // Without the search-results one-shot flag, this returns false and inserts
                        // nothing, so the next call still finds no record.
                        if (!_oneShotActionManager.GetIsDone(OneShotActionType.SearchResultsWasShownOnce))
                        {
                            _logger.Debug(methodName, "End. Second search was'nt performed yet.");
                            return false;
                        }

                        InsertAndCall(rateAction, rateDeposit, newRateModel);
                        return true;
                    }

                    // Any other trigger, LegLanded by default, prompts here only if the order
                    // manager reports a recently landed sector among upcoming orders. Its ids are
                    // stored so that sector cannot prompt again.
                    var recentLandedInfo = _orderManager.GetRecentLastLandedSectorInfo(onlyUpcomings: true);
                    if (recentLandedInfo != null)
                    {
                        newRateModel.Id = recentLandedInfo.Id;
                        newRateModel.SectorVirtualId = recentLandedInfo.SectorVirtualId;
                        newRateModel.RateDialogueResult = RateDialogOptionsEnum.Later;
                        rateDeposit.Data = BaseEntity.Serialize(newRateModel);
                        _depositRepository.Insert(rateDeposit);
                        _logger.Debug(methodName, $"End. User has at least 1 leg completed. Invoke Rate action. Id={newRateModel.Id}, SectorVirtualId={newRateModel.SectorVirtualId}");
                        rateAction?.Invoke(newRateModel);
                        return true;
                    }

                    // No qualifying leg yet, but the record is still inserted with empty ids so
                    // that CreateDateUtc marks from when new landings count.
                    rateDeposit.Data = BaseEntity.Serialize(newRateModel);
                    _depositRepository.Insert(rateDeposit);
                    _logger.Debug(methodName, "End. Any conditions to rate app wasn't met. Return");
                    return false;
                }
                
                var rateAppModel = BaseEntity.Deserialize<RateAppModel>(rateDeposit.Data);
                // A stored answer other than Later ends prompting for every trigger type.
                if (rateAppModel.RateDialogueResult != RateDialogOptionsEnum.Later)
                {
                    _logger.Debug(methodName, "End. App was already rated or 'Never' option was chosen");
                    return false;
                }

                // This limits how often the second-search trigger can prompt. UpdateDateUtc
                // changes only when a LegLanded prompt or SaveRateDialogResult updates the record.
                if (triggerType == RateDialogTriggerType.Performed2ndSearch && 
                    DateTime.UtcNow - rateDeposit.UpdateDateUtc < GlobalConstants.RateApp.TimeSinceLastRequestPriceNotIncreased)
                {
                    _logger.Debug(methodName, $"Less than {GlobalConstants.RateApp.TimeSinceLastRequestPriceNotIncreased.TotalDays} days passed since last rate request - return");
                    return false;
                }

                if (triggerType == RateDialogTriggerType.LegLanded)
                {
                    // onlyUpcomings false widens the search to all completed legs, unlike the
                    // first-use path.
                    var lastFlightInfo = _orderManager.GetRecentLastLandedSectorInfo(onlyUpcomings: false); //Take previously completed legs too
                    // Example: the record was created on day 1 and stores sector S. Leg S landing
                    // on day 5 is rejected as already prompted. Leg T landing on day 0 is rejected
                    // as older than the record. Leg T landing on day 5 passes.
                    if (lastFlightInfo == null ||
                        lastFlightInfo.ArrivalDateUtc < rateDeposit.CreateDateUtc ||
                        rateAppModel.SectorVirtualId == lastFlightInfo.SectorVirtualId)
                    {
                        //No new completed leg to launch rate dialog
                        _logger.Debug(methodName, $"End. The 'Later' option was chosen in previous session but there is no new completed leg to launch another one");
                        return false;
                    }
                    _logger.Debug(methodName, $"Save data for new Rate App session: Id={rateAppModel.Id}, SectorVirtualId={rateAppModel.SectorVirtualId}. Invoke Rate this App action");
                    // The new sector and a fresh UpdateDateUtc are saved before the prompt, so
                    // this sector cannot prompt again even if no dialog result is ever saved.
                    UpdateRateDialogResult(rateDeposit, lastFlightInfo, rateAppModel);
                }

                // Review and day-before triggers reach the invoke with no further check once the
                // stored answer is Later.
                if (triggerType == RateDialogTriggerType.Performed2ndSearch && !_oneShotActionManager.GetIsDone(OneShotActionType.SearchResultsWasShownOnce))
                {
                    _logger.Debug(methodName, "End. Second search was'nt performed yet.");
                    return false;
                }

                rateAction?.Invoke(rateAppModel);
                return true;
            }
            catch (Exception e)
            {
                // Errors from storage, serialization or the rate action itself are logged and
                // swallowed, and the method returns false.
                _logger.Error(methodName, e.Message, e);
            }
            _logger.Debug(methodName, "End");
            return false;
        }

        /// <summary>
        /// Uses Update rather than Insert, so the record must already exist; callers pass the one
        /// just read.
        /// </summary>
        private void UpdateRateDialogResult(DepositEntity rateDeposit, RecentLandedSectorInfoModel lastLandedSector, RateAppModel rateModel)
        {
            rateModel.Id = lastLandedSector.Id;
            rateModel.SectorVirtualId = lastLandedSector.SectorVirtualId;
            rateDeposit.Data = BaseEntity.Serialize(rateModel);
            rateDeposit.UpdateDateUtc = DateTime.UtcNow;
            _depositRepository.Update(rateDeposit);
        }

        /// <summary>
        /// A null result is ignored. Otherwise the whole model overwrites any earlier value, and
        /// the record is inserted if RateAppIfNeeded never created it.
        /// </summary>
        public void SaveRateDialogResult(RateAppModel dialogResult)
        {
            if (dialogResult == null)
            {
                return;
            }
            const string methodName = "RateAppManager.SaveRateDialogResult()";
            _logger.Debug(methodName, "Start");
            try
            {
               var rateDeposit = _depositRepository.FirstOrDefault(rd => rd.Label.Equals(GlobalConstants.DepositLabel.RateAppInfoLabel));
                if (rateDeposit == null)
                {
                    rateDeposit = new DepositEntity()
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        UpdateDateUtc = DateTime.UtcNow,
                        Label = GlobalConstants.DepositLabel.RateAppInfoLabel,
                        Data = BaseEntity.Serialize(dialogResult)
                    };
                    _depositRepository.Insert(rateDeposit);
                    _logger.Debug(methodName, "New rate app deposit entity was inserted");
                    return;
                }

                rateDeposit.Data = BaseEntity.Serialize(dialogResult);
                rateDeposit.UpdateDateUtc = DateTime.UtcNow;
                _depositRepository.Update(rateDeposit);
                _logger.Debug(methodName, "Rate app deposit entity was updated");
            } catch(Exception e)
            {
                _logger.Error(methodName, e.Message);
            }
            _logger.Debug(methodName, "End");
        }

        /// <summary>
        /// Shared first-use path: saves the model, then invokes the action with that same instance.
        /// </summary>
        private void InsertAndCall(Action<RateAppModel> rateAction, DepositEntity rateDeposit, RateAppModel rateAppModel)
        {
            rateDeposit.Data = BaseEntity.Serialize(rateAppModel);
            _depositRepository.Insert(rateDeposit);
            rateAction?.Invoke(rateAppModel);
        }
    }
}
