/*
 * Caches a city's name, metro name and UTC offset in hours under a LocationId that a unique index
 * allows only once. UserId has its own non-unique index, and the entity is marked UserlessEntity.
 */
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public sealed class LocationCityEntity : IEntity, ICityLocation
    {
        public long Id { get; set; }
        [Indexed(Name = "CityUserId")]
        public string UserId { get; set; }
        [Indexed(Name = "CityId", Unique = true)]
        public string LocationId { get; set; }
        public string CityName { get; set; }
        public string MetroName { get; set; }
        public double TimeOffsetHours { get; set; }
    }
}
