using BRIRIBEX.Carriers.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Carrier uri set plus a hash that clients compare to detect stale content.
    /// </summary>
    public class CarrierUrisResponse
    {
        public CarrierUrisResponse()
        { }

        public IEnumerable<CarrierUriModel> CarrierUriModels { get; set; }

        /// <summary>
        /// Combination of the carrier uris that have been written to disk
        /// formatted so it's straight forward for clients to know if the
        /// uris have staled by only comparing the hash if they don't want
        /// the uris contents 
        /// </summary>
        public int Hash { get; set; }

        /// <summary>
        /// Joins the decimal hash text of every model in order and hashes that string, so the same
        /// models in another order give a different value. An empty or null set gives 0. String
        /// hashes are not stable across processes on every runtime.
        /// </summary>
        public override int GetHashCode()
        {
            if (CarrierUriModels != null && CarrierUriModels.Any())
            {
                StringBuilder builder = new StringBuilder();
                foreach (CarrierUriModel uriModel in CarrierUriModels)
                    builder.Append(uriModel.GetHashCode());

                return builder.ToString().GetHashCode();
            }

            return 0;
        }
    }
}
