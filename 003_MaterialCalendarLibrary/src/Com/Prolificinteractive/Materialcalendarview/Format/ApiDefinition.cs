/*
 * Binds Java calendar formatter and listener interfaces to managed interfaces, so managed code can
 * call Java implementations and Java can call managed ones. Each interface's Register attribute
 * names its Java type and an invoker class. An invoker wraps a Java object handle, checks that
 * handle against the interface class, keeps a global reference to the object's concrete class, and
 * looks up each method ID the first time it is called before calling through JNI. For the reverse
 * direction, the connector named on each method returns a cached delegate; its static n_ method
 * turns JNI handles into managed objects, calls the interface method and hands the result back to
 * Java as a new local reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Android.Widget;
using Android.Runtime;
using Java.Lang;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Com.Prolificinteractive.Materialcalendarview.Format;
using MaterialCalendarLibrary;

namespace Com.Prolificinteractive.Materialcalendarview.Format
{
	[Register ("com/prolificinteractive/materialcalendarview/format/DayFormatter", "", "Com.Prolificinteractive.Materialcalendarview.Format.IDayFormatterInvoker")]
	public partial interface IDayFormatter : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The Register arguments give the Java method name, its JNI signature (a CalendarDay in, a
		/// java.lang.String out) and a connector. The connector is the handler method and invoker
		/// type that the runtime uses to get a delegate when a managed class implements this
		/// interface for Java.
		/// </summary>
		[Register ("format", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Ljava/lang/String;", "GetFormat_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler:Com.Prolificinteractive.Materialcalendarview.Format.IDayFormatterInvoker, MaterialCalendarBinding.Android")]
		string Format (CalendarDay day);
	}

	[Register ("com/prolificinteractive/materialcalendarview/format/TitleFormatter", "", "Com.Prolificinteractive.Materialcalendarview.Format.ITitleFormatterInvoker")]
	public partial interface ITitleFormatter : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The Java method returns a CharSequence rather than a String, so the managed member
		/// returns ICharSequence under the name FormatFormatted. The connector method name is the
		/// same as the day formatter's, but it is resolved on ITitleFormatterInvoker.
		/// </summary>
		[Register ("format", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Ljava/lang/CharSequence;", "GetFormat_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler:Com.Prolificinteractive.Materialcalendarview.Format.ITitleFormatterInvoker, MaterialCalendarBinding.Android")]
		ICharSequence FormatFormatted (CalendarDay day);
	}

	[Register ("com/prolificinteractive/materialcalendarview/format/WeekDayFormatter", "", "Com.Prolificinteractive.Materialcalendarview.Format.IWeekDayFormatterInvoker")]
	public partial interface IWeekDayFormatter : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The JNI signature (I) takes a Java int, passed straight through as dayOfWeek; the result
		/// is a CharSequence.
		/// </summary>
		[Register ("format", "(I)Ljava/lang/CharSequence;", "GetFormat_IHandler:Com.Prolificinteractive.Materialcalendarview.Format.IWeekDayFormatterInvoker, MaterialCalendarBinding.Android")]
		ICharSequence FormatFormatted (int dayOfWeek);
	}

	/// <summary>
	/// DoNotGenerateAcw = true means no Android callable wrapper is produced for this type, because
	/// it only wraps Java objects that already exist.
	/// </summary>
	[Register ("com/prolificinteractive/materialcalendarview/format/DayFormatter", DoNotGenerateAcw = true)]
	internal class IDayFormatterInvoker : Java.Lang.Object, IDayFormatter
	{
		/// <summary>
		/// This is the JNI form of the class name, with slashes. It is used only to build _members.
		/// </summary>
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/format/DayFormatter";

		/// <summary>
		/// Shared by every instance of this invoker; its JniPeerType resolves the Java interface
		/// class that Validate checks against.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IDayFormatterInvoker));

		/// <summary>
		/// The delegate is static, so the one created on first request is shared by every
		/// registration of the connector.
		/// </summary>
		static Delegate cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

		/// <summary>
		/// This holds a global reference to the concrete runtime class of the wrapped object, one
		/// per instance. It is set in the constructor and released in Dispose.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// The method ID is looked up against class_ref on the first Format call and reused after
		/// that; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

		/// <summary>
		/// This is the handle of the interface class itself, not of the object's class. Validate
		/// uses it for the instance check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the concrete class rather than the interface class, so base-class calls that
		/// take the threshold class see the object's real type.
		/// </summary>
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

		/// <summary>
		/// Turns a raw handle into an IDayFormatter. The transfer value decides whether the
		/// returned wrapper takes over the caller's reference.
		/// </summary>
		public static IDayFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IDayFormatter> (handle, transfer);
		}

		/// <summary>
		/// Validate is called inside the base constructor's argument list, so a handle of the wrong
		/// Java type throws before any wrapper is built. The exception message names the object's
		/// actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.format.DayFormatter'.");
			return handle;
		}

		/// <summary>
		/// The global class reference is deleted at most once. Zeroing it means a second Dispose
		/// skips the delete before base disposal runs.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The body runs after base has set Handle. GetObjectClass yields a local reference, which
		/// is promoted to a global one so it outlives the current JNI frame. The local reference is
		/// then deleted so it does not stay in the local reference table.
		/// </summary>
		public IDayFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		/// <summary>
		/// This is the connector named in the Register attribute on IDayFormatter.Format. It wraps
		/// n_Format in a native-callable delegate using the _JniMarshal_PPL_L shape on first
		/// request.
		/// </summary>
		static Delegate GetFormat_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_Format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_));
			return cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Java calls this with the JNI environment, the receiver handle and the argument handle.
		/// Both handles are resolved with DoNotTransfer because Java still owns them. The managed
		/// string result goes back as a new Java string reference.
		/// </summary>
		static IntPtr n_Format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_day)
		{
			var formatter = Java.Lang.Object.GetObject<IDayFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var day = Java.Lang.Object.GetObject<CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (formatter.Format (day));
		}

		/// <summary>
		/// Managed-to-Java path: the method ID is looked up once, a null day is passed as
		/// IntPtr.Zero (Java null), and the call is made. GetString with TransferLocalRef converts
		/// the returned local reference and takes over releasing it.
		/// </summary>
		public unsafe string Format (CalendarDay day)
		{
			if (id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "format", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Ljava/lang/String;");
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (day == null ? IntPtr.Zero : day.Handle);
			IntPtr result = JNIEnv.CallObjectMethod (Handle, id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_, args);
			return JNIEnv.GetString (result, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("com/prolificinteractive/materialcalendarview/format/TitleFormatter", DoNotGenerateAcw = true)]
	internal class ITitleFormatterInvoker : Java.Lang.Object, ITitleFormatter
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/format/TitleFormatter";

		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (ITitleFormatterInvoker));

		/// <summary>
		/// Like the day formatter's cache, but a separate static field, so each invoker type
		/// registers its own delegate.
		/// </summary>
		static Delegate cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

		IntPtr class_ref;
		IntPtr id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;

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

		public static ITitleFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ITitleFormatter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.format.TitleFormatter'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Same steps as the day formatter invoker: check the type first, then keep a global
		/// reference to the concrete class.
		/// </summary>
		public ITitleFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		/// <summary>
		/// The connector for ITitleFormatter.FormatFormatted. It reuses the _JniMarshal_PPL_L shape
		/// because both formatters take one object and return one object reference.
		/// </summary>
		static Delegate GetFormat_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_Format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_));
			return cb_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		static IntPtr n_Format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_day)
		{
			var formatter = Java.Lang.Object.GetObject<ITitleFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var day = Java.Lang.Object.GetObject<CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// CharSequence.ToLocalJniHandle turns the managed ICharSequence into a local JNI
			// reference that Java receives as the return value.
			return CharSequence.ToLocalJniHandle (formatter.FormatFormatted (day));
		}

		/// <summary>
		/// The JNI signature looked up here must match the Java return type CharSequence. Asking
		/// for the String variant would find a different method or none.
		/// </summary>
		public unsafe ICharSequence FormatFormatted (CalendarDay day)
		{
			if (id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == IntPtr.Zero)
				id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "format", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Ljava/lang/CharSequence;");
			JValue* args = stackalloc JValue [1];
			args [0] = new JValue (day == null ? IntPtr.Zero : day.Handle);
			IntPtr result = JNIEnv.CallObjectMethod (Handle, id_format_Lcom_prolificinteractive_materialcalendarview_CalendarDay_, args);
			// Wraps the returned reference as an ICharSequence and takes ownership of the local
			// reference, instead of converting it to a managed string.
			return Java.Lang.Object.GetObject<ICharSequence> (result, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("com/prolificinteractive/materialcalendarview/format/WeekDayFormatter", DoNotGenerateAcw = true)]
	internal class IWeekDayFormatterInvoker : Java.Lang.Object, IWeekDayFormatter
	{
		const string JavaTypeName = "com/prolificinteractive/materialcalendarview/format/WeekDayFormatter";

		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers (JavaTypeName, typeof (IWeekDayFormatterInvoker));

		/// <summary>
		/// Cached delegate for the int-argument callback, named after the (I) signature.
		/// </summary>
		static Delegate cb_format_I;

		IntPtr class_ref;
		IntPtr id_format_I;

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

		public static IWeekDayFormatter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IWeekDayFormatter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.prolificinteractive.materialcalendarview.format.WeekDayFormatter'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IWeekDayFormatterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr localClass = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (localClass);
			JNIEnv.DeleteLocalRef (localClass);
		}

		/// <summary>
		/// The connector for IWeekDayFormatter. It uses _JniMarshal_PPI_L because the argument is a
		/// plain int, not an object handle.
		/// </summary>
		static Delegate GetFormat_IHandler ()
		{
			if (cb_format_I == null)
				cb_format_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_L (n_Format_I));
			return cb_format_I;
		}

		/// <summary>
		/// Only the receiver needs resolving here; dayOfWeek arrives as a value and goes to the
		/// managed implementation unchanged.
		/// </summary>
		static IntPtr n_Format_I (IntPtr jnienv, IntPtr native__this, int dayOfWeek)
		{
			var formatter = Java.Lang.Object.GetObject<IWeekDayFormatter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return CharSequence.ToLocalJniHandle (formatter.FormatFormatted (dayOfWeek));
		}

		public unsafe ICharSequence FormatFormatted (int dayOfWeek)
		{
			if (id_format_I == IntPtr.Zero)
				id_format_I = JNIEnv.GetMethodID (class_ref, "format", "(I)Ljava/lang/CharSequence;");
			JValue* args = stackalloc JValue [1];
			// The int goes in a JValue as is, with no handle or null check, unlike the CalendarDay
			// overloads.
			args [0] = new JValue (dayOfWeek);
			IntPtr result = JNIEnv.CallObjectMethod (Handle, id_format_I, args);
			return Java.Lang.Object.GetObject<ICharSequence> (result, JniHandleOwnership.TransferLocalRef);
		}
	}
}

namespace MaterialCalendarLibrary
{
	[Register ("com/prolificinteractive/materialcalendarview/DayViewDecorator", "", "MaterialCalendarLibrary.IDayViewDecoratorInvoker")]
	public partial interface IDayViewDecorator : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// Void Java method taking a DayViewFacade; its connector lives on
		/// IDayViewDecoratorInvoker.
		/// </summary>
		[Register ("decorate", "(Lcom/prolificinteractive/materialcalendarview/DayViewFacade;)V", "GetDecorate_Lcom_prolificinteractive_materialcalendarview_DayViewFacade_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarBinding.Android")]
		void Decorate (DayViewFacade view);

		/// <summary>
		/// Returns a Java boolean (Z in the signature), mapped to bool, for a given CalendarDay.
		/// </summary>
		[Register ("shouldDecorate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", "GetShouldDecorate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarBinding.Android")]
		bool ShouldDecorate (CalendarDay day);
	}

	[Register ("com/prolificinteractive/materialcalendarview/OnDateSelectedListener", "", "MaterialCalendarLibrary.IOnDateSelectedListenerInvoker")]
	public partial interface IOnDateSelectedListener : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// Takes the calendar view, the date and a boolean selected flag. This is an object,
		/// object, boolean shape with no return value.
		/// </summary>
		[Register ("onDateSelected", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", "GetOnDateSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler:MaterialCalendarLibrary.IOnDateSelectedListenerInvoker, MaterialCalendarBinding.Android")]
		void OnDateSelected (MaterialCalendarView widget, CalendarDay date, bool selected);
	}

	[Register ("com/prolificinteractive/materialcalendarview/OnMonthChangedListener", "", "MaterialCalendarLibrary.IOnMonthChangedListenerInvoker")]
	public partial interface IOnMonthChangedListener : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// Like OnDateSelected but without the boolean: the view and a CalendarDay.
		/// </summary>
		[Register ("onMonthChanged", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IOnMonthChangedListenerInvoker, MaterialCalendarBinding.Android")]
		void OnMonthChanged (MaterialCalendarView widget, CalendarDay date);
	}

	[Register ("com/prolificinteractive/materialcalendarview/OnRangeSelectedListener", "", "MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker")]
	public partial interface IOnRangeSelectedListener : IJavaObject, IDisposable, Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The Java parameter is a raw java.util.List, exposed in managed code as
		/// IList&lt;CalendarDay&gt;.
		/// </summary>
		[Register ("onRangeSelected", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;Ljava/util/List;)V", "GetOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_MaterialCalendarView_Ljava_util_List_Handler:MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker, MaterialCalendarBinding.Android")]
		void OnRangeSelected (MaterialCalendarView widget, IList<CalendarDay> dates);
	}
}

internal delegate IntPtr _JniMarshal_PPI_L (IntPtr jnienv, IntPtr klass, int p0);
internal delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
/// <summary>
/// Two references and a bool with no return: the same parameter shape as OnDateSelected.
/// </summary>
internal delegate void _JniMarshal_PPLLZ_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, bool p2);
internal delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
internal delegate void _JniMarshal_PPLZ_V (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1);
/// <summary>
/// Takes one reference and returns one reference; used by both CalendarDay formatter handlers
/// above.
/// </summary>
internal delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
/// <summary>
/// Takes one reference and returns bool: the same shape as shouldDecorate.
/// </summary>
internal delegate bool _JniMarshal_PPL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0);
/// <summary>
/// Takes a bool followed by four ints, with no return.
/// </summary>
internal delegate void _JniMarshal_PPZIIII_V (IntPtr jnienv, IntPtr klass, bool p0, int p1, int p2, int p3, int p4);
internal delegate IntPtr _JniMarshal_PPZ_L (IntPtr jnienv, IntPtr klass, bool p0);
internal delegate void _JniMarshal_PPZ_V (IntPtr jnienv, IntPtr klass, bool p0);
internal delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
internal delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
internal delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
internal delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
