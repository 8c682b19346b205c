/*
 * Wraps a Java class so managed code can reach its static getInstance method; the Instance
 * property calls it through JNI and returns the result as an AmplitudeClient wrapper.
 */
using System;

using Android.Runtime;

namespace Com.Amplitude.Api
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amplitude.api']/class[@name='Amplitude']"
	[Register ("com/amplitude/api/Amplitude", DoNotGenerateAcw=true)]
	public class Amplitude : global::Java.Lang.Object
	{
		/// <summary>
		/// Global reference to the Java class, filled in by the first FindClass call and reused by
		/// every later one.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amplitude/api/Amplitude", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Amplitude); }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer says whether the wrapper takes over the
		/// reference it is given.
		/// </summary>
		protected Amplitude (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Amplitude']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Amplitude.Api.AmplitudeClient Instance {
			[Register ("getInstance", "()Lcom/amplitude/api/AmplitudeClient;", "")]
			get {
				// The static method ID is looked up on first use and then kept; zero means it has
				// not been resolved yet.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/amplitude/api/AmplitudeClient;");
				try {
					// TransferLocalRef hands the local reference returned by the static call to
					// the wrapper, so no separate delete is needed here.
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
