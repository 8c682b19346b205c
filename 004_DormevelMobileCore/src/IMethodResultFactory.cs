/*
 * Creates a result model for any type T on request.
 */
namespace Dormevel.Mobile.Core
{
    public interface IMethodResultFactory
    {
        IResultModel<T> GetModel<T>();
    }
}
