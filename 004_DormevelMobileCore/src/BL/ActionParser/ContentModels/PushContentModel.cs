/*
 * Wraps a push payload and derives its ContentType from the payload's type entry.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.ActionParser.ContentModels
{
    public class PushContentModel : BaseContentModel
    {
        private IDictionary<string, string> _payload;
        public IDictionary<string, string> Payload => _payload;

        public PushContentModel(IDictionary<string, string> payload)
        {
            _payload = payload;
            
            var typeValue = string.Empty;
            var typeKey = GlobalConstants.PushNotifications.AppPushPayloadTypeKey;

            var type = ContentType.Undefined;
            // A missing or empty type entry leaves Undefined; otherwise Enum.TryParse matches
            // names case-sensitively, and a value it cannot parse sets type to the enum's zero
            // value.
            if (Payload.TryGetValue(typeKey, out typeValue) && !string.IsNullOrEmpty(typeValue))
            {
                Enum.TryParse(typeValue, out type);
            }

            Type = type;
        }
    }
}
