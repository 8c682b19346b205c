/*
 * Queries and prunes the current user's past air searches. Lookups are by signature and departure
 * time, and suggestion lists can be filtered by origin or destination key and ranked by posting
 * dates. Location keys are compared without their first two characters, on both the column side
 * (substr from 3) and the argument side (Substring(2)). Most queries scope to the current user via
 * the base helpers, which throw when no user id is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class PastSearchRepository : ViewableRepository<AirPastSearchEntity>, IAirPastSearchRepository
    {
        private const string IdField = nameof(AirPastSearchEntity.Id);
        private const string OffsetPosted = nameof(AirPastSearchEntity.OffsetPosted);
        private const string IsTrackableField = nameof(AirPastSearchEntity.IsTrackable);
        private const string DatePosted = nameof(AirPastSearchEntity.DatePosted);
        private const string ViewDateUtc = nameof(AirPastSearchEntity.ViewDateUtc);
        private const string OffsetAmount = nameof(AirPastSearchEntity.OffsetAmount);
        private const string FeedTable = nameof(FeedItemEntity);
        private const string Signature = nameof(AirPastSearchEntity.Signature);
        private const string FeedCurrentPrice = nameof(FeedItemEntity.AmountCurrent);
        private const string FeedUpdateDate = nameof(FeedItemEntity.FeedDatePosted);
        private const string DepartureLocationKey = nameof(AirPastSearchEntity.DepartureLocationKey);
        /// <summary>
        /// SQLite's substr is 1-based, so substr(...,3) starts at the third character, matching the
        /// Substring(2) applied to the argument; e.g. ABXYZ is compared as XYZ.
        /// </summary>
        private const string AndDepratureKey = " AND substr(" + DepartureLocationKey + ",3) == ?";
        private const string ArrivalLocationKey = nameof(AirPastSearchEntity.ArrivalLocationKey);
        private const string AndArrivalKey = " AND substr(" + ArrivalLocationKey + ",3) == ?";
        /// <summary>
        /// Excludes rows whose TripType is 2. It is built with string.Format at runtime, so it is a
        /// readonly field rather than a const.
        /// </summary>
        private readonly string AndNotMulticity = string.Format(" AND {0} <> {1}", nameof(AirPastSearchEntity.TripType), 2);

        public PastSearchRepository(IDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public DateTime GetLastKnownDatePosted()
        {
            // As in FeedRepository, a table empty across all users returns default(DateTime)
            // before WhereUserId can throw for a missing user id.
            var repoCount = DatabaseManager.Connection.Table<AirPastSearchEntity>().Count();
            if (repoCount == 0) return new DateTime();

            var selectQuery = $"SELECT COALESCE(MAX({DatePosted}), 0) " +
                              $"FROM {TableName} " +
                              $"{WhereUserId()}";

            var result = DatabaseManager.Connection
                .ExecuteScalar<DateTime>(selectQuery);
            return result;
        }

        public bool IsSignatureExists(string signature)
        {
            // Null or empty returns false without querying and without requiring a current user
            // id.
            if (string.IsNullOrEmpty(signature)) return false;
            var queryForSearchBySignature = $"SELECT COUNT(1) " +
                                            $"FROM {TableName} " +
                                            $"WHERE {nameof(AirPastSearchEntity.Signature)} = ? {AndUserId()} " +
                                            $"LIMIT 1";

            // COUNT always yields one row, so the scalar reads as true for any nonzero count.
            var result = DatabaseManager.Connection
                .ExecuteScalar<bool>(queryForSearchBySignature, signature);
            return result;
        }

        /// <summary>
        /// Deletes the current user's searches whose departure ticks are strictly earlier than
        /// sinceDateUtc, or than the current UTC time when it is null. Returns how many rows were
        /// removed.
        /// </summary>
        public int RemoveDeparturedPastSearches(DateTime? sinceDateUtc)
        {
            var queryForSearchBySignature = $"DELETE FROM {TableName} " +
                                            $"WHERE {nameof(AirPastSearchEntity.DepartureDateUtcTicks)} < ? {AndUserId()}";

            var result = DatabaseManager.Connection.Execute(queryForSearchBySignature,
                sinceDateUtc?.Ticks ?? DateTime.UtcNow.Ticks);
            return result;
        }

        public List<AirPastSearchEntity> GetTopPastSearches(int count)
        {
            // Ranks by OffsetPosted when it is nonzero and falls back to DatePosted when it is 0.
            // A row with OffsetPosted 0 and DatePosted 100 ranks by 100, so it sorts below a row
            // with OffsetPosted 150.
            var query = string.Format("SELECT * FROM {0} {1} ORDER BY CASE {2} " +
                                      "WHEN 0 THEN {3} " +
                                      "ELSE {2} " +
                                      "END DESC LIMIT ?",
                TableName, WhereUserId(), OffsetPosted, DatePosted);

            return DatabaseManager.Connection.Query<AirPastSearchEntity>(query, count);
        }

        public List<PastSearchItemViewModel> GetSuggestionsByDestination(string destinationLocationKey, int count,
            bool excludeMulticity = true)
        {
            // Trimming first means a whitespace-only key turns the filter off. A key of one
            // non-blank character passes the filter check but makes Substring(2) throw
            // ArgumentOutOfRangeException.
            if (destinationLocationKey != null) destinationLocationKey = destinationLocationKey.Trim();

            var useFilter = !string.IsNullOrEmpty(destinationLocationKey);
            // Ranks each row by the larger of OffsetPosted (null read as 0) and DatePosted.
            // GetTopPastSearches instead prefers any nonzero OffsetPosted even when it is smaller.
            // Placeholders are the optional arrival key, then the count.
            var query = string.Format("SELECT * FROM {0} {1}{2}{3} ORDER BY CASE " +
                                      "coalesce({4},0) > {5} WHEN 1 THEN {4} " +
                                      "ELSE {5} " +
                                      "END DESC LIMIT ?",
                TableName, WhereUserId(), excludeMulticity ? AndNotMulticity : string.Empty,
                useFilter ? AndArrivalKey : string.Empty,
                OffsetPosted, DatePosted);

            // The key drops its first two characters to line up with substr(ArrivalLocationKey,3).
            if (useFilter)
                return DatabaseManager.Connection.Query<PastSearchItemViewModel>(query,
                    destinationLocationKey.Substring(2), count);

            return DatabaseManager.Connection.Query<PastSearchItemViewModel>(query, count);
        }

        /// <summary>
        /// Mirror of GetSuggestionsByDestination that filters on DepartureLocationKey instead; the
        /// same trimming, two-character skip, multi-city exclusion and ranking apply.
        /// </summary>
        public List<PastSearchItemViewModel> GetSuggestionsByOriginLocation(string originLocationKey, int count,
            bool excludeMulticity = true)
        {
            if (originLocationKey != null) originLocationKey = originLocationKey.Trim();

            var useFilter = !string.IsNullOrEmpty(originLocationKey);
            var query = string.Format("SELECT * FROM {0} {1}{2}{3} ORDER BY CASE " +
                                      "coalesce({4},0) > {5} WHEN 1 THEN {4} " +
                                      "ELSE {5} " +
                                      "END DESC LIMIT ?",
                TableName, WhereUserId(), excludeMulticity ? AndNotMulticity : string.Empty,
                useFilter ? AndDepratureKey : string.Empty,
                OffsetPosted, DatePosted);

            if (useFilter)
                return DatabaseManager.Connection.Query<PastSearchItemViewModel>(query,
                    originLocationKey.Substring(2), count);

            return DatabaseManager.Connection.Query<PastSearchItemViewModel>(query, count);
        }

        /// <summary>
        /// Counts the current user's searches whose IsTrackable equals isStarred: true counts
        /// starred rows, false counts unstarred ones.
        /// </summary>
        public int GetStarredUnstarredCount(bool isStarred)
        {
            var query = string.Format("SELECT count(*) FROM {0} WHERE {1} =? {2}", TableName,
                IsTrackableField, AndUserId());

            var result = DatabaseManager.Connection.ExecuteScalar<int>(query, isStarred);
            return result;
        }
    }
}
