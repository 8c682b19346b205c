/*
 * Gives a DTO a read-only Id of any type T.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public interface IDtoWithId<T>
    {
        T Id { get; }
    }
}
