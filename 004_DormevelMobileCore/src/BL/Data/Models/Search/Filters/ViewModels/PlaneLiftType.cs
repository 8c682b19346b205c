/*
 * Tells takeoff apart from landing; Takeoff is the zero default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels
{
    public enum PlaneLiftType
    {
        Takeoff,
        Landing
    }
}
