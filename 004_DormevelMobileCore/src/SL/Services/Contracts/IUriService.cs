/*
 * Declares one asynchronous call that loads carrier URIs for a CarrierUrisRequest at a given
 * priority.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IUriService
    {
        Task<CarrierUrisResponse> LoadCarrierUris(RequestPriority priority, CarrierUrisRequest request);
    }
}
