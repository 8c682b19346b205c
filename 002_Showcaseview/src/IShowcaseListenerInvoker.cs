/*
 * Wraps a Java object that implements the listener interface so .NET code can call it, and
 * provides the native entry points Java uses to reach .NET implementations. Construction checks
 * the handle's class and then keeps a global reference to the object's own class. Method IDs are
 * resolved against that class on first use and cached per instance. The static handler getters
 * build their delegates once, and each n_ callback turns raw JNI handles into managed objects
 * before dispatching to the interface method.
 */
using System;
using Android.Runtime;

namespace Showcaseview
{
	[global::Android.Runtime.Register ("showcaseview/IShowcaseListener", DoNotGenerateAcw=true)]
	internal class IShowcaseListenerInvoker : global::Java.Lang.Object, IShowcaseListener {
		/// <summary>
		/// This is resolved once, when the type is first used, and Validate tests every incoming
		/// handle against it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("showcaseview/IShowcaseListener");

		IntPtr class_ref;

		/// <summary>
		/// Returns the wrapped object's concrete runtime class, not the interface, as captured in
		/// the constructor.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IShowcaseListenerInvoker); }
		}

		public static new global::Showcaseview.IShowcaseListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Showcaseview.IShowcaseListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose object does not implement the interface is rejected with an
			// InvalidCastException naming its real class, before the base constructor takes
			// ownership of it.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "showcaseview.IShowcaseListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deletion stops a repeated Dispose call from deleting the
			// same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IShowcaseListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global one for class_ref and the local one is freed
			// straight away.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		private static Delegate cb_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_;
#pragma warning disable 0169
		static Delegate GetOnShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_Handler ()
		{
			// The delegate is created lazily and cached, so every request returns the same
			// instance.
			if (cb_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_ == null)
				cb_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_);
			return cb_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_;
		}

		static void n_OnShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both handles still belong to the JNI caller, and the
			// managed wrappers must not release them.
			global::Showcaseview.IShowcaseListener __this = global::Java.Lang.Object.GetObject<global::Showcaseview.IShowcaseListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Showcaseview.MaterialShowcaseView p0 = global::Java.Lang.Object.GetObject<global::Showcaseview.MaterialShowcaseView> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnShowcaseDismissed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_;
		public unsafe void OnShowcaseDismissed (global::Showcaseview.MaterialShowcaseView p0)
		{
			// The ID is looked up only on the first call, with IntPtr.Zero marking it as not yet
			// resolved.
			if (id_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_ == IntPtr.Zero)
				id_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_ = JNIEnv.GetMethodID (class_ref, "onShowcaseDismissed", "(Lshowcaseview/MaterialShowcaseView;)V");
			// The single argument goes in a one-element JValue array on the stack, which is valid
			// only for the duration of this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onShowcaseDismissed_Lshowcaseview_MaterialShowcaseView_, __args);
		}

		private static Delegate cb_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_;
#pragma warning disable 0169
		static Delegate GetOnShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_Handler ()
		{
			if (cb_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_ == null)
				cb_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_);
			return cb_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_;
		}

		static void n_OnShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Showcaseview.IShowcaseListener __this = global::Java.Lang.Object.GetObject<global::Showcaseview.IShowcaseListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Showcaseview.MaterialShowcaseView p0 = global::Java.Lang.Object.GetObject<global::Showcaseview.MaterialShowcaseView> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnShowcaseDisplayed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_;
		public unsafe void OnShowcaseDisplayed (global::Showcaseview.MaterialShowcaseView p0)
		{
			// This uses the same lazy, per-instance ID caching as OnShowcaseDismissed.
			if (id_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_ == IntPtr.Zero)
				id_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_ = JNIEnv.GetMethodID (class_ref, "onShowcaseDisplayed", "(Lshowcaseview/MaterialShowcaseView;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onShowcaseDisplayed_Lshowcaseview_MaterialShowcaseView_, __args);
		}

	}
}
