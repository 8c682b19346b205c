/*
 * Exposes a Java date class to C# as a managed peer: every constructor, property and method packs
 * its arguments into JNI values and forwards the call through one shared JniPeerMembers table,
 * _members, keyed by the Java class path. Construction runs in three steps (start the Java
 * instance, bind its handle to this object, finish the Java constructor), and every later instance
 * call passes this so Java acts on that bound handle. Object results come back as local references
 * whose ownership passes to the returned wrapper, while object arguments are kept alive until
 * their call returns. Creator, DescribeContents, WriteToParcel and the Parcel constructor together
 * let instances travel through Android's Parcelable mechanism.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']"
	[global::Android.Runtime.Register ("com/prolificinteractive/materialcalendarview/CalendarDay", DoNotGenerateAcw=true)]
	public sealed class CalendarDay : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/field[@name='CREATOR']"
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			// Reads the Java static CREATOR field on every access; nothing is cached on the
			// managed side, so each read costs a JNI field lookup.
			get {
				// TransferLocalRef lets GetObject take over and release the local reference
				// produced by the field read, so callers have nothing to free.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Handle of the Java class itself, not of any instance; the new modifier hides the base
		/// member of the same name so code in this type resolves to this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base so base-class operations
		/// resolve against this Java class; the attributes only hide the member from debuggers and
		/// editors.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType both come from _members, so they always describe
			// the same Java class and managed type as every call in this file.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating one; GetObject uses this shape when
		/// turning a returned handle into a CalendarDay, and transfer says whether the wrapper
		/// takes over that reference.
		/// </summary>
		internal CalendarDay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/constructor[@name='CalendarDay' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CalendarDay () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base was given IntPtr.Zero, so a non-zero handle here means the runtime has
			// already bound this peer to a Java object, and the constructor stops rather than
			// create a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The order matters: StartCreateInstance yields the new Java object's reference,
				// SetHandle must bind it to this peer and take over the local reference, and only
				// then does FinishCreateInstance run the matching Java constructor against this.
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/constructor[@name='CalendarDay' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		public unsafe CalendarDay (global::Android.OS.Parcel @in) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// stackalloc places the argument array on the stack, so it lives only for this
				// call and needs no freeing; its length must equal the parameter count in the
				// signature string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null parcel is sent as IntPtr.Zero, which Java receives as null; the signature
				// string must match a Java constructor exactly or the JNI lookup fails at run
				// time.
				__args [0] = new JniArgumentValue (((object) @in) == null ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", GetType (), __args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
			} finally {
				// Only the raw handle of @in was copied into __args, so KeepAlive holds the
				// managed wrapper reachable until the JNI call returns; otherwise its finalizer
				// could release that handle mid-call.
				GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/constructor[@name='CalendarDay' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(III)V", "")]
		public unsafe CalendarDay (int year, int month, int day) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Year, month and day go to Java unchanged, in the order of the (III)V signature;
				// this wrapper does not check their ranges.
				__args [0] = new JniArgumentValue (year);
				__args [1] = new JniArgumentValue (month);
				__args [2] = new JniArgumentValue (day);
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(III)V", GetType (), __args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(III)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/constructor[@name='CalendarDay' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Calendar;)V", "")]
		public unsafe CalendarDay (global::Java.Util.Calendar calendar) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null calendar likewise reaches Java as null, with no managed-side check.
				__args [0] = new JniArgumentValue (((object) calendar) == null ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Calendar;)V", GetType (), __args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Calendar;)V", this, __args);
			} finally {
				GC.KeepAlive (calendar);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/constructor[@name='CalendarDay' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/Date;)V", "")]
		public unsafe CalendarDay (global::Java.Util.Date date) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null handling as the Calendar constructor, for a Java Date.
				__args [0] = new JniArgumentValue (((object) date) == null ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;)V", GetType (), __args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;)V", this, __args);
			} finally {
				GC.KeepAlive (date);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='getCalendar' and count(parameter)=0]"
		public unsafe global::Java.Util.Calendar Calendar {
			[global::Android.Runtime.Register ("getCalendar", "()Ljava/util/Calendar;", "")]
			get {
				try {
					// InvokeAbstractObjectMethod makes an ordinary virtual JNI call on the bound
					// Java object and returns a local reference.
					JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getCalendar.()Ljava/util/Calendar;", this, null);
					// GetObject takes over that local reference; a zero handle, meaning Java
					// returned null, comes back as a null Calendar.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='getDate' and count(parameter)=0]"
		public unsafe global::Java.Util.Date Date {
			[global::Android.Runtime.Register ("getDate", "()Ljava/util/Date;", "")]
			get {
				try {
					// Same path as Calendar but for getDate; each read crosses into Java again and
					// nothing is cached here.
					JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getDate.()Ljava/util/Date;", this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='getDay' and count(parameter)=0]"
		public unsafe int Day {
			[global::Android.Runtime.Register ("getDay", "()I", "")]
			get {
				try {
					// A primitive result needs no reference handling; the int is returned exactly
					// as Java produced it, so its numbering is whatever the Java class uses.
					int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("getDay.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='getMonth' and count(parameter)=0]"
		public unsafe int Month {
			[global::Android.Runtime.Register ("getMonth", "()I", "")]
			get {
				try {
					// Month is passed through unchanged, so any offset or numbering convention
					// comes from the Java side, not from this property.
					int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("getMonth.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='getYear' and count(parameter)=0]"
		public unsafe int Year {
			[global::Android.Runtime.Register ("getYear", "()I", "")]
			get {
				try {
					int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("getYear.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='copyTo' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[global::Android.Runtime.Register ("copyTo", "(Ljava/util/Calendar;)V", "")]
		public unsafe void CopyTo (global::Java.Util.Calendar calendar)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The caller's Calendar is handed to Java's copyTo; any change Java makes lands on
				// the Java object behind calendar, which the same managed wrapper reads
				// afterwards.
				__args [0] = new JniArgumentValue (((object) calendar) == null ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("copyTo.(Ljava/util/Calendar;)V", this, __args);
			} finally {
				// Keeps calendar alive across the call for the same handle-lifetime reason as in
				// the constructors.
				GC.KeepAlive (calendar);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='describeContents' and count(parameter)=0]"
		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			try {
				// Part of Android's Parcelable contract; the value comes straight from the Java
				// implementation.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='from' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("from", "(III)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay From (int year, int month, int day)
		{
			// Unlike the (int, int, int) constructor, this calls Java's static from and wraps
			// whatever it returns, so the result can be null or a peer that already exists rather
			// than a newly built object.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (year);
				__args [1] = new JniArgumentValue (month);
				__args [2] = new JniArgumentValue (day);
				// StaticMethods needs no instance, so no this is passed; the return type in the
				// signature must name the Java CalendarDay class or the lookup fails.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("from.(III)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", __args);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='from' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[global::Android.Runtime.Register ("from", "(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay From (global::Java.Util.Calendar calendar)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) calendar) == null ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				// Same static forwarding as the int overload, with the Calendar's handle as the
				// single argument.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("from.(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", __args);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (calendar);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='from' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
		[global::Android.Runtime.Register ("from", "(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay From (global::Java.Util.Date date)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) date) == null ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// The Date overload differs from the Calendar one only in its signature string,
				// which is what lets JNI tell the two Java overloads apart.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("from.(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/CalendarDay;", __args);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (date);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='isAfter' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[global::Android.Runtime.Register ("isAfter", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", "")]
		public unsafe bool IsAfter (global::MaterialCalendarLibrary.CalendarDay other)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) other) == null ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
				// The comparison runs entirely in Java; a null other is sent as Java null and
				// nothing here checks for it.
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isAfter.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (other);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='isBefore' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[global::Android.Runtime.Register ("isBefore", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", "")]
		public unsafe bool IsBefore (global::MaterialCalendarLibrary.CalendarDay other)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((object) other) == null ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isBefore.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (other);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='isInRange' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[global::Android.Runtime.Register ("isInRange", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", "")]
		public unsafe bool IsInRange (global::MaterialCalendarLibrary.CalendarDay minDate, global::MaterialCalendarLibrary.CalendarDay maxDate)
		{
			// Both bounds are passed positionally, minDate first, and JNI cannot tell them apart
			// by type, so swapping them changes the Java call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) minDate) == null ? IntPtr.Zero : ((global::Java.Lang.Object) minDate).Handle);
				__args [1] = new JniArgumentValue (((object) maxDate) == null ? IntPtr.Zero : ((global::Java.Lang.Object) maxDate).Handle);
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isInRange.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Z", this, __args);
				return __rm;
			} finally {
				// Both bounds contributed only raw handles, so both must stay reachable until the
				// call returns.
				GC.KeepAlive (minDate);
				GC.KeepAlive (maxDate);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='today' and count(parameter)=0]"
		[global::Android.Runtime.Register ("today", "()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay Today ()
		{
			try {
				// The signature takes no arguments, so null is passed in place of an argument
				// array; the returned local reference is handed to GetObject as in the From
				// overloads.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("today.()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", null);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarDay']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) dest) == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
			} finally {
				// Only dest is an object argument needing KeepAlive; flags is a plain value.
				GC.KeepAlive (dest);
			}
		}

		/// <summary>
		/// One table shared by every member above, binding the Java class path to
		/// typeof(CalendarDay); the type initializer creates it before any static member or
		/// constructor can use it, whatever its position in the file.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/CalendarDay", typeof (CalendarDay));
	}
}

#pragma warning restore 1591
