/*
 * Weather text stored per location string, with Location indexed for lookups.
 */
namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class WeatherEntity : BaseEntity
    {
        [SQLite.Indexed(Name= "Location", Order = 1)]
        public string Location { get; set; }
        public string Weather { get; set; }
    }
}
