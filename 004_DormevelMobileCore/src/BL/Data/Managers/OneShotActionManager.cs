/*
 * Records which one-time actions have run. Each record holds an action type and the version that
 * was current for that type when it was saved. A record counts as done only while its version
 * still matches the current version for the type, so a new version makes the action due again.
 * Migrate uses the same mechanism to guard its one-time rewrite of UserId on every stored record.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class OneShotActionManager : IOneShotActionManager
    {
        private readonly ILogger _logger;
        private readonly IRepository<OneShotActionEntity> _repository;

        private string _caller => nameof(OneShotActionManager);

        public OneShotActionManager(IRepository<OneShotActionEntity> repository, ILogger logger)
        {
            _repository = repository;
            _logger = logger;
        }

        public bool GetIsDone(OneShotActionType actionType)
        {
            // Starts as true, so a repository failure reports the action as done and it is skipped
            // rather than repeated.
            bool result = true;

            try
            {
                result = _repository.Any(act => act.Type == actionType && act.Version == OneShotActionUtils.GetCurrentVersion(actionType));
            }
            catch (Exception ex)
            {
                _logger?.Error(_caller, $"GetIsDone({actionType}) {ex.Message}", ex);
            }

            return result;
        }

        public void SetActionAsDone(OneShotActionType actionType)
        {
            try
            {
                // Prevents duplicate rows. If the lookup fails it returns true, so nothing is
                // inserted.
                if (!GetIsDone(actionType))
                {
                    OneShotActionEntity oneShotEntity = new OneShotActionEntity
                    {
                        Type = actionType,
                        Version = actionType.GetCurrentVersion()
                    };
                    _repository.Insert(oneShotEntity);
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(_caller, $"SetActionAsDone({actionType}) {ex.Message}", ex);
            }
        }

        public void Migrate ()
        {
            // The UPDATE below has no catch. If it throws, the marker is not recorded and the
            // migration runs again on the next call.
            if (GetIsDone(OneShotActionType.OneShotMigratedToUserless))
            {
                return;
            }
            IDatabaseManager dbManager = App.IoCContainer.Resolve<IDatabaseManager>();
            var queryUpdateAction = "UPDATE OneShotActionEntity SET UserId = ?";
            // Sets UserId on every row in the table, for all action types.
            dbManager.Connection.Execute(queryUpdateAction, GlobalConstants.Database.UserlessEntityUserID);
            SetActionAsDone(OneShotActionType.OneShotMigratedToUserless);
        }
    }
}
