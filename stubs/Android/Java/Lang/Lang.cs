// Stand-in of the Android host (java.lang value types, Runnable, CharSequence) for running the app without a device.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject, IDisposable
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public interface IRunnable : IJavaObject, IDisposable
    {
        void Run();
    }

    public class Runnable : Java.Lang.Object, IRunnable
    {
        readonly Action handler;
        public Runnable() { }
        public Runnable(Action handler) { this.handler = handler; }
        protected Runnable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void Run() => handler?.Invoke();
    }

    public abstract class Number : Java.Lang.Object
    {
        protected Number() { }
        protected Number(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract double DoubleValue();
        /// <summary>
        /// Java's Number leaves intValue, longValue and floatValue abstract; here they cast the
        /// double, so a Long beyond the int range or a NaN Double does not give Java's result (low
        /// 32 bits, or 0).
        /// </summary>
        public virtual int IntValue() => (int)DoubleValue();
        public virtual long LongValue() => (long)DoubleValue();
        public virtual float FloatValue() => (float)DoubleValue();
    }

    public sealed class Boolean : Java.Lang.Object
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public bool BooleanValue() => value;
        public override string ToString() => value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Integer : Number
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public override double DoubleValue() => value;
        public override int IntValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Integer b && b.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Long : Number
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public override double DoubleValue() => value;
        public override long LongValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Long b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Float : Number
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public override double DoubleValue() => value;
        public override float FloatValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Float b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Double : Number
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        public override double DoubleValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Plain == here, so NaN never equals NaN and 0.0 equals -0.0, the reverse of Java's
        /// Double.equals; Float does the same.
        /// </summary>
        public override bool Equals(object obj) => obj is Double b && b.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }
}
