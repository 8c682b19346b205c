/*
 * Adds adult, child and infant counts to the signature request; the byte type limits each count to
 * 0–255.
 */
namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public sealed class FavoriteItineraryRepriceNativeApiRequest : FavoriteItineraryDetailsNativeApiRequest
    {
        public byte Adults { get; set; }
        public byte Children { get; set; }
        public byte Infants { get; set; }
    }
}
