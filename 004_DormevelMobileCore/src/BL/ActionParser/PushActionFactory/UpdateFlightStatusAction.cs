/*
 * Handles a flight-status push by refreshing the stored item it concerns. The lookup tries, in
 * order, the user's own order by orderId, then a shared trip matched by that order id, then a
 * shared trip matched by the payload's sectorId. Each fallback runs only when the previous lookup
 * finds nothing, and when none matches no update is made.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
    public class UpdateFlightStatusAction : UpdaterAction
    {
        private const string OrderIdKey = "orderId";
        private const string SectorIdKey = "sectorId";

        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;

        protected override string Caller => nameof(UpdateFlightStatusAction);
        protected override bool ShouldCheckConnection => true;

        public UpdateFlightStatusAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
            _orderManager = App.IoCContainer.Resolve<IOrderManager>();
            _sharedTripManager = App.IoCContainer.Resolve<ISharedTripManager>();
        }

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

            // Own orders take precedence; the shared trips are searched only when the order
            // manager returns null.
            var order = _orderManager.Get(orderId);
            if (order != null)
            {
                await ForceUpdate(UpdateType.Order, orderId);
            }
            else
            {
                var sharedTrips = _sharedTripManager.GetAll();
                var sharedTrip = sharedTrips.FirstOrDefault(o => o.Order != null && o.Order.OrderId == orderId);
                // The sectorId fallback is used only when no shared trip carries the order, and a
                // missing or empty sectorId ends the method with no update. Example: orderId "X"
                // unknown to both lookups and sectorId "S" matching a shared trip's sector update
                // that trip by its Key.
                if (sharedTrip == null)
                {
                    var sectorId = string.Empty;
                    if (!payload.TryGetValue(SectorIdKey, out sectorId) || string.IsNullOrEmpty(sectorId))
                    {
                        return;
                    }

                    // Trips without a Sector are skipped before comparing ids, and the first trip
                    // with a matching sector is chosen.
                    sharedTrip = sharedTrips.FirstOrDefault(o => o.Sector != null && o.Sector.SectorId == sectorId);
                }

                if (sharedTrip != null)
                {
                    await ForceUpdate(UpdateType.SharedTrip, sharedTrip.Key);
                }
            }
        }
    }
}
