/*
 * Wraps a Java object of class showcaseview/ShowcaseConfig so C# code can read and change its
 * settings through JNI. Each property accessor looks up its Java method ID once, caches it in a
 * static field, and then calls that method on this instance's Handle. When the runtime type is a
 * C# subclass, the accessor calls the Java implementation nonvirtually, so a C# override that
 * calls base reaches Java instead of dispatching back to itself. The n_ methods and their
 * Get…Handler factories handle the other direction: Java calls to overridable getters and setters
 * arrive there and are forwarded to the C# property. Every lookup goes through class_ref, which
 * resolves the Java class once and shares it.
 */
using System;
using Android.Runtime;

namespace Showcaseview
{
	// Metadata.xml XPath class reference: path="/api/package[@name='showcaseview']/class[@name='ShowcaseConfig']"
	[global::Android.Runtime.Register("showcaseview/ShowcaseConfig", DoNotGenerateAcw=true)]
	public class ShowcaseConfig : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI field ID for the static Java field DEFAULT_SHAPE. It is zero until
		/// DefaultShape is first read.
		/// </summary>
		static IntPtr DEFAULT_SHAPE_jfieldId;

		[Register ("DEFAULT_SHAPE")]
		public static global::Showcaseview.Shape.IShape DefaultShape {
			get {
				// The field ID is resolved on first access only. The descriptor
				// "Lshowcaseview/shape/Shape;" must match the Java field's declared type exactly,
				// or the lookup fails.
				if (DEFAULT_SHAPE_jfieldId == IntPtr.Zero)
					DEFAULT_SHAPE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_SHAPE", "Lshowcaseview/shape/Shape;");
				// The static field is read on every access, not cached, so a change made on the
				// Java side shows up here. TransferLocalRef hands the local reference from
				// GetStaticObjectField to the returned wrapper, which then owns it.
				return global::Java.Lang.Object.GetObject<global::Showcaseview.Shape.IShape> (JNIEnv.GetStaticObjectField (class_ref, DEFAULT_SHAPE_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the resolved Java class reference for class_ref. `new` hides the inherited member
		/// of the same name, so this class keeps its own cache.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Shared by every method-ID and field-ID lookup in this class, so the Java class must be
		/// loadable before any member can be used.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// FindClass fills java_class_handle through the ref parameter on the first call
				// and returns the cached value on later calls.
				return JNIEnv.FindClass ("showcaseview/ShowcaseConfig", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this is the class the accessors compare against. For a C#
		/// subclass, members are invoked nonvirtually on this class's Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Accessors compare GetType() with this value. Only an instance of exactly ShowcaseConfig
		/// uses ordinary virtual Java dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ShowcaseConfig); }
		}


		/// <summary>
		/// Used when wrapping a Java object that already exists. No new Java instance is created,
		/// and transfer decides whether the wrapper takes ownership of javaReference.
		/// </summary>
		protected ShowcaseConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached method ID of the Java no-argument constructor "&lt;init&gt;" with signature
		/// "()V". It is used only when the exact type is ShowcaseConfig.
		/// </summary>
		static IntPtr id_ctor;
		[Register (".ctor", "()V", "")]
		public ShowcaseConfig ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, a Java peer exists and creating another one would
			// leave two Java objects for one wrapper, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// For a C# subclass, the Java instance is created from the subclass's own registered
			// Java type with the "()V" signature. This gives the Java object the subclass's class,
			// so Java calls to overridden members can reach the C# overrides.
			if (GetType () != typeof (ShowcaseConfig)) {
				// The handle is attached between allocating the object and running its
				// constructor. This lets callbacks made during Java construction find this managed
				// peer.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Plain ShowcaseConfig path. The constructor ID is resolved once, then the object is
			// allocated, bound and constructed in the same two-step order as the subclass branch.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Caches the marshaling delegate so Java-to-C# calls for getContentTextColor reuse one
		/// delegate instead of building a new one each time.
		/// </summary>
		static Delegate cb_getContentTextColor;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the ContentTextColor getter. The runtime calls it to
		/// get the native entry point used when Java invokes getContentTextColor on an instance
		/// with a C# override.
		/// </summary>
		static Delegate GetGetContentTextColorHandler ()
		{
			if (cb_getContentTextColor == null)
				cb_getContentTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetContentTextColor);
			return cb_getContentTextColor;
		}

		/// <summary>
		/// Called from Java with the JNI environment and the Java `this`. DoNotTransfer is used
		/// because that reference belongs to the calling JNI frame, not to the wrapper it is looked
		/// up through.
		/// </summary>
		static int n_GetContentTextColor (IntPtr jnienv, IntPtr native__this)
		{
			// GetObject finds the existing managed peer for the Java object, so the virtual
			// ContentTextColor property runs any C# override.
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ContentTextColor;
		}
#pragma warning restore 0169

		static Delegate cb_setContentTextColor_I;
#pragma warning disable 0169
		static Delegate GetSetContentTextColor_IHandler ()
		{
			if (cb_setContentTextColor_I == null)
				cb_setContentTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetContentTextColor_I);
			return cb_setContentTextColor_I;
		}

		/// <summary>
		/// Java-to-C# entry for setContentTextColor. The int argument p0 is forwarded unchanged to
		/// the managed setter.
		/// </summary>
		static void n_SetContentTextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ContentTextColor = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both IDs start at zero and are filled lazily by the accessors below. Each ID is resolved
		/// against class_ref, not against a subclass.
		/// </summary>
		static IntPtr id_getContentTextColor;
		static IntPtr id_setContentTextColor_I;
		/// <summary>
		/// The value is passed through as a Java int with no conversion or range check in this
		/// wrapper.
		/// </summary>
		public virtual unsafe int ContentTextColor {
			[Register ("getContentTextColor", "()I", "GetGetContentTextColorHandler")]
			get {
				if (id_getContentTextColor == IntPtr.Zero)
					id_getContentTextColor = JNIEnv.GetMethodID (class_ref, "getContentTextColor", "()I");
				// The cached ID is used only for the exact type. A subclass looks up the ID on
				// ThresholdClass again on every call and invokes it nonvirtually, so Java's own
				// implementation runs.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getContentTextColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getContentTextColor", "()I"));
			}
			[Register ("setContentTextColor", "(I)V", "GetSetContentTextColor_IHandler")]
			set {
				if (id_setContentTextColor_I == IntPtr.Zero)
					id_setContentTextColor_I = JNIEnv.GetMethodID (class_ref, "setContentTextColor", "(I)V");
				// JNI takes arguments as an array of JValue. One slot is allocated on the stack
				// and lasts only for this call, so no heap allocation or cleanup is needed.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setContentTextColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContentTextColor", "(I)V"), __args);
			}
		}

		static Delegate cb_getDelay;
#pragma warning disable 0169
		/// <summary>
		/// Handler factory registered on the Delay getter. Its Func returns long because the Java
		/// signature "()J" returns a Java long.
		/// </summary>
		static Delegate GetGetDelayHandler ()
		{
			if (cb_getDelay == null)
				cb_getDelay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDelay);
			return cb_getDelay;
		}

		/// <summary>
		/// Forwards a Java call of getDelay to the managed Delay property, which may be overridden.
		/// </summary>
		static long n_GetDelay (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Delay;
		}
#pragma warning restore 0169

		static Delegate cb_setDelay_J;
#pragma warning disable 0169
		static Delegate GetSetDelay_JHandler ()
		{
			if (cb_setDelay_J == null)
				cb_setDelay_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetDelay_J);
			return cb_setDelay_J;
		}

		/// <summary>
		/// The long argument arrives as a 64-bit Java long and is passed straight to the managed
		/// setter.
		/// </summary>
		static void n_SetDelay_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Delay = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getDelay;
		static IntPtr id_setDelay_J;
		/// <summary>
		/// Long-valued property, matching the "J" descriptors. Its unit is not interpreted here.
		/// </summary>
		public virtual unsafe long Delay {
			[Register ("getDelay", "()J", "GetGetDelayHandler")]
			get {
				if (id_getDelay == IntPtr.Zero)
					id_getDelay = JNIEnv.GetMethodID (class_ref, "getDelay", "()J");
				// Same dispatch rule as the other accessors: a virtual call when the instance is
				// exactly ShowcaseConfig, and otherwise a nonvirtual call to the Java base method.
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod  (Handle, id_getDelay);
				else
					return JNIEnv.CallNonvirtualLongMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDelay", "()J"));
			}
			[Register ("setDelay", "(J)V", "GetSetDelay_JHandler")]
			set {
				if (id_setDelay_J == IntPtr.Zero)
					id_setDelay_J = JNIEnv.GetMethodID (class_ref, "setDelay", "(J)V");
				// One JValue carries the 64-bit value. Overload resolution on JValue keeps it as a
				// long rather than narrowing it.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDelay_J, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDelay", "(J)V"), __args);
			}
		}

		static Delegate cb_getDismissTextColor;
#pragma warning disable 0169
		/// <summary>
		/// Handler factory registered on the DismissTextColor getter. It builds the marshaling
		/// delegate once and reuses it afterward.
		/// </summary>
		static Delegate GetGetDismissTextColorHandler ()
		{
			if (cb_getDismissTextColor == null)
				cb_getDismissTextColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDismissTextColor);
			return cb_getDismissTextColor;
		}

