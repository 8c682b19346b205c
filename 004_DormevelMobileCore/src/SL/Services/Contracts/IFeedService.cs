/*
 * Fetches fare-feed items, with an optional pricePostedFrom date, and deletes one item by id,
 * returning a bool.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Feed;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IFeedService
    {
        Task<IEnumerable<FareFeedModel>> GetFeedItems(RequestPriority priority, DateTime? pricePostedFrom = null);
        Task<bool> DeleteFeedItem(string id, RequestPriority priority);
    }
}
