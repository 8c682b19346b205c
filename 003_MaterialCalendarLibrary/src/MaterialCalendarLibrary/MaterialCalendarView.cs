/*
 * Makes a Java calendar view usable from C# as an Android ViewGroup, with every property and
 * method passing its call over JNI to the Java method of the same name. Outward calls all follow
 * one pattern: pack the arguments into a stackalloc JniArgumentValue buffer, invoke through the
 * shared _members cache by a "name.signature" key, wrap any returned local reference, and keep
 * managed arguments reachable until Java is done. Calls from Java back into managed overrides
 * arrive through static n_ callbacks. Their delegates are built lazily and cached by the handler
 * methods named in each Register attribute. Three events sit on top of the listener setters. The
 * nested State and StateBuilder types wrap the objects returned by CurrentState, NewState and
 * Edit.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Java.Lang;
using Java.Util;
using Com.Prolificinteractive.Materialcalendarview.Format;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Java.IO;
using Java.Interop;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']"
	[global::Android.Runtime.Register("com/prolificinteractive/materialcalendarview/MaterialCalendarView", DoNotGenerateAcw = true)]
	public class MaterialCalendarView : global::Android.Views.ViewGroup
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/field[@name='SELECTION_MODE_RANGE']"
		[Register ("SELECTION_MODE_RANGE")]
		public const int SelectionModeRange = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/field[@name='SELECTION_MODE_SINGLE']"
		[Register ("SELECTION_MODE_SINGLE")]
		public const int SelectionModeSingle = (int) 1;

		/// <summary>
		/// One cache per class, holding the Java class reference and the method IDs. Every instance
		/// and static call below finds its target here by a key joining the Java method name and
		/// its JNI signature. A key that does not match the Java class fails at the call that first
		/// uses it, not when the type loads.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/MaterialCalendarView", typeof (MaterialCalendarView));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the same cache, for internal code that needs
		/// the class itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports this type's member cache to the interop runtime. The two attributes only hide
		/// the property from debugger views and editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, marks this binding class as the boundary the runtime
		/// compares an instance's type against. That comparison decides whether a forwarded call
		/// goes to Java virtually or non-virtually, so a managed subclass that calls base does not
		/// loop back into its own override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed side of the same boundary: the type registered with _members, compared
		/// against the runtime type of the instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The runtime uses it when a reference coming
		/// from Java needs a managed peer, and transfer says whether the new wrapper takes over the
		/// JNI reference or leaves it with the caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
		protected MaterialCalendarView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java object came first and the runtime is now
			// constructing its managed peer. Going on would allocate a second Java object and
			// replace the handle, so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot per Java constructor parameter, allocated on the stack so
				// nothing needs freeing. The signature "(Landroid/content/Context;)V" reads as one
				// object parameter of class android.content.Context returning void, so exactly one
				// slot is filled.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a null JNI reference. Otherwise the cast to
				// Java.Lang.Object exposes the handle of the Java Context behind the managed
				// wrapper.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Allocates the Java object without running a constructor yet. Passing GetType()
				// lets a managed subclass receive an instance of its own Java-side class instead
				// of the plain Java calendar view class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// Takes over the returned local reference and keeps it valid beyond this JNI
				// frame. It has to happen before FinishCreateInstance because a Java constructor
				// that calls an overridden method needs to find this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the matching Java constructor on the allocated object, with the same packed
				// arguments and the same signature string used to allocate it.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the managed Context reachable until the JNI call has consumed its handle.
				// Without this, the collector could finalize the wrapper mid-call and release the
				// reference being passed.
				GC.KeepAlive (context);
			}

		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the one-argument constructor: if the runtime already bound a Java
			// object to this peer, building another would orphan one of them.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Two slots in signature order: the context first, then the attribute set a layout
				// inflater supplies when the view comes from XML.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null attrs is legal at this layer and goes through as a null reference.
				// Whether Java accepts it is decided by the Java constructor.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// The signature string must match the one used in FinishCreateInstance two lines
				// down. A mismatch would allocate for one constructor and try to initialize with
				// another.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				// Same ordering rule as in the one-argument form: own the handle first so Java
				// callbacks made during construction can resolve this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				// Both wrappers are kept alive because both of their handles sit in the argument
				// buffer until the Java constructor returns.
				GC.KeepAlive (context);
				GC.KeepAlive (attrs);
			}

		}

		/// <summary>
		/// Cached callback for Java calls to getArrowColor on a managed subclass. It stays null
		/// until the runtime first asks for it. Keeping it in a static field holds the delegate
		/// reachable while native code keeps its function pointer.
		/// </summary>
		static Delegate cb_getArrowColor;
#pragma warning disable 0169
		/// <summary>
		/// Named by the third argument of the getter's Register attribute. The runtime calls it
		/// when registering native methods for a managed subclass that overrides ArrowColor.
		/// </summary>
		static Delegate GetGetArrowColorHandler ()
		{
			// Not locked. Two threads racing here at worst each build an equivalent wrapper, and
			// either one works. CreateDelegate adds the runtime's handling for exceptions thrown
			// during calls that came from Java.
			if (cb_getArrowColor == null)
				cb_getArrowColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetArrowColor);
			return cb_getArrowColor;
		}

		/// <summary>
		/// Target of the native method Java invokes. jnienv is the calling thread's JNI
		/// environment, native__this the Java object the call was made on. The Func&lt;IntPtr,
		/// IntPtr, int&gt; shape above matches these two pointers plus the int result.
		/// </summary>
		static int n_GetArrowColor (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java object. DoNotTransfer is used because the
			// reference belongs to the JNI caller and must not be released here.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reading the virtual property runs the subclass override. The int color crosses back
			// to Java unchanged, with no reference to manage.
			return __this.ArrowColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// The _I suffix mirrors the int parameter in the Java signature (I)V and keeps the setter
		/// callback's field apart from the getter's.
		/// </summary>
		static Delegate cb_setArrowColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Returned to the runtime by the name given in the setter's Register attribute, so
		/// renaming this method breaks registration for subclasses.
		/// </summary>
		static Delegate GetSetArrowColor_IHandler ()
		{
			if (cb_setArrowColor_I == null)
				cb_setArrowColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetArrowColor_I);
			return cb_setArrowColor_I;
		}

		/// <summary>
		/// Action&lt;IntPtr, IntPtr, int&gt;: the environment, the target object and the new color,
		/// with no return value, matching void setArrowColor(int).
		/// </summary>
		static void n_SetArrowColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigning through the property runs a managed override of the setter if one exists.
			__this.ArrowColor = color;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getArrowColor' and count(parameter)=0]"
		public virtual unsafe int ArrowColor {
			// Binds this getter to Java getArrowColor with signature ()I, meaning no parameters
			// and an int result, and names GetGetArrowColorHandler as the source of its callback
			// delegate.
			[Register ("getArrowColor", "()I", "GetGetArrowColorHandler")]
			get {
				try {
					 // No argument buffer is needed for a parameterless call, so null is passed.
					 // The int comes back by value with nothing to release.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getArrowColor.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// The setter binds separately to setArrowColor (I)V, so either half of the property
			// can be overridden on its own.
			[Register ("setArrowColor", "(I)V", "GetSetArrowColor_IHandler")]
			set {
				try {
					// A single int slot. No KeepAlive follows because no managed object's handle
					// is involved.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setArrowColor.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getCalendarContentDescription. Only the getter is bound as a
		/// property; the matching setter is the SetContentDescriptionCalendar method further down.
		/// </summary>
		static Delegate cb_getCalendarContentDescription;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the getter's Register attribute. It wraps
		/// n_GetCalendarContentDescription the first time the runtime asks.
		/// </summary>
		static Delegate GetGetCalendarContentDescriptionHandler ()
		{
			if (cb_getCalendarContentDescription == null)
				cb_getCalendarContentDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCalendarContentDescription);
			return cb_getCalendarContentDescription;
		}

		/// <summary>
		/// Returns a raw handle because the Java caller expects a CharSequence reference, not a
		/// managed object.
		/// </summary>
		static IntPtr n_GetCalendarContentDescription (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer of the Java object the call arrived on, leaving the JNI
			// reference with its caller.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the override's ICharSequence into a new local reference owned by the Java
			// caller. A null result becomes a null reference.
			return CharSequence.ToLocalJniHandle (__this.CalendarContentDescriptionFormatted);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getCalendarContentDescription' and count(parameter)=0]"
		public virtual unsafe Java.Lang.ICharSequence CalendarContentDescriptionFormatted {
			// Signature ()Ljava/lang/CharSequence;: no parameters, returning an object of
			// interface CharSequence.
			[Register ("getCalendarContentDescription", "()Ljava/lang/CharSequence;", "GetGetCalendarContentDescriptionHandler")]
			get {
				try {
					 // The result arrives as a local reference that this method now owns.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCalendarContentDescription.()Ljava/lang/CharSequence;", this, null);
					// GetObject with TransferLocalRef takes over that local reference and releases
					// it, returning null when Java returned null.
					return Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		/// <summary>
		/// String convenience over the same call. Each read makes a new JNI call and converts it
		/// with ToString, and a null CharSequence gives null rather than an exception.
		/// </summary>
		public string? CalendarContentDescription {
			get {
				return CalendarContentDescriptionFormatted?.ToString ();
			}
		}

		/// <summary>
		/// Callback cache for getCurrentDate, used when a managed subclass overrides the
		/// CurrentDate getter.
		/// </summary>
		static Delegate cb_getCurrentDate;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the wrapped delegate for n_GetCurrentDate.
		/// </summary>
		static Delegate GetGetCurrentDateHandler ()
		{
			if (cb_getCurrentDate == null)
				cb_getCurrentDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentDate);
			return cb_getCurrentDate;
		}

		/// <summary>
		/// Return value is a JNI handle because the Java signature returns a CalendarDay object.
		/// </summary>
		static IntPtr n_GetCurrentDate (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer of the receiving Java object, without taking ownership of
			// the reference.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the managed CalendarDay from the override back into a local reference for
			// Java. A null date maps to a null reference.
			return JNIEnv.ToLocalJniHandle (__this.CurrentDate);
		}
#pragma warning restore 0169

		/// <summary>
		/// The suffix spells out the JNI parameter type. That keeps this setter's callback distinct
		/// from the later SetCurrentDate overloads that take a CalendarDay plus a boolean, a
		/// Calendar or a Date.
		/// </summary>
		static Delegate cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the CurrentDate setter's Register attribute; each overload has its own handler
		/// of this shape.
		/// </summary>
		static Delegate GetSetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// native_day is the CalendarDay reference Java passed; it may be a null reference.
		/// </summary>
		static void n_SetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_day)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reuses an existing managed wrapper if one is already bound to that Java object,
			// otherwise creates one. DoNotTransfer leaves the reference with Java. A null
			// reference yields null.
			var day = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// Routes through the property so an overriding setter receives the value.
			__this.CurrentDate = day;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getCurrentDate' and count(parameter)=0]"
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay? CurrentDate {
			// Signature ()Lcom/.../CalendarDay;: no parameters, returning a CalendarDay object of
			// the bound library.
			[Register ("getCurrentDate", "()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "GetGetCurrentDateHandler")]
			get {
				try {
					 // Virtual Java call keyed by name plus signature. The local reference it
					 // returns is owned here until handed to GetObject.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCurrentDate.()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", this, null);
					// Wraps and releases the local reference. The nullable return type allows for
					// Java returning null.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// The setter maps to setCurrentDate with one CalendarDay parameter and void result. It
			// is a different Java overload from the two-argument SetCurrentDate method below.
			[Register ("setCurrentDate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetSetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as a null reference. What the Java setter does with
					// null is decided on the Java side.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentDate.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
				} finally {
					// Holds the CalendarDay wrapper alive until Java has read its handle from the
					// argument buffer.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Callback cache for the isDynamicHeightEnabled getter. Java booleans cross JNI as the C#
		/// bool in the delegate shape.
		/// </summary>
		static Delegate cb_isDynamicHeightEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Func&lt;IntPtr, IntPtr, bool&gt; wrapper once and returns the cached copy
		/// afterwards.
		/// </summary>
		static Delegate GetIsDynamicHeightEnabledHandler ()
		{
			if (cb_isDynamicHeightEnabled == null)
				cb_isDynamicHeightEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDynamicHeightEnabled);
			return cb_isDynamicHeightEnabled;
		}

		/// <summary>
		/// Entry point for Java calls to isDynamicHeightEnabled on a managed subclass instance.
		/// </summary>
		static bool n_IsDynamicHeightEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed object for native__this without consuming the caller's
			// reference.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the possibly overridden property and returns the bool straight to Java.
			return __this.DynamicHeightEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// The _Z suffix is the JNI code for a boolean parameter, as in the setter signature (Z)V.
		/// </summary>
		static Delegate cb_setDynamicHeightEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetDynamicHeightEnabled_ZHandler ()
		{
			if (cb_setDynamicHeightEnabled_Z == null)
				cb_setDynamicHeightEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDynamicHeightEnabled_Z);
			return cb_setDynamicHeightEnabled_Z;
		}

		/// <summary>
		/// useDynamicHeight is the boolean Java passed to setDynamicHeightEnabled.
		/// </summary>
		static void n_SetDynamicHeightEnabled_Z (IntPtr jnienv, IntPtr native__this, bool useDynamicHeight)
		{
			// Resolves the receiving view's managed peer.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigning the property lets a subclass override of the setter run.
			__this.DynamicHeightEnabled = useDynamicHeight;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='isDynamicHeightEnabled' and count(parameter)=0]"
		public virtual unsafe bool DynamicHeightEnabled {
			// Java's is-prefixed boolean getter becomes a C# property without the prefix. Its
			// signature ()Z means no parameters and a boolean result.
			[Register ("isDynamicHeightEnabled", "()Z", "GetIsDynamicHeightEnabledHandler")]
			get {
				try {
					 // Boolean result comes back by value. There is no reference to wrap or free.
					 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDynamicHeightEnabled.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter half bound to setDynamicHeightEnabled (Z)V.
			[Register ("setDynamicHeightEnabled", "(Z)V", "GetSetDynamicHeightEnabled_ZHandler")]
			set {
				try {
					// One boolean slot; the value type needs no KeepAlive.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setDynamicHeightEnabled.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Only a getter is bound for first day of week. In this class the one method that sets it
		/// is StateBuilder.SetFirstDayOfWeek, so there is no setter callback here.
		/// </summary>
		static Delegate cb_getFirstDayOfWeek;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the getter's Register attribute. It wraps n_GetFirstDayOfWeek on first
		/// request.
		/// </summary>
		static Delegate GetGetFirstDayOfWeekHandler ()
		{
			if (cb_getFirstDayOfWeek == null)
				cb_getFirstDayOfWeek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstDayOfWeek);
			return cb_getFirstDayOfWeek;
		}

		/// <summary>
		/// Func&lt;IntPtr, IntPtr, int&gt; shape: environment, receiver, int result.
		/// </summary>
		static int n_GetFirstDayOfWeek (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer; the reference stays owned by the Java caller.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns whatever int the override produces. No mapping to System.DayOfWeek happens
			// on either side of this boundary.
			return __this.FirstDayOfWeek;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getFirstDayOfWeek' and count(parameter)=0]"
		public virtual unsafe int FirstDayOfWeek {
			// Signature ()I. The value is Java's int as-is; this wrapper adds no range check.
			[Register ("getFirstDayOfWeek", "()I", "GetGetFirstDayOfWeekHandler")]
			get {
				try {
					 // Read-only property: one virtual int call, with nothing to release.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getFirstDayOfWeek.()I", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getLeftArrowMask, paired below with a setter callback taking a
		/// Drawable.
		/// </summary>
		static Delegate cb_getLeftArrowMask;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate for n_GetLeftArrowMask.
		/// </summary>
		static Delegate GetGetLeftArrowMaskHandler ()
		{
			if (cb_getLeftArrowMask == null)
				cb_getLeftArrowMask = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLeftArrowMask);
			return cb_getLeftArrowMask;
		}

		/// <summary>
		/// Returns a JNI handle because Java expects a Drawable object.
		/// </summary>
		static IntPtr n_GetLeftArrowMask (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer of the receiving Java object.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands the override's Drawable back as a new local reference. A null Drawable becomes
			// a null reference.
			return JNIEnv.ToLocalJniHandle (__this.LeftArrowMask);
		}
#pragma warning restore 0169

		/// <summary>
		/// The suffix encodes the android.graphics.drawable.Drawable parameter type from the Java
		/// signature.
		/// </summary>
		static Delegate cb_setLeftArrowMask_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the LeftArrowMask setter's Register attribute.
		/// </summary>
		static Delegate GetSetLeftArrowMask_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setLeftArrowMask_Landroid_graphics_drawable_Drawable_ == null)
				cb_setLeftArrowMask_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLeftArrowMask_Landroid_graphics_drawable_Drawable_);
			return cb_setLeftArrowMask_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// native_icon is the Drawable reference Java passed, possibly null.
		/// </summary>
		static void n_SetLeftArrowMask_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_icon)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets or creates the managed Drawable wrapper for that reference. DoNotTransfer
			// leaves ownership with Java, and a null reference gives null.
			var icon = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_icon, JniHandleOwnership.DoNotTransfer);
			// Goes through the property so an overriding setter receives the icon.
			__this.LeftArrowMask = icon;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getLeftArrowMask' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Drawables.Drawable? LeftArrowMask {
			// Signature ()Landroid/graphics/drawable/Drawable;: no parameters, returning a
			// Drawable.
			[Register ("getLeftArrowMask", "()Landroid/graphics/drawable/Drawable;", "GetGetLeftArrowMaskHandler")]
			get {
				try {
					 // Returned local reference is owned here until wrapped.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLeftArrowMask.()Landroid/graphics/drawable/Drawable;", this, null);
					// Wraps the Drawable and releases the local reference. The result can be null.
					return Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter bound to setLeftArrowMask with one Drawable parameter.
			[Register ("setLeftArrowMask", "(Landroid/graphics/drawable/Drawable;)V", "GetSetLeftArrowMask_Landroid_graphics_drawable_Drawable_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null clears nothing on this side; it is simply passed as a null reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setLeftArrowMask.(Landroid/graphics/drawable/Drawable;)V", this, __args);
				} finally {
					// Keeps the Drawable wrapper alive until Java has read its handle.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Callback cache for getMaximumDate. The date is read-only on the view; the three
		/// SetMaximumDate overloads live on StateBuilder.
		/// </summary>
		static Delegate cb_getMaximumDate;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_GetMaximumDate once, on the runtime's first request.
		/// </summary>
		static Delegate GetGetMaximumDateHandler ()
		{
			if (cb_getMaximumDate == null)
				cb_getMaximumDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMaximumDate);
			return cb_getMaximumDate;
		}

		/// <summary>
		/// Returns the override's CalendarDay to Java as a handle.
		/// </summary>
		static IntPtr n_GetMaximumDate (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer without taking the caller's reference.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Null maps to a null reference, so an override may report no maximum.
			return JNIEnv.ToLocalJniHandle (__this.MaximumDate);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getMaximumDate' and count(parameter)=0]"
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay? MaximumDate {
			// Signature ()Lcom/.../CalendarDay;, the same shape as the CurrentDate getter.
			[Register ("getMaximumDate", "()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "GetGetMaximumDateHandler")]
			get {
				try {
					 // Virtual call with no arguments; the returned reference is owned here.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMaximumDate.()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", this, null);
					// Wraps the result, or returns null when Java returned null.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getMinimumDate. As with the maximum, the setters are on StateBuilder.
		/// </summary>
		static Delegate cb_getMinimumDate;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for n_GetMinimumDate on first request and reuses it after.
		/// </summary>
		static Delegate GetGetMinimumDateHandler ()
		{
			if (cb_getMinimumDate == null)
				cb_getMinimumDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMinimumDate);
			return cb_getMinimumDate;
		}

		/// <summary>
		/// Java-to-managed entry for the getMinimumDate override.
		/// </summary>
		static IntPtr n_GetMinimumDate (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed view for the receiving Java object.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed date to a new local reference; null stays null.
			return JNIEnv.ToLocalJniHandle (__this.MinimumDate);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getMinimumDate' and count(parameter)=0]"
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay? MinimumDate {
			// Getter-only property for the lower bound, signature ()L...CalendarDay;.
			[Register ("getMinimumDate", "()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "GetGetMinimumDateHandler")]
			get {
				try {
					 // No arguments, so no buffer is allocated.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMinimumDate.()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", this, null);
					// Takes ownership of the local reference and wraps it, null-safe.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for isPagingEnabled.
		/// </summary>
		static Delegate cb_isPagingEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the getter's Register attribute.
		/// </summary>
		static Delegate GetIsPagingEnabledHandler ()
		{
			if (cb_isPagingEnabled == null)
				cb_isPagingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPagingEnabled);
			return cb_isPagingEnabled;
		}

		/// <summary>
		/// Returns the bool from a possibly overridden PagingEnabled getter.
		/// </summary>
		static bool n_IsPagingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view for the Java receiver.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Bool passes straight back to Java.
			return __this.PagingEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache; _Z marks the boolean parameter.
		/// </summary>
		static Delegate cb_setPagingEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SetPagingEnabled_Z when the runtime first asks for it.
		/// </summary>
		static Delegate GetSetPagingEnabled_ZHandler ()
		{
			if (cb_setPagingEnabled_Z == null)
				cb_setPagingEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPagingEnabled_Z);
			return cb_setPagingEnabled_Z;
		}

		/// <summary>
		/// pagingEnabled is the boolean from Java's setPagingEnabled call.
		/// </summary>
		static void n_SetPagingEnabled_Z (IntPtr jnienv, IntPtr native__this, bool pagingEnabled)
		{
			// Resolves the managed view for the call.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the property so an override of the setter runs.
			__this.PagingEnabled = pagingEnabled;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='isPagingEnabled' and count(parameter)=0]"
		public virtual unsafe bool PagingEnabled {
			// is-prefixed Java getter mapped to a C# property, signature ()Z.
			[Register ("isPagingEnabled", "()Z", "GetIsPagingEnabledHandler")]
			get {
				try {
					 // Reads the boolean by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isPagingEnabled.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setPagingEnabled (Z)V.
			[Register ("setPagingEnabled", "(Z)V", "GetSetPagingEnabled_ZHandler")]
			set {
				try {
					// One boolean slot, with no managed object to keep alive.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setPagingEnabled.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getRightArrowMask, the mirror of the left arrow pair above.
		/// </summary>
		static Delegate cb_getRightArrowMask;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_GetRightArrowMask.
		/// </summary>
		static Delegate GetGetRightArrowMaskHandler ()
		{
			if (cb_getRightArrowMask == null)
				cb_getRightArrowMask = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRightArrowMask);
			return cb_getRightArrowMask;
		}

		/// <summary>
		/// Returns the override's Drawable as a JNI handle.
		/// </summary>
		static IntPtr n_GetRightArrowMask (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed view for the Java receiver.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// New local reference for the Java caller; null becomes a null reference.
			return JNIEnv.ToLocalJniHandle (__this.RightArrowMask);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache, suffixed with the Drawable parameter type.
		/// </summary>
		static Delegate cb_setRightArrowMask_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the RightArrowMask setter's Register attribute.
		/// </summary>
		static Delegate GetSetRightArrowMask_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setRightArrowMask_Landroid_graphics_drawable_Drawable_ == null)
				cb_setRightArrowMask_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRightArrowMask_Landroid_graphics_drawable_Drawable_);
			return cb_setRightArrowMask_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// native_icon may be a null reference.
		/// </summary>
		static void n_SetRightArrowMask_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_icon)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming Drawable without taking ownership; null gives null.
			var icon = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_icon, JniHandleOwnership.DoNotTransfer);
			// Assigns via the virtual property.
			__this.RightArrowMask = icon;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getRightArrowMask' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Drawables.Drawable? RightArrowMask {
			// Getter bound to getRightArrowMask.
			[Register ("getRightArrowMask", "()Landroid/graphics/drawable/Drawable;", "GetGetRightArrowMaskHandler")]
			get {
				try {
					 // Owned local reference from Java.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getRightArrowMask.()Landroid/graphics/drawable/Drawable;", this, null);
					// Wrapped and released; may be null.
					return Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter bound to setRightArrowMask with one Drawable parameter.
			[Register ("setRightArrowMask", "(Landroid/graphics/drawable/Drawable;)V", "GetSetRightArrowMask_Landroid_graphics_drawable_Drawable_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null passes as a null reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setRightArrowMask.(Landroid/graphics/drawable/Drawable;)V", this, __args);
				} finally {
					// Keeps the Drawable wrapper reachable during the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Callback cache for getSelectedDate. The same selection can also be read as a list
		/// through SelectedDates.
		/// </summary>
		static Delegate cb_getSelectedDate;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate once.
		/// </summary>
		static Delegate GetGetSelectedDateHandler ()
		{
			if (cb_getSelectedDate == null)
				cb_getSelectedDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedDate);
			return cb_getSelectedDate;
		}

		/// <summary>
		/// Java-to-managed entry for an overridden SelectedDate getter.
		/// </summary>
		static IntPtr n_GetSelectedDate (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view for the receiving object.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Null maps to a null reference, which is how an override reports nothing selected.
			return JNIEnv.ToLocalJniHandle (__this.SelectedDate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for the CalendarDay overload. The Calendar and Date overloads of
		/// setSelectedDate have their own fields further down.
		/// </summary>
		static Delegate cb_setSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the SelectedDate setter's Register attribute.
		/// </summary>
		static Delegate GetSetSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_setSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_setSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_setSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// native_date is the CalendarDay Java passed, possibly null.
		/// </summary>
		static void n_SetSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the CalendarDay without taking the caller's reference.
			var date = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_date, JniHandleOwnership.DoNotTransfer);
			// Assigns through the property so an override of the setter runs.
			__this.SelectedDate = date;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectedDate' and count(parameter)=0]"
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay? SelectedDate {
			// Getter signature ()L...CalendarDay;.
			[Register ("getSelectedDate", "()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", "GetGetSelectedDateHandler")]
			get {
				try {
					 // Virtual call with no arguments.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSelectedDate.()Lcom/prolificinteractive/materialcalendarview/CalendarDay;", this, null);
					// Wraps and releases the returned reference; null passes through.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Setter bound to the CalendarDay form of setSelectedDate.
			[Register ("setSelectedDate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetSetSelectedDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null date is passed as a null reference; its effect is up to the Java
					// setter.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedDate.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
				} finally {
					// Keeps the CalendarDay wrapper alive until Java has read it.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Callback cache for getSelectedDates, which returns a java.util.List.
		/// </summary>
		static Delegate cb_getSelectedDates;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_GetSelectedDates.
		/// </summary>
		static Delegate GetGetSelectedDatesHandler ()
		{
			if (cb_getSelectedDates == null)
				cb_getSelectedDates = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedDates);
			return cb_getSelectedDates;
		}

		/// <summary>
		/// Returns a list handle to Java.
		/// </summary>
		static IntPtr n_GetSelectedDates (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view for the receiver.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts whatever IList the override returns into a Java list reference for the
			// caller.
			return JavaList<global::MaterialCalendarLibrary.CalendarDay>.ToLocalJniHandle (__this.SelectedDates);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectedDates' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::MaterialCalendarLibrary.CalendarDay> SelectedDates {
			// Signature ()Ljava/util/List;: the element type is not part of the JNI signature, so
			// CalendarDay is supplied on the managed side.
			[Register ("getSelectedDates", "()Ljava/util/List;", "GetGetSelectedDatesHandler")]
			get {
				try {
					 // The list comes back as an owned local reference.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSelectedDates.()Ljava/util/List;", this, null);
					// Wraps the java.util.List reference as a JavaList<CalendarDay>. Its elements
					// are read as CalendarDay wrappers when accessed.
					return JavaList<global::MaterialCalendarLibrary.CalendarDay>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getSelectionColor, an int color like ArrowColor.
		/// </summary>
		static Delegate cb_getSelectionColor;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate on first request.
		/// </summary>
		static Delegate GetGetSelectionColorHandler ()
		{
			if (cb_getSelectionColor == null)
				cb_getSelectionColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectionColor);
			return cb_getSelectionColor;
		}

		/// <summary>
		/// Entry for Java calls to an overridden SelectionColor getter.
		/// </summary>
		static int n_GetSelectionColor (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int color returns by value.
			return __this.SelectionColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache; _I marks the int parameter.
		/// </summary>
		static Delegate cb_setSelectionColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetSelectionColor_IHandler ()
		{
			if (cb_setSelectionColor_I == null)
				cb_setSelectionColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectionColor_I);
			return cb_setSelectionColor_I;
		}

		/// <summary>
		/// color is the int Java passed to setSelectionColor.
		/// </summary>
		static void n_SetSelectionColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			// Resolves the managed view for the receiver.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the property so an override runs.
			__this.SelectionColor = color;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectionColor' and count(parameter)=0]"
		public virtual unsafe int SelectionColor {
			// Getter bound to getSelectionColor ()I.
			[Register ("getSelectionColor", "()I", "GetGetSelectionColorHandler")]
			get {
				try {
					 // Int result by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getSelectionColor.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setSelectionColor (I)V.
			[Register ("setSelectionColor", "(I)V", "GetSetSelectionColor_IHandler")]
			set {
				try {
					// One int slot, no KeepAlive needed.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectionColor.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getSelectionMode. SelectionModeSingle (1) and SelectionModeRange (3),
		/// declared at the top of the class, are the named values for this int.
		/// </summary>
		static Delegate cb_getSelectionMode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate once.
		/// </summary>
		static Delegate GetGetSelectionModeHandler ()
		{
			if (cb_getSelectionMode == null)
				cb_getSelectionMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectionMode);
			return cb_getSelectionMode;
		}

		/// <summary>
		/// Java-to-managed entry for an overridden SelectionMode getter.
		/// </summary>
		static int n_GetSelectionMode (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the int mode unchanged.
			return __this.SelectionMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for setSelectionMode(int).
		/// </summary>
		static Delegate cb_setSelectionMode_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetSelectionMode_IHandler ()
		{
			if (cb_setSelectionMode_I == null)
				cb_setSelectionMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectionMode_I);
			return cb_setSelectionMode_I;
		}

		/// <summary>
		/// mode is the raw int Java passed.
		/// </summary>
		static void n_SetSelectionMode_I (IntPtr jnienv, IntPtr native__this, int mode)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns via the property, so a subclass can intercept mode changes.
			__this.SelectionMode = mode;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectionMode' and count(parameter)=0]"
		public virtual unsafe int SelectionMode {
			// Getter bound to getSelectionMode ()I.
			[Register ("getSelectionMode", "()I", "GetGetSelectionModeHandler")]
			get {
				try {
					 // Int result by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getSelectionMode.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setSelectionMode (I)V.
			[Register ("setSelectionMode", "(I)V", "GetSetSelectionMode_IHandler")]
			set {
				try {
					// Any int, including values other than the two constants, goes to Java
					// unchecked on this side.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectionMode.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getShowOtherDates. The static helpers at the end of the class take an
		/// int parameter named showOtherDates, matching this property's type.
		/// </summary>
		static Delegate cb_getShowOtherDates;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_GetShowOtherDates.
		/// </summary>
		static Delegate GetGetShowOtherDatesHandler ()
		{
			if (cb_getShowOtherDates == null)
				cb_getShowOtherDates = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetShowOtherDates);
			return cb_getShowOtherDates;
		}

		/// <summary>
		/// Entry for Java calls to an overridden getter.
		/// </summary>
		static int n_GetShowOtherDates (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's int.
			return __this.ShowOtherDates;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache, int parameter.
		/// </summary>
		static Delegate cb_setShowOtherDates_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetShowOtherDates_IHandler ()
		{
			if (cb_setShowOtherDates_I == null)
				cb_setShowOtherDates_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetShowOtherDates_I);
			return cb_setShowOtherDates_I;
		}

		/// <summary>
		/// showOtherDates is the int Java passed.
		/// </summary>
		static void n_SetShowOtherDates_I (IntPtr jnienv, IntPtr native__this, int showOtherDates)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the property.
			__this.ShowOtherDates = showOtherDates;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getShowOtherDates' and count(parameter)=0]"
		public virtual unsafe int ShowOtherDates {
			// Getter bound to getShowOtherDates ()I.
			[Register ("getShowOtherDates", "()I", "GetGetShowOtherDatesHandler")]
			get {
				try {
					 // Int by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getShowOtherDates.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setShowOtherDates (I)V.
			[Register ("setShowOtherDates", "(I)V", "GetSetShowOtherDates_IHandler")]
			set {
				try {
					// Single int slot.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setShowOtherDates.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTileHeight. The separate SetTileHeightDp method takes its argument
		/// in dp; this property's value goes to Java unconverted.
		/// </summary>
		static Delegate cb_getTileHeight;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate once.
		/// </summary>
		static Delegate GetGetTileHeightHandler ()
		{
			if (cb_getTileHeight == null)
				cb_getTileHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTileHeight);
			return cb_getTileHeight;
		}

		/// <summary>
		/// Entry for Java calls to an overridden TileHeight getter.
		/// </summary>
		static int n_GetTileHeight (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the int height as the override reports it.
			return __this.TileHeight;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache, int parameter.
		/// </summary>
		static Delegate cb_setTileHeight_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetTileHeight_IHandler ()
		{
			if (cb_setTileHeight_I == null)
				cb_setTileHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileHeight_I);
			return cb_setTileHeight_I;
		}

		/// <summary>
		/// height is the int Java passed to setTileHeight.
		/// </summary>
		static void n_SetTileHeight_I (IntPtr jnienv, IntPtr native__this, int height)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the property.
			__this.TileHeight = height;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileHeight' and count(parameter)=0]"
		public virtual unsafe int TileHeight {
			// Getter bound to getTileHeight ()I.
			[Register ("getTileHeight", "()I", "GetGetTileHeightHandler")]
			get {
				try {
					 // Int by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getTileHeight.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setTileHeight (I)V.
			[Register ("setTileHeight", "(I)V", "GetSetTileHeight_IHandler")]
			set {
				try {
					// One int slot; no conversion happens here.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileHeight.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTileSize. SetTileSizeDp is the dp form; this property passes its
		/// int as given.
		/// </summary>
		static Delegate cb_getTileSize;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_GetTileSize.
		/// </summary>
		static Delegate GetGetTileSizeHandler ()
		{
			if (cb_getTileSize == null)
				cb_getTileSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTileSize);
			return cb_getTileSize;
		}

		/// <summary>
		/// Entry for Java calls to an overridden TileSize getter.
		/// </summary>
		static int n_GetTileSize (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the int size.
			return __this.TileSize;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache.
		/// </summary>
		static Delegate cb_setTileSize_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetTileSize_IHandler ()
		{
			if (cb_setTileSize_I == null)
				cb_setTileSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileSize_I);
			return cb_setTileSize_I;
		}

		/// <summary>
		/// size is the int Java passed.
		/// </summary>
		static void n_SetTileSize_I (IntPtr jnienv, IntPtr native__this, int size)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns via the property.
			__this.TileSize = size;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileSize' and count(parameter)=0]"
		public virtual unsafe int TileSize {
			// Getter bound to getTileSize ()I.
			[Register ("getTileSize", "()I", "GetGetTileSizeHandler")]
			get {
				try {
					 // Int by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getTileSize.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setTileSize (I)V.
			[Register ("setTileSize", "(I)V", "GetSetTileSize_IHandler")]
			set {
				try {
					// One int slot.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileSize.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTileWidth; SetTileWidthDp is its dp counterpart.
		/// </summary>
		static Delegate cb_getTileWidth;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate once.
		/// </summary>
		static Delegate GetGetTileWidthHandler ()
		{
			if (cb_getTileWidth == null)
				cb_getTileWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTileWidth);
			return cb_getTileWidth;
		}

		/// <summary>
		/// Entry for Java calls to an overridden TileWidth getter.
		/// </summary>
		static int n_GetTileWidth (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the int width.
			return __this.TileWidth;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache.
		/// </summary>
		static Delegate cb_setTileWidth_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetTileWidth_IHandler ()
		{
			if (cb_setTileWidth_I == null)
				cb_setTileWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileWidth_I);
			return cb_setTileWidth_I;
		}

		/// <summary>
		/// width is the int Java passed.
		/// </summary>
		static void n_SetTileWidth_I (IntPtr jnienv, IntPtr native__this, int width)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns via the property.
			__this.TileWidth = width;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTileWidth' and count(parameter)=0]"
		public virtual unsafe int TileWidth {
			// Getter bound to getTileWidth ()I.
			[Register ("getTileWidth", "()I", "GetGetTileWidthHandler")]
			get {
				try {
					 // Int by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getTileWidth.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setTileWidth (I)V.
			[Register ("setTileWidth", "(I)V", "GetSetTileWidth_IHandler")]
			set {
				try {
					// One int slot, passed unconverted.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileWidth.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTitleAnimationOrientation, an int property with no named constants
		/// in this class.
		/// </summary>
		static Delegate cb_getTitleAnimationOrientation;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps the getter callback.
		/// </summary>
		static Delegate GetGetTitleAnimationOrientationHandler ()
		{
			if (cb_getTitleAnimationOrientation == null)
				cb_getTitleAnimationOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTitleAnimationOrientation);
			return cb_getTitleAnimationOrientation;
		}

		/// <summary>
		/// Entry for Java calls to an overridden getter.
		/// </summary>
		static int n_GetTitleAnimationOrientation (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's int.
			return __this.TitleAnimationOrientation;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache.
		/// </summary>
		static Delegate cb_setTitleAnimationOrientation_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetTitleAnimationOrientation_IHandler ()
		{
			if (cb_setTitleAnimationOrientation_I == null)
				cb_setTitleAnimationOrientation_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleAnimationOrientation_I);
			return cb_setTitleAnimationOrientation_I;
		}

		/// <summary>
		/// orientation is the int Java passed.
		/// </summary>
		static void n_SetTitleAnimationOrientation_I (IntPtr jnienv, IntPtr native__this, int orientation)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the property.
			__this.TitleAnimationOrientation = orientation;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTitleAnimationOrientation' and count(parameter)=0]"
		public virtual unsafe int TitleAnimationOrientation {
			// Getter bound to getTitleAnimationOrientation ()I.
			[Register ("getTitleAnimationOrientation", "()I", "GetGetTitleAnimationOrientationHandler")]
			get {
				try {
					 // Int by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getTitleAnimationOrientation.()I", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setTitleAnimationOrientation (I)V.
			[Register ("setTitleAnimationOrientation", "(I)V", "GetSetTitleAnimationOrientation_IHandler")]
			set {
				try {
					// One int slot; any value goes through unchecked here.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTitleAnimationOrientation.(I)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTopbarVisible. Java names this boolean getter with get rather than
		/// is, but the C# property has the same shape as PagingEnabled.
		/// </summary>
		static Delegate cb_getTopbarVisible;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getter delegate once.
		/// </summary>
		static Delegate GetGetTopbarVisibleHandler ()
		{
			if (cb_getTopbarVisible == null)
				cb_getTopbarVisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetTopbarVisible);
			return cb_getTopbarVisible;
		}

		/// <summary>
		/// Entry for Java calls to an overridden TopbarVisible getter.
		/// </summary>
		static bool n_GetTopbarVisible (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Bool by value.
			return __this.TopbarVisible;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache; _Z marks the boolean parameter.
		/// </summary>
		static Delegate cb_setTopbarVisible_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetTopbarVisible_ZHandler ()
		{
			if (cb_setTopbarVisible_Z == null)
				cb_setTopbarVisible_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetTopbarVisible_Z);
			return cb_setTopbarVisible_Z;
		}

		/// <summary>
		/// visible is the boolean Java passed.
		/// </summary>
		static void n_SetTopbarVisible_Z (IntPtr jnienv, IntPtr native__this, bool visible)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns via the property.
			__this.TopbarVisible = visible;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getTopbarVisible' and count(parameter)=0]"
		public virtual unsafe bool TopbarVisible {
			// Getter bound to getTopbarVisible ()Z.
			[Register ("getTopbarVisible", "()Z", "GetGetTopbarVisibleHandler")]
			get {
				try {
					 // Boolean by value.
					 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getTopbarVisible.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Setter bound to setTopbarVisible (Z)V.
			[Register ("setTopbarVisible", "(Z)V", "GetSetTopbarVisible_ZHandler")]
			set {
				try {
					// One boolean slot.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTopbarVisible.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for addDecorator. AddDecorators, RemoveDecorator, RemoveDecorators and
		/// InvalidateDecorators below act on the same decorators from the Java side.
		/// </summary>
		static Delegate cb_addDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by AddDecorator's Register attribute.
		/// </summary>
		static Delegate GetAddDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_addDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ == null)
				cb_addDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_);
			return cb_addDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// native_decorator is the DayViewDecorator reference Java passed, possibly null.
		/// </summary>
		static void n_AddDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_decorator)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// IDayViewDecorator is an interface, so GetObject returns a managed object
			// implementing it for that Java reference, or null.
			var decorator = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IDayViewDecorator> (native_decorator, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so a subclass override sees every decorator Java adds.
			__this.AddDecorator (decorator);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorator' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.DayViewDecorator']]"
		[Register ("addDecorator", "(Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", "GetAddDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void AddDecorator (global::MaterialCalendarLibrary.IDayViewDecorator? decorator)
		{
			// Forwards a single decorator. The Java method adds it; nothing is stored on the
			// managed side.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reads the decorator's Java handle. An
				// implementation that does not derive from Java.Lang.Object fails here with
				// InvalidCastException.
				__args [0] = new JniArgumentValue ((decorator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decorator).Handle);
				// Signature (L...DayViewDecorator;)V: one object parameter, void result.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addDecorator.(Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", this, __args);
			} finally {
				// Keeps the decorator wrapper reachable until Java has taken its handle.
				global::System.GC.KeepAlive (decorator);
			}
		}

		/// <summary>
		/// Callback cache for the array overload of addDecorators. The array prefix in the name
		/// matches the [ in its JNI signature.
		/// </summary>
		static Delegate cb_addDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the array overload's Register attribute.
		/// </summary>
		static Delegate GetAddDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_addDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_ == null)
				cb_addDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_);
			return cb_addDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// native_decorators is a Java array of DayViewDecorator references.
		/// </summary>
		static void n_AddDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_decorators)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a new managed IDayViewDecorator array, wrapping each
			// element. A null reference gives null.
			global::MaterialCalendarLibrary.IDayViewDecorator[]? decorators = (global::MaterialCalendarLibrary.IDayViewDecorator[]?) JNIEnv.GetArray (native_decorators, JniHandleOwnership.DoNotTransfer, typeof (global::MaterialCalendarLibrary.IDayViewDecorator));
			// The null-forgiving operator only silences the nullable warning; a null array reaches
			// the override as null.
			__this.AddDecorators (decorators!);
			// After the override runs, elements it replaced are written back so the Java caller
			// sees the same array changes a Java callee would make.
			if (decorators != null)
				JNIEnv.CopyArray (decorators, native_decorators);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorators' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.DayViewDecorator[]']]"
		[Register ("addDecorators", "([Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", "GetAddDecorators_arrayLcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void AddDecorators (params global::MaterialCalendarLibrary.IDayViewDecorator[] decorators)
		{
			// Builds a Java array holding each element's handle. A params call with no arguments
			// sends an empty array, and a null array gives a zero handle.
			IntPtr native_decorators = JNIEnv.NewArray (decorators);
			try {
				// One slot holding the array reference itself, not its elements.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_decorators);
				// Signature ([L...DayViewDecorator;)V: an array of the interface type, void
				// result.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addDecorators.([Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", this, __args);
			} finally {
				// Only a non-null input produced a Java array, so copying back and freeing are
				// both skipped for null.
				if (decorators != null) {
					// Copies any elements the Java method changed back into the caller's array.
					JNIEnv.CopyArray (native_decorators, decorators);
					// Frees the array's local reference now rather than when the JNI frame ends,
					// so repeated calls do not fill the local reference table.
					JNIEnv.DeleteLocalRef (native_decorators);
				}
				// Keeps the managed array, and with it every decorator wrapper, alive through the
				// call and the copy-back.
				global::System.GC.KeepAlive (decorators);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Collection overload of addDecorators.
		/// </summary>
		static Delegate cb_addDecorators_Ljava_util_Collection_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the collection overload's Register attribute.
		/// </summary>
		static Delegate GetAddDecorators_Ljava_util_Collection_Handler ()
		{
			if (cb_addDecorators_Ljava_util_Collection_ == null)
				cb_addDecorators_Ljava_util_Collection_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorators_Ljava_util_Collection_);
			return cb_addDecorators_Ljava_util_Collection_;
		}

		/// <summary>
		/// native_decorators is a java.util.Collection reference.
		/// </summary>
		static void n_AddDecorators_Ljava_util_Collection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_decorators)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java collection as an ICollection of decorators. DoNotTransfer because the
			// caller still owns it.
			global::System.Collections.Generic.ICollection<global::MaterialCalendarLibrary.IDayViewDecorator>? decorators = JavaCollection<global::MaterialCalendarLibrary.IDayViewDecorator>.FromJniHandle (native_decorators, JniHandleOwnership.DoNotTransfer);
			// The static type of decorators is ICollection, so C# binds this call to the
			// collection overload, not the params array one.
			__this.AddDecorators (decorators!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorators' and count(parameter)=1 and parameter[1][@type='java.util.Collection&lt;com.prolificinteractive.materialcalendarview.DayViewDecorator>']]"
		[Register ("addDecorators", "(Ljava/util/Collection;)V", "GetAddDecorators_Ljava_util_Collection_Handler")]
		public virtual unsafe void AddDecorators (global::System.Collections.Generic.ICollection<global::MaterialCalendarLibrary.IDayViewDecorator>? decorators)
		{
			// Converts the managed collection into a Java collection local reference; a null
			// collection becomes a zero handle.
			IntPtr native_decorators = JavaCollection<global::MaterialCalendarLibrary.IDayViewDecorator>.ToLocalJniHandle (decorators);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_decorators);
				// Signature (Ljava/util/Collection;)V. Generic arguments are not part of JNI
				// signatures, which is why the element type appears only in the managed type.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addDecorators.(Ljava/util/Collection;)V", this, __args);
			} finally {
				// Released in every case. DeleteLocalRef ignores the zero handle made for a null
				// collection.
				JNIEnv.DeleteLocalRef (native_decorators);
				// Keeps the managed collection alive until Java has read it.
				global::System.GC.KeepAlive (decorators);
			}
		}

		/// <summary>
		/// Callback cache for allowClickDaysOutsideCurrentMonth. The getter here and
		/// SetAllowClickDaysOutsideCurrentMonth further down are two separate methods, not one
		/// property.
		/// </summary>
		static Delegate cb_allowClickDaysOutsideCurrentMonth;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once on request.
		/// </summary>
		static Delegate GetAllowClickDaysOutsideCurrentMonthHandler ()
		{
			if (cb_allowClickDaysOutsideCurrentMonth == null)
				cb_allowClickDaysOutsideCurrentMonth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AllowClickDaysOutsideCurrentMonth);
			return cb_allowClickDaysOutsideCurrentMonth;
		}

		/// <summary>
		/// Entry for Java calls to the overridden method on a managed subclass.
		/// </summary>
		static bool n_AllowClickDaysOutsideCurrentMonth (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual method and returns its bool.
			return __this.AllowClickDaysOutsideCurrentMonth ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='allowClickDaysOutsideCurrentMonth' and count(parameter)=0]"
		[Register ("allowClickDaysOutsideCurrentMonth", "()Z", "GetAllowClickDaysOutsideCurrentMonthHandler")]
		public virtual unsafe bool AllowClickDaysOutsideCurrentMonth ()
		{
			// Asks Java on each call. The result is not cached here, so it reflects the setting at
			// the moment of the call.
			try {
				 // Signature ()Z: no arguments, boolean result.
				 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("allowClickDaysOutsideCurrentMonth.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for canGoBack.
		/// </summary>
		static Delegate cb_canGoBack;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by CanGoBack's Register attribute.
		/// </summary>
		static Delegate GetCanGoBackHandler ()
		{
			if (cb_canGoBack == null)
				cb_canGoBack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanGoBack);
			return cb_canGoBack;
		}

		/// <summary>
		/// Entry for Java calls to an overridden CanGoBack.
		/// </summary>
		static bool n_CanGoBack (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's answer to Java.
			return __this.CanGoBack ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='canGoBack' and count(parameter)=0]"
		[Register ("canGoBack", "()Z", "GetCanGoBackHandler")]
		public virtual unsafe bool CanGoBack ()
		{
			// Each call queries the Java view afresh, so the answer can change after GoToPrevious
			// or any other navigation.
			try {
				 // Boolean by value.
				 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("canGoBack.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for canGoForward, the counterpart of canGoBack.
		/// </summary>
		static Delegate cb_canGoForward;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once.
		/// </summary>
		static Delegate GetCanGoForwardHandler ()
		{
			if (cb_canGoForward == null)
				cb_canGoForward = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanGoForward);
			return cb_canGoForward;
		}

		/// <summary>
		/// Entry for Java calls to an overridden CanGoForward.
		/// </summary>
		static bool n_CanGoForward (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's bool.
			return __this.CanGoForward ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='canGoForward' and count(parameter)=0]"
		[Register ("canGoForward", "()Z", "GetCanGoForwardHandler")]
		public virtual unsafe bool CanGoForward ()
		{
			// A fresh Java query each time, paired with GoToNext.
			try {
				 // Boolean by value.
				 var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("canGoForward.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for clearSelection. Its Action&lt;IntPtr, IntPtr&gt; shape carries just
		/// the environment and the receiver, since the method takes and returns nothing.
		/// </summary>
		static Delegate cb_clearSelection;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by ClearSelection's Register attribute.
		/// </summary>
		static Delegate GetClearSelectionHandler ()
		{
			if (cb_clearSelection == null)
				cb_clearSelection = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearSelection);
			return cb_clearSelection;
		}

		/// <summary>
		/// Entry for Java calls to an overridden ClearSelection.
		/// </summary>
		static void n_ClearSelection (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override.
			__this.ClearSelection ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='clearSelection' and count(parameter)=0]"
		[Register ("clearSelection", "()V", "GetClearSelectionHandler")]
		public virtual unsafe void ClearSelection ()
		{
			// Parameterless void call. With no managed arguments there is nothing to keep alive.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("clearSelection.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for dispatchOnDateSelected. The trailing Z in the name marks its boolean
		/// second parameter.
		/// </summary>
		static Delegate cb_dispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by DispatchOnDateSelected's Register attribute.
		/// </summary>
		static Delegate GetDispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_dispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == null)
				cb_dispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_DispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z);
			return cb_dispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Action&lt;IntPtr, IntPtr, IntPtr, bool&gt;: environment, receiver, the CalendarDay
		/// reference and the selected flag.
		/// </summary>
		static void n_DispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_day, bool selected)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the day without taking the caller's reference.
			var day = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator only silences the nullable warning. If Java passes null,
			// the override receives null.
			__this.DispatchOnDateSelected (day!, selected);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchOnDateSelected' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("dispatchOnDateSelected", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", "GetDispatchOnDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler")]
		protected virtual unsafe void DispatchOnDateSelected (global::MaterialCalendarLibrary.CalendarDay day, bool selected)
		{
			// Protected hook for subclasses. A managed override is reached from Java through the
			// callback above. When that override calls base, this body sends the call to the Java
			// implementation without looping back, because of the threshold members at the top of
			// the class.
			try {
				// Two slots in Java parameter order, (L...CalendarDay;Z)V: the object first, then
				// the boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null day is sent as a null reference.
				__args [0] = new JniArgumentValue ((day == null) ? IntPtr.Zero : ((global::Java.Lang.Object) day).Handle);
				// The selected flag goes by value.
				__args [1] = new JniArgumentValue (selected);
				// Virtual call by name and signature on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dispatchOnDateSelected.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", this, __args);
			} finally {
				// Keeps the CalendarDay wrapper alive until Java returns.
				global::System.GC.KeepAlive (day);
			}
		}

		/// <summary>
		/// Callback cache for dispatchOnMonthChanged.
		/// </summary>
		static Delegate cb_dispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by DispatchOnMonthChanged's Register attribute.
		/// </summary>
		static Delegate GetDispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_dispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_dispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_dispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// native_day is the CalendarDay Java passes for the month change.
		/// </summary>
		static void n_DispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_day)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the day, leaving ownership with Java.
			var day = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// A null reference reaches the override as null despite the non-nullable parameter.
			__this.DispatchOnMonthChanged (day!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchOnMonthChanged' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[Register ("dispatchOnMonthChanged", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetDispatchOnMonthChanged_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void DispatchOnMonthChanged (global::MaterialCalendarLibrary.CalendarDay day)
		{
			// Protected hook. An override that calls base reaches the Java implementation through
			// this path.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One object slot; null becomes a null reference.
				__args [0] = new JniArgumentValue ((day == null) ? IntPtr.Zero : ((global::Java.Lang.Object) day).Handle);
				// Signature (L...CalendarDay;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dispatchOnMonthChanged.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
			} finally {
				// Holds the wrapper alive for the call.
				global::System.GC.KeepAlive (day);
			}
		}

		/// <summary>
		/// Callback cache for dispatchOnRangeSelected. The name repeats the CalendarDay type once
		/// per parameter.
		/// </summary>
		static Delegate cb_dispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by DispatchOnRangeSelected's Register attribute.
		/// </summary>
		static Delegate GetDispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_dispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_dispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_DispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_dispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// Carries two CalendarDay references, the first and last day, in Java parameter order.
		/// </summary>
		static void n_DispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firstDay, IntPtr native_lastDay)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the first day without taking ownership.
			var firstDay = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_firstDay, JniHandleOwnership.DoNotTransfer);
			// Wraps the last day the same way.
			var lastDay = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_lastDay, JniHandleOwnership.DoNotTransfer);
			// Both may be null if Java passes null. The operators only quiet warnings.
			__this.DispatchOnRangeSelected (firstDay!, lastDay!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchOnRangeSelected' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[Register ("dispatchOnRangeSelected", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetDispatchOnRangeSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void DispatchOnRangeSelected (global::MaterialCalendarLibrary.CalendarDay firstDay, global::MaterialCalendarLibrary.CalendarDay lastDay)
		{
			// Protected hook for range selections, routed like the single-date dispatch.
			try {
				// Two object slots, first day then last day.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each null becomes a null reference independently.
				__args [0] = new JniArgumentValue ((firstDay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) firstDay).Handle);
				__args [1] = new JniArgumentValue ((lastDay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) lastDay).Handle);
				// Signature (L...CalendarDay;L...CalendarDay;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dispatchOnRangeSelected.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
			} finally {
				// Both wrappers are kept alive, since both handles sit in the buffer until Java
				// returns.
				global::System.GC.KeepAlive (firstDay);
				global::System.GC.KeepAlive (lastDay);
			}
		}

		/// <summary>
		/// Callback cache for dispatchRestoreInstanceState. This method overrides the Android View
		/// member.
		/// </summary>
		static Delegate cb_dispatchRestoreInstanceState_Landroid_util_SparseArray_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the override's Register attribute.
		/// </summary>
		static Delegate GetDispatchRestoreInstanceState_Landroid_util_SparseArray_Handler ()
		{
			if (cb_dispatchRestoreInstanceState_Landroid_util_SparseArray_ == null)
				cb_dispatchRestoreInstanceState_Landroid_util_SparseArray_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DispatchRestoreInstanceState_Landroid_util_SparseArray_);
			return cb_dispatchRestoreInstanceState_Landroid_util_SparseArray_;
		}

		/// <summary>
		/// native_container is the android.util.SparseArray of saved view state.
		/// </summary>
		static void n_DispatchRestoreInstanceState_Landroid_util_SparseArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_container)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the SparseArray, leaving ownership with Java.
			var container = global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray> (native_container, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual member so a managed subclass override runs.
			__this.DispatchRestoreInstanceState (container!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchRestoreInstanceState' and count(parameter)=1 and parameter[1][@type='android.util.SparseArray']]"
		[Register ("dispatchRestoreInstanceState", "(Landroid/util/SparseArray;)V", "GetDispatchRestoreInstanceState_Landroid_util_SparseArray_Handler")]
		protected override unsafe void DispatchRestoreInstanceState (global::Android.Util.SparseArray? container)
		{
			// Overrides ViewGroup's binding so the call lands on the Java calendar view class's
			// own implementation of the method.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null container goes through as a null reference.
				__args [0] = new JniArgumentValue ((container == null) ? IntPtr.Zero : ((global::Java.Lang.Object) container).Handle);
				// Signature (Landroid/util/SparseArray;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dispatchRestoreInstanceState.(Landroid/util/SparseArray;)V", this, __args);
			} finally {
				// Keeps the container wrapper alive for the call.
				global::System.GC.KeepAlive (container);
			}
		}

		/// <summary>
		/// Callback cache for dispatchSaveInstanceState, the saving counterpart of the restore path
		/// above.
		/// </summary>
		static Delegate cb_dispatchSaveInstanceState_Landroid_util_SparseArray_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the override's Register attribute.
		/// </summary>
		static Delegate GetDispatchSaveInstanceState_Landroid_util_SparseArray_Handler ()
		{
			if (cb_dispatchSaveInstanceState_Landroid_util_SparseArray_ == null)
				cb_dispatchSaveInstanceState_Landroid_util_SparseArray_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DispatchSaveInstanceState_Landroid_util_SparseArray_);
			return cb_dispatchSaveInstanceState_Landroid_util_SparseArray_;
		}

		/// <summary>
		/// native_container is the SparseArray the state is saved into.
		/// </summary>
		static void n_DispatchSaveInstanceState_Landroid_util_SparseArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_container)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the container without taking ownership.
			var container = global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray> (native_container, JniHandleOwnership.DoNotTransfer);
			// Runs the virtual member, so a subclass can add its own saved state.
			__this.DispatchSaveInstanceState (container!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='dispatchSaveInstanceState' and count(parameter)=1 and parameter[1][@type='android.util.SparseArray']]"
		[Register ("dispatchSaveInstanceState", "(Landroid/util/SparseArray;)V", "GetDispatchSaveInstanceState_Landroid_util_SparseArray_Handler")]
		protected override unsafe void DispatchSaveInstanceState (global::Android.Util.SparseArray? container)
		{
			// Same routing as the restore override: calls reach the Java class's implementation.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((container == null) ? IntPtr.Zero : ((global::Java.Lang.Object) container).Handle);
				// Signature (Landroid/util/SparseArray;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("dispatchSaveInstanceState.(Landroid/util/SparseArray;)V", this, __args);
			} finally {
				// Keeps the container alive until Java returns.
				global::System.GC.KeepAlive (container);
			}
		}

		/// <summary>
		/// Callback cache for goToNext.
		/// </summary>
		static Delegate cb_goToNext;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by GoToNext's Register attribute.
		/// </summary>
		static Delegate GetGoToNextHandler ()
		{
			if (cb_goToNext == null)
				cb_goToNext = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoToNext);
			return cb_goToNext;
		}

		/// <summary>
		/// Entry for Java calls to an overridden GoToNext.
		/// </summary>
		static void n_GoToNext (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override.
			__this.GoToNext ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='goToNext' and count(parameter)=0]"
		[Register ("goToNext", "()V", "GetGoToNextHandler")]
		public virtual unsafe void GoToNext ()
		{
			// Parameterless void call. CanGoForward reports whether there is somewhere to go.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("goToNext.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for goToPrevious.
		/// </summary>
		static Delegate cb_goToPrevious;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by GoToPrevious's Register attribute.
		/// </summary>
		static Delegate GetGoToPreviousHandler ()
		{
			if (cb_goToPrevious == null)
				cb_goToPrevious = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoToPrevious);
			return cb_goToPrevious;
		}

		/// <summary>
		/// Entry for Java calls to an overridden GoToPrevious.
		/// </summary>
		static void n_GoToPrevious (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override.
			__this.GoToPrevious ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='goToPrevious' and count(parameter)=0]"
		[Register ("goToPrevious", "()V", "GetGoToPreviousHandler")]
		public virtual unsafe void GoToPrevious ()
		{
			// Parameterless void call, paired with CanGoBack.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("goToPrevious.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for invalidateDecorators.
		/// </summary>
		static Delegate cb_invalidateDecorators;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by InvalidateDecorators's Register attribute.
		/// </summary>
		static Delegate GetInvalidateDecoratorsHandler ()
		{
			if (cb_invalidateDecorators == null)
				cb_invalidateDecorators = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InvalidateDecorators);
			return cb_invalidateDecorators;
		}

		/// <summary>
		/// Entry for Java calls to an overridden InvalidateDecorators.
		/// </summary>
		static void n_InvalidateDecorators (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override.
			__this.InvalidateDecorators ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='invalidateDecorators' and count(parameter)=0]"
		[Register ("invalidateDecorators", "()V", "GetInvalidateDecoratorsHandler")]
		public virtual unsafe void InvalidateDecorators ()
		{
			// Parameterless void call. Nothing on the managed side tracks decorator state, so all
			// of it lives in Java.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("invalidateDecorators.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for newState, which returns a StateBuilder object.
		/// </summary>
		static Delegate cb_newState;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by NewState's Register attribute.
		/// </summary>
		static Delegate GetNewStateHandler ()
		{
			if (cb_newState == null)
				cb_newState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NewState);
			return cb_newState;
		}

		/// <summary>
		/// Returns the builder as a JNI handle.
		/// </summary>
		static IntPtr n_NewState (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the override's StateBuilder to a new local reference; null maps to a null
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.NewState ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='newState' and count(parameter)=0]"
		[Register ("newState", "()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetNewStateHandler")]
		public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder NewState ()
		{
			// Gets a builder from Java. Configure it with the StateBuilder setters, then call
			// Commit on it.
			try {
				 // Signature ()L...MaterialCalendarView$StateBuilder;. The $ marks the nested Java
				 // class.
				 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("newState.()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, null);
				// Wraps the builder reference and releases the local reference. Wrapping uses the
				// StateBuilder type declared later in this class.
				return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for onDateClicked; Z marks the boolean nowSelected parameter.
		/// </summary>
		static Delegate cb_onDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by OnDateClicked's Register attribute.
		/// </summary>
		static Delegate GetOnDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_onDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == null)
				cb_onDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z);
			return cb_onDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Receives the clicked CalendarDay and whether it is now selected.
		/// </summary>
		static void n_OnDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_date, bool nowSelected)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the date without taking ownership.
			var date = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_date, JniHandleOwnership.DoNotTransfer);
			// Calls the protected virtual so a subclass override sees each click Java reports.
			__this.OnDateClicked (date!, nowSelected);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='onDateClicked' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("onDateClicked", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", "GetOnDateClicked_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler")]
		protected virtual unsafe void OnDateClicked (global::MaterialCalendarLibrary.CalendarDay date, bool nowSelected)
		{
			// Protected hook; calling base from an override sends the click on to the Java
			// implementation.
			try {
				// Two slots: date then nowSelected, per (L...CalendarDay;Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null date becomes a null reference.
				__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// Boolean by value.
				__args [1] = new JniArgumentValue (nowSelected);
				// Virtual call by name and signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDateClicked.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", this, __args);
			} finally {
				// Keeps the date wrapper alive for the call.
				global::System.GC.KeepAlive (date);
			}
		}

		/// <summary>
		/// Callback cache for onDateUnselected.
		/// </summary>
		static Delegate cb_onDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by OnDateUnselected's Register attribute.
		/// </summary>
		static Delegate GetOnDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_onDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_onDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_onDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// native_date is the day being unselected.
		/// </summary>
		static void n_OnDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the date without taking ownership.
			var date = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_date, JniHandleOwnership.DoNotTransfer);
			// A null reference arrives as null despite the non-nullable parameter.
			__this.OnDateUnselected (date!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='onDateUnselected' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[Register ("onDateUnselected", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetOnDateUnselected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
		protected virtual unsafe void OnDateUnselected (global::MaterialCalendarLibrary.CalendarDay date)
		{
			// Protected hook, routed like OnDateClicked.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One object slot.
				__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// Signature (L...CalendarDay;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDateUnselected.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
			} finally {
				// Keeps the wrapper alive until Java returns.
				global::System.GC.KeepAlive (date);
			}
		}

		/// <summary>
		/// Callback cache for onLayout. The suffix ZIIII lists its parameters: one boolean and four
		/// ints.
		/// </summary>
		static Delegate cb_onLayout_ZIIII;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the OnLayout override's Register attribute.
		/// </summary>
		static Delegate GetOnLayout_ZIIIIHandler ()
		{
			// Action<IntPtr, IntPtr, bool, int, int, int, int>: environment and receiver, then
			// changed, left, top, right and bottom.
			if (cb_onLayout_ZIIII == null)
				cb_onLayout_ZIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int, int, int, int>) n_OnLayout_ZIIII);
			return cb_onLayout_ZIIII;
		}

		/// <summary>
		/// Entry for Java layout passes on a managed subclass that overrides OnLayout.
		/// </summary>
		static void n_OnLayout_ZIIII (IntPtr jnienv, IntPtr native__this, bool changed, int left, int top, int right, int bottom)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual member with the edges as Java gave them.
			__this.OnLayout (changed, left, top, right, bottom);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='onLayout' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("onLayout", "(ZIIII)V", "GetOnLayout_ZIIIIHandler")]
		protected override unsafe void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			// Overrides ViewGroup.OnLayout so layout goes to the Java calendar view's
			// implementation, which places the child views.
			try {
				// Five slots for (ZIIII)V, in order: changed, left, top, right, bottom. For a 300
				// by 400 view at the origin that is false, 0, 0, 300, 400.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// Slot 0 is the boolean changed flag.
				__args [0] = new JniArgumentValue (changed);
				// Slots 1 to 4 are the edges. Swapping any two would lay children out in the wrong
				// box with no error.
				__args [1] = new JniArgumentValue (left);
				__args [2] = new JniArgumentValue (top);
				__args [3] = new JniArgumentValue (right);
				__args [4] = new JniArgumentValue (bottom);
				// Virtual call; all five values are plain values, so nothing needs KeepAlive.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onLayout.(ZIIII)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for removeDecorator.
		/// </summary>
		static Delegate cb_removeDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by RemoveDecorator's Register attribute.
		/// </summary>
		static Delegate GetRemoveDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_removeDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ == null)
				cb_removeDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_);
			return cb_removeDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// native_decorator is the decorator reference to remove.
		/// </summary>
		static void n_RemoveDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_decorator)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets the managed IDayViewDecorator bound to that Java object. Reusing the existing
			// wrapper means the same object a caller added is what the override sees.
			var decorator = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IDayViewDecorator> (native_decorator, JniHandleOwnership.DoNotTransfer);
			// Runs the virtual method.
			__this.RemoveDecorator (decorator);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='removeDecorator' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.DayViewDecorator']]"
		[Register ("removeDecorator", "(Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", "GetRemoveDecorator_Lcom_prolificinteractive_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void RemoveDecorator (global::MaterialCalendarLibrary.IDayViewDecorator? decorator)
		{
			// Removal is by Java object. A managed decorator passed here refers to the Java object
			// behind it, so pass the same instance that was added.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same cast rule as AddDecorator: implementations must derive from
				// Java.Lang.Object.
				__args [0] = new JniArgumentValue ((decorator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) decorator).Handle);
				// Signature (L...DayViewDecorator;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeDecorator.(Lcom/prolificinteractive/materialcalendarview/DayViewDecorator;)V", this, __args);
			} finally {
				// Keeps the decorator wrapper alive during the call.
				global::System.GC.KeepAlive (decorator);
			}
		}

		/// <summary>
		/// Callback cache for removeDecorators, the no-argument form.
		/// </summary>
		static Delegate cb_removeDecorators;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by RemoveDecorators's Register attribute.
		/// </summary>
		static Delegate GetRemoveDecoratorsHandler ()
		{
			if (cb_removeDecorators == null)
				cb_removeDecorators = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveDecorators);
			return cb_removeDecorators;
		}

		/// <summary>
		/// Entry for Java calls to an overridden RemoveDecorators.
		/// </summary>
		static void n_RemoveDecorators (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the override.
			__this.RemoveDecorators ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='removeDecorators' and count(parameter)=0]"
		[Register ("removeDecorators", "()V", "GetRemoveDecoratorsHandler")]
		public virtual unsafe void RemoveDecorators ()
		{
			// Parameterless void call on the Java view.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeDecorators.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for selectRange, which takes two CalendarDay parameters.
		/// </summary>
		static Delegate cb_selectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by SelectRange's Register attribute.
		/// </summary>
		static Delegate GetSelectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
		{
			if (cb_selectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
				cb_selectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SelectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
			return cb_selectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
		}

		/// <summary>
		/// native_firstDay and native_lastDay arrive in Java parameter order.
		/// </summary>
		static void n_SelectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firstDay, IntPtr native_lastDay)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the first day without taking ownership.
			var firstDay = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_firstDay, JniHandleOwnership.DoNotTransfer);
			// Wraps the last day the same way.
			var lastDay = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_lastDay, JniHandleOwnership.DoNotTransfer);
			// Nulls pass through as null; the operators only silence warnings.
			__this.SelectRange (firstDay!, lastDay!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='selectRange' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
		[Register ("selectRange", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", "GetSelectRange_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
		public virtual unsafe void SelectRange (global::MaterialCalendarLibrary.CalendarDay firstDay, global::MaterialCalendarLibrary.CalendarDay lastDay)
		{
			// Forwards both ends to Java. This wrapper does not check or reorder them.
			try {
				// Two object slots, firstDay then lastDay.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null firstDay becomes a null reference.
				__args [0] = new JniArgumentValue ((firstDay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) firstDay).Handle);
				// Likewise for lastDay.
				__args [1] = new JniArgumentValue ((lastDay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) lastDay).Handle);
				// Signature (L...CalendarDay;L...CalendarDay;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("selectRange.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Lcom/prolificinteractive/materialcalendarview/CalendarDay;)V", this, __args);
			} finally {
				// Keeps both wrappers alive until Java returns.
				global::System.GC.KeepAlive (firstDay);
				global::System.GC.KeepAlive (lastDay);
			}
		}

		/// <summary>
		/// Callback cache for the setter paired with AllowClickDaysOutsideCurrentMonth.
		/// </summary>
		static Delegate cb_setAllowClickDaysOutsideCurrentMonth_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the setter's Register attribute.
		/// </summary>
		static Delegate GetSetAllowClickDaysOutsideCurrentMonth_ZHandler ()
		{
			if (cb_setAllowClickDaysOutsideCurrentMonth_Z == null)
				cb_setAllowClickDaysOutsideCurrentMonth_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAllowClickDaysOutsideCurrentMonth_Z);
			return cb_setAllowClickDaysOutsideCurrentMonth_Z;
		}

		/// <summary>
		/// enabled is the boolean Java passed.
		/// </summary>
		static void n_SetAllowClickDaysOutsideCurrentMonth_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetAllowClickDaysOutsideCurrentMonth (enabled);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setAllowClickDaysOutsideCurrentMonth' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setAllowClickDaysOutsideCurrentMonth", "(Z)V", "GetSetAllowClickDaysOutsideCurrentMonth_ZHandler")]
		public virtual unsafe void SetAllowClickDaysOutsideCurrentMonth (bool enabled)
		{
			// Setter as a plain method; the getter is the AllowClickDaysOutsideCurrentMonth method
			// above.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One boolean slot.
				__args [0] = new JniArgumentValue (enabled);
				// Signature (Z)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAllowClickDaysOutsideCurrentMonth.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setContentDescriptionArrowFuture, which takes a CharSequence.
		/// </summary>
		static Delegate cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetContentDescriptionArrowFuture_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ == null)
				cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentDescriptionArrowFuture_Ljava_lang_CharSequence_);
			return cb_setContentDescriptionArrowFuture_Ljava_lang_CharSequence_;
		}

		/// <summary>
		/// native_description is a CharSequence reference, possibly null.
		/// </summary>
		static void n_SetContentDescriptionArrowFuture_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the CharSequence without taking ownership.
			var description = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_description, JniHandleOwnership.DoNotTransfer);
			// Calls the ICharSequence overload, the virtual one a subclass can override; the
			// string overload below is not virtual.
			__this.SetContentDescriptionArrowFuture (description!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setContentDescriptionArrowFuture' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[Register ("setContentDescriptionArrowFuture", "(Ljava/lang/CharSequence;)V", "GetSetContentDescriptionArrowFuture_Ljava_lang_CharSequence_Handler")]
		public virtual unsafe void SetContentDescriptionArrowFuture (global::Java.Lang.ICharSequence? description)
		{
			// Makes a new local reference for the description, or a zero handle for null. It is
			// deleted in finally so repeated calls do not fill the local reference table.
			IntPtr native_description = CharSequence.ToLocalJniHandle (description);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The slot holds that local reference rather than the wrapper's own handle.
				__args [0] = new JniArgumentValue (native_description);
				// Signature (Ljava/lang/CharSequence;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setContentDescriptionArrowFuture.(Ljava/lang/CharSequence;)V", this, __args);
			} finally {
				// Frees the local reference whether or not the call threw; a zero handle is
				// ignored.
				JNIEnv.DeleteLocalRef (native_description);
				// Keeps the managed CharSequence alive through the call.
				global::System.GC.KeepAlive (description);
			}
		}

		/// <summary>
		/// String convenience. It wraps the text in a Java String just for this call and releases
		/// that wrapper immediately rather than at finalization.
		/// </summary>
		public void SetContentDescriptionArrowFuture (string? description)
		{
			// Null stays null, so the virtual overload sends a null reference.
			var native_description = description == null ? null : new global::Java.Lang.String (description);
			// Goes through the virtual overload, so a subclass override also sees string callers.
			SetContentDescriptionArrowFuture (native_description);
			// Disposing frees the Java String's reference now. The Java side keeps its own
			// reference if it stored the text.
			native_description?.Dispose ();
		}

		/// <summary>
		/// Callback cache for setContentDescriptionArrowPast, the past-arrow counterpart of the one
		/// above.
		/// </summary>
		static Delegate cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetContentDescriptionArrowPast_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ == null)
				cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentDescriptionArrowPast_Ljava_lang_CharSequence_);
			return cb_setContentDescriptionArrowPast_Ljava_lang_CharSequence_;
		}

		/// <summary>
		/// native_description may be null.
		/// </summary>
		static void n_SetContentDescriptionArrowPast_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the CharSequence, leaving ownership with Java.
			var description = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_description, JniHandleOwnership.DoNotTransfer);
			// Calls the overridable overload.
			__this.SetContentDescriptionArrowPast (description!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setContentDescriptionArrowPast' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[Register ("setContentDescriptionArrowPast", "(Ljava/lang/CharSequence;)V", "GetSetContentDescriptionArrowPast_Ljava_lang_CharSequence_Handler")]
		public virtual unsafe void SetContentDescriptionArrowPast (global::Java.Lang.ICharSequence? description)
		{
			// Local reference made here and freed in finally; null gives a zero handle.
			IntPtr native_description = CharSequence.ToLocalJniHandle (description);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One object slot.
				__args [0] = new JniArgumentValue (native_description);
				// Signature (Ljava/lang/CharSequence;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setContentDescriptionArrowPast.(Ljava/lang/CharSequence;)V", this, __args);
			} finally {
				// Always freed; the zero handle from null is ignored.
				JNIEnv.DeleteLocalRef (native_description);
				// Keeps the description alive through the call.
				global::System.GC.KeepAlive (description);
			}
		}

		/// <summary>
		/// String form: a temporary Java String, released right after the call.
		/// </summary>
		public void SetContentDescriptionArrowPast (string? description)
		{
			// Null passes through as null.
			var native_description = description == null ? null : new global::Java.Lang.String (description);
			// Routes through the virtual overload.
			SetContentDescriptionArrowPast (native_description);
			// Releases the temporary wrapper promptly.
			native_description?.Dispose ();
		}

		/// <summary>
		/// Callback cache for setContentDescriptionCalendar. Its value is what the
		/// CalendarContentDescriptionFormatted property reads.
		/// </summary>
		static Delegate cb_setContentDescriptionCalendar_Ljava_lang_CharSequence_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetContentDescriptionCalendar_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setContentDescriptionCalendar_Ljava_lang_CharSequence_ == null)
				cb_setContentDescriptionCalendar_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentDescriptionCalendar_Ljava_lang_CharSequence_);
			return cb_setContentDescriptionCalendar_Ljava_lang_CharSequence_;
		}

		/// <summary>
		/// native_description may be null.
		/// </summary>
		static void n_SetContentDescriptionCalendar_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the CharSequence without taking ownership.
			var description = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_description, JniHandleOwnership.DoNotTransfer);
			// Calls the overridable overload.
			__this.SetContentDescriptionCalendar (description!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setContentDescriptionCalendar' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
		[Register ("setContentDescriptionCalendar", "(Ljava/lang/CharSequence;)V", "GetSetContentDescriptionCalendar_Ljava_lang_CharSequence_Handler")]
		public virtual unsafe void SetContentDescriptionCalendar (global::Java.Lang.ICharSequence? description)
		{
			// Local reference for the description, freed in finally.
			IntPtr native_description = CharSequence.ToLocalJniHandle (description);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One object slot.
				__args [0] = new JniArgumentValue (native_description);
				// Signature (Ljava/lang/CharSequence;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setContentDescriptionCalendar.(Ljava/lang/CharSequence;)V", this, __args);
			} finally {
				// Always freed; a zero handle is ignored.
				JNIEnv.DeleteLocalRef (native_description);
				// Keeps the description alive through the call.
				global::System.GC.KeepAlive (description);
			}
		}

		/// <summary>
		/// String form paired with the CalendarContentDescription string property.
		/// </summary>
		public void SetContentDescriptionCalendar (string? description)
		{
			// Null stays null.
			var native_description = description == null ? null : new global::Java.Lang.String (description);
			// Routes through the virtual overload.
			SetContentDescriptionCalendar (native_description);
			// Releases the temporary Java String right away.
			native_description?.Dispose ();
		}

		/// <summary>
		/// The second setCurrentDate callback field. Its trailing Z separates it from the
		/// CurrentDate setter's callback declared earlier, which takes no boolean.
		/// </summary>
		static Delegate cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == null)
				cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z);
			return cb_setCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Receives the day and the useSmoothScroll flag.
		/// </summary>
		static void n_SetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_day, bool useSmoothScroll)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the day without taking ownership.
			var day = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual overload; a null day reaches it as null.
			__this.SetCurrentDate (day!, useSmoothScroll);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("setCurrentDate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", "GetSetCurrentDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler")]
		public virtual unsafe void SetCurrentDate (global::MaterialCalendarLibrary.CalendarDay day, bool useSmoothScroll)
		{
			// The only SetCurrentDate form with a scroll flag. The one-argument forms and the
			// CurrentDate setter take just the date.
			try {
				// Two slots, day then flag, per (L...CalendarDay;Z)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null day becomes a null reference.
				__args [0] = new JniArgumentValue ((day == null) ? IntPtr.Zero : ((global::Java.Lang.Object) day).Handle);
				// Boolean by value.
				__args [1] = new JniArgumentValue (useSmoothScroll);
				// Virtual call by name and signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentDate.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", this, __args);
			} finally {
				// Keeps the day wrapper alive.
				global::System.GC.KeepAlive (day);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Calendar overload of setCurrentDate.
		/// </summary>
		static Delegate cb_setCurrentDate_Ljava_util_Calendar_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetCurrentDate_Ljava_util_Calendar_Handler ()
		{
			if (cb_setCurrentDate_Ljava_util_Calendar_ == null)
				cb_setCurrentDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentDate_Ljava_util_Calendar_);
			return cb_setCurrentDate_Ljava_util_Calendar_;
		}

		/// <summary>
		/// native_calendar is a java.util.Calendar reference.
		/// </summary>
		static void n_SetCurrentDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps it as Java.Util.Calendar, not as a .NET date type.
			var calendar = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_calendar, JniHandleOwnership.DoNotTransfer);
			// Overload resolution on the static type Calendar picks the matching virtual method.
			__this.SetCurrentDate (calendar!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[Register ("setCurrentDate", "(Ljava/util/Calendar;)V", "GetSetCurrentDate_Ljava_util_Calendar_Handler")]
		public virtual unsafe void SetCurrentDate (global::Java.Util.Calendar? calendar)
		{
			// Takes a Java Calendar. Converting from a .NET DateTime is left to the caller.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null calendar becomes a null reference.
				__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				// Signature (Ljava/util/Calendar;)V, one of three one-argument setCurrentDate
				// overloads told apart only by parameter type.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentDate.(Ljava/util/Calendar;)V", this, __args);
			} finally {
				// Keeps the calendar wrapper alive.
				global::System.GC.KeepAlive (calendar);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Date overload.
		/// </summary>
		static Delegate cb_setCurrentDate_Ljava_util_Date_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetCurrentDate_Ljava_util_Date_Handler ()
		{
			if (cb_setCurrentDate_Ljava_util_Date_ == null)
				cb_setCurrentDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentDate_Ljava_util_Date_);
			return cb_setCurrentDate_Ljava_util_Date_;
		}

		/// <summary>
		/// native_date is a java.util.Date reference.
		/// </summary>
		static void n_SetCurrentDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java Date without taking ownership.
			var date = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_date, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the Date overload by static type.
			__this.SetCurrentDate (date!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
		[Register ("setCurrentDate", "(Ljava/util/Date;)V", "GetSetCurrentDate_Ljava_util_Date_Handler")]
		public virtual unsafe void SetCurrentDate (global::Java.Util.Date? date)
		{
			// Java Date form of SetCurrentDate.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null date becomes a null reference.
				__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// Signature (Ljava/util/Date;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentDate.(Ljava/util/Date;)V", this, __args);
			} finally {
				// Keeps the date wrapper alive.
				global::System.GC.KeepAlive (date);
			}
		}

		/// <summary>
		/// Callback cache for setDateSelected with a CalendarDay and a boolean.
		/// </summary>
		static Delegate cb_setDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_setDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z == null)
				cb_setDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z);
			return cb_setDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Receives the day and whether it should be selected.
		/// </summary>
		static void n_SetDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_day, bool selected)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the day without taking ownership.
			var day = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_day, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual overload; null passes through.
			__this.SetDateSelected (day!, selected);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateSelected' and count(parameter)=2 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("setDateSelected", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", "GetSetDateSelected_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ZHandler")]
		public virtual unsafe void SetDateSelected (global::MaterialCalendarLibrary.CalendarDay day, bool selected)
		{
			// Selects or unselects one day. The boolean lets the same method do both, unlike
			// SelectedDate, which only assigns.
			try {
				// Two slots in order: day, selected.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null day becomes a null reference.
				__args [0] = new JniArgumentValue ((day == null) ? IntPtr.Zero : ((global::Java.Lang.Object) day).Handle);
				// Boolean by value.
				__args [1] = new JniArgumentValue (selected);
				// Signature (L...CalendarDay;Z)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDateSelected.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;Z)V", this, __args);
			} finally {
				// Keeps the day wrapper alive.
				global::System.GC.KeepAlive (day);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Calendar form of setDateSelected.
		/// </summary>
		static Delegate cb_setDateSelected_Ljava_util_Calendar_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetDateSelected_Ljava_util_Calendar_ZHandler ()
		{
			if (cb_setDateSelected_Ljava_util_Calendar_Z == null)
				cb_setDateSelected_Ljava_util_Calendar_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetDateSelected_Ljava_util_Calendar_Z);
			return cb_setDateSelected_Ljava_util_Calendar_Z;
		}

		/// <summary>
		/// Receives a Calendar and the selected flag.
		/// </summary>
		static void n_SetDateSelected_Ljava_util_Calendar_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar, bool selected)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Calendar, leaving ownership with Java.
			var calendar = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_calendar, JniHandleOwnership.DoNotTransfer);
			// Dispatches by static type to the Calendar overload.
			__this.SetDateSelected (calendar!, selected);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateSelected' and count(parameter)=2 and parameter[1][@type='java.util.Calendar'] and parameter[2][@type='boolean']]"
		[Register ("setDateSelected", "(Ljava/util/Calendar;Z)V", "GetSetDateSelected_Ljava_util_Calendar_ZHandler")]
		public virtual unsafe void SetDateSelected (global::Java.Util.Calendar? calendar, bool selected)
		{
			// Calendar form of SetDateSelected.
			try {
				// Two slots: calendar, then flag.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null calendar becomes a null reference.
				__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				// Boolean by value.
				__args [1] = new JniArgumentValue (selected);
				// Signature (Ljava/util/Calendar;Z)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDateSelected.(Ljava/util/Calendar;Z)V", this, __args);
			} finally {
				// Keeps the calendar wrapper alive.
				global::System.GC.KeepAlive (calendar);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Date form of setDateSelected.
		/// </summary>
		static Delegate cb_setDateSelected_Ljava_util_Date_Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetDateSelected_Ljava_util_Date_ZHandler ()
		{
			if (cb_setDateSelected_Ljava_util_Date_Z == null)
				cb_setDateSelected_Ljava_util_Date_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetDateSelected_Ljava_util_Date_Z);
			return cb_setDateSelected_Ljava_util_Date_Z;
		}

		/// <summary>
		/// Receives a Date and the selected flag.
		/// </summary>
		static void n_SetDateSelected_Ljava_util_Date_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_date, bool selected)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Date without taking ownership.
			var date = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_date, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the Date overload.
			__this.SetDateSelected (date!, selected);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateSelected' and count(parameter)=2 and parameter[1][@type='java.util.Date'] and parameter[2][@type='boolean']]"
		[Register ("setDateSelected", "(Ljava/util/Date;Z)V", "GetSetDateSelected_Ljava_util_Date_ZHandler")]
		public virtual unsafe void SetDateSelected (global::Java.Util.Date? date, bool selected)
		{
			// Date form of SetDateSelected.
			try {
				// Two slots: date, then flag.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null date becomes a null reference.
				__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// Boolean by value.
				__args [1] = new JniArgumentValue (selected);
				// Signature (Ljava/util/Date;Z)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDateSelected.(Ljava/util/Date;Z)V", this, __args);
			} finally {
				// Keeps the date wrapper alive.
				global::System.GC.KeepAlive (date);
			}
		}

		/// <summary>
		/// Callback cache for setDateTextAppearance, which takes an Android resource ID.
		/// </summary>
		static Delegate cb_setDateTextAppearance_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetDateTextAppearance_IHandler ()
		{
			if (cb_setDateTextAppearance_I == null)
				cb_setDateTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDateTextAppearance_I);
			return cb_setDateTextAppearance_I;
		}

		/// <summary>
		/// resourceId arrives as a plain int.
		/// </summary>
		static void n_SetDateTextAppearance_I (IntPtr jnienv, IntPtr native__this, int resourceId)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetDateTextAppearance (resourceId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDateTextAppearance", "(I)V", "GetSetDateTextAppearance_IHandler")]
		public virtual unsafe void SetDateTextAppearance (int resourceId)
		{
			// Passes a style resource ID as a raw int. Nothing here checks that it names a style.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (resourceId);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDateTextAppearance.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setDayFormatter. Its parameter type comes from the Format namespace
		/// imported at the top.
		/// </summary>
		static Delegate cb_setDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_Handler ()
		{
			if (cb_setDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_ == null)
				cb_setDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_);
			return cb_setDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_;
		}

		/// <summary>
		/// native_formatter is a DayFormatter reference, possibly null.
		/// </summary>
		static void n_SetDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatter)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets a managed IDayFormatter for the Java object, without taking ownership.
			var formatter = global::Java.Lang.Object.GetObject<global::Com.Prolificinteractive.Materialcalendarview.Format.IDayFormatter> (native_formatter, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method; null passes through.
			__this.SetDayFormatter (formatter!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDayFormatter' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.format.DayFormatter']]"
		[Register ("setDayFormatter", "(Lcom/prolificinteractive/materialcalendarview/format/DayFormatter;)V", "GetSetDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_DayFormatter_Handler")]
		public virtual unsafe void SetDayFormatter (global::Com.Prolificinteractive.Materialcalendarview.Format.IDayFormatter? formatter)
		{
			// Installs a formatter on the Java view. A managed implementation must derive from
			// Java.Lang.Object for the cast below to work.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null formatter becomes a null reference; otherwise the implementation's Java
				// handle is sent.
				__args [0] = new JniArgumentValue ((formatter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) formatter).Handle);
				// Signature (L.../format/DayFormatter;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDayFormatter.(Lcom/prolificinteractive/materialcalendarview/format/DayFormatter;)V", this, __args);
			} finally {
				// Keeps the formatter wrapper alive during the call.
				global::System.GC.KeepAlive (formatter);
			}
		}

		/// <summary>
		/// Callback cache for setHeaderTextAppearance.
		/// </summary>
		static Delegate cb_setHeaderTextAppearance_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetHeaderTextAppearance_IHandler ()
		{
			if (cb_setHeaderTextAppearance_I == null)
				cb_setHeaderTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderTextAppearance_I);
			return cb_setHeaderTextAppearance_I;
		}

		/// <summary>
		/// resourceId is the raw int Java passed.
		/// </summary>
		static void n_SetHeaderTextAppearance_I (IntPtr jnienv, IntPtr native__this, int resourceId)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetHeaderTextAppearance (resourceId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setHeaderTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setHeaderTextAppearance", "(I)V", "GetSetHeaderTextAppearance_IHandler")]
		public virtual unsafe void SetHeaderTextAppearance (int resourceId)
		{
			// Style resource ID for the header, passed unchecked.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (resourceId);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHeaderTextAppearance.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setOnDateChangedListener. The DateChanged event below also registers
		/// its implementor through this method.
		/// </summary>
		static Delegate cb_setOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_Handler ()
		{
			if (cb_setOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_ == null)
				cb_setOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_);
			return cb_setOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_;
		}

		/// <summary>
		/// native_listener is an OnDateSelectedListener reference, or null to clear.
		/// </summary>
		static void n_SetOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the listener interface without taking ownership.
			var listener = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnDateSelectedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual setter.
			__this.SetOnDateChangedListener (listener!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnDateChangedListener' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.OnDateSelectedListener']]"
		[Register ("setOnDateChangedListener", "(Lcom/prolificinteractive/materialcalendarview/OnDateSelectedListener;)V", "GetSetOnDateChangedListener_Lcom_prolificinteractive_materialcalendarview_OnDateSelectedListener_Handler")]
		public virtual unsafe void SetOnDateChangedListener (global::MaterialCalendarLibrary.IOnDateSelectedListener? listener)
		{
			// Direct calls here and DateChanged subscriptions go through this one method, so a
			// direct call also changes what the event's handlers are attached to.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as a null reference. DateChanged's remove path uses this
				// to detach its implementor.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Signature (L...OnDateSelectedListener;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnDateChangedListener.(Lcom/prolificinteractive/materialcalendarview/OnDateSelectedListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper alive for the call.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Callback cache for setOnMonthChangedListener, the setter the MonthChanged event uses.
		/// </summary>
		static Delegate cb_setOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_Handler ()
		{
			if (cb_setOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_ == null)
				cb_setOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_);
			return cb_setOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_;
		}

		/// <summary>
		/// native_listener may be null.
		/// </summary>
		static void n_SetOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the listener without taking ownership.
			var listener = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnMonthChangedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual setter.
			__this.SetOnMonthChangedListener (listener!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnMonthChangedListener' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.OnMonthChangedListener']]"
		[Register ("setOnMonthChangedListener", "(Lcom/prolificinteractive/materialcalendarview/OnMonthChangedListener;)V", "GetSetOnMonthChangedListener_Lcom_prolificinteractive_materialcalendarview_OnMonthChangedListener_Handler")]
		public virtual unsafe void SetOnMonthChangedListener (global::MaterialCalendarLibrary.IOnMonthChangedListener? listener)
		{
			// Shared with MonthChanged: calling it directly affects the event's implementor too.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference, which MonthChanged's remove path relies on.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Signature (L...OnMonthChangedListener;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnMonthChangedListener.(Lcom/prolificinteractive/materialcalendarview/OnMonthChangedListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper alive.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Callback cache for setOnRangeSelectedListener, used by the RangeSelected event.
		/// </summary>
		static Delegate cb_setOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_Handler ()
		{
			if (cb_setOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_ == null)
				cb_setOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_);
			return cb_setOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_;
		}

		/// <summary>
		/// native_listener may be null.
		/// </summary>
		static void n_SetOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the listener without taking ownership.
			var listener = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnRangeSelectedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual setter.
			__this.SetOnRangeSelectedListener (listener!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnRangeSelectedListener' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.OnRangeSelectedListener']]"
		[Register ("setOnRangeSelectedListener", "(Lcom/prolificinteractive/materialcalendarview/OnRangeSelectedListener;)V", "GetSetOnRangeSelectedListener_Lcom_prolificinteractive_materialcalendarview_OnRangeSelectedListener_Handler")]
		public virtual unsafe void SetOnRangeSelectedListener (global::MaterialCalendarLibrary.IOnRangeSelectedListener? listener)
		{
			// Shared with RangeSelected: a direct call and event subscriptions go through the same
			// setter.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Signature (L...OnRangeSelectedListener;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnRangeSelectedListener.(Lcom/prolificinteractive/materialcalendarview/OnRangeSelectedListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper alive.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Callback cache for setOnTitleClickListener. It takes a standard Android
		/// View.OnClickListener, and no event wraps it in this class.
		/// </summary>
		static Delegate cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetOnTitleClickListener_Landroid_view_View_OnClickListener_Handler ()
		{
			if (cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_ == null)
				cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnTitleClickListener_Landroid_view_View_OnClickListener_);
			return cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_;
		}

		/// <summary>
		/// native_listener is a View.OnClickListener reference.
		/// </summary>
		static void n_SetOnTitleClickListener_Landroid_view_View_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps it as Android.Views.View.IOnClickListener without taking ownership.
			var listener = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnClickListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual setter.
			__this.SetOnTitleClickListener (listener!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnTitleClickListener' and count(parameter)=1 and parameter[1][@type='android.view.View.OnClickListener']]"
		[Register ("setOnTitleClickListener", "(Landroid/view/View$OnClickListener;)V", "GetSetOnTitleClickListener_Landroid_view_View_OnClickListener_Handler")]
		public virtual unsafe void SetOnTitleClickListener (global::Android.Views.View.IOnClickListener? listener)
		{
			// Sets the title click listener on the Java view.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The $ in View$OnClickListener is the JNI spelling of the nested interface.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOnTitleClickListener.(Landroid/view/View$OnClickListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper alive.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Calendar form of setSelectedDate. The CalendarDay form
		/// is the SelectedDate property setter.
		/// </summary>
		static Delegate cb_setSelectedDate_Ljava_util_Calendar_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetSelectedDate_Ljava_util_Calendar_Handler ()
		{
			if (cb_setSelectedDate_Ljava_util_Calendar_ == null)
				cb_setSelectedDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedDate_Ljava_util_Calendar_);
			return cb_setSelectedDate_Ljava_util_Calendar_;
		}

		/// <summary>
		/// native_calendar is a java.util.Calendar reference.
		/// </summary>
		static void n_SetSelectedDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Calendar without taking ownership.
			var calendar = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_calendar, JniHandleOwnership.DoNotTransfer);
			// Dispatches by static type to the Calendar overload.
			__this.SetSelectedDate (calendar!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setSelectedDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[Register ("setSelectedDate", "(Ljava/util/Calendar;)V", "GetSetSelectedDate_Ljava_util_Calendar_Handler")]
		public virtual unsafe void SetSelectedDate (global::Java.Util.Calendar? calendar)
		{
			// Calendar form of selecting a single date.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
				// Signature (Ljava/util/Calendar;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedDate.(Ljava/util/Calendar;)V", this, __args);
			} finally {
				// Keeps the calendar wrapper alive.
				global::System.GC.KeepAlive (calendar);
			}
		}

		/// <summary>
		/// Callback cache for the java.util.Date form of setSelectedDate.
		/// </summary>
		static Delegate cb_setSelectedDate_Ljava_util_Date_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetSelectedDate_Ljava_util_Date_Handler ()
		{
			if (cb_setSelectedDate_Ljava_util_Date_ == null)
				cb_setSelectedDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedDate_Ljava_util_Date_);
			return cb_setSelectedDate_Ljava_util_Date_;
		}

		/// <summary>
		/// native_date is a java.util.Date reference.
		/// </summary>
		static void n_SetSelectedDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Date without taking ownership.
			var date = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_date, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the Date overload.
			__this.SetSelectedDate (date!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setSelectedDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
		[Register ("setSelectedDate", "(Ljava/util/Date;)V", "GetSetSelectedDate_Ljava_util_Date_Handler")]
		public virtual unsafe void SetSelectedDate (global::Java.Util.Date? date)
		{
			// Date form of selecting a single date.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
				// Signature (Ljava/util/Date;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedDate.(Ljava/util/Date;)V", this, __args);
			} finally {
				// Keeps the date wrapper alive.
				global::System.GC.KeepAlive (date);
			}
		}

		/// <summary>
		/// Callback cache for setTileHeightDp, the dp counterpart of the TileHeight property.
		/// </summary>
		static Delegate cb_setTileHeightDp_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetTileHeightDp_IHandler ()
		{
			if (cb_setTileHeightDp_I == null)
				cb_setTileHeightDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileHeightDp_I);
			return cb_setTileHeightDp_I;
		}

		/// <summary>
		/// tileHeightDp is the int Java passed.
		/// </summary>
		static void n_SetTileHeightDp_I (IntPtr jnienv, IntPtr native__this, int tileHeightDp)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetTileHeightDp (tileHeightDp);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileHeightDp' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTileHeightDp", "(I)V", "GetSetTileHeightDp_IHandler")]
		public virtual unsafe void SetTileHeightDp (int tileHeightDp)
		{
			// Takes dp rather than the unconverted value the TileHeight setter passes. Any
			// conversion happens in Java, not here.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (tileHeightDp);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileHeightDp.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setTileSizeDp.
		/// </summary>
		static Delegate cb_setTileSizeDp_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetTileSizeDp_IHandler ()
		{
			if (cb_setTileSizeDp_I == null)
				cb_setTileSizeDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileSizeDp_I);
			return cb_setTileSizeDp_I;
		}

		/// <summary>
		/// tileSizeDp is the int Java passed.
		/// </summary>
		static void n_SetTileSizeDp_I (IntPtr jnienv, IntPtr native__this, int tileSizeDp)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetTileSizeDp (tileSizeDp);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileSizeDp' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTileSizeDp", "(I)V", "GetSetTileSizeDp_IHandler")]
		public virtual unsafe void SetTileSizeDp (int tileSizeDp)
		{
			// dp form of the TileSize setter; the int goes to Java as given.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (tileSizeDp);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileSizeDp.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setTileWidthDp.
		/// </summary>
		static Delegate cb_setTileWidthDp_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetTileWidthDp_IHandler ()
		{
			if (cb_setTileWidthDp_I == null)
				cb_setTileWidthDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileWidthDp_I);
			return cb_setTileWidthDp_I;
		}

		/// <summary>
		/// tileWidthDp is the int Java passed.
		/// </summary>
		static void n_SetTileWidthDp_I (IntPtr jnienv, IntPtr native__this, int tileWidthDp)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetTileWidthDp (tileWidthDp);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileWidthDp' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTileWidthDp", "(I)V", "GetSetTileWidthDp_IHandler")]
		public virtual unsafe void SetTileWidthDp (int tileWidthDp)
		{
			// dp form of the TileWidth setter.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (tileWidthDp);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTileWidthDp.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setTitleFormatter.
		/// </summary>
		static Delegate cb_setTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_Handler ()
		{
			if (cb_setTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_ == null)
				cb_setTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_);
			return cb_setTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_;
		}

		/// <summary>
		/// native_titleFormatter may be null.
		/// </summary>
		static void n_SetTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_titleFormatter)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets a managed ITitleFormatter for the Java object without taking ownership.
			var titleFormatter = global::Java.Lang.Object.GetObject<global::Com.Prolificinteractive.Materialcalendarview.Format.ITitleFormatter> (native_titleFormatter, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetTitleFormatter (titleFormatter!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleFormatter' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.format.TitleFormatter']]"
		[Register ("setTitleFormatter", "(Lcom/prolificinteractive/materialcalendarview/format/TitleFormatter;)V", "GetSetTitleFormatter_Lcom_prolificinteractive_materialcalendarview_format_TitleFormatter_Handler")]
		public virtual unsafe void SetTitleFormatter (global::Com.Prolificinteractive.Materialcalendarview.Format.ITitleFormatter? titleFormatter)
		{
			// Installs a title formatter. As with the day formatter, a managed implementation must
			// be a Java.Lang.Object.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((titleFormatter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) titleFormatter).Handle);
				// Signature (L.../format/TitleFormatter;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTitleFormatter.(Lcom/prolificinteractive/materialcalendarview/format/TitleFormatter;)V", this, __args);
			} finally {
				// Keeps the formatter wrapper alive.
				global::System.GC.KeepAlive (titleFormatter);
			}
		}

		/// <summary>
		/// Callback cache for the resource-ID form of setTitleMonths. The array forms follow.
		/// </summary>
		static Delegate cb_setTitleMonths_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetTitleMonths_IHandler ()
		{
			if (cb_setTitleMonths_I == null)
				cb_setTitleMonths_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleMonths_I);
			return cb_setTitleMonths_I;
		}

		/// <summary>
		/// arrayRes is an Android array resource ID as a raw int.
		/// </summary>
		static void n_SetTitleMonths_I (IntPtr jnienv, IntPtr native__this, int arrayRes)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the int overload.
			__this.SetTitleMonths (arrayRes);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleMonths' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTitleMonths", "(I)V", "GetSetTitleMonths_IHandler")]
		public virtual unsafe void SetTitleMonths (int arrayRes)
		{
			// Passes the array resource ID unchecked.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (arrayRes);
				// Signature (I)V, the int overload of setTitleMonths.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTitleMonths.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the CharSequence array form of setTitleMonths.
		/// </summary>
		static Delegate cb_setTitleMonths_arrayLjava_lang_CharSequence_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler ()
		{
			if (cb_setTitleMonths_arrayLjava_lang_CharSequence_ == null)
				cb_setTitleMonths_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleMonths_arrayLjava_lang_CharSequence_);
			return cb_setTitleMonths_arrayLjava_lang_CharSequence_;
		}

		/// <summary>
		/// native_monthLabels is a Java CharSequence array.
		/// </summary>
		static void n_SetTitleMonths_arrayLjava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_monthLabels)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a new managed ICharSequence array, or null for a null
			// reference.
			global::Java.Lang.ICharSequence[]? monthLabels = (global::Java.Lang.ICharSequence[]?) JNIEnv.GetArray (native_monthLabels, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.ICharSequence));
			// Calls the virtual array overload; null passes through.
			__this.SetTitleMonths (monthLabels!);
			// Writes back any labels the override replaced, so the Java caller sees them.
			if (monthLabels != null)
				JNIEnv.CopyArray (monthLabels, native_monthLabels);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleMonths' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence[]']]"
		[Register ("setTitleMonths", "([Ljava/lang/CharSequence;)V", "GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler")]
		public virtual unsafe void SetTitleMonths (global::Java.Lang.ICharSequence[]? monthLabels)
		{
			// Builds a Java array of the labels' handles; a null array gives a zero handle.
			IntPtr native_monthLabels = JNIEnv.NewArray (monthLabels);
			try {
				// One slot holding the array reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_monthLabels);
				// Signature ([Ljava/lang/CharSequence;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTitleMonths.([Ljava/lang/CharSequence;)V", this, __args);
			} finally {
				// Copy-back and freeing only apply when an array was made, that is, for non-null
				// input.
				if (monthLabels != null) {
					// Copies back any elements Java changed.
					JNIEnv.CopyArray (native_monthLabels, monthLabels);
					// Frees the array's local reference.
					JNIEnv.DeleteLocalRef (native_monthLabels);
				}
				// Keeps the label wrappers alive through the call and copy-back.
				global::System.GC.KeepAlive (monthLabels);
			}
		}

		/// <summary>
		/// String array convenience. Each string is wrapped as a Java String for the call, and the
		/// wrappers are disposed right after.
		/// </summary>
		public void SetTitleMonths (string[]? monthLabels)
		{
			// A null input gives null.
			var native_monthLabels = global::Android.Runtime.CharSequence.ArrayFromStringArray (monthLabels);
			// Goes through the virtual array overload.
			SetTitleMonths (native_monthLabels);
			if (native_monthLabels != null) {
				// Disposes each wrapper to release its Java reference now rather than at
				// finalization.
				foreach (var native_val in native_monthLabels) {
					// Null entries have no wrapper to dispose.
					if (native_val == null)
						continue;
					// Releases this label's Java String.
					native_val.Dispose ();
				}
			}
		}

		/// <summary>
		/// Callback cache for setWeekDayFormatter.
		/// </summary>
		static Delegate cb_setWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_Handler ()
		{
			if (cb_setWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_ == null)
				cb_setWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_);
			return cb_setWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_;
		}

		/// <summary>
		/// native_formatter may be null.
		/// </summary>
		static void n_SetWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_formatter)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Gets a managed IWeekDayFormatter for the Java object, without taking ownership.
			var formatter = global::Java.Lang.Object.GetObject<global::Com.Prolificinteractive.Materialcalendarview.Format.IWeekDayFormatter> (native_formatter, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method.
			__this.SetWeekDayFormatter (formatter!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayFormatter' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.format.WeekDayFormatter']]"
		[Register ("setWeekDayFormatter", "(Lcom/prolificinteractive/materialcalendarview/format/WeekDayFormatter;)V", "GetSetWeekDayFormatter_Lcom_prolificinteractive_materialcalendarview_format_WeekDayFormatter_Handler")]
		public virtual unsafe void SetWeekDayFormatter (global::Com.Prolificinteractive.Materialcalendarview.Format.IWeekDayFormatter? formatter)
		{
			// Installs the week-day formatter. The same Java.Lang.Object rule applies to managed
			// implementations.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a null reference.
				__args [0] = new JniArgumentValue ((formatter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) formatter).Handle);
				// Signature (L.../format/WeekDayFormatter;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWeekDayFormatter.(Lcom/prolificinteractive/materialcalendarview/format/WeekDayFormatter;)V", this, __args);
			} finally {
				// Keeps the formatter wrapper alive.
				global::System.GC.KeepAlive (formatter);
			}
		}

		/// <summary>
		/// Callback cache for the resource-ID form of setWeekDayLabels.
		/// </summary>
		static Delegate cb_setWeekDayLabels_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetWeekDayLabels_IHandler ()
		{
			if (cb_setWeekDayLabels_I == null)
				cb_setWeekDayLabels_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWeekDayLabels_I);
			return cb_setWeekDayLabels_I;
		}

		/// <summary>
		/// arrayRes is a raw array resource ID.
		/// </summary>
		static void n_SetWeekDayLabels_I (IntPtr jnienv, IntPtr native__this, int arrayRes)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the int overload.
			__this.SetWeekDayLabels (arrayRes);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayLabels' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setWeekDayLabels", "(I)V", "GetSetWeekDayLabels_IHandler")]
		public virtual unsafe void SetWeekDayLabels (int arrayRes)
		{
			// Passes the array resource ID unchecked.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (arrayRes);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWeekDayLabels.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the CharSequence array form of setWeekDayLabels.
		/// </summary>
		static Delegate cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by this overload's Register attribute.
		/// </summary>
		static Delegate GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler ()
		{
			if (cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ == null)
				cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWeekDayLabels_arrayLjava_lang_CharSequence_);
			return cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;
		}

		/// <summary>
		/// native_weekDayLabels is a Java CharSequence array.
		/// </summary>
		static void n_SetWeekDayLabels_arrayLjava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_weekDayLabels)
		{
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a new managed array, or null.
			global::Java.Lang.ICharSequence[]? weekDayLabels = (global::Java.Lang.ICharSequence[]?) JNIEnv.GetArray (native_weekDayLabels, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.ICharSequence));
			// Calls the virtual array overload.
			__this.SetWeekDayLabels (weekDayLabels!);
			// Writes back replaced elements so Java sees them.
			if (weekDayLabels != null)
				JNIEnv.CopyArray (weekDayLabels, native_weekDayLabels);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayLabels' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence[]']]"
		[Register ("setWeekDayLabels", "([Ljava/lang/CharSequence;)V", "GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler")]
		public virtual unsafe void SetWeekDayLabels (global::Java.Lang.ICharSequence[]? weekDayLabels)
		{
			// Java array built from the labels; null input gives a zero handle.
			IntPtr native_weekDayLabels = JNIEnv.NewArray (weekDayLabels);
			try {
				// One slot holding the array reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_weekDayLabels);
				// Signature ([Ljava/lang/CharSequence;)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWeekDayLabels.([Ljava/lang/CharSequence;)V", this, __args);
			} finally {
				// Only non-null input created an array to copy back and free.
				if (weekDayLabels != null) {
					// Copies back any elements Java changed.
					JNIEnv.CopyArray (native_weekDayLabels, weekDayLabels);
					// Frees the array's local reference.
					JNIEnv.DeleteLocalRef (native_weekDayLabels);
				}
				// Keeps the labels alive through the call and copy-back.
				global::System.GC.KeepAlive (weekDayLabels);
			}
		}

		/// <summary>
		/// String array convenience, with per-call Java String wrappers disposed afterwards.
		/// </summary>
		public void SetWeekDayLabels (string[]? weekDayLabels)
		{
			// Null input gives null.
			var native_weekDayLabels = global::Android.Runtime.CharSequence.ArrayFromStringArray (weekDayLabels);
			// Routes through the virtual array overload.
			SetWeekDayLabels (native_weekDayLabels);
			if (native_weekDayLabels != null) {
				// Releases each wrapper's Java reference now.
				foreach (var native_val in native_weekDayLabels) {
					// Skips null entries, which have no wrapper.
					if (native_val == null)
						continue;
					// Disposes this label's Java String.
					native_val.Dispose ();
				}
			}
		}

		/// <summary>
		/// Callback cache for setWeekDayTextAppearance.
		/// </summary>
		static Delegate cb_setWeekDayTextAppearance_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the method's Register attribute.
		/// </summary>
		static Delegate GetSetWeekDayTextAppearance_IHandler ()
		{
			if (cb_setWeekDayTextAppearance_I == null)
				cb_setWeekDayTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWeekDayTextAppearance_I);
			return cb_setWeekDayTextAppearance_I;
		}

		/// <summary>
		/// resourceId is the raw int Java passed.
		/// </summary>
		static void n_SetWeekDayTextAppearance_I (IntPtr jnienv, IntPtr native__this, int resourceId)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the virtual method.
			__this.SetWeekDayTextAppearance (resourceId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setWeekDayTextAppearance", "(I)V", "GetSetWeekDayTextAppearance_IHandler")]
		public virtual unsafe void SetWeekDayTextAppearance (int resourceId)
		{
			// Style resource ID for week-day labels, passed unchecked.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One int slot.
				__args [0] = new JniArgumentValue (resourceId);
				// Signature (I)V.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWeekDayTextAppearance.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='showDecoratedDisabled' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("showDecoratedDisabled", "(I)Z", "")]
		public static unsafe bool ShowDecoratedDisabled (int showOtherDates)
		{
			// Static Java method. There is no callback or handler because statics cannot be
			// overridden, which is why the Register attribute's third argument is empty.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int, typically a ShowOtherDates value given the parameter name, goes in the
				// single slot.
				__args [0] = new JniArgumentValue (showOtherDates);
				 // StaticMethods calls it on the Java class, with no instance, and returns the
				 // boolean.
				 var __rm = _members.StaticMethods.InvokeBooleanMethod ("showDecoratedDisabled.(I)Z", __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='showOtherMonths' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("showOtherMonths", "(I)Z", "")]
		public static unsafe bool ShowOtherMonths (int showOtherDates)
		{
			// Another static int-to-boolean helper taking the same kind of argument, called on the
			// class.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showOtherDates);
				 // Key "showOtherMonths.(I)Z": int in, boolean out.
				 var __rm = _members.StaticMethods.InvokeBooleanMethod ("showOtherMonths.(I)Z", __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='showOutOfRange' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("showOutOfRange", "(I)Z", "")]
		public static unsafe bool ShowOutOfRange (int showOtherDates)
		{
			// Third static helper of the same shape.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showOtherDates);
				 // Key "showOutOfRange.(I)Z", called on the class with no instance.
				 var __rm = _members.StaticMethods.InvokeBooleanMethod ("showOutOfRange.(I)Z", __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// This is the cached delegate for the Java state() callback. The managed method is named
		/// CurrentState.
		/// </summary>
		static Delegate cb_state;
#pragma warning disable 0169
		/// <summary>
		/// The handler name must match the third Register argument on CurrentState exactly.
		/// </summary>
		static Delegate GetCurrentStateHandler ()
		{
			// Built on first request and reused, like every other callback in this class.
			if (cb_state == null)
				cb_state = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CurrentState);
			return cb_state;
		}

		/// <summary>
		/// Java calls to state() on a managed subclass that overrides CurrentState arrive here.
		/// </summary>
		static IntPtr n_CurrentState (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed view.
			var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's State as a new local reference; null maps to a null
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.CurrentState ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='state' and count(parameter)=0]"
		[Register ("state", "()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$State;", "GetCurrentStateHandler")]
		public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.State CurrentState ()
		{
			// Reads the view's current State from Java. State.Edit turns it into a builder.
			try {
				 // Signature ()L...MaterialCalendarView$State;, the nested Java class.
				 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("state.()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$State;", this, null);
				// Wraps the State and releases the local reference, using the nested State type
				// declared below.
				return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.State> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Weak reference to the listener implementor that passes Java callbacks on to DateChanged
		/// handlers. It is weak so this view does not by itself keep the implementor alive; if the
		/// target is gone, the next subscription builds a new one.
		/// </summary>
		WeakReference? weak_implementor_SetOnDateChangedListener;

		public event EventHandler<global::MaterialCalendarLibrary.DateSelectedEventArgs>? DateChanged {
			// On the first subscription, or once the weak target is gone, EventHelper creates an
			// implementor with the factory below, registers it through SetOnDateChangedListener
			// and stores it weakly. Each subscription then adds value to the implementor's
			// Handler.
			add {
				EventHelper.AddEventHandler<global::MaterialCalendarLibrary.IOnDateSelectedListener, global::MaterialCalendarLibrary.IOnDateSelectedListenerImplementor> (
						ref weak_implementor_SetOnDateChangedListener,
						__CreateIOnDateSelectedListenerImplementor,
						SetOnDateChangedListener,
						__h => __h.Handler += value);
			}
			// Removes value from the implementor's Handler. Once __IsEmpty reports no handlers
			// left, the listener is cleared with SetOnDateChangedListener(null), so Java stops
			// calling into an implementor with nothing to raise.
			remove {
				EventHelper.RemoveEventHandler<global::MaterialCalendarLibrary.IOnDateSelectedListener, global::MaterialCalendarLibrary.IOnDateSelectedListenerImplementor> (
						ref weak_implementor_SetOnDateChangedListener,
						global::MaterialCalendarLibrary.IOnDateSelectedListenerImplementor.__IsEmpty,
						__v => SetOnDateChangedListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory EventHelper calls when it needs a new implementor. It hands this view to the
		/// implementor's constructor.
		/// </summary>
		IOnDateSelectedListenerImplementor __CreateIOnDateSelectedListenerImplementor ()
		{
			return new IOnDateSelectedListenerImplementor (this);
		}

		/// <summary>
		/// Weak slot for the MonthChanged implementor, kept separately so each event has its own
		/// listener.
		/// </summary>
		WeakReference? weak_implementor_SetOnMonthChangedListener;

		public event EventHandler<global::MaterialCalendarLibrary.MonthChangedEventArgs>? MonthChanged {
			// Same add flow as DateChanged, through SetOnMonthChangedListener.
			add {
				EventHelper.AddEventHandler<global::MaterialCalendarLibrary.IOnMonthChangedListener, global::MaterialCalendarLibrary.IOnMonthChangedListenerImplementor> (
						ref weak_implementor_SetOnMonthChangedListener,
						__CreateIOnMonthChangedListenerImplementor,
						SetOnMonthChangedListener,
						__h => __h.Handler += value);
			}
			// Same remove flow: once the last handler goes, the Java listener is set to null.
			remove {
				EventHelper.RemoveEventHandler<global::MaterialCalendarLibrary.IOnMonthChangedListener, global::MaterialCalendarLibrary.IOnMonthChangedListenerImplementor> (
						ref weak_implementor_SetOnMonthChangedListener,
						global::MaterialCalendarLibrary.IOnMonthChangedListenerImplementor.__IsEmpty,
						__v => SetOnMonthChangedListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory for the month listener implementor, given this view.
		/// </summary>
		IOnMonthChangedListenerImplementor __CreateIOnMonthChangedListenerImplementor ()
		{
			return new IOnMonthChangedListenerImplementor (this);
		}

		/// <summary>
		/// Weak slot for the RangeSelected implementor.
		/// </summary>
		WeakReference? weak_implementor_SetOnRangeSelectedListener;

		public event EventHandler<global::MaterialCalendarLibrary.RangeSelectedEventArgs>? RangeSelected {
			// Same add flow, through SetOnRangeSelectedListener.
			add {
				EventHelper.AddEventHandler<global::MaterialCalendarLibrary.IOnRangeSelectedListener, global::MaterialCalendarLibrary.IOnRangeSelectedListenerImplementor> (
						ref weak_implementor_SetOnRangeSelectedListener,
						__CreateIOnRangeSelectedListenerImplementor,
						SetOnRangeSelectedListener,
						__h => __h.Handler += value);
			}
			// Same remove flow, clearing the range listener when no handlers remain.
			remove {
				EventHelper.RemoveEventHandler<global::MaterialCalendarLibrary.IOnRangeSelectedListener, global::MaterialCalendarLibrary.IOnRangeSelectedListenerImplementor> (
						ref weak_implementor_SetOnRangeSelectedListener,
						global::MaterialCalendarLibrary.IOnRangeSelectedListenerImplementor.__IsEmpty,
						__v => SetOnRangeSelectedListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory for the range listener implementor, given this view.
		/// </summary>
		IOnRangeSelectedListenerImplementor __CreateIOnRangeSelectedListenerImplementor ()
		{
			return new IOnRangeSelectedListenerImplementor (this);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$State']"
		[Register ("com/prolificinteractive/materialcalendarview/MaterialCalendarView$State", DoNotGenerateAcw=true)]
		public class State : global::Java.Lang.Object {
			/// <summary>
			/// State's own cache, keyed to the nested Java class. It hides the outer _members so
			/// State's calls resolve against its own class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/MaterialCalendarView$State", typeof (State));

			/// <summary>
			/// JNI handle of the nested State class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Reports State's member cache to the runtime; hidden from debugger and editor views.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Boundary class for State's virtual or non-virtual call choice.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Boundary managed type for the same choice.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// State's only constructor wraps an existing Java reference, so C# code obtains State
			/// objects from Java, as CurrentState does.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
			protected State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Callback cache for State.edit.
			/// </summary>
			static Delegate cb_edit;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by Edit's Register attribute.
			/// </summary>
			static Delegate GetEditHandler ()
			{
				if (cb_edit == null)
					cb_edit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Edit);
				return cb_edit;
			}

			/// <summary>
			/// Entry for Java calls to an overridden Edit on a managed State subclass.
			/// </summary>
			static IntPtr n_Edit (IntPtr jnienv, IntPtr native__this)
			{
				// Resolves the managed State; the reference stays with the caller.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.State> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.Edit ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$State']/method[@name='edit' and count(parameter)=0]"
			[Register ("edit", "()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetEditHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder Edit ()
			{
				// Gets a StateBuilder from this State. Changes made through it are applied with
				// StateBuilder.Commit.
				try {
					 // Signature ()L...MaterialCalendarView$StateBuilder;.
					 var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("edit.()Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, null);
					// Wraps the builder and releases the local reference.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']"
		[Register ("com/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder", DoNotGenerateAcw=true)]
		public class StateBuilder : global::Java.Lang.Object {
			/// <summary>
			/// StateBuilder's own member cache, for the nested Java builder class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder", typeof (StateBuilder));

			/// <summary>
			/// JNI handle of the nested StateBuilder class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Reports the builder's member cache to the runtime.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Boundary class for the builder's call dispatch.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Boundary managed type for the same decision.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder, as NewState and Edit return.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
			protected StateBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/constructor[@name='MaterialCalendarView.StateBuilder' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.MaterialCalendarView']]"
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Implicit binding constructors are not used when trimming as the binding assembly is preserved.")]
			[Register (".ctor", "(Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView;)V", "")]
			public unsafe StateBuilder (global::MaterialCalendarLibrary.MaterialCalendarView __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Built from the declaring type's JNI name. For StateBuilder that is
				// MaterialCalendarView, giving "(L" + its JNI name + ";)V", the Java constructor
				// taking the outer view. It is computed before the Handle check, so it is built
				// even when unused.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// Skips creation when the runtime already attached a Java object to this peer.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// One slot for the outer view instance the Java builder constructor takes.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null view is sent as a null reference.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// Allocates the Java builder. The object cast only makes the GetType call
					// explicit; the result is still the runtime type.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Takes ownership of the new reference before the constructor runs, so
					// callbacks during construction can find this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the same id and argument.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the outer view wrapper alive until Java has its handle.
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Callback cache for commit.
			/// </summary>
			static Delegate cb_commit;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by Commit's Register attribute.
			/// </summary>
			static Delegate GetCommitHandler ()
			{
				if (cb_commit == null)
					cb_commit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Commit);
				return cb_commit;
			}

			/// <summary>
			/// Entry for Java calls to an overridden Commit.
			/// </summary>
			static void n_Commit (IntPtr jnienv, IntPtr native__this)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Runs the override.
				__this.Commit ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='commit' and count(parameter)=0]"
			[Register ("commit", "()V", "GetCommitHandler")]
			public virtual unsafe void Commit ()
			{
				// Applies the builder's settings on the Java side. The setters before it only
				// record values on the builder they are called on.
				try {
					// Parameterless void call, signature ()V.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("commit.()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for isCacheCalendarPositionEnabled. Despite the is prefix it takes a
			/// bool and returns a builder.
			/// </summary>
			static Delegate cb_isCacheCalendarPositionEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the method's Register attribute.
			/// </summary>
			static Delegate GetIsCacheCalendarPositionEnabled_ZHandler ()
			{
				if (cb_isCacheCalendarPositionEnabled_Z == null)
					cb_isCacheCalendarPositionEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_IsCacheCalendarPositionEnabled_Z);
				return cb_isCacheCalendarPositionEnabled_Z;
			}

			/// <summary>
			/// Entry for Java calls to an overridden builder method.
			/// </summary>
			static IntPtr n_IsCacheCalendarPositionEnabled_Z (IntPtr jnienv, IntPtr native__this, bool cacheCurrentPosition)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the builder from the override as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.IsCacheCalendarPositionEnabled (cacheCurrentPosition));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='isCacheCalendarPositionEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("isCacheCalendarPositionEnabled", "(Z)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetIsCacheCalendarPositionEnabled_ZHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder IsCacheCalendarPositionEnabled (bool cacheCurrentPosition)
			{
				// A chained builder call: it records the flag and returns a StateBuilder to
				// continue on.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// One boolean slot.
					__args [0] = new JniArgumentValue (cacheCurrentPosition);
					// Signature (Z)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("isCacheCalendarPositionEnabled.(Z)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder and releases the local reference.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for setCalendarDisplayMode, whose parameter is a CalendarMode object
			/// rather than an int.
			/// </summary>
			static Delegate cb_setCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the method's Register attribute.
			/// </summary>
			static Delegate GetSetCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_Handler ()
			{
				if (cb_setCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_ == null)
					cb_setCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_);
				return cb_setCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_;
			}

			/// <summary>
			/// native_mode is a CalendarMode reference.
			/// </summary>
			static IntPtr n_SetCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the mode object without taking ownership.
				var mode = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (native_mode, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual method; null passes through.
				var __ret = __this.SetCalendarDisplayMode (mode!);
				// Turns the returned builder into a new local reference for Java.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Hands that reference, or a zero handle, back to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setCalendarDisplayMode' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarMode']]"
			[Register ("setCalendarDisplayMode", "(Lcom/prolificinteractive/materialcalendarview/CalendarMode;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetCalendarDisplayMode_Lcom_prolificinteractive_materialcalendarview_CalendarMode_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetCalendarDisplayMode (global::MaterialCalendarLibrary.CalendarMode mode)
			{
				// Chained builder setter taking a CalendarMode object.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null mode becomes a null reference.
					__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
					// Signature (L...CalendarMode;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setCalendarDisplayMode.(Lcom/prolificinteractive/materialcalendarview/CalendarMode;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder for the next call in the chain.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the mode wrapper alive for the call.
					global::System.GC.KeepAlive (mode);
				}
			}

			/// <summary>
			/// Callback cache for setFirstDayOfWeek, the only setter in this class for the value
			/// FirstDayOfWeek reads.
			/// </summary>
			static Delegate cb_setFirstDayOfWeek_I;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the method's Register attribute.
			/// </summary>
			static Delegate GetSetFirstDayOfWeek_IHandler ()
			{
				if (cb_setFirstDayOfWeek_I == null)
					cb_setFirstDayOfWeek_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetFirstDayOfWeek_I);
				return cb_setFirstDayOfWeek_I;
			}

			/// <summary>
			/// day is the raw int Java passed.
			/// </summary>
			static IntPtr n_SetFirstDayOfWeek_I (IntPtr jnienv, IntPtr native__this, int day)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetFirstDayOfWeek (day));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setFirstDayOfWeek' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setFirstDayOfWeek", "(I)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetFirstDayOfWeek_IHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetFirstDayOfWeek (int day)
			{
				// Chained builder setter; the int goes unchecked.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// One int slot.
					__args [0] = new JniArgumentValue (day);
					// Signature (I)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setFirstDayOfWeek.(I)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for the CalendarDay form of setMaximumDate. The Calendar and Date
			/// forms follow.
			/// </summary>
			static Delegate cb_setMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
			{
				if (cb_setMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
					cb_setMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
				return cb_setMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
			}

			/// <summary>
			/// native_calendar is a CalendarDay reference despite its name.
			/// </summary>
			static IntPtr n_SetMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the CalendarDay without taking ownership.
				var calendar = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_calendar, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual overload; null passes through.
				var __ret = __this.SetMaximumDate (calendar!);
				// Converts the returned builder to a local reference.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java; a null builder becomes a zero handle.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
			[Register ("setMaximumDate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMaximumDate (global::MaterialCalendarLibrary.CalendarDay? calendar)
			{
				// Chained setter for the upper bound that the view's MaximumDate getter reads. The
				// return is nullable and may come back null.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null bound is sent as a null reference.
					__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
					// Signature (L...CalendarDay;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMaximumDate.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the bound's wrapper alive.
					global::System.GC.KeepAlive (calendar);
				}
			}

			/// <summary>
			/// Callback cache for the java.util.Calendar form of setMaximumDate.
			/// </summary>
			static Delegate cb_setMaximumDate_Ljava_util_Calendar_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMaximumDate_Ljava_util_Calendar_Handler ()
			{
				if (cb_setMaximumDate_Ljava_util_Calendar_ == null)
					cb_setMaximumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Ljava_util_Calendar_);
				return cb_setMaximumDate_Ljava_util_Calendar_;
			}

			/// <summary>
			/// native_calendar is a java.util.Calendar reference.
			/// </summary>
			static IntPtr n_SetMaximumDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Calendar without taking ownership.
				var calendar = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_calendar, JniHandleOwnership.DoNotTransfer);
				// Dispatches by static type to the Calendar overload.
				var __ret = __this.SetMaximumDate (calendar!);
				// Converts the returned builder to a local reference.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[Register ("setMaximumDate", "(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Calendar_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMaximumDate (global::Java.Util.Calendar? calendar)
			{
				// Calendar form of the upper-bound setter.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null becomes a null reference.
					__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
					// Signature (Ljava/util/Calendar;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMaximumDate.(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Calendar wrapper alive.
					global::System.GC.KeepAlive (calendar);
				}
			}

			/// <summary>
			/// Callback cache for the java.util.Date form of setMaximumDate.
			/// </summary>
			static Delegate cb_setMaximumDate_Ljava_util_Date_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMaximumDate_Ljava_util_Date_Handler ()
			{
				if (cb_setMaximumDate_Ljava_util_Date_ == null)
					cb_setMaximumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Ljava_util_Date_);
				return cb_setMaximumDate_Ljava_util_Date_;
			}

			/// <summary>
			/// native_date is a java.util.Date reference.
			/// </summary>
			static IntPtr n_SetMaximumDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Date without taking ownership.
				var date = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_date, JniHandleOwnership.DoNotTransfer);
				// Dispatches to the Date overload.
				var __ret = __this.SetMaximumDate (date!);
				// Converts the builder to a local reference.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
			[Register ("setMaximumDate", "(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Date_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMaximumDate (global::Java.Util.Date? date)
			{
				// Date form of the upper-bound setter.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null becomes a null reference.
					__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
					// Signature (Ljava/util/Date;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMaximumDate.(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Date wrapper alive.
					global::System.GC.KeepAlive (date);
				}
			}

			/// <summary>
			/// Callback cache for the CalendarDay form of setMinimumDate, the lower-bound
			/// counterpart.
			/// </summary>
			static Delegate cb_setMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler ()
			{
				if (cb_setMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ == null)
					cb_setMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_);
				return cb_setMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_;
			}

			/// <summary>
			/// native_calendar is a CalendarDay reference.
			/// </summary>
			static IntPtr n_SetMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the CalendarDay without taking ownership.
				var calendar = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_calendar, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual overload.
				var __ret = __this.SetMinimumDate (calendar!);
				// Converts the returned builder.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='com.prolificinteractive.materialcalendarview.CalendarDay']]"
			[Register ("setMinimumDate", "(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Lcom_prolificinteractive_materialcalendarview_CalendarDay_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMinimumDate (global::MaterialCalendarLibrary.CalendarDay? calendar)
			{
				// Chained setter for the lower bound the MinimumDate getter reads. Nothing here
				// checks it against the maximum.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null becomes a null reference.
					__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
					// Signature (L...CalendarDay;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMinimumDate.(Lcom/prolificinteractive/materialcalendarview/CalendarDay;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the bound's wrapper alive.
					global::System.GC.KeepAlive (calendar);
				}
			}

			/// <summary>
			/// Callback cache for the Calendar form of setMinimumDate.
			/// </summary>
			static Delegate cb_setMinimumDate_Ljava_util_Calendar_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMinimumDate_Ljava_util_Calendar_Handler ()
			{
				if (cb_setMinimumDate_Ljava_util_Calendar_ == null)
					cb_setMinimumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Ljava_util_Calendar_);
				return cb_setMinimumDate_Ljava_util_Calendar_;
			}

			/// <summary>
			/// native_calendar is a java.util.Calendar reference.
			/// </summary>
			static IntPtr n_SetMinimumDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_calendar)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Calendar.
				var calendar = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_calendar, JniHandleOwnership.DoNotTransfer);
				// Dispatches to the Calendar overload.
				var __ret = __this.SetMinimumDate (calendar!);
				// Converts the returned builder.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[Register ("setMinimumDate", "(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Calendar_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMinimumDate (global::Java.Util.Calendar? calendar)
			{
				// Calendar form of the lower-bound setter.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null becomes a null reference.
					__args [0] = new JniArgumentValue ((calendar == null) ? IntPtr.Zero : ((global::Java.Lang.Object) calendar).Handle);
					// Signature (Ljava/util/Calendar;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMinimumDate.(Ljava/util/Calendar;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Calendar wrapper alive.
					global::System.GC.KeepAlive (calendar);
				}
			}

			/// <summary>
			/// Callback cache for the Date form of setMinimumDate.
			/// </summary>
			static Delegate cb_setMinimumDate_Ljava_util_Date_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by this overload's Register attribute.
			/// </summary>
			static Delegate GetSetMinimumDate_Ljava_util_Date_Handler ()
			{
				if (cb_setMinimumDate_Ljava_util_Date_ == null)
					cb_setMinimumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Ljava_util_Date_);
				return cb_setMinimumDate_Ljava_util_Date_;
			}

			/// <summary>
			/// native_date is a java.util.Date reference.
			/// </summary>
			static IntPtr n_SetMinimumDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_date)
			{
				// Resolves the managed builder.
				var __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Date without taking ownership.
				var date = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_date, JniHandleOwnership.DoNotTransfer);
				// Dispatches to the Date overload.
				var __ret = __this.SetMinimumDate (date!);
				// Converts the returned builder.
				var __rsval = JNIEnv.ToLocalJniHandle (__ret);
				// Returned to Java.
				return __rsval;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.prolificinteractive.materialcalendarview']/class[@name='MaterialCalendarView$StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
			[Register ("setMinimumDate", "(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Date_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder? SetMinimumDate (global::Java.Util.Date? date)
			{
				// Date form of the lower-bound setter, and the last link in the builder's chain of
				// setters before Commit.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null becomes a null reference.
					__args [0] = new JniArgumentValue ((date == null) ? IntPtr.Zero : ((global::Java.Lang.Object) date).Handle);
					// Signature (Ljava/util/Date;)L...StateBuilder;.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setMinimumDate.(Ljava/util/Date;)Lcom/prolificinteractive/materialcalendarview/MaterialCalendarView$StateBuilder;", this, __args);
					// Wraps the returned builder.
					return Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the Date wrapper alive until Java returns.
					global::System.GC.KeepAlive (date);
				}
			}

		}
	}
}
