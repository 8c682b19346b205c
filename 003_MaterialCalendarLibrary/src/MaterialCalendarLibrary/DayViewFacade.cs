/*
 * Wraps a Java class so that its methods can both be called from C# and be overridden by C#
 * subclasses. Each Java method is paired with four parts: a cached callback delegate, a handler
 * getter named in the method's Register attribute, a static n_ method, and the public virtual
 * method. Calls from C# go through the virtual method into Java via _members. For a managed
 * subclass, Java calls come back through the delegate to the n_ method, which finds the managed
 * object for the Java this and dispatches to the override.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']"
	[global::Android.Runtime.Register ("com/prolificinteractive/materialcalendarview/DayViewFacade", DoNotGenerateAcw=true)]
	public class DayViewFacade : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the Java class itself, hiding the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType all come from _members, so the base
		/// class always sees this Java class and managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor and protected, so instances come either from wrapping a Java
		/// reference or from subclasses that chain to it with a handle and an ownership mode.
		/// </summary>
		protected DayViewFacade (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback for addSpan; null until the handler is first requested, then reused for
		/// every later request.
		/// </summary>
		static Delegate cb_addSpan_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetAddSpan_Ljava_lang_Object_Handler ()
		{
			if (cb_addSpan_Ljava_lang_Object_ == null)
				cb_addSpan_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddSpan_Ljava_lang_Object_);
			return cb_addSpan_Ljava_lang_Object_;
		}

		static void n_AddSpan_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_span)
		{
			// DoNotTransfer because native__this and native_span are local references owned by the
			// JNI call frame; the JVM frees them when the call returns, so the wrappers must not
			// delete them.
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object span = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_span, JniHandleOwnership.DoNotTransfer);
			// The virtual call is what reaches a subclass's override.
			__this.AddSpan (span);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']/method[@name='addSpan' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("addSpan", "(Ljava/lang/Object;)V", "GetAddSpan_Ljava_lang_Object_Handler")]
		public virtual unsafe void AddSpan (global::Java.Lang.Object span)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) span) == null ? IntPtr.Zero : ((global::Java.Lang.Object) span).Handle);
				// When this is a subclass instance, the call is made non-virtually on this Java
				// class, so base.AddSpan from an override runs the Java code instead of
				// re-entering n_AddSpan.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addSpan.(Ljava/lang/Object;)V", this, __args);
			} finally {
				GC.KeepAlive (span);
			}
		}

		/// <summary>
		/// Callback for areDaysDisabled, built and cached the same way as the addSpan one.
		/// </summary>
		static Delegate cb_areDaysDisabled;
#pragma warning disable 0169
		static Delegate GetAreDaysDisabledHandler ()
		{
			if (cb_areDaysDisabled == null)
				cb_areDaysDisabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_AreDaysDisabled);
			return cb_areDaysDisabled;
		}

		static bool n_AreDaysDisabled (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The bool returned by the managed method, possibly an override, becomes the Java
			// boolean result.
			return __this.AreDaysDisabled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']/method[@name='areDaysDisabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("areDaysDisabled", "()Z", "GetAreDaysDisabledHandler")]
		public virtual unsafe bool AreDaysDisabled ()
		{
			try {
				// Reports the Java object's current state; no copy of the flag is kept here, so
				// the result reflects SetDaysDisabled calls made from either side.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("areDaysDisabled.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback for setBackgroundDrawable, following the same lazy-cache pattern.
		/// </summary>
		static Delegate cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		static Delegate GetSetBackgroundDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBackgroundDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetBackgroundDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_drawable)
		{
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// If Java passes null, native_drawable is zero and GetObject yields null, so an
			// override must accept a null drawable.
			global::Android.Graphics.Drawables.Drawable drawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_drawable, JniHandleOwnership.DoNotTransfer);
			__this.SetBackgroundDrawable (drawable);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']/method[@name='setBackgroundDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("setBackgroundDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetBackgroundDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable drawable)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null drawable is sent to Java as null; no managed check rejects it.
				__args [0] = new JniArgumentValue (((object) drawable) == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBackgroundDrawable.(Landroid/graphics/drawable/Drawable;)V", this, __args);
			} finally {
				GC.KeepAlive (drawable);
			}
		}

		static Delegate cb_setDaysDisabled_Z;
#pragma warning disable 0169
		static Delegate GetSetDaysDisabled_ZHandler ()
		{
			if (cb_setDaysDisabled_Z == null)
				cb_setDaysDisabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDaysDisabled_Z);
			return cb_setDaysDisabled_Z;
		}

		/// <summary>
		/// The boolean arrives by value, so only the this reference needs wrapping.
		/// </summary>
		static void n_SetDaysDisabled_Z (IntPtr jnienv, IntPtr native__this, bool daysDisabled)
		{
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDaysDisabled (daysDisabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']/method[@name='setDaysDisabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setDaysDisabled", "(Z)V", "GetSetDaysDisabled_ZHandler")]
		public virtual unsafe void SetDaysDisabled (bool daysDisabled)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The only argument is a value, not a handle, so the finally below has nothing to
				// keep alive.
				__args [0] = new JniArgumentValue (daysDisabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDaysDisabled.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback for setSelectionDrawable; its delegate cache is separate from the background
		/// one, so each method registers its own handler.
		/// </summary>
		static Delegate cb_setSelectionDrawable_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		static Delegate GetSetSelectionDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setSelectionDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setSelectionDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSelectionDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setSelectionDrawable_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetSelectionDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_drawable)
		{
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Null handling matches the background path: a zero native_drawable becomes a null
			// Drawable for the override.
			global::Android.Graphics.Drawables.Drawable drawable = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_drawable, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectionDrawable (drawable);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='DayViewFacade']/method[@name='setSelectionDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("setSelectionDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetSelectionDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetSelectionDrawable (global::Android.Graphics.Drawables.Drawable drawable)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) drawable) == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				// Forwards to setSelectionDrawable, a separate Java method from
				// setBackgroundDrawable; the signature strings are what keep the two calls apart.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectionDrawable.(Landroid/graphics/drawable/Drawable;)V", this, __args);
			} finally {
				GC.KeepAlive (drawable);
			}
		}

		/// <summary>
		/// Shared table for the outgoing Invoke calls and the base-class lookups; its class path
		/// must match the Register attribute on the class.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/DayViewFacade", typeof (DayViewFacade));
	}
}
#pragma warning restore 1591
