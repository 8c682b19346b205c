using BRIRIBEX.Carriers.Models.Enums;
using System.Collections.Generic;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Query for carrier uri resources, filtered by id and resource type.
    /// </summary>
    public class CarrierUrisRequest
    {
        public CarrierUrisRequest()
        { }

        /// <summary>
        /// List of carrier uri ids to include in the response
        /// </summary>
        public IEnumerable<string> CarrierIds { get; set; }

        /// <summary>
        /// Flags the type of uri resources to include in the response
        /// </summary>
        public CarrierUriResourceType ResourceType { get; set; }

        /// <summary>
        /// When true, carrier properties are included with each uri.
        /// </summary>
        public bool IncludeProps { get; set; }

        /// <summary>
        /// Flags to only send the hash without the actual content (if it's not stale)
        /// </summary>
        public int? Hash { get; set; }
    }
}
