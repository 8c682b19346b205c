/*
 * Exposes a Java enum to C#: Months and Weeks read their Java static fields through the shared
 * _members table, and ValueOf and Values call the enum's static Java methods. There is no public
 * constructor, so managed code obtains values from these static members, and the internal
 * constructor only wraps references that Java hands back.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarMode']"
	[global::Android.Runtime.Register ("com/prolificinteractive/materialcalendarview/CalendarMode", DoNotGenerateAcw=true)]
	public sealed class CalendarMode : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarMode']/field[@name='MONTHS']"
		[global::Android.Runtime.Register ("MONTHS")]
		public static global::MaterialCalendarLibrary.CalendarMode Months {
			get {
				// Each access reads the Java static field afresh; nothing is cached here, and
				// GetObject takes over the field read's local reference.
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (_members.StaticFields.GetObjectValue ("MONTHS.Lcom/prolificinteractive/materialcalendarview/CalendarMode;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarMode']/field[@name='WEEKS']"
		[global::Android.Runtime.Register ("WEEKS")]
		public static global::MaterialCalendarLibrary.CalendarMode Weeks {
			get {
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (_members.StaticFields.GetObjectValue ("WEEKS.Lcom/prolificinteractive/materialcalendarview/CalendarMode;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Handle of the Java enum class itself, hiding the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType all draw on _members, so the base class
		/// always sees this enum's Java class and managed type.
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
		/// Internal wrapping constructor used when a Java CalendarMode reference must become a
		/// managed object; transfer says whether the wrapper owns that reference.
		/// </summary>
		internal CalendarMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)  { }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/prolificinteractive/materialcalendarview/CalendarMode;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarMode ValueOf (string name)
		{
			// NewString creates a Java string local reference from name, which must exist before
			// the call because JNI can only pass Java objects.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Java's enum valueOf matches constant names exactly, so a name matching none
				// raises a Java IllegalArgumentException instead of returning null.
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/prolificinteractive/materialcalendarview/CalendarMode;", __args);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the string in finally frees it even when valueOf throws, so repeated
				// lookups do not pile up local references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='CalendarMode']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/prolificinteractive/materialcalendarview/CalendarMode;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarMode[] Values ()
		{
			try {
				JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/prolificinteractive/materialcalendarview/CalendarMode;", null);
				// GetArray copies the returned Java array into a new managed CalendarMode[],
				// wrapping each element, and takes over the array's local reference; Java's
				// values() builds a fresh array per call, so editing the result changes neither
				// side.
				return (global::MaterialCalendarLibrary.CalendarMode[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MaterialCalendarLibrary.CalendarMode));
			} finally {
			}
		}

		/// <summary>
		/// Member table keyed by the Java enum's class path; every static member and override above
		/// reads from it.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/CalendarMode", typeof (CalendarMode));
	}
}
#pragma warning restore 1591
