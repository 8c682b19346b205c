/*
 * Handles a push announcing a newly shared trip. For the signed-in user it reports analytics and
 * forces a shared-trip update keyed by the payload's sharedTripKey. Nothing more happens when that
 * key is missing or empty.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
    public class ReceivedNewSharedOrderAction : UpdaterAction
    {
        /// <summary>
        /// Payload key that holds the shared trip identifier passed to ForceUpdate.
        /// </summary>
        private const string KeyKey = "sharedTripKey";

        protected override string Caller => nameof(ReceivedNewSharedOrderAction);
        protected override bool ShouldCheckConnection => true;

        public ReceivedNewSharedOrderAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
        }

        protected override async Task Action()
        {
            if (!IsCorrectUserId())
            {
                return;
            }
            
            SendAnalyticsIfOpenedFromNotification();

            var payload = _pushPayloadModel.Payload;

            var sharedTripKey = string.Empty;
            if (!payload.TryGetValue(KeyKey, out sharedTripKey) || string.IsNullOrEmpty(sharedTripKey))
            {
                return;
            }

            await ForceUpdate(UpdateType.SharedTrip, sharedTripKey);
        }
    }
}
