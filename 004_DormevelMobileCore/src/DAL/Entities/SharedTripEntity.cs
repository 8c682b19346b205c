/*
 * Stores shared trip text under a Key with a non-unique index, so duplicate keys are possible.
 */
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class SharedTripEntity : BaseEntity
    {
        [Indexed(Name = "Key", Order = 1, Unique = false)]
        public string Key { get; set; }
        public string SharedTrip { get; set; }
    }
}
