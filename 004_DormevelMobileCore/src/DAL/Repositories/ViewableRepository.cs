/*
 * Adds view tracking to repositories whose entities carry ViewDateUtc, stored as a tick count
 * where 0 means never viewed. Both queries cover only the current user's rows and throw
 * ArgumentException when no user id is available.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class ViewableRepository<T> : Repository<T>, IViewableRepository<T>
        where T : class, IEntity, IViewDateContaining, new()
    {
        private const string ViewDateUtc = nameof(IViewDateContaining.ViewDateUtc);

        public ViewableRepository(IDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        /// <summary>
        /// Counts the current user's rows still at 0 ticks.
        /// </summary>
        public int GetNotViewedItemsCount()
        {
            var query = $"SELECT COUNT(*) FROM {TableName} WHERE {ViewDateUtc} == ? {AndUserId()}";
            var result = DatabaseManager.Connection.ExecuteScalar<int>(query, 0);
            return result;
        }

        /// <summary>
        /// Only rows still at 0 are stamped, so items viewed earlier keep their first view date.
        /// Passing default(DateTime), whose Ticks is 0, leaves the rows counted as unviewed.
        /// </summary>
        public void SetAllViewed(DateTime dateViewed)
        {
            var query = $"UPDATE {TableName} SET {ViewDateUtc} = ? WHERE {ViewDateUtc} == ? {AndUserId()}";
            DatabaseManager.Connection.Execute(query, dateViewed.Ticks, 0);
        }
    }
}
