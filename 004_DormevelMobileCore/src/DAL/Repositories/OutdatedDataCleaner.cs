/*
 * Deletes expired rows from an IMortalEntity table: the current user's rows whose TimeToDie is at
 * or before the current UTC time. A row expiring exactly now is therefore removed.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class OutdatedDataCleaner<T> : BaseUserQueryRepository<T>, IOutdatedDataCleaner<T>
        where T : class, IEntity, IMortalEntity, new()
    {
        private readonly ILogger _logger;
        private readonly string _timeToDieFieldName = nameof(IMortalEntity.TimeToDie);

        public OutdatedDataCleaner(ILogger logger, IDatabaseManager databaseManager) : base(databaseManager)
        {
            _logger = logger;
        }

        public void ClearOutdatedData()
        {
            // The query is built outside the try block, so a missing user id makes AndUserId throw
            // to the caller instead of being logged.
            var queryToClear =
                $"DELETE FROM {TableName} " +
                $"WHERE {_timeToDieFieldName} <= ? {AndUserId()}";

            try
            {
                DatabaseManager.Connection.Execute(queryToClear, DateTime.UtcNow);
            }
            catch (Exception e)
            {
                // Database errors are logged and swallowed; the caller gets no signal that expired
                // rows may remain.
                _logger.Error(this, e.Message, e);
            }
        }
    }
}
