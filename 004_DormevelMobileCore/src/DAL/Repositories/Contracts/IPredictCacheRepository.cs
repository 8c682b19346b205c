/*
 * Repository of price-predict cache entries that clears results up to a given day, returning an
 * int.
 */
using Dormevel.Mobile.Core.DAL.Entities;
using System;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IPredictCacheRepository : IRepository<PricePredictCacheEntity>
    {
        int ClearOutdatedCacheResults(DateTime tillDay);
    }
}
