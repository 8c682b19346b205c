/*
 * Declares the asynchronous contract for shared trips: listing share keys or full models, removing
 * one share by key, and sharing an order or one leg of it with a phone number and email addresses,
 * each call at a given RequestPriority.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    /// <summary>
    /// Trips shared with the user and sharing the user's trips.
    /// </summary>
    public interface ISharedTripService
    {
        Task<IEnumerable<string>> GetSharedTripKeys(RequestPriority priority);

        Task<IEnumerable<SharedTripModel>> GetSharedTripModels(RequestPriority priority, BatchRequest batchRequest = null);

        Task<bool> RemoveSharedTrip(string key, RequestPriority priority);

        Task<ShareTripResponse> ShareTrip(string orderId, int? legNumber, string phoneNumber, IEnumerable<string> emails, RequestPriority priority);
    }
}
