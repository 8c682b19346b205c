/*
 * Kind of change an event message reports; None is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public enum AlterType
    {
        None = 0,
        Add = 1,
        Update = 2,
        Remove = 3
    }
}
