/*
 * Contract over stored air past searches: splitting them into two entity lists in one ValueTuple,
 * listing the latest ones as view models up to a count, looking them up by signature, syncing the
 * last price from a feed item, and asynchronous delete, trackability and viewed updates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IPastSearchesManager
    {
        ValueTuple<List<AirPastSearchEntity>, List<AirPastSearchEntity>> GetStarredUnstarredSearches();
        List<PastSearchItemViewModel> GetLastPastSearches(int count);

        bool IsSignatureExists(string signature);
        AirPastSearchEntity GetAirPastSearchBySignature(string signature);

        void SyncLastPriceFromFeed(FeedItemEntity feedItem);

        Task DeleteItem(AirPastSearchEntity item, RequestPriority priority = RequestPriority.UserInitiated);

        /// <summary>
        /// Trackability is set by signature, while DeleteItem takes the entity itself. Both default
        /// to UserInitiated priority.
        /// </summary>
        Task SetItemAsTrackable(string signature, bool isTrackable, RequestPriority priority = RequestPriority.UserInitiated);

        Task SetPastSearchesViewed();
    }
}
