/*
 * Wraps a SQLite connection and mirrors IRepository's operations as generic methods constrained to
 * IEntity, plus database initialization, cleaning and a current-user lookup.
 */
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite;

namespace Dormevel.Mobile.Core.DL.Managers.Contracts
{
    public interface IDatabaseManager
    {
        /// <summary>
        /// Gives callers the raw SQLiteConnection beside the typed helpers below.
        /// </summary>
        SQLiteConnection Connection { get; }

        string TryToGetCurrentUserId<T>();

        void InitializeDatabase();
        void CleanDatabase();

        IEnumerable<T> All<T>() where T : class, IEntity, new();
        T Get<T>(long id) where T : class, IEntity, new();
        long Insert<T>(T item) where T : class, IEntity, new();
        int Insert<T>(IEnumerable<T> items) where T : class, IEntity, new();
        long Update<T>(T item) where T : class, IEntity, new();
        /// <summary>
        /// Named UpdateAll rather than being an Update overload, unlike the batch Insert and
        /// Delete.
        /// </summary>
        int UpdateAll<T>(IEnumerable<T> items) where T : class, IEntity, new();
        long Delete<T>(long id) where T : class, IEntity, new();
        int Delete<T>() where T : class, IEntity, new();
        /// <summary>
        /// Only DeleteWhere takes an expression tree; Where, FirstOrDefault and Any take plain
        /// delegates.
        /// </summary>
        int DeleteWhere<T>(Expression<Func<T, bool>> expression) where T : class, IEntity, new();
        int Delete<T>(IEnumerable<T> items) where T : class, IEntity, new();
        IEnumerable<T> Where<T>(Func<T, bool> predicate) where T : class, IEntity, new();
        T FirstOrDefault<T>(Func<T, bool> predicate) where T : class, IEntity, new();
        bool Any<T>(Func<T, bool> predicate) where T : class, IEntity, new();
    }
}
