/*
 * Base for repositories of an IEntity type; it builds SQL fragments that restrict rows to the
 * current user. The table name comes from the entity class name. Both helpers ask the database
 * manager for the current user id on every call, so the result follows whoever is current when the
 * query is built.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public abstract class BaseUserQueryRepository<T> where T : class, IEntity, new()
    {
        protected IDatabaseManager DatabaseManager;
        protected readonly string TableName;
        protected const string UserIdFieldName = "UserId";

        protected BaseUserQueryRepository(IDatabaseManager databaseManager)
        {
            DatabaseManager = databaseManager;
            // Assumes the table is named exactly after the entity class, e.g. FeedItemEntity;
            // every derived query interpolates this name.
            TableName = typeof(T).Name;
        }

        /// <summary>
        /// Returns a fragment to append after an existing WHERE condition.
        /// </summary>
        protected string AndUserId()
        {
            var userId = DatabaseManager.TryToGetCurrentUserId<T>();
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("userId");
            }

            // Embeds the id as a quoted literal with each single quote doubled, e.g. ab'c becomes
            // 'ab''c', so the quote stays part of the value. A null or empty id throws instead of
            // producing a clause.
            return " AND " + TableName + ".UserId == '" + userId.Replace("'", "''") + "'";
        }

        protected string WhereUserId()
        {
            var userId = DatabaseManager.TryToGetCurrentUserId<T>();
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("userId");
            }

            // Same rule as AndUserId, but opens the WHERE clause, so it has to come before any AND
            // conditions.
            return " WHERE " + TableName + ".UserId == '" + userId.Replace("'", "''") + "'";
        }
    }
}