		/// <summary>
		/// Java-to-C# entry for getDismissTextColor. It returns whatever the possibly overridden
		/// managed getter produces.
		/// </summary>
		static int n_GetDismissTextColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DismissTextColor;
		}
#pragma warning restore 0169

		static Delegate cb_setDismissTextColor_I;
#pragma warning disable 0169
		static Delegate GetSetDismissTextColor_IHandler ()
		{
			if (cb_setDismissTextColor_I == null)
				cb_setDismissTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDismissTextColor_I);
			return cb_setDismissTextColor_I;
		}

		static void n_SetDismissTextColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DismissTextColor = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getDismissTextColor;
		static IntPtr id_setDismissTextColor_I;
		/// <summary>
		/// Int property that follows the same lazy-ID and dispatch pattern as ContentTextColor.
		/// </summary>
		public virtual unsafe int DismissTextColor {
			[Register ("getDismissTextColor", "()I", "GetGetDismissTextColorHandler")]
			get {
				if (id_getDismissTextColor == IntPtr.Zero)
					id_getDismissTextColor = JNIEnv.GetMethodID (class_ref, "getDismissTextColor", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getDismissTextColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDismissTextColor", "()I"));
			}
			[Register ("setDismissTextColor", "(I)V", "GetSetDismissTextColor_IHandler")]
			set {
				if (id_setDismissTextColor_I == IntPtr.Zero)
					id_setDismissTextColor_I = JNIEnv.GetMethodID (class_ref, "setDismissTextColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Invokes setDismissTextColor through whichever path the exact-type check selects.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDismissTextColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDismissTextColor", "(I)V"), __args);
			}
		}

		static Delegate cb_getFadeDuration;
