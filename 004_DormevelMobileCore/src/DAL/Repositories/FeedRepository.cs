/*
 * Reads and prunes the feed table, where each feed item refers to a past search through a shared
 * signature. View-date counting and marking come from ViewableRepository. Every query here is
 * scoped to the current user through the base helpers, which throw ArgumentException when no user
 * id is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class FeedRepository : ViewableRepository<FeedItemEntity>, IFeedRepository
    {
        private readonly string PastSearchesTableName = nameof(AirPastSearchEntity);
        private readonly string SignatureFieldName = nameof(FeedItemEntity.Signature);
        private readonly string DatePostedFieldName = nameof(FeedItemEntity.FeedDatePosted);

        public FeedRepository(IDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        /// <summary>
        /// Pages the current user's feed newest first. Feed rows are inner-joined to past searches
        /// with the same signature and user, so a feed item without its search never appears, and
        /// items of type UNDEFINED are skipped. For offset 20 and count 10 it returns the 21st to
        /// 30th newest matching items.
        /// </summary>
        public List<FeedItemViewModel> GetRange(int offset, int count)
        {
            // Each row carries all past search columns plus the feed columns. The feed view date
            // and id are aliased to FeedViewDateUtc and FeedEntityId so they map onto
            // FeedItemViewModel without clashing with the past search's own ViewDateUtc and Id.
            var queryToGetFeed = $"SELECT PS.*,  AmountCurrent,  AmountPrevious,  {nameof(FeedItemEntity.FeedItemCurrency)},  " +
                                 $"{nameof(FeedItemEntity.FeedDatePosted)},  {nameof(FeedItemEntity.ItemType)},  " +
                                 $"{nameof(FeedItemEntity.PredictAdvice)},  {nameof(FeedItemEntity.AdviceType)},  {TableName}.{nameof(FeedItemEntity.ViewDateUtc)} {nameof(FeedItemViewModel.FeedViewDateUtc)},  " +
                                 $"{TableName}.{nameof(FeedItemEntity.Id)} {nameof(FeedItemViewModel.FeedEntityId)} " +
                                 $"FROM {TableName} JOIN {PastSearchesTableName} PS ON PS.{SignatureFieldName} = {TableName}.{SignatureFieldName} AND PS.UserId = {TableName}.UserId " +
                                 $"WHERE {TableName}.{nameof(FeedItemEntity.ItemType)} <> ? {AndUserId()} ORDER BY {DatePostedFieldName} DESC LIMIT ? OFFSET ?";

            // Arguments follow placeholder order: the excluded item type, then the LIMIT count,
            // then the OFFSET.
            var result = DatabaseManager.Connection.Query<FeedItemViewModel>(queryToGetFeed, AirFareFeedType.UNDEFINED, count, offset);
            return result;
        }

        public DateTime GetLastKnownDatePosted()
        {
            // The emptiness check counts every user's rows. Only when the whole table is empty
            // does it return default(DateTime), without needing a current user id.
            var repoCount = DatabaseManager.Connection.Table<FeedItemEntity>().Count();
            if (repoCount == 0) return new DateTime();

            // COALESCE keeps one result row even when the current user has no items while other
            // users do.
            var queryToGetFeed = $"SELECT COALESCE(MAX({DatePostedFieldName}), 0) " +
                                 $"FROM {TableName} " +
                                 $"{WhereUserId()}";

            var result = DatabaseManager.Connection
                .ExecuteScalar<DateTime>(queryToGetFeed);
            return result;
        }

        /// <summary>
        /// Deletes the current user's feed items whose signature matches no past search row and
        /// returns the deleted count. The subquery does not compare users, so a matching signature
        /// under any user keeps the item.
        /// </summary>
        public int RemoveItemsWithoutSearch()
        {
            var queryToRemoveWithout =
                $"DELETE FROM {TableName} " +
                $"WHERE NOT EXISTS (SELECT 1 FROM {PastSearchesTableName} WHERE {PastSearchesTableName}.{SignatureFieldName} = {TableName}.{SignatureFieldName}) {AndUserId()}";

            var result = DatabaseManager.Connection
                .Execute(queryToRemoveWithout);
            return result;
        }
    }
}
