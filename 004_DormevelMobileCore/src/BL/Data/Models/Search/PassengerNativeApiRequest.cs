/*
 * Passenger counts for each type. Each count is a byte, so it is limited to 0 through 255.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class PassengerNativeApiRequest
    {
        public byte Adults;
        public byte Children;
        public byte Infants;
    }

    
}
