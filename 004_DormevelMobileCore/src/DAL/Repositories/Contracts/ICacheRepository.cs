/*
 * Stores TModel values under a cache id with a time-to-live, reads them back and removes outdated
 * or single entries; entities derive from BaseCacheEntity.
 */
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using System;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface ICacheRepository<TEntity, TModel> : IRepository<TEntity>
        where TEntity : BaseCacheEntity, new()
        where TModel : class
    {
        void Cache(string cacheId, TModel model, TimeSpan ttl);

        TModel GetCache(string cacheId);

        void ClearOutdatedData();

        void RemoveByCacheId(string cacheId);
    }
}
