/*
 * Contract for any object that exposes a count of stops.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public interface INumStopsContained
    {
        int NumStops { get; }
    }
}
