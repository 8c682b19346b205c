/*
 * Generic CRUD and query contract for one entity type: single and batch insert, update and delete,
 * filtered reads and a total count.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IRepository<T>
        where T : class, new()
    {
        IEnumerable<T> All();
        T Get(long id);
        long Insert(T item);
        int Insert(IEnumerable<T> items);
        long Update(T item);
        int Update(IEnumerable<T> items);
        long Delete(long id);
        int Delete();
        /// <summary>
        /// Takes an Expression rather than a Func, unlike Where, FirstOrDefault and Any, so the
        /// predicate arrives as an expression tree.
        /// </summary>
        int DeleteWhere(Expression<Func<T, bool>> expression);
        int Delete(IEnumerable<T> items);
        IEnumerable<T> Where(Func<T, bool> predicate);
        T FirstOrDefault(Func<T, bool> predicate);
        bool Any(Func<T, bool> predicate);
        int GetTotalCount();
    }
}
