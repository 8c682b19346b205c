/*
 * Keeps a most-recent list of locations in RecentLocationEntity rows, ordered by their posting
 * time. Unlike the repositories built on BaseUserQueryRepository, its queries do not filter by
 * user, so they act on every row in the table. Callers look up a row by key, insert it or refresh
 * its date, read the newest rows, and trim the table to a size limit.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public sealed class RecentLocationRepository : IRecentLocationRepository
    {
        private const string Caller = nameof(RecentLocationRepository);
        private const string IdField = nameof(RecentLocationEntity.Id);
        private const string DatePostedUtcField = nameof(RecentLocationEntity.DatePostedUtc);
        private const string LocationKeyField = nameof(RecentLocationEntity.LocationKey);
        private const string TableName = nameof(RecentLocationEntity);

        private readonly ILogger _logger;
        private readonly IDatabaseManager _dbManager;

        public RecentLocationRepository(IDatabaseManager databaseManager, ILogger logger)
        {
            _dbManager = databaseManager;
            _logger = logger;
        }

        public RecentLocationEntity GetEntity(string locationKey)
        {
            // Matches the key with ordinal, case-sensitive string.Equals and returns null when no
            // row has it.
            return _dbManager.FirstOrDefault<RecentLocationEntity>(l => string.Equals(l.LocationKey, locationKey));
        }

        public long Insert(RecentLocationEntity item)
        {
            return _dbManager.Insert(item);
        }

        /// <summary>
        /// Changes the date of every row with this key regardless of user; the unique LocationKey
        /// index means at most one row matches, and an unknown key changes nothing.
        /// </summary>
        public void UpdateDatePosted(string locationKey, DateTime datePostedUtc)
        {
            var query = $"UPDATE {TableName} SET {DatePostedUtcField} = ? WHERE {LocationKeyField} = ?";
            _dbManager.Connection.Execute(query, datePostedUtc, locationKey);
        }

        /// <summary>
        /// Returns up to limit rows, newest DatePostedUtc first.
        /// </summary>
        public List<RecentLocationEntity> GetTopRecentLocations(int limit)
        {
            var query = $"SELECT * FROM {TableName} ORDER BY {DatePostedUtcField} DESC LIMIT ?";
            var result = _dbManager.Connection.Query<RecentLocationEntity>(query, limit);
            return result;
        }

        /// <summary>
        /// Keeps the limit newest rows by DatePostedUtc and deletes the rest: with 8 rows and limit
        /// 5, the 3 oldest go. A limit of 0 empties the table; a negative limit, which SQLite
        /// treats as no limit, deletes nothing.
        /// </summary>
        public void DeleteUntilLimit(int limit)
        {
            var query = $"DELETE FROM {TableName} WHERE {IdField} NOT IN " +
                        $"(SELECT {IdField} FROM {TableName} ORDER BY {DatePostedUtcField} DESC LIMIT ?)";
            var result = _dbManager.Connection.Execute(query, limit);
        }
    }
}
