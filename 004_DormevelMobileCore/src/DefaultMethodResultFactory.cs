/*
 * Creates result models as MethodResult<T> objects. Each call returns a new instance, and the
 * factory holds no state. The two-argument string overload fills in CurrentValue and OldValue.
 */
namespace Dormevel.Mobile.Core
{
    public class DefaultMethodResultFactory : IMethodResultFactory
    {
        public DefaultMethodResultFactory()
        {
        }

        /** IMethodResultFactory implementation ****************** */

        public IResultModel<string> GetStringModel()
        {
            return new MethodResult<string>();
        }

        public IResultModel<string> GetStringModel(string currentValue, string oldValue)
        {
            // Both values are copied as given, so either one may be null.
            return new MethodResult<string>()
            {
                CurrentValue = currentValue,
                OldValue = oldValue
            };
        }

        public IResultModel<T> GetModel<T>()
        {
            return new MethodResult<T>();
        }
    }
}
