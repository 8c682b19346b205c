/*
 * Bit flags for provider kinds. Travel products use the low bits, and the support and ticketing
 * roles start at 4096. For example, Air | Ticketing is 16385.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Flags]
    public enum ServiceProviderTypes
    {
        UNDEFINED = 0,
        Air = 1,
        Hotel = 2,
        CruiseLine = 4,
        Train = 8,
        VehicleRental = 16,
        TourOperator = 32,
        CustomerSupport = 4096,
        SubAgentSupport = 8192,
        Ticketing = 16384
    }
}
