/*
 * Records and checks whether offer warnings were shown, for each pair of cache key and itinerary
 * hash.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IBaseOfferDetailsManager
    {
        Task SetWarningsShown(string cacheKey, string itineraryHash);

        Task<bool> IsWarningsShown(string cacheKey, string itineraryHash);
    }
}
