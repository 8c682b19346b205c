/*
 * Viewable repository of feed items that pages view models and prunes items without a search.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IFeedRepository : IViewableRepository<FeedItemEntity>, ILastKnownDatePosted
    {
        /// <summary>
        /// Pages by offset and count: offset 20 with count 10 yields items 21 to 30, the third page
        /// of ten.
        /// </summary>
        List<FeedItemViewModel> GetRange(int offset, int count);

        int RemoveItemsWithoutSearch();
    }
}
