/*
 * Contract for reading and updating stored orders as OrderViewModel instances, counting upcoming
 * trips and schedule changes, and handling acknowledgement of schedule changes and rebooking.
 * Reads and local approvals are synchronous. Acknowledging, marking as viewed, counting upcomings
 * and processing rebooking return tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.Orders;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOrderManager
    {
        List<OrderViewModel> GetAllUpcomings();

        /// <summary>
        /// The predicate runs against OrderEntity objects, yet the results come back as view
        /// models.
        /// </summary>
        IEnumerable<OrderViewModel> GetOrdersWhere(Func<OrderEntity, Boolean> predicate);

        OrderViewModel Get(String orderId);

        OrderResultModel<OrderViewModel> GetMostPriorityOrder();

        void Update(OrderViewModel order);

        /// <summary>
        /// Takes the OrderModel form rather than a view model and reports through a Boolean,
        /// whereas Update takes a view model and returns nothing.
        /// </summary>
        Boolean UpdateEntity(String orderId, OrderModel order);

        Task AcknowledgeScheduleChange(string orderId, string sectorId);

        /// <summary>
        /// The pastOrdersLoaded flag travels with the whole batch, not with each order.
        /// </summary>
        Boolean BulkUpdateEntities(IEnumerable<OrderModel> orders, Boolean pastOrdersLoaded);

        Task MarkAsViewed(String orderId, String sectorId);

        Boolean IsOrderViewed(OrderViewModel order);

        /// <summary>
        /// Approves a single FlightStatusTypeEnum change for one sector; ApproveLocalChanges takes
        /// only the order id.
        /// </summary>
        Boolean ApproveLocalChange(String orderId, String sectorId, FlightStatusTypeEnum changeToApprove);

        Boolean ApproveLocalChanges(String orderId);

        /// <summary>
        /// legNumber is nullable, so a title can be asked for without naming a leg.
        /// </summary>
        String GetRouteTitle(String orderId, int? legNumber);

        RecentLandedSectorInfoModel GetRecentLastLandedSectorInfo(bool onlyUpcomings);

        bool MarkOrderIfOutdated(OrderEntity orderEntity);

        /// <summary>
        /// Overloaded: with a sector id it yields a BaggageInfo, and without one it yields a
        /// TripBaggageModel.
        /// </summary>
        BaggageInfo GetBaggageInfo(OrderViewModel order, String sectorId);

        TripBaggageModel GetBaggageInfo(OrderViewModel order);

        int GetScheduleChangesCountInUpcomingTrips();

        /// <summary>
        /// Unlike the schedule-change count above, this count is awaitable.
        /// </summary>
        Task<int> GetUpcomingsCount();

        Task<ScheduleChangeRebookingOutcome> ProcessRebookingRequest(IScheduleChangeRebookingWizard rebookingWizard);
    }
}
