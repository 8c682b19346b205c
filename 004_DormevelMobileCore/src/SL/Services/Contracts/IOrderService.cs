/*
 * Server calls for orders: listing ids and models, reading one order, counting upcoming ones,
 * acknowledging schedule changes, cancelling or voiding, schedule-change rebooking, the exchange
 * precheck and fare rules.
 */
using BRIRIBEX.Web.ApiMessaging;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Orders;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IOrderService
    {
        Task<IEnumerable<string>> GetOrderIds(RequestPriority priority);
        /// <summary>
        /// The BatchRequest is optional and null by default.
        /// </summary>
        Task<IEnumerable<OrderModel>> GetOrderModels(RequestPriority priority, BatchRequest request = null);
        Task<OrderModel> GetOrder(string orderId, RequestPriority priority);
        Task<OrdersSummaryResponse> GetUpcomingsCount(RequestPriority priority);
        Task<bool> AcknowledgeSceduleChange(AcknowledgeSectorScheduleChangeRequest request, RequestPriority priority);
        /// <summary>
        /// CancelTrip and VoidAndCancel both accept an optional password, null by default.
        /// </summary>
        Task<bool> CancelTrip(string tripId, RequestPriority priority, string password = null);
        Task<bool> CheckVoidEligibility(string orderId, RequestPriority priority);
        Task<VoidPNRResponse> VoidAndCancel(string orderId, RequestPriority priority, string password = null);
        /// <summary>
        /// Defaults to Background priority, while schedule-change rebooking below defaults to
        /// UserInitiated and the other calls have no default.
        /// </summary>
        Task<bool> SendEmailOnCancellationError(SendEmailRequest payload, RequestPriority priority = RequestPriority.Background);
        Task<ScheduleChangeRebookingOutcome> HandleScheduleChangeRebookingRequest(string orderId, ScheduleChangeRebookingRequest request, RequestPriority priority = RequestPriority.UserInitiated);
        /// <summary>
        /// The only call here that takes a CancellationToken.
        /// </summary>
        Task<PrecheckExchangePNRNativeApiResponse> PrecheckExchangePNR(string orderId, RequestPriority priority, CancellationToken cancellationToken);
        Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesInformation(string orderId, RequestPriority priority);
    }
}
