// Stand-in of the Android runtime (java.lang.Class peer) for running without a device.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed partial class Class : Object
	{
		internal Class (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// The managed type this class stands for, when it was made from one.
		internal Type ManagedType { get; private set; }

		public string Name => JNIEnv.GetClassName (Handle)?.Replace ('/', '.');

		public static Class FromType (Type type)
		{
			var c = new Class (JNIEnv.FindClass (JNIEnv.ClassNameOf (type)), JniHandleOwnership.TransferLocalRef);
			c.ManagedType = type;
			return c;
		}
	}
}
