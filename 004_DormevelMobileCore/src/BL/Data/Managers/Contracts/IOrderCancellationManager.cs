/*
 * Asynchronous cancellation calls for trips and orders. Cancel and VoidAndCancel take an optional
 * password that defaults to null. VoidAndCancel returns the full VoidPNRResponse, while the other
 * calls return a Boolean.
 */
using System;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOrderCancellationManager
    {
        Task<Boolean> Cancel(string tripId, string password = null);

        Task<Boolean> CheckVoidEligibility(string orderId);

        Task<VoidPNRResponse> VoidAndCancel(string orderId, string password = null);

        Task<Boolean> SendEmailOnCancellationError(string orderId, string error);
    }
}
