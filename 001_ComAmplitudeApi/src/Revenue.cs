/*
 * Binds a Java class as a managed type whose only members are the JNI plumbing that resolves its
 * class and wraps existing instances.
 */
using System;

using Android.Runtime;

namespace Com.Amplitude.Api
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amplitude.api']/class[@name='Revenue']"
	[Register ("com/amplitude/api/Revenue", DoNotGenerateAcw=true)]
	public class Revenue : global::Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amplitude/api/Revenue", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Revenue); }
		}

		/// <summary>
		/// Used to wrap an existing Java instance; transfer states whether the wrapper owns the
		/// reference.
		/// </summary>
		protected Revenue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
