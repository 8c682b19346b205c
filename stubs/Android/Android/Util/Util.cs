// Stand-in of the Android host (display metrics, typed values, log) for running the app without a device.
using System;
using Android.Runtime;

namespace Android.Util
{
    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Tv = 213, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640, Default = 160 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public DisplayMetrics() { }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        /// <summary>
        /// On Android a new DisplayMetrics has all fields zero until SetToDefaults; this stub
        /// starts with density 1 and 160 dpi.
        /// </summary>
        public float Density { get; set; } = 1f;
        public float ScaledDensity { get; set; } = 1f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;
        public float Xdpi { get; set; } = 160;
        public float Ydpi { get; set; } = 160;
        public void SetTo(DisplayMetrics o) { WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Density = o.Density; ScaledDensity = o.ScaledDensity; DensityDpi = o.DensityDpi; Xdpi = o.Xdpi; Ydpi = o.Ydpi; }
        public void SetToDefaults() => SetTo(Android.Content.Res.Resources.Instance.DisplayMetrics);
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public TypedValue() { }
        public int ResourceId { get; set; }
        public int Data { get; set; }
        public string String { get; set; }
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value
        };
        /// <summary>
        /// This stub returns Data unchanged for both methods, unlike Android, which decodes the
        /// complex unit and scales it by the metrics.
        /// </summary>
        public float GetDimension(DisplayMetrics metrics) => Data;
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => data;
    }


    /// <summary>Logcat: lines go to standard error when Enabled (the device may turn it off).</summary>
    public static class Log
    {
        public static bool Enabled { get; set; } = true;
        static int Write(char level, string tag, string msg, Exception e = null)
        {
            if (Enabled) Console.Error.WriteLine($"{level}/{tag}: {msg}{(e != null ? "\n" + e : "")}");
            // Android returns the number of bytes written; this stub always returns 0.
            return 0;
        }
        public static int Verbose(string tag, string msg) => Write('V', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write('D', tag, string.Format(format, args));
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Info(string tag, string format, params object[] args) => Write('I', tag, string.Format(format, args));
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Warn(string tag, string format, params object[] args) => Write('W', tag, string.Format(format, args));
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write('E', tag, string.Format(format, args));
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write('E', tag, msg, tr);
        public static int Wtf(string tag, string msg) => Write('F', tag, msg);
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException() { }
        public AndroidRuntimeException(string message) : base(message) { }
        public AndroidRuntimeException(string message, Exception cause) : base(message, cause) { }
    }


}
