// Stand-in of the Android host (java.lang.Object conversions the app uses) for running the app without a device.
using System;

namespace Java.Lang
{
    public partial class Object
    {
        /// <summary>A .NET value as a Java object (strings and numbers boxed into their java.lang classes).</summary>
        public static Object FromValue(object value) => value switch
        {
            null => null,
            Object o => o,
            string s => new String(s),
            bool b => new Boolean(b),
            int i => new Integer(i),
            long l => new Long(l),
            float f => new Float(f),
            double d => new Double(d),
            _ => new Android.Runtime.JavaObjectWrapper(value)
        };

        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(string[] value) => value == null ? null : new Android.Runtime.JavaObjectWrapper(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(float value) => new Float(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
        public static explicit operator long(Object value) => ((Number)value).LongValue();
        public static explicit operator double(Object value) => ((Number)value).DoubleValue();
        public static explicit operator float(Object value) => ((Number)value).FloatValue();
    }
}

namespace Android.Runtime
{
    /// <summary>A plain .NET value carried as a Java object.</summary>
    public sealed class JavaObjectWrapper : Java.Lang.Object
    {
        public JavaObjectWrapper(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value?.ToString();
    }
}
