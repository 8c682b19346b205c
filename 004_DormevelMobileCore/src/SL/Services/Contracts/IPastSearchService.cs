/*
 * Reads past air searches and manages them by signature: deleting one and switching its tracking
 * on or off, each returning a bool.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Utils.WebClient;
using BRIRIBEX.Web.Models.Deals;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IPastSearchService
    {
        /// <summary>
        /// pricePostedFrom is optional and nullable, and currency is optional too.
        /// </summary>
        Task<IEnumerable<AirPastSearchModel>> GetAirPastSearches(RequestPriority priority, string currency = "", DateTime? pricePostedFrom = null);
        Task<bool> DeleteSignature(string signature, RequestPriority priority);
        Task<bool> SetSignatureTrackable(string signature, RequestPriority priority);
        Task<bool> SetSignatureNotTrackable(string signature, RequestPriority priority);
    }
}
