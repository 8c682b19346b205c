/*
 * Wraps two order-service calls about exchanging an existing order: an eligibility precheck and a
 * fare-rules fetch. Both reject an empty order id and are sent at background priority.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Time;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public sealed class ExchangeEligibilityManager : BaseManager, IExchangeEligibilityManager
   {
      private readonly IOrderService _orderService;
      private readonly IServerDateTime _serverDateTime;

      protected override string Caller => nameof(ExchangeEligibilityManager);

      public ExchangeEligibilityManager(IOrderService orderService, IEventAggregator eventAggregator, ILogger logger,
          IServerDateTime serverDateTime)
         : base(eventAggregator, logger)
      {
         _orderService = orderService;
         _serverDateTime = serverDateTime;
      }


      public async Task<IExchangeEligibilityResult> CheckExchangeEligibility(string orderId)
      {
         if (string.IsNullOrEmpty(orderId))
         {
            throw new ArgumentNullException(nameof(orderId));
         }
         // The token comes from a source created for each call and is not cancelled here, so the
         // request runs until the service finishes it.
         var cancellationTokenSource = new CancellationTokenSource();

         var precheckExchangePNRNativeApiResponse = await _orderService.PrecheckExchangePNR(orderId, RequestPriority.Background, cancellationTokenSource.Token);
         // The raw precheck response is handed to ExchangeEligibilityResult together with the
         // server clock source.
         return new ExchangeEligibilityResult(precheckExchangePNRNativeApiResponse, _serverDateTime);
      }

      public async Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string orderId)
      {
         if (string.IsNullOrEmpty(orderId))
         {
            throw new ArgumentNullException(nameof(orderId));
         }

         var fareRules = await _orderService.GetFareRulesInformation(orderId, RequestPriority.Background);

         // Returned as the service gives it, with no mapping or null check.
         return fareRules;
      }
   }
}
