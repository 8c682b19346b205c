/*
 * Direction of a shift. It is internal to the assembly, and Undefined is the implicit zero.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    enum ShiftDirection
    {
        Undefined,
        Backward,
        Forward
    }
}
