/*
 * Tells whether an object's class, or any class it derives from, is built from a given open
 * generic type.
 */
using System;
using System.Reflection;

namespace Dormevel.Mobile.Core.Utils
{
    public static class SystemUtils
    {
        /// <summary>
        /// genericType must be an open definition such as typeof(List&lt;&gt;); an instance of a
        /// class deriving from List&lt;int&gt; yields true. Only base classes are walked, not
        /// interfaces, and instance must not be null.
        /// </summary>
        public static bool IsInstanceOfGenericType(Type genericType, object instance)
        {
            var type = instance.GetType();
            while (type != null)
            {
                if (type.GetTypeInfo().IsGenericType && type.GetGenericTypeDefinition() == genericType)
                {
                    return true;
                }
                type = type.GetTypeInfo().BaseType;
            }
            return false;
        }
    }
}
