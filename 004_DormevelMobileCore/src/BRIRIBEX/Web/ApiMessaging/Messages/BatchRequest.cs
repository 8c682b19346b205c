/*
 * Request carrying a set of string keys, two inclusion flags and optional paging values.
 */
using System.Collections.Generic;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public class BatchRequest
    {
        public IEnumerable<string> Keys { get; set; }
        public bool IncludePastOrders { get; set; }
        public bool IncludeUpcomingOrders { get; set; }
        /// <summary>
        /// Nullable, so a caller can leave page size and page number unset.
        /// </summary>
        public int? PageSize { get; set; }
        public int? PageNumber { get; set; }
    }
}
