// Stand-in of the Android host (Bundle, Parcel, Parcelable, Build, Environment) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public interface IParcelable : IJavaObject, IDisposable
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject, IDisposable
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }

    /// <summary>A parcel is a list of values written and read in order.</summary>
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int pos;
        public Parcel() { }
        internal Parcel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static Parcel Obtain() => new Parcel();
        public void Recycle() { values.Clear(); pos = 0; }
        /// <summary>
        /// Counts the values written, one per write call, while Android's Parcel.dataSize gives the
        /// size in bytes.
        /// </summary>
        public int DataSize() => values.Count;
        public int DataPosition() => pos;
        public void SetDataPosition(int p) => pos = p;
        public void WriteInt(int v) => values.Add(v);
        public void WriteLong(long v) => values.Add(v);
        public void WriteString(string v) => values.Add(v);
        public void WriteDouble(double v) => values.Add(v);
        public void WriteFloat(float v) => values.Add(v);
        public void WriteByte(sbyte v) => values.Add(v);
        /// <summary>
        /// Keeps a reference to the bundle, so changes made to it after writing show up in what
        /// ReadBundle returns, while Android flattens the bundle into the parcel when it is
        /// written.
        /// </summary>
        public void WriteBundle(Bundle v) => values.Add(v);
        public void WriteParcelable(IParcelable v, ParcelableWriteFlags flags) => values.Add(v);
        object Next() => pos < values.Count ? values[pos++] : null;
        /// <summary>
        /// A value written with another type reads back as 0 here, while Android's Parcel
        /// reinterprets the raw bytes.
        /// </summary>
        public int ReadInt() => Next() is int v ? v : 0;
        public long ReadLong() => Next() is long v ? v : 0;
        public string ReadString() => Next() as string;
        public double ReadDouble() => Next() is double v ? v : 0;
        public float ReadFloat() => Next() is float v ? v : 0;
        public sbyte ReadByte() => Next() is sbyte v ? v : (sbyte)0;
        public Bundle ReadBundle() => Next() as Bundle;
        public Java.Lang.Object ReadParcelable(Java.Lang.ClassLoader loader) => Next() as Java.Lang.Object;
    }

    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public BaseBundle() { }
        protected BaseBundle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public bool ContainsKey(string key) => key != null && map.ContainsKey(key);
        /// <summary>
        /// Returns a copy of the keys, so removing from it leaves the bundle unchanged, while in
        /// Android the key set is backed by the bundle's map.
        /// </summary>
        public ICollection<string> KeySet() => map.Keys.ToList();
        public void Remove(string key) { if (key != null) map.Remove(key); }
        public void Clear() => map.Clear();

        /// <summary>The value as a Java object (strings and numbers boxed into their java.lang classes).</summary>
        public Java.Lang.Object Get(string key) => ContainsKey(key) ? Java.Lang.Object.FromValue(map[key]) : null;

        T Read<T>(string key, T def) => key != null && map.TryGetValue(key, out var v) && v is T t ? t : def;
        /// <summary>
        /// In every Put here, a null key throws ArgumentNullException from the dictionary, while
        /// Android's Bundle stores a value under a null key.
        /// </summary>
        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutIntArray(string key, int[] value) => map[key] = value;
        public void PutLongArray(string key, long[] value) => map[key] = value;
        public void PutBooleanArray(string key, bool[] value) => map[key] = value;
        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue) ?? defaultValue;
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public long GetLong(string key) => Read(key, 0L);
        public long GetLong(string key, long defaultValue) => Read(key, defaultValue);
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public double GetDouble(string key) => Read(key, 0d);
        public double GetDouble(string key, double defaultValue) => Read(key, defaultValue);
        public string[] GetStringArray(string key) => Read<string[]>(key, null);
        public int[] GetIntArray(string key) => Read<int[]>(key, null);
        public long[] GetLongArray(string key) => Read<long[]>(key, null);
        public bool[] GetBooleanArray(string key) => Read<bool[]>(key, null);
        internal object Raw(string key) => key != null && map.TryGetValue(key, out var v) ? v : null;
        internal void PutRaw(string key, object value) => map[key] = value;
    }

    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public Bundle(int capacity) { }
        public Bundle(Java.Lang.ClassLoader loader) { }
        internal Bundle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static readonly Bundle Empty = new Bundle();

        public void PutAll(Bundle b) { if (b != null) foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public void PutFloat(string key, float value) => map[key] = value;
        public void PutChar(string key, char value) => map[key] = value;
        public void PutShort(string key, short value) => map[key] = value;
        public void PutByte(string key, sbyte value) => map[key] = value;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public void PutParcelableArray(string key, IParcelable[] value) => map[key] = value;
        public void PutSerializable(string key, Java.IO.ISerializable value) => map[key] = value;
        public void PutCharSequence(string key, Java.Lang.ICharSequence value) => map[key] = value?.ToString();
        public void PutCharSequence(string key, string value) => map[key] = value;
        /// <summary>
        /// Stores a copy of the list, so later changes to the caller's list do not show in the
        /// bundle, unlike Android, which keeps the list passed in.
        /// </summary>
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value?.ToList();
        public void PutIntegerArrayList(string key, IList<Java.Lang.Integer> value) => map[key] = value?.ToList();
        public void PutFloatArray(string key, float[] value) => map[key] = value;
        public void PutDoubleArray(string key, double[] value) => map[key] = value;
        public float GetFloat(string key) => Raw(key) is float f ? f : 0f;
        public float GetFloat(string key, float defaultValue) => Raw(key) is float f ? f : defaultValue;
        public char GetChar(string key) => Raw(key) is char c ? c : '\0';
        public short GetShort(string key) => Raw(key) is short c ? c : (short)0;
        public sbyte GetByte(string key) => Raw(key) is sbyte c ? c : (sbyte)0;
        public Bundle GetBundle(string key) => Raw(key) as Bundle;
        public Java.Lang.Object GetParcelable(string key) => Raw(key) as Java.Lang.Object;
        public Java.Lang.Object GetParcelable(string key, Java.Lang.Class clazz) => Raw(key) as Java.Lang.Object;
        public IParcelable[] GetParcelableArray(string key) => Raw(key) as IParcelable[];
        public Java.IO.ISerializable GetSerializable(string key) => Raw(key) as Java.IO.ISerializable;
        public string GetCharSequence(string key) => Raw(key) as string;
        public IList<string> GetStringArrayList(string key) => Raw(key) as IList<string>;
        public float[] GetFloatArray(string key) => Raw(key) as float[];
        public double[] GetDoubleArray(string key) => Raw(key) as double[];
        public int DescribeContents() => 0;
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) => dest.WriteBundle(this);
        public override string ToString() => "Bundle[{" + string.Join(", ", map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }



    public interface IBinder : IJavaObject, IDisposable { }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
        protected Binder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public enum BuildVersionCodes
    {
        Base = 1, Base11 = 2, Cupcake = 3, Donut = 4, Eclair = 5, Eclair01 = 6, EclairMr1 = 7, Froyo = 8, Gingerbread = 9, GingerbreadMr1 = 10,
        Honeycomb = 11, HoneycombMr1 = 12, HoneycombMr2 = 13, IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, JellyBean = 16, JellyBeanMr1 = 17,
        JellyBeanMr2 = 18, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28,
        Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34, VanillaIceCream = 35, CurDevelopment = 10000
    }

    public static class Build
    {
        /// <summary>Device values; the device program may change them.</summary>
        public static string Manufacturer { get; set; } = "Stand-in";
        public static string Model { get; set; } = "Device";
        public static string Brand { get; set; } = "Stand-in";
        public static string Device { get; set; } = "standin";
        public static string Product { get; set; } = "standin";
        public static string Serial => "unknown";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
            public static string Sdk => ((int)SdkInt).ToString();
            public static string Release { get; set; } = "13";
        }
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures", DirectoryDownloads = "Download", DirectoryDocuments = "Documents", DirectoryDcim = "DCIM", DirectoryMovies = "Movies";
        public const string MediaMounted = "mounted";
        /// <summary>
        /// Always reports the storage as mounted, while Android returns the current state of the
        /// external storage.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;
        /// <summary>
        /// Points to a folder named external under Application.DataDirectory, while Android returns
        /// the device's shared storage root.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Android.App.Application.DataDirectory, "external"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(Android.App.Application.DataDirectory, "external", type ?? ""));
    }
}

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
        readonly SortedDictionary<int, Java.Lang.Object> map = new SortedDictionary<int, Java.Lang.Object>();
        public SparseArray() { }
        public SparseArray(int initialCapacity) { }
        protected SparseArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Java.Lang.Object Get(int key) => map.TryGetValue(key, out var v) ? v : null;
        public virtual void Put(int key, Java.Lang.Object value) => map[key] = value;
        public virtual void Append(int key, Java.Lang.Object value) => map[key] = value;
        public virtual void Remove(int key) => map.Remove(key);
        public virtual void Delete(int key) => map.Remove(key);
        public virtual void Clear() => map.Clear();
        public virtual int Size() => map.Count;
        public virtual int KeyAt(int index) => map.Keys.ElementAt(index);
        public virtual Java.Lang.Object ValueAt(int index) => map.Values.ElementAt(index);
    }

    public class SparseArray<E> : SparseArray where E : Java.Lang.Object
    {
        public new E Get(int key) => (E)base.Get(key);
        public void Put(int key, E value) => base.Put(key, value);
        public new E ValueAt(int index) => (E)base.ValueAt(index);
    }
}
