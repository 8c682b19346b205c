/*
 * Identifies a received push by id and content type; JsonProperty maps both fields to camelCase
 * JSON names.
 */
using Dormevel.Mobile.Core.BL.ActionParser;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class ReceivedPushModelRequest
    {
        [JsonProperty(PropertyName = "uniqueIdentifier")]
        public string UniqueIdentifier;

        [JsonProperty(PropertyName = "type")]
        public ContentType Type;
    }
}
