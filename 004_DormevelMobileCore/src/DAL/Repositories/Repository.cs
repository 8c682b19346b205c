/*
 * Generic repository for an IEntity type that forwards each CRUD and lookup call to
 * IDatabaseManager and returns its result unchanged. Every member except GetTotalCount is virtual,
 * so derived repositories can replace single operations while inheriting the rest. Only
 * GetTotalCount builds its own SQL and scopes it to the current user; the forwarded calls add no
 * user filter here.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class Repository<T> : BaseUserQueryRepository<T>, IRepository<T> where T : class, IEntity, new()
    {
        public Repository(IDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public virtual IEnumerable<T> All()
        {
            return DatabaseManager.All<T>();
        }

        public virtual T Get(long id)
        {
            return DatabaseManager.Get<T>(id);
        }

        public virtual long Insert(T item)
        {
            return DatabaseManager.Insert(item);
        }

        public virtual int Insert(IEnumerable<T> items)
        {
            return DatabaseManager.Insert(items);
        }

        public virtual long Update(T item)
        {
            return DatabaseManager.Update(item);
        }

        /// <summary>
        /// Forwards to UpdateAll, the batch form on the database manager, rather than Update.
        /// </summary>
        public virtual int Update(IEnumerable<T> items)
        {
            return DatabaseManager.UpdateAll(items);
        }

        public virtual long Delete(long id)
        {
            return DatabaseManager.Delete<T>(id);
        }

        public virtual int Delete()
        {
            return DatabaseManager.Delete<T>();
        }

        /// <summary>
        /// Takes an Expression, while Where, FirstOrDefault and Any take a plain Func delegate,
        /// whose body cannot be inspected.
        /// </summary>
        public virtual int DeleteWhere(Expression<Func<T, bool>> expression)
        {
            return DatabaseManager.DeleteWhere(expression);
        }
        
        public virtual int Delete(IEnumerable<T> items)
        {
            return DatabaseManager.Delete(items);
        }

        public virtual IEnumerable<T> Where(Func<T, bool> predicate)
        {
            return DatabaseManager.Where(predicate);
        }

        public virtual T FirstOrDefault(Func<T, bool> predicate)
        {
            return DatabaseManager.FirstOrDefault(predicate);
        }

        public virtual bool Any(Func<T, bool> predicate)
        {
            return DatabaseManager.Any(predicate);
        }

        /// <summary>
        /// Counts only the current user's rows and throws ArgumentException when no user id is
        /// available.
        /// </summary>
        public int GetTotalCount()
        {
            var query = $"SELECT COUNT(*) FROM {TableName} {WhereUserId()}";
            var result = DatabaseManager.Connection.ExecuteScalar<int>(query);

            return result;
        }
    }
}