#pragma warning disable 0169
		/// <summary>
		/// Handler factory for getFadeDuration, with a long return to match "()J".
		/// </summary>
		static Delegate GetGetFadeDurationHandler ()
		{
			if (cb_getFadeDuration == null)
				cb_getFadeDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetFadeDuration);
			return cb_getFadeDuration;
		}

		static long n_GetFadeDuration (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FadeDuration;
		}
#pragma warning restore 0169

		static Delegate cb_setFadeDuration_J;
#pragma warning disable 0169
		static Delegate GetSetFadeDuration_JHandler ()
		{
			if (cb_setFadeDuration_J == null)
				cb_setFadeDuration_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetFadeDuration_J);
			return cb_setFadeDuration_J;
		}

		/// <summary>
		/// Forwards a Java setFadeDuration call with its long argument to the managed setter.
		/// </summary>
		static void n_SetFadeDuration_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FadeDuration = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getFadeDuration;
		static IntPtr id_setFadeDuration_J;
		/// <summary>
		/// Long-valued property backed by getFadeDuration and setFadeDuration on the Java object.
		/// </summary>
		public virtual unsafe long FadeDuration {
			[Register ("getFadeDuration", "()J", "GetGetFadeDurationHandler")]
			get {
				if (id_getFadeDuration == IntPtr.Zero)
					id_getFadeDuration = JNIEnv.GetMethodID (class_ref, "getFadeDuration", "()J");
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod  (Handle, id_getFadeDuration);
				else
					return JNIEnv.CallNonvirtualLongMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFadeDuration", "()J"));
			}
			[Register ("setFadeDuration", "(J)V", "GetSetFadeDuration_JHandler")]
			set {
				if (id_setFadeDuration_J == IntPtr.Zero)
					id_setFadeDuration_J = JNIEnv.GetMethodID (class_ref, "setFadeDuration", "(J)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// For a subclass, the method ID is fetched again here on each set rather than
				// using id_setFadeDuration_J.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setFadeDuration_J, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFadeDuration", "(J)V"), __args);
			}
		}

		static Delegate cb_getMaskColor;
#pragma warning disable 0169
		static Delegate GetGetMaskColorHandler ()
		{
			if (cb_getMaskColor == null)
				cb_getMaskColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaskColor);
			return cb_getMaskColor;
		}

		/// <summary>
		/// Java-to-C# entry for getMaskColor. The int is returned to Java unchanged.
		/// </summary>
		static int n_GetMaskColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaskColor;
		}
#pragma warning restore 0169

		static Delegate cb_setMaskColor_I;
