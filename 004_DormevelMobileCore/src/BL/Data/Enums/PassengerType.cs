/*
 * One passenger's category, with Undefined as the zero value.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum PassengerType
    {
        Undefined,
        Adult,
        Child,
        Infant
    }
}
