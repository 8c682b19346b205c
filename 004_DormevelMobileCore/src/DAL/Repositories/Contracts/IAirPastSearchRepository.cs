/*
 * Extends the viewable repository for past air searches with a signature check, removal by
 * departure, starred counts, a top list and suggestions by destination or origin.
 */
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IAirPastSearchRepository : IViewableRepository<AirPastSearchEntity>, ILastKnownDatePosted
    {
        bool IsSignatureExists(string signature);

        /// <summary>
        /// Returns an int count, and the cutoff is nullable, so null is an accepted argument.
        /// </summary>
        int RemoveDeparturedPastSearches(DateTime? sinceDateUtc);

        int GetStarredUnstarredCount(bool starred);

        List<AirPastSearchEntity> GetTopPastSearches(int count);

        /// <summary>
        /// Multicity searches are excluded unless excludeMulticity is passed as false; the origin
        /// lookup below has the same default.
        /// </summary>
        List<PastSearchItemViewModel> GetSuggestionsByDestination(string destinationLocationKey, int count, bool excludeMulticity = true);

        List<PastSearchItemViewModel> GetSuggestionsByOriginLocation(string originLocationKey, int count, bool excludeMulticity = true);
    }
}
