/*
 * Holds a value of type T alongside its previous value.
 */
namespace Dormevel.Mobile.Core
{
    public interface IResultModel<T>
    {
        T CurrentValue { get; set; }

        T OldValue { get; set; }
    }
}
