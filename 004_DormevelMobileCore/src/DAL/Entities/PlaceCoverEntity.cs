/*
 * Stores cover image bytes per location; the index on Location is non-unique, so several rows may
 * share a location.
 */
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class PlaceCoverEntity : BaseEntity
    {
        [Indexed(Name = "Location", Order = 1, Unique = false)]
        public string Location { get; set; }
        public byte[] Cover { get; set; }
    }
}
