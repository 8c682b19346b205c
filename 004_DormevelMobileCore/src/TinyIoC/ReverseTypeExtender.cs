/*
 * Exposes Type properties such as IsClass, BaseType and Assembly as extension methods, so callers
 * can write type.IsClass() with method syntax. Each method just returns the matching property of
 * the given Type, so a null type throws NullReferenceException.
 */
namespace TinyIoC
{
    static class ReverseTypeExtender
    {
        public static bool IsClass(this System.Type type) { return type.IsClass; }
        public static bool IsAbstract(this System.Type type) { return type.IsAbstract; }
        public static bool IsInterface(this System.Type type) { return type.IsInterface; }
        public static bool IsPrimitive(this System.Type type) { return type.IsPrimitive; }
        public static bool IsValueType(this System.Type type) { return type.IsValueType; }
        public static bool IsGenericType(this System.Type type) { return type.IsGenericType; }
        public static bool IsGenericParameter(this System.Type type) { return type.IsGenericParameter; }
        public static bool IsGenericTypeDefinition(this System.Type type) { return type.IsGenericTypeDefinition; }
        public static System.Type BaseType(this System.Type type) { return type.BaseType; }
        public static System.Reflection.Assembly Assembly(this System.Type type) { return type.Assembly; }
    }
}
