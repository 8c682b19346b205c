using System;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    /// <summary>
    /// Tracks viewed state across a whole repository.
    /// </summary>
    public interface IViewableRepository
    {
        void SetAllViewed(DateTime dateViewed);

        int GetNotViewedItemsCount();
    }

    /// <summary>
    /// Repository of one entity type with viewed state.
    /// </summary>
    public interface IViewableRepository<T> : IRepository<T>, IViewableRepository
        where T : class, new()
    {
    }
}
