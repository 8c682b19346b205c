/*
 * Handles a new-order push for the signed-in user. After the user and orderId checks it forces an
 * order update, then a weather update for that order's arrival locations. The weather step reads
 * the order back from the order manager, so it relies on the order update finishing first; both
 * updates are awaited in that order.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
    public class NewOrderAction : UpdaterAction
    {
        private const string OrderIdKey = "orderId";

        private readonly IOrderManager _orderManager;

        protected override string Caller => nameof(NewOrderAction);
        protected override bool ShouldCheckConnection => true;

        public NewOrderAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
            _orderManager = App.IoCContainer.Resolve<IOrderManager>();
        }

        /// <summary>
        /// A push for another user returns before any analytics are sent. A missing or empty
        /// orderId stops the method after analytics.
        /// </summary>
        protected override async Task Action()
        {
            if (!IsCorrectUserId())
            {
                return;
            }
            
            SendAnalyticsIfOpenedFromNotification();

            var payload = _pushPayloadModel.Payload;

            var orderId = string.Empty;
            if (!payload.TryGetValue(OrderIdKey, out orderId) || string.IsNullOrEmpty(orderId))
            {
                return;
            }

            await ForceUpdate(UpdateType.Order, orderId).ConfigureAwait(continueOnCapturedContext: false);

            await UpdateWeather(orderId).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task UpdateWeather(string orderId)
        {
            var order = _orderManager.Get(orderId);
            if (order == null)
            {
                _logger.Error(this, $"Cannot update weather for non-existing order: {orderId}");
                return;
            }

            // Only sectors flagged as needing weather contribute, and Distinct drops repeated
            // arrival locations. Two sectors arriving at the same location therefore request its
            // weather once.
            var locationIds = order.Air.SectorsBest
                                   .Where(p => p.IsNeedWeather)
                                   .Select(p => p.ArrivalLocation.LocationID)
                                   .Distinct();

            // An order with no such sectors is logged as an error and gets no weather update.
            if (!locationIds.Any())
            {
                _logger.Error(this, $"No locations found for order: {orderId}");

                return;
            }

            await ForceUpdate(UpdateType.Weather, locationIds.ToArray()).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
