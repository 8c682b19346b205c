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
}
