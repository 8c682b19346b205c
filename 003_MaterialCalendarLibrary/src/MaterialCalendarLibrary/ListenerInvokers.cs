/*
 * Lets managed code hold Java objects that implement four calendar callback interfaces and call
 * them through the managed interfaces, and also carries calls the other way, from Java into
 * managed implementations. Each invoker first checks that the handle is an instance of the Java
 * interface, then keeps a global reference to the object's own runtime class, which every later
 * method-ID lookup uses and Dispose releases. Managed calls resolve the Java method ID on first
 * use, pack arguments into a stack array of JValue with null wrappers sent as a null handle, and
 * call through JNIEnv. The static n_ methods wrap incoming handles without taking ownership and
 * forward to the managed interface method, and each Get…Handler builds that delegate once and
 * caches it in a static field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary
{
	/// <summary>
	/// Managed proxy over a Java object that implements the decorator interface, so it can be used
	/// as IDayViewDecorator.
	/// </summary>
	[Register ("com/prolificinteractive/materialcalendarview/DayViewDecorator", DoNotGenerateAcw = true)]
	internal class IDayViewDecoratorInvoker : Java.Lang.Object, IDayViewDecorator
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/DayViewDecorator";

		/// <summary>
		/// Describes the Java interface type; its class handle is used only for the instanceof
		/// check in Validate, while method lookups go through class_ref.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IDayViewDecoratorInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class, set in the constructor and
		/// released in Dispose; it is zero after disposal.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the one static peer description that every instance of this invoker shares.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The threshold class here is the per-instance runtime class captured in the
			// constructor, not the interface class.
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed object for a Java handle as IDayViewDecorator; transfer says whether
		/// the passed reference is taken over.
		/// </summary>
		public static IDayViewDecorator GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IDayViewDecorator> (handle, transfer);
		}

		/// <summary>
		/// Runs as an argument to the base constructor, so a handle of the wrong Java type throws
		/// InvalidCastException before any wrapper state exists; the message names the actual Java
		/// class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.DayViewDecorator'.");
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a repeated Dispose skips the
		/// delete, then defers to base.Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference valid only in the current JNI frame, so it is
		/// promoted to a global one and the local one is freed at once to keep the local reference
		/// table from filling.
		/// </summary>
		public IDayViewDecoratorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		/// <summary>
		/// The delegate is static and built once for all instances; the method ID beside it is per
		/// instance because it is resolved against each object's own class_ref.
		/// </summary>
		static Delegate cb_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_;
		IntPtr id_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_;

		/// <summary>
		/// Lazily wraps n_Decorate in a delegate and stores it; the static field keeps that
		/// delegate reachable for as long as the type is loaded.
		/// </summary>
		static Delegate GetDecorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_Handler ()
		{
			if (cb_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_ == null)
				cb_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_));
			return cb_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_;
		}

		/// <summary>
		/// Java-to-managed entry point: finds the managed object for the Java this and wraps the
		/// view handle, both with DoNotTransfer because the references belong to the caller's JNI
		/// frame, then calls Decorate.
		/// </summary>
		static void n_Decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			var decorator = Java.Lang.Object.GetObject<IDayViewDecorator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var view = Java.Lang.Object.GetObject<DayViewFacade> (native_view, JniHandleOwnership.DoNotTransfer);
			decorator.Decorate (view);
		}

		/// <summary>
		/// Managed-to-Java call: resolves the decorate method ID on first use, then passes the
		/// view's handle, or a null handle when view is null.
		/// </summary>
		public unsafe void Decorate (DayViewFacade view)
		{
			if (id_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_ == IntPtr.Zero)
				id_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_ = JNIEnv.GetMethodID (class_ref, "decorate", "(Lcom/prolificinteractive/materialcalendarview/DayViewFacade;)V");
			// The argument array lives on the stack only for this call, which is enough because
			// CallVoidMethod returns before the method does.
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (view == null ? IntPtr.Zero : view.Handle);
			JNIEnv.CallVoidMethod (Handle, id_decorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_, args);
		}

		static Delegate cb_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		IntPtr id_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

		static Delegate GetShouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_ShouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_));
			return cb_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Returns the managed ShouldDecorate answer unchanged to Java as its boolean.
		/// </summary>
		static bool n_ShouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_day)
		{
			var decorator = Java.Lang.Object.GetObject<IDayViewDecorator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var day = Java.Lang.Object.GetObject<CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			return decorator.ShouldDecorate (day);
		}

		/// <summary>
		/// Same path as Decorate but returns the Java method's boolean result; a null day reaches
		/// Java as null.
		/// </summary>
		public unsafe bool ShouldDecorate (CalendarDay day)
		{
			if (id_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "shouldDecorate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z");
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (day == null ? IntPtr.Zero : day.Handle);
			return JNIEnv.CallBooleanMethod (Handle, id_shouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_, args);
		}
	}

	/// <summary>
	/// Proxy for a Java date selection listener; its checking, class capture and disposal follow
	/// the decorator invoker.
	/// </summary>
	[Register ("com/prolificinteractive/materialcalendarview/OnDateSelectedListener", DoNotGenerateAcw = true)]
	internal class IOnDateSelectedListenerInvoker : Java.Lang.Object, IOnDateSelectedListener
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/OnDateSelectedListener";

		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IOnDateSelectedListenerInvoker));

		IntPtr class_ref;

		/// <summary>
		/// Class handle of the Java listener interface, taken from _members and used only by
		/// Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			// The managed type recorded in _members, which is this invoker type.
			get { return _members.ManagedPeerType; }
		}

		public static IOnDateSelectedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IOnDateSelectedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.OnDateSelectedListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnDateSelectedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Handle is already set by the base constructor at this point, so GetObjectClass sees
			// the validated object.
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		static Delegate cb_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		IntPtr id_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;

		static Delegate GetOnDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == null)
				cb_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLZ_V (n_OnDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z));
			return cb_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Forwards Java's selection callback: widget and date are wrapped without taking
		/// ownership, and the selected flag passes through as a plain bool.
		/// </summary>
		static void n_OnDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_widget, IntPtr native_date, bool selected)
		{
			var listener = Java.Lang.Object.GetObject<IOnDateSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var widget = Java.Lang.Object.GetObject<MaterialCalendarView> (native_widget, JniHandleOwnership.DoNotTransfer);
			var date = Java.Lang.Object.GetObject<CalendarDay> (native_date, JniHandleOwnership.DoNotTransfer);
			listener.OnDateSelected (widget, date, selected);
		}

		/// <summary>
		/// Packs three arguments in Java parameter order, widget, date, then the flag; any other
		/// order would not match the signature string used for the lookup.
		/// </summary>
		public unsafe void OnDateSelected (MaterialCalendarView widget, CalendarDay date, bool selected)
		{
			if (id_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == IntPtr.Zero)
				id_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNIEnv.GetMethodID (class_ref, "onDateSelected", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V");
			JValue* args = stackalloc JValue [3];
			args [0] = new JValue (widget == null ? IntPtr.Zero : widget.Handle);
			args [1] = new JValue (date == null ? IntPtr.Zero : date.Handle);
			// A bool JValue carries no handle and so needs no null check.
			args [2] = new JValue (selected);
			JNIEnv.CallVoidMethod (Handle, id_onDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z, args);
		}
	}

	/// <summary>
	/// Proxy for a Java month change listener, built like the two above.
	/// </summary>
	[Register ("com/prolificinteractive/materialcalendarview/OnMonthChangedListener", DoNotGenerateAcw = true)]
	internal class IOnMonthChangedListenerInvoker : Java.Lang.Object, IOnMonthChangedListener
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/OnMonthChangedListener";

		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IOnMonthChangedListenerInvoker));

		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IOnMonthChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IOnMonthChangedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.OnMonthChangedListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnMonthChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		static Delegate cb_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		IntPtr id_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

		static Delegate GetOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_));
			return cb_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Wraps widget and date from the Java call without taking ownership and forwards both to
		/// the managed listener.
		/// </summary>
		static void n_OnMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_widget, IntPtr native_date)
		{
			var listener = Java.Lang.Object.GetObject<IOnMonthChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var widget = Java.Lang.Object.GetObject<MaterialCalendarView> (native_widget, JniHandleOwnership.DoNotTransfer);
			var date = Java.Lang.Object.GetObject<CalendarDay> (native_date, JniHandleOwnership.DoNotTransfer);
			listener.OnMonthChanged (widget, date);
		}

		/// <summary>
		/// Two-argument form of the same call path; either argument may be null and is then sent to
		/// Java as a null handle.
		/// </summary>
		public unsafe void OnMonthChanged (MaterialCalendarView widget, CalendarDay date)
		{
			if (id_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "onMonthChanged", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V");
			JValue* args = stackalloc JValue [2];
			args [0] = new JValue (widget == null ? IntPtr.Zero : widget.Handle);
			args [1] = new JValue (date == null ? IntPtr.Zero : date.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_, args);
		}
	}

	/// <summary>
	/// Proxy for a Java range selection listener; unlike the others, its callback carries a
	/// java.util.List, which is converted in both directions.
	/// </summary>
	[Register ("com/prolificinteractive/materialcalendarview/OnRangeSelectedListener", DoNotGenerateAcw = true)]
	internal class IOnRangeSelectedListenerInvoker : Java.Lang.Object, IOnRangeSelectedListener
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/OnRangeSelectedListener";

		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IOnRangeSelectedListenerInvoker));

		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IOnRangeSelectedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IOnRangeSelectedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle that is not an instance of the range listener interface is rejected here,
			// before the base constructor keeps it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.OnRangeSelectedListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnRangeSelectedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		static Delegate cb_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_;
		IntPtr id_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_;

		static Delegate GetOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_Handler ()
		{
			if (cb_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_ == null)
				cb_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_));
			return cb_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_;
		}

		static void n_OnRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_widget, IntPtr native_dates)
		{
			var listener = Java.Lang.Object.GetObject<IOnRangeSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var widget = Java.Lang.Object.GetObject<MaterialCalendarView> (native_widget, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle presents the incoming Java list as an IList<CalendarDay>, again
			// without taking ownership of the caller's reference.
			var dates = JavaList<CalendarDay>.FromJniHandle (native_dates, JniHandleOwnership.DoNotTransfer);
			listener.OnRangeSelected (widget, dates);
		}

		public unsafe void OnRangeSelected (MaterialCalendarView widget, IList<CalendarDay> dates)
		{
			if (id_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_ == IntPtr.Zero)
				id_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onRangeSelected", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Ljava/util/List;)V");
			// ToLocalJniHandle gives a new local reference to a Java list for dates; this method
			// owns it, so the finally block deletes it even when the Java call throws.
			IntPtr native_dates = JavaList<CalendarDay>.ToLocalJniHandle (dates);
			try {
				JValue* args = stackalloc JValue [2];
				args [0] = new JValue (widget == null ? IntPtr.Zero : widget.Handle);
				args [1] = new JValue (native_dates);
				JNIEnv.CallVoidMethod (Handle, id_onRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_, args);
			} finally {
				JNIEnv.DeleteLocalRef (native_dates);
			}
		}
	}
}
