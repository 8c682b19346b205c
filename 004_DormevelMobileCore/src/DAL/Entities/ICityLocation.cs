/*
 * Describes a city by id, names and an hour offset held as a double, so fractional offsets such as
 * 5.5 fit.
 */
namespace Dormevel.Mobile.Core.DAL.Entities
{
    public interface ICityLocation
    {
        string LocationId { get; set; }
        string CityName { get; set; }
        string MetroName { get; set; }
        double TimeOffsetHours { get; set; }
    }
}
