/*
 * Stores models as JSON strings in a cache table keyed by a case-insensitive cache id, each row
 * with an expiry time worked out from a time-to-live. Cache either inserts a new row or overwrites
 * the matching one, GetCache reads a row back and deserializes it, and RemoveByCacheId deletes
 * rows with raw SQL through the shared connection. Expired rows stay in place until
 * ClearOutdatedData passes the work to a cleaner that the factory builds once. Database and
 * serialization failures are logged and swallowed, so callers get a missing value instead of an
 * exception.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class CacheRepository<TEntity, TModel> : Repository<TEntity>, ICacheRepository<TEntity, TModel>
        where TEntity : BaseCacheEntity, new()
        where TModel : class
    {
        /// <summary>
        /// The property name is also used as the column name in the DELETE statement.
        /// </summary>
        private const string CacheIdFieldName = nameof(BaseCacheEntity.CacheId);

        private readonly ILogger _logger;
        private readonly CleaningFactory _cleaningFactory;

        private IOutdatedDataCleaner<TEntity> _cleaner;
        private readonly string _caller = "CacheRepository";

        public CacheRepository(
            ILogger logger,
            IDatabaseManager databaseManager,
            CleaningFactory cleaningFactory
            ) : base(databaseManager)
        {
            _logger = logger;
            _cleaningFactory = cleaningFactory;
        }

        /// <summary>
        /// A zero ttl or an empty id stores nothing. A negative ttl is not rejected and stores an
        /// entry whose TimeToDie has already passed.
        /// </summary>
        public void Cache(string cacheId, TModel model, TimeSpan ttl)
        {
            if (ttl == TimeSpan.Zero || string.IsNullOrEmpty(cacheId))
            {
                return;
            }

            try
            {
                // Matching ignores case, so "Key" and "key" share one row. A row that is found
                // gets updated in place and keeps its id.
                var cacheEntity = FirstOrDefault(
                    cache => cache.CacheId.Equals(cacheId, StringComparison.OrdinalIgnoreCase));
                if (cacheEntity == null)
                {
                    Insert(new TEntity
                    {
                        CacheId = cacheId,
                        Data = JsonConvert.SerializeObject(model),
                        TimeToDie = DateTime.UtcNow.Add(ttl)
                    });
                    return;
                }

                cacheEntity.Data = JsonConvert.SerializeObject(model);
                cacheEntity.TimeToDie = DateTime.UtcNow.Add(ttl);
                Update(cacheEntity);
            }
            catch (Exception ex)
            {
                _logger.Error(_caller, ex.Message, ex);
                return;
            }
        }

        /// <summary>
        /// Returns null when no row matches, when Data is null, or when the read or deserialization
        /// throws. TimeToDie is not checked, so an expired row is still returned until it is
        /// cleaned.
        /// </summary>
        public TModel GetCache(string cacheId)
        {
            var defaultModel = default(TModel);

            try
            {
                var cacheEntity = FirstOrDefault(
                    cache => cache.CacheId.Equals(cacheId, StringComparison.OrdinalIgnoreCase));
                if (cacheEntity == null || cacheEntity.Data == null)
                {
                    return defaultModel;
                }

                return JsonConvert.DeserializeObject<TModel>(cacheEntity.Data);
            }
            catch (Exception ex)
            {
                _logger.Error(_caller, ex.Message, ex);
                return defaultModel;
            }
        }

        public void ClearOutdatedData()
        {
            GetCleaner().ClearOutdatedData();
        }

        public void RemoveByCacheId(string cacheId)
        {
            // The cache id is bound as a parameter, and the clause returned by AndUserId is added
            // to the filter.
            var sql = $"DELETE FROM {TableName} WHERE {CacheIdFieldName} == ? {AndUserId()}";

            try
            {
                DatabaseManager.Connection.Execute(sql, cacheId);
            }
            catch (Exception ex)
            {
                _logger.Error(_caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// The cleaner is built on first use and then reused for the life of this repository
        /// instance.
        /// </summary>
        private IOutdatedDataCleaner<TEntity> GetCleaner()
        {
            return _cleaner ?? (_cleaner = _cleaningFactory.GetOutdatedDataCleaner<TEntity>(_logger, DatabaseManager));
        }
    }
}
