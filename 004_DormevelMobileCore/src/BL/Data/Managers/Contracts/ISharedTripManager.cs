/*
 * Contract for shared trips keyed by string: reading them, picking the one of highest priority
 * from a given list, setting viewed and mute state, updating from the web SharedTripModel,
 * removing, sharing an order by phone and email, and refreshing a badge count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ISharedTripManager
    {
        SharedTripViewModel Get(string key);

        IEnumerable<SharedTripViewModel> GetAll();

        OrderResultModel<SharedTripViewModel> GetMostPriorityOrder(IEnumerable<SharedTripViewModel> orderList);

        void SetAsViewed(SharedTripViewModel sharedTrip);

        void Update(SharedTripViewModel sharedTrip);

        bool UpdateEntity(string key, BRIRIBEX.Web.Models.Flights.SharedTripModel sharedTrip);

        /// <summary>
        /// Remove needs an explicit RequestPriority, since no default is given here.
        /// </summary>
        Task<bool> Remove(string key, RequestPriority priority);

        /// <summary>
        /// legNumber is nullable, and the phone number and email list are passed together in one
        /// call.
        /// </summary>
        Task<BRIRIBEX.Web.ApiMessaging.Messages.ShareTripResponse> ShareTrip(string orderId, int? legNumber, string phoneNumber, IEnumerable<string> emails);

        /// <summary>
        /// Returns a Boolean rather than taking the new mute state.
        /// </summary>
        bool ToggleMuting(string key);

        bool MarkSharedIfOutdated(SharedTripEntity tripEntity);

        void RefreshBadgeCount();
    }
}
