/*
 * Pages through feed items, deletes an item by ID, marks items as viewed, and finds the My
 * Searches item related to an entity that carries a signature.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IFeedManager
    {
        /// <summary>
        /// pageNumber and pageCapacity select the page; removedItemsOffset defaults to 0 when
        /// omitted.
        /// </summary>
        List<FeedItemViewModel> GetFeedPage(int pageNumber, int pageCapacity, int removedItemsOffset = 0);

        Task DeleteItem(long id, RequestPriority priority = RequestPriority.UserInitiated);

        Task SetItemsViewed();

        MySearchItemViewModel GetRelatedMySearchItem(ISignatureContaining signatureEntity);
    }
}
