/*
 * Keeps recent locations by location key: lookup, insert, refreshing the posting date, reading the
 * top entries and trimming to a limit. Unlike the other repositories here, it does not extend
 * IRepository.
 */
using Dormevel.Mobile.Core.DAL.Entities;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IRecentLocationRepository
    {
        RecentLocationEntity GetEntity(string locationKey);

        long Insert(RecentLocationEntity item);

        void UpdateDatePosted(string locationKey, DateTime datePostedUtc);

        List<RecentLocationEntity> GetTopRecentLocations(int limit);

        void DeleteUntilLimit(int limit);
    }
}
