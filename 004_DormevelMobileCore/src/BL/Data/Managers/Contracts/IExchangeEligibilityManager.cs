/*
 * Per-order exchange checks: returns an eligibility result for an order and fetches that order's
 * fare rules, both asynchronously.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IExchangeEligibilityManager
    {
        Task<IExchangeEligibilityResult> CheckExchangeEligibility(string orderId);

        Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string orderId);
    }
}
