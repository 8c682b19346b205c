/*
 * Holds the fields every amenity category inherits: third-party id, quality, description and
 * posting date.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    public abstract class AmenityNativeApiResponse
    {
        public string ThirdPartyId { get; set; }
        public QualityNativeApiResponse Quality { get; set; }
        public string Description { get; set; }
        public DateTime DatePosted { get; set; }
    }
}
