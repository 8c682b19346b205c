// Stand-in of the Android runtime (marshalling helpers of Mono.Android) for running without a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;
using Java.Lang;

namespace Android.Runtime
{
	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType)
		{
		}
	}

	public static class JNINativeWrapper
	{
		// Java calls back into managed code by invoking the delegate itself (JNIEnv.CallPeer), so it is used as it is.
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult> (this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null || instance is TResult result)
				return (TResult) instance;
			return Java.Lang.Object.GetObject<TResult> (instance.Handle, JniHandleOwnership.DoNotTransfer);
		}
	}

	public static class CharSequence
	{
		public static IntPtr ToLocalJniHandle (ICharSequence value) => JNIEnv.ToLocalJniHandle (value);

		public static IntPtr ToLocalJniHandle (string value) => JNIEnv.NewString (value);

		public static ICharSequence [] ArrayFromStringArray (string [] val) => val?.Select (s => s == null ? null : (ICharSequence) new Java.Lang.String (s)).ToArray ();
	}

	// java.util collections are held as managed copies of their elements.
	public class JavaList<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => JNIEnv.GetCollection<T> (handle, transfer);

		public static IntPtr ToLocalJniHandle (IList<T> items) => JNIEnv.NewCollection ("java/util/ArrayList", items);
	}

	public class JavaCollection<T>
	{
		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => JNIEnv.GetCollection<T> (handle, transfer);

		public static IntPtr ToLocalJniHandle (ICollection<T> items) => JNIEnv.NewCollection ("java/util/ArrayList", items);
	}

	public class JavaSet
	{
		public static ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => JNIEnv.GetCollection<object> (handle, transfer);

		public static IntPtr ToLocalJniHandle (ICollection items) => JNIEnv.NewCollection ("java/util/HashSet", items);
	}
}