#pragma warning disable 0169
		static Delegate GetSetMaskColor_IHandler ()
		{
			if (cb_setMaskColor_I == null)
				cb_setMaskColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaskColor_I);
			return cb_setMaskColor_I;
		}

		static void n_SetMaskColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MaskColor = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getMaskColor;
		static IntPtr id_setMaskColor_I;
		/// <summary>
		/// Int property backed by getMaskColor and setMaskColor.
		/// </summary>
		public virtual unsafe int MaskColor {
			[Register ("getMaskColor", "()I", "GetGetMaskColorHandler")]
			get {
				if (id_getMaskColor == IntPtr.Zero)
					id_getMaskColor = JNIEnv.GetMethodID (class_ref, "getMaskColor", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getMaskColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaskColor", "()I"));
			}
			[Register ("setMaskColor", "(I)V", "GetSetMaskColor_IHandler")]
			set {
				if (id_setMaskColor_I == IntPtr.Zero)
					id_setMaskColor_I = JNIEnv.GetMethodID (class_ref, "setMaskColor", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// The exact-type check decides between virtual dispatch and a call to the Java
				// base implementation.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMaskColor_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaskColor", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Caches the delegate for Java calls of getRenderOverNavigationBar. The delegate type
		/// returns bool to match "()Z".
		/// </summary>
		static Delegate cb_getRenderOverNavigationBar;
#pragma warning disable 0169
		static Delegate GetGetRenderOverNavigationBarHandler ()
		{
			if (cb_getRenderOverNavigationBar == null)
				cb_getRenderOverNavigationBar = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetRenderOverNavigationBar);
			return cb_getRenderOverNavigationBar;
		}

		static bool n_GetRenderOverNavigationBar (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RenderOverNavigationBar;
		}
#pragma warning restore 0169

		static Delegate cb_setRenderOverNavigationBar_Z;
#pragma warning disable 0169
		static Delegate GetSetRenderOverNavigationBar_ZHandler ()
		{
			if (cb_setRenderOverNavigationBar_Z == null)
				cb_setRenderOverNavigationBar_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetRenderOverNavigationBar_Z);
			return cb_setRenderOverNavigationBar_Z;
		}

		/// <summary>
		/// The Java boolean arrives as a managed bool and is forwarded to the setter.
		/// </summary>
		static void n_SetRenderOverNavigationBar_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RenderOverNavigationBar = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getRenderOverNavigationBar;
		static IntPtr id_setRenderOverNavigationBar_Z;
		/// <summary>
		/// Boolean property that uses the "Z" descriptors. The Call…BooleanMethod variants return
		/// the Java boolean as a C# bool.
		/// </summary>
		public virtual unsafe bool RenderOverNavigationBar {
			[Register ("getRenderOverNavigationBar", "()Z", "GetGetRenderOverNavigationBarHandler")]
			get {
				if (id_getRenderOverNavigationBar == IntPtr.Zero)
					id_getRenderOverNavigationBar = JNIEnv.GetMethodID (class_ref, "getRenderOverNavigationBar", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getRenderOverNavigationBar);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRenderOverNavigationBar", "()Z"));
			}
			[Register ("setRenderOverNavigationBar", "(Z)V", "GetSetRenderOverNavigationBar_ZHandler")]
			set {
				if (id_setRenderOverNavigationBar_Z == IntPtr.Zero)
					id_setRenderOverNavigationBar_Z = JNIEnv.GetMethodID (class_ref, "setRenderOverNavigationBar", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Same virtual-versus-nonvirtual choice as the other setters, with the bool packed
				// into one JValue.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setRenderOverNavigationBar_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRenderOverNavigationBar", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Caches the delegate for Java calls of getShape. It returns an IntPtr because the result
		/// goes back to Java as an object reference.
		/// </summary>
		static Delegate cb_getShape;
#pragma warning disable 0169
		static Delegate GetGetShapeHandler ()
		{
			if (cb_getShape == null)
				cb_getShape = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetShape);
			return cb_getShape;
		}

		/// <summary>
		/// Returns the managed Shape to Java as a JNI reference, not as a managed object.
		/// </summary>
		static IntPtr n_GetShape (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle produces a new local reference that the JNI call returns to Java.
			// The wrapper keeps its own reference.
			return JNIEnv.ToLocalJniHandle (__this.Shape);
		}
#pragma warning restore 0169

		static Delegate cb_setShape_Lshowcaseview_shape_Shape_;
#pragma warning disable 0169
		static Delegate GetSetShape_Lshowcaseview_shape_Shape_Handler ()
		{
			if (cb_setShape_Lshowcaseview_shape_Shape_ == null)
				cb_setShape_Lshowcaseview_shape_Shape_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetShape_Lshowcaseview_shape_Shape_);
			return cb_setShape_Lshowcaseview_shape_Shape_;
		}

		/// <summary>
		/// Java-to-C# entry for setShape. Both the target and the argument arrive as raw JNI
		/// references.
		/// </summary>
		static void n_SetShape_Lshowcaseview_shape_Shape_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is wrapped with DoNotTransfer because the reference belongs to the Java
			// caller's frame, not to the new wrapper.
			global::Showcaseview.Shape.IShape p0 = global::Java.Lang.Object.GetObject<global::Showcaseview.Shape.IShape> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Shape = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getShape;
		static IntPtr id_setShape_Lshowcaseview_shape_Shape_;
		/// <summary>
		/// Object-valued property whose type is the IShape interface, matching the Java type
		/// showcaseview/shape/Shape.
		/// </summary>
		public virtual unsafe global::Showcaseview.Shape.IShape Shape {
			[Register ("getShape", "()Lshowcaseview/shape/Shape;", "GetGetShapeHandler")]
			get {
				if (id_getShape == IntPtr.Zero)
					id_getShape = JNIEnv.GetMethodID (class_ref, "getShape", "()Lshowcaseview/shape/Shape;");
				// CallObjectMethod returns a local reference. TransferLocalRef lets the returned
				// wrapper take ownership of it.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Showcaseview.Shape.IShape> (JNIEnv.CallObjectMethod  (Handle, id_getShape), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Showcaseview.Shape.IShape> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getShape", "()Lshowcaseview/shape/Shape;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setShape", "(Lshowcaseview/shape/Shape;)V", "GetSetShape_Lshowcaseview_shape_Shape_Handler")]
			set {
				if (id_setShape_Lshowcaseview_shape_Shape_ == IntPtr.Zero)
					id_setShape_Lshowcaseview_shape_Shape_ = JNIEnv.GetMethodID (class_ref, "setShape", "(Lshowcaseview/shape/Shape;)V");
				JValue* __args = stackalloc JValue [1];
				// The JValue holds the Java handle of value, not the managed object.
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShape_Lshowcaseview_shape_Shape_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShape", "(Lshowcaseview/shape/Shape;)V"), __args);
				// Keeps the managed wrapper reachable until the Java call returns, so its handle
				// cannot be released while Java is still using it.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Handler factory for getShapePadding, with an int return to match "()I".
		/// </summary>
		static Delegate cb_getShapePadding;
#pragma warning disable 0169
		static Delegate GetGetShapePaddingHandler ()
		{
			if (cb_getShapePadding == null)
				cb_getShapePadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetShapePadding);
			return cb_getShapePadding;
		}

		static int n_GetShapePadding (IntPtr jnienv, IntPtr native__this)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShapePadding;
		}
#pragma warning restore 0169

		static Delegate cb_setShapePadding_I;
#pragma warning disable 0169
		static Delegate GetSetShapePadding_IHandler ()
		{
			if (cb_setShapePadding_I == null)
				cb_setShapePadding_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetShapePadding_I);
			return cb_setShapePadding_I;
		}

		/// <summary>
		/// Forwards a Java setShapePadding call with its int argument to the managed setter.
		/// </summary>
		static void n_SetShapePadding_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Showcaseview.ShowcaseConfig __this = global::Java.Lang.Object.GetObject<global::Showcaseview.ShowcaseConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShapePadding = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getShapePadding;
		static IntPtr id_setShapePadding_I;
		/// <summary>
		/// Int property backed by getShapePadding and setShapePadding. The value is passed without
		/// checks on either side.
		/// </summary>
		public virtual unsafe int ShapePadding {
			[Register ("getShapePadding", "()I", "GetGetShapePaddingHandler")]
			get {
				if (id_getShapePadding == IntPtr.Zero)
					id_getShapePadding = JNIEnv.GetMethodID (class_ref, "getShapePadding", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getShapePadding);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getShapePadding", "()I"));
			}
			[Register ("setShapePadding", "(I)V", "GetSetShapePadding_IHandler")]
			set {
				if (id_setShapePadding_I == IntPtr.Zero)
					id_setShapePadding_I = JNIEnv.GetMethodID (class_ref, "setShapePadding", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Last accessor that follows the shared pattern: the cached ID for the exact type,
				// or a fresh nonvirtual lookup on ThresholdClass for a subclass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShapePadding_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShapePadding", "(I)V"), __args);
			}
		}
	}
}
