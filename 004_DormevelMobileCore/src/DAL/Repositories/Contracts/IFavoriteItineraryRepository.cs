/*
 * Viewable repository of favorite itineraries that lists signatures for one search signature and
 * clears outdated entries.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IFavoriteItineraryRepository : IViewableRepository<FavoriteItineraryEntity>
    {
        List<string> GetSignatures(string searchSignature);
        
        void ClearOutdatedData();
    }
}
