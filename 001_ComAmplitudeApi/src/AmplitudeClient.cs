/*
 * Exposes the Java class com.amplitude.api.AmplitudeClient to managed code on Android by routing
 * every member through JNI calls made with JNIEnv. Each Java method gets the same set of parts: a
 * static method-ID field filled on first use, a public virtual managed member that marshals its
 * arguments into a stack-allocated JValue array and makes the call, and a cached delegate plus a
 * static n_ handler that Java uses to call back into managed code when a subclass overrides the
 * member. Every instance call checks whether the runtime type is exactly AmplitudeClient. If it
 * is, the call uses normal virtual dispatch; if not, it calls the ThresholdClass implementation
 * non-virtually, so an override that calls base reaches the Java code instead of looping back into
 * itself. Managed strings become Java local references that finally blocks delete, and Java object
 * arguments are held with GC.KeepAlive until the call returns.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Amplitude.Api
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']"
	[Register ("com/amplitude/api/AmplitudeClient", DoNotGenerateAcw=true)]
	public class AmplitudeClient : global::Java.Lang.Object
	{

		/// <summary>
		/// Holds the JNI class reference that class_ref fills on its first lookup. The field is
		/// static, so every instance and every method-ID lookup in this class shares one reference.
		/// The new modifier hides the base class field of the same name, so lookups here resolve
		/// this Java class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass receives java_class_handle by ref. Only the first access searches for the
		/// class by its slash-separated name; later accesses return the stored handle. Every
		/// GetMethodID and GetStaticMethodID call in this class resolves against this reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amplitude/api/AmplitudeClient", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose implementations the non-virtual branches call when the
		/// managed object is a subclass. Because this returns class_ref, a subclass override that
		/// calls base lands in this Java class's code.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares GetType() with this value. Equality means the object is a plain
		/// AmplitudeClient and a normal virtual JNI call is used; any subclass takes the
		/// non-virtual branch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AmplitudeClient); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The transfer value says
		/// whether this wrapper takes over the JNI reference (TransferLocalRef, as the GetObject
		/// calls below use) or leaves it with the caller (DoNotTransfer).
		/// </summary>
		protected AmplitudeClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID of the Java no-argument constructor, signature ()V. It stays IntPtr.Zero until
		/// the first instance whose exact type is AmplitudeClient is constructed.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/constructor[@name='AmplitudeClient' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public AmplitudeClient () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached to this managed object.
			// Creating a second Java instance would leave one of them without a wrapper, so the
			// constructor returns without doing anything.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java object is created from the class registered for
				// GetType() rather than from class_ref. Java-side calls to overridden methods then
				// reach the subclass through the n_ handlers below.
				if (GetType () != typeof (AmplitudeClient)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance only allocates the object. This call runs its ()V
					// constructor on the handle that SetHandle has just attached.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Only the exact AmplitudeClient type reaches this point. The constructor ID is
				// looked up once and reused for every later instance.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// SetHandle takes ownership of the local reference returned by StartCreateInstance
				// before FinishCreateInstance runs. Reversing the order would leave no handle for
				// FinishCreateInstance to pass.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}


		/// <summary>
		/// Delegate that lets Java call n_GetDeviceId. It is null until GetGetDeviceIdHandler first
		/// runs, and it is kept in a static field so the delegate is not collected while Java still
		/// holds it.
		/// </summary>
		static Delegate cb_getDeviceId;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on DeviceId. The runtime calls it when
		/// a subclass's Java peer needs getDeviceId bound to managed code.
		/// </summary>
		static Delegate GetGetDeviceIdHandler ()
		{
			// CreateDelegate wraps n_GetDeviceId so that exceptions thrown in managed code can be
			// handed back across the JNI boundary. The wrapped delegate is built on the first
			// request and reused afterwards.
			if (cb_getDeviceId == null)
				cb_getDeviceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceId);
			return cb_getDeviceId;
		}

		/// <summary>
		/// Entry point when Java calls getDeviceId on a subclass peer. It finds the managed object
		/// behind native__this, reads the DeviceId property (which may be overridden), and returns
		/// the value as a Java string.
		/// </summary>
		static IntPtr n_GetDeviceId (IntPtr jnienv, IntPtr native__this)
		{
			// native__this belongs to the JNI caller, so DoNotTransfer keeps the wrapper lookup
			// from deleting that reference.
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new local reference for the result, and the JNI caller takes
			// ownership of it once the handler returns.
			return JNIEnv.NewString (__this.DeviceId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getDeviceId with descriptor ()Ljava/lang/String;. It is shared by every
		/// instance and resolved on first use.
		/// </summary>
		static IntPtr id_getDeviceId;
		/// <summary>
		/// Reads the result of the Java getDeviceId() and converts the returned java.lang.String to
		/// a managed string. GetString with TransferLocalRef also frees the local reference. A null
		/// Java string comes back as null.
		/// </summary>
		public virtual unsafe string DeviceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='getDeviceId' and count(parameter)=0]"
			[Register ("getDeviceId", "()Ljava/lang/String;", "GetGetDeviceIdHandler")]
			get {
				// The ID cache is a plain static check-then-set. Two threads may both look up the
				// ID, but each gets the same value, so the race only repeats work.
				if (id_getDeviceId == IntPtr.Zero)
					id_getDeviceId = JNIEnv.GetMethodID (class_ref, "getDeviceId", "()Ljava/lang/String;");
				try {

					// Virtual dispatch is used only for the exact type. For a subclass, a virtual
					// call would reach the subclass's Java override and come straight back into
					// this getter. The else branch therefore calls ThresholdClass's implementation
					// non-virtually, and it looks up that method ID on every call instead of
					// reading the cached field.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDeviceId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDeviceId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Static method ID for getInstance(). The method takes no arguments and returns an
		/// AmplitudeClient.
		/// </summary>
		static IntPtr id_getInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Amplitude.Api.AmplitudeClient Instance {
			// The Register connector names a handler that is not defined in this class. Static
			// Java methods are not overridden through managed subclasses, so this property has no
			// n_ handler.
			[Register ("getInstance", "()Lcom/amplitude/api/AmplitudeClient;", "GetGetInstanceHandler")]
			get {
				// There is no ThresholdType check here because static methods have no virtual
				// dispatch to redirect. class_ref is both the lookup class and the target of the
				// call.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/amplitude/api/AmplitudeClient;");
				try {
					// The returned local reference goes to GetObject with TransferLocalRef, so the
					// wrapper takes ownership and releases the reference. A null Java result
					// becomes a null managed value.
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate that binds Java's isOptedOut on subclass peers to n_IsOptedOut.
		/// </summary>
		static Delegate cb_isOptedOut;
#pragma warning disable 0169
		/// <summary>
		/// Builds the (env, this) -&gt; bool delegate once. The Register attribute on IsOptedOut
		/// names this method as its connector.
		/// </summary>
		static Delegate GetIsOptedOutHandler ()
		{
			if (cb_isOptedOut == null)
				cb_isOptedOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOptedOut);
			return cb_isOptedOut;
		}

		/// <summary>
		/// Java calls this when a subclass peer's isOptedOut runs. The managed property is virtual,
		/// so an override decides the jboolean that Java receives.
		/// </summary>
		static bool n_IsOptedOut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsOptedOut;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isOptedOut with descriptor ()Z, where Z is a Java boolean.
		/// </summary>
		static IntPtr id_isOptedOut;
		/// <summary>
		/// The ()Z descriptor calls for CallBooleanMethod. Using this ID with a call that returns
		/// an object or an int would misread the result.
		/// </summary>
		public virtual unsafe bool IsOptedOut {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='isOptedOut' and count(parameter)=0]"
			[Register ("isOptedOut", "()Z", "GetIsOptedOutHandler")]
			get {
				if (id_isOptedOut == IntPtr.Zero)
					id_isOptedOut = JNIEnv.GetMethodID (class_ref, "isOptedOut", "()Z");
				try {

					// A subclass again takes the non-virtual path, so overriding IsOptedOut and
					// calling base reaches the Java implementation and does not recurse.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isOptedOut);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isOptedOut", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the getSessionId callback. It is created lazily by GetGetSessionIdHandler.
		/// </summary>
		static Delegate cb_getSessionId;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SessionId. The delegate returns a long, which matches the J in the
		/// descriptor ()J.
		/// </summary>
		static Delegate GetGetSessionIdHandler ()
		{
			if (cb_getSessionId == null)
				cb_getSessionId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetSessionId);
			return cb_getSessionId;
		}

		/// <summary>
		/// Returns the managed SessionId, possibly overridden, to Java as a jlong. No reference
		/// needs to be created because the value is a primitive.
		/// </summary>
		static long n_GetSessionId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SessionId;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSessionId with descriptor ()J, a 64-bit Java long.
		/// </summary>
		static IntPtr id_getSessionId;
		/// <summary>
		/// CallLongMethod keeps all 64 bits, so a value such as 5000000000 passes through unchanged
		/// instead of being cut down to an int.
		/// </summary>
		public virtual unsafe long SessionId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='getSessionId' and count(parameter)=0]"
			[Register ("getSessionId", "()J", "GetGetSessionIdHandler")]
			get {
				if (id_getSessionId == IntPtr.Zero)
					id_getSessionId = JNIEnv.GetMethodID (class_ref, "getSessionId", "()J");
				try {

					// For the exact type, the cached ID is called virtually. A subclass goes
					// through CallNonvirtualLongMethod against ThresholdClass.
					if (GetType () == ThresholdType)
						return JNIEnv.CallLongMethod  (Handle, id_getSessionId);
					else
						return JNIEnv.CallNonvirtualLongMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSessionId", "()J"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for the getUserId callback, built on the first request.
		/// </summary>
		static Delegate cb_getUserId;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by UserId's Register attribute. It follows the same once-only creation
		/// as the other handlers.
		/// </summary>
		static Delegate GetGetUserIdHandler ()
		{
			if (cb_getUserId == null)
				cb_getUserId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserId);
			return cb_getUserId;
		}

		/// <summary>
		/// Handles Java's getUserId on a subclass peer. It converts the managed result into a new
		/// Java string that the JNI caller owns.
		/// </summary>
		static IntPtr n_GetUserId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// If UserId returns null, NewString gives IntPtr.Zero, and Java sees a null String.
			return JNIEnv.NewString (__this.UserId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getUserId with descriptor ()Ljava/lang/String;.
		/// </summary>
		static IntPtr id_getUserId;
		/// <summary>
		/// Has the same shape as DeviceId. The Java String result is copied into a managed string,
		/// and TransferLocalRef frees the JNI local reference afterwards.
		/// </summary>
		public virtual unsafe string UserId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='getUserId' and count(parameter)=0]"
			[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
			get {
				if (id_getUserId == IntPtr.Zero)
					id_getUserId = JNIEnv.GetMethodID (class_ref, "getUserId", "()Ljava/lang/String;");
				try {

					// The virtual call is used only when GetType() equals ThresholdType. Any
					// subclass falls to the non-virtual call.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUserId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for clearUserProperties callbacks. It is an Action because the Java method
		/// returns void.
		/// </summary>
		static Delegate cb_clearUserProperties;
#pragma warning disable 0169
		/// <summary>
		/// Connector for ClearUserProperties. It builds the (env, this) delegate the first time it
		/// is asked for it.
		/// </summary>
		static Delegate GetClearUserPropertiesHandler ()
		{
			if (cb_clearUserProperties == null)
				cb_clearUserProperties = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearUserProperties);
			return cb_clearUserProperties;
		}

		/// <summary>
		/// Java calls this when a subclass peer's clearUserProperties runs. It forwards to the
		/// virtual managed method and returns nothing.
		/// </summary>
		static void n_ClearUserProperties (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearUserProperties ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for clearUserProperties with descriptor ()V.
		/// </summary>
		static IntPtr id_clearUserProperties;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='clearUserProperties' and count(parameter)=0]"
		[Register ("clearUserProperties", "()V", "GetClearUserPropertiesHandler")]
		public virtual unsafe void ClearUserProperties ()
		{
			// Looked up against class_ref, so the cached ID always refers to AmplitudeClient's own
			// declaration.
			if (id_clearUserProperties == IntPtr.Zero)
				id_clearUserProperties = JNIEnv.GetMethodID (class_ref, "clearUserProperties", "()V");
			try {

				// No arguments are passed, so no JValue array is allocated and there is nothing to
				// free or keep alive afterwards.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_clearUserProperties);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearUserProperties", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for disableLocationListening callbacks. The method returns an object, so the
		/// delegate returns an IntPtr.
		/// </summary>
		static Delegate cb_disableLocationListening;
#pragma warning disable 0169
		/// <summary>
		/// Connector for DisableLocationListening. It builds the delegate once on first use.
		/// </summary>
		static Delegate GetDisableLocationListeningHandler ()
		{
			if (cb_disableLocationListening == null)
				cb_disableLocationListening = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DisableLocationListening);
			return cb_disableLocationListening;
		}

		/// <summary>
		/// Returns an AmplitudeClient to Java. The managed result has to become a JNI handle before
		/// it can cross back.
		/// </summary>
		static IntPtr n_DisableLocationListening (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the returned wrapper's object,
			// or IntPtr.Zero for null. The wrapper's own reference is left untouched.
			return JNIEnv.ToLocalJniHandle (__this.DisableLocationListening ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableLocationListening. Its descriptor returns
		/// Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_disableLocationListening;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='disableLocationListening' and count(parameter)=0]"
		[Register ("disableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;", "GetDisableLocationListeningHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient DisableLocationListening ()
		{
			// Resolved once and reused by every instance, because method IDs belong to the class
			// and not to an object.
			if (id_disableLocationListening == IntPtr.Zero)
				id_disableLocationListening = JNIEnv.GetMethodID (class_ref, "disableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;");
			try {

				// The result is wrapped with GetObject and TransferLocalRef, so callers get a
				// managed AmplitudeClient and the local reference is released by that wrapper.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_disableLocationListening), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for enableForegroundTracking(Application). The field name carries the JNI
		/// parameter type, which keeps it apart from any overload.
		/// </summary>
		static Delegate cb_enableForegroundTracking_Landroid_app_Application_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for EnableForegroundTracking. The delegate takes one object handle and returns
		/// one.
		/// </summary>
		static Delegate GetEnableForegroundTracking_Landroid_app_Application_Handler ()
		{
			if (cb_enableForegroundTracking_Landroid_app_Application_ == null)
				cb_enableForegroundTracking_Landroid_app_Application_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_EnableForegroundTracking_Landroid_app_Application_);
			return cb_enableForegroundTracking_Landroid_app_Application_;
		}

		/// <summary>
		/// Handles Java's enableForegroundTracking on a subclass peer. It rebuilds the managed
		/// Application argument before forwarding to the virtual method.
		/// </summary>
		static IntPtr n_EnableForegroundTracking_Landroid_app_Application_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// p0 arrives as a reference owned by the JNI caller, so DoNotTransfer stops the
			// Application wrapper from deleting it.
			global::Android.App.Application p0 = global::Java.Lang.Object.GetObject<global::Android.App.Application> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The returned AmplitudeClient becomes a fresh local reference for Java. A null result
			// is passed on as a null handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.EnableForegroundTracking (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableForegroundTracking with descriptor
		/// (Landroid/app/Application;)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_enableForegroundTracking_Landroid_app_Application_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='enableForegroundTracking' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[Register ("enableForegroundTracking", "(Landroid/app/Application;)Lcom/amplitude/api/AmplitudeClient;", "GetEnableForegroundTracking_Landroid_app_Application_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient EnableForegroundTracking (global::Android.App.Application p0)
		{
			if (id_enableForegroundTracking_Landroid_app_Application_ == IntPtr.Zero)
				id_enableForegroundTracking_Landroid_app_Application_ = JNIEnv.GetMethodID (class_ref, "enableForegroundTracking", "(Landroid/app/Application;)Lcom/amplitude/api/AmplitudeClient;");
			try {
				// One JValue slot for the single Java parameter, allocated on the stack, so
				// nothing is allocated on the heap or pinned.
				JValue* __args = stackalloc JValue [1];
				// JValue stores p0's JNI handle, or zero when p0 is null. The Java method receives
				// that handle directly.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_enableForegroundTracking_Landroid_app_Application_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableForegroundTracking", "(Landroid/app/Application;)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the JNI call has finished. Otherwise the collector
				// could finalize the Application wrapper after its handle was copied into __args
				// and release the Java reference while the call is still running.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for enableLocationListening callbacks, created on demand.
		/// </summary>
		static Delegate cb_enableLocationListening;
#pragma warning disable 0169
		/// <summary>
		/// Connector for EnableLocationListening. The (env, this) -&gt; IntPtr delegate is built
		/// once.
		/// </summary>
		static Delegate GetEnableLocationListeningHandler ()
		{
			if (cb_enableLocationListening == null)
				cb_enableLocationListening = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EnableLocationListening);
			return cb_enableLocationListening;
		}

		/// <summary>
		/// Forwards Java's call to the managed method, which may be overridden, and passes the
		/// result back through ToLocalJniHandle.
		/// </summary>
		static IntPtr n_EnableLocationListening (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EnableLocationListening ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableLocationListening with descriptor
		/// ()Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_enableLocationListening;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='enableLocationListening' and count(parameter)=0]"
		[Register ("enableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;", "GetEnableLocationListeningHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient EnableLocationListening ()
		{
			if (id_enableLocationListening == IntPtr.Zero)
				id_enableLocationListening = JNIEnv.GetMethodID (class_ref, "enableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;");
			try {

				// With no arguments, the only thing that differs between the branches is virtual
				// or non-virtual dispatch. Both wrap the result the same way.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_enableLocationListening), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableLocationListening", "()Lcom/amplitude/api/AmplitudeClient;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for enableLogging(boolean). The _Z suffix in the name is the JNI code for that
		/// parameter.
		/// </summary>
		static Delegate cb_enableLogging_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for EnableLogging. The delegate receives the flag as a managed bool.
		/// </summary>
		static Delegate GetEnableLogging_ZHandler ()
		{
			if (cb_enableLogging_Z == null)
				cb_enableLogging_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_EnableLogging_Z);
			return cb_enableLogging_Z;
		}

		/// <summary>
		/// Java's boolean argument is already converted to bool by the time this runs, so it is
		/// passed on without a lookup.
		/// </summary>
		static IntPtr n_EnableLogging_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EnableLogging (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableLogging with descriptor (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_enableLogging_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='enableLogging' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableLogging", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetEnableLogging_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient EnableLogging (bool p0)
		{
			if (id_enableLogging_Z == IntPtr.Zero)
				id_enableLogging_Z = JNIEnv.GetMethodID (class_ref, "enableLogging", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				// A primitive argument still goes through a JValue, because the Call*Method
				// overloads here take an argument array.
				JValue* __args = stackalloc JValue [1];
				// The bool becomes a jboolean inside the JValue. There is no reference to delete,
				// so the finally block is empty.
				__args [0] = new JValue (p0);
				// For a subclass, the method ID is looked up against ThresholdClass on each call,
				// and the same argument array is passed.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_enableLogging_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableLogging", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for enableNewDeviceIdPerInstall(boolean) callbacks.
		/// </summary>
		static Delegate cb_enableNewDeviceIdPerInstall_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for EnableNewDeviceIdPerInstall. It is built once and then reused.
		/// </summary>
		static Delegate GetEnableNewDeviceIdPerInstall_ZHandler ()
		{
			if (cb_enableNewDeviceIdPerInstall_Z == null)
				cb_enableNewDeviceIdPerInstall_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_EnableNewDeviceIdPerInstall_Z);
			return cb_enableNewDeviceIdPerInstall_Z;
		}

		/// <summary>
		/// Forwards the boolean from Java to the virtual managed method and returns its
		/// AmplitudeClient result as a local handle.
		/// </summary>
		static IntPtr n_EnableNewDeviceIdPerInstall_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EnableNewDeviceIdPerInstall (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableNewDeviceIdPerInstall with descriptor
		/// (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_enableNewDeviceIdPerInstall_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='enableNewDeviceIdPerInstall' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableNewDeviceIdPerInstall", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetEnableNewDeviceIdPerInstall_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient EnableNewDeviceIdPerInstall (bool p0)
		{
			if (id_enableNewDeviceIdPerInstall_Z == IntPtr.Zero)
				id_enableNewDeviceIdPerInstall_Z = JNIEnv.GetMethodID (class_ref, "enableNewDeviceIdPerInstall", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				// A single-slot array matches the one Z parameter in the descriptor.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Both branches wrap the result with TransferLocalRef, so neither leaves a local
				// reference behind.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_enableNewDeviceIdPerInstall_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableNewDeviceIdPerInstall", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the one-argument identify overload. The Java method name is shared by two
		/// overloads, so the field name includes the parameter list.
		/// </summary>
		static Delegate cb_identify_Lcom_amplitude_api_Identify_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Identify(Identify). The delegate returns nothing, because the descriptor
		/// ends in V.
		/// </summary>
		static Delegate GetIdentify_Lcom_amplitude_api_Identify_Handler ()
		{
			if (cb_identify_Lcom_amplitude_api_Identify_ == null)
				cb_identify_Lcom_amplitude_api_Identify_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Identify_Lcom_amplitude_api_Identify_);
			return cb_identify_Lcom_amplitude_api_Identify_;
		}

		/// <summary>
		/// Handles Java's identify(Identify) on a subclass peer and rebuilds the Identify wrapper
		/// from the raw handle.
		/// </summary>
		static void n_Identify_Lcom_amplitude_api_Identify_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer again, because the Identify reference belongs to the JNI frame that
			// made the call.
			global::Com.Amplitude.Api.Identify p0 = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Identify (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for identify with descriptor (Lcom/amplitude/api/Identify;)V. It is kept
		/// separate from the two-argument ID below because the IDs differ by signature.
		/// </summary>
		static IntPtr id_identify_Lcom_amplitude_api_Identify_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='identify' and count(parameter)=1 and parameter[1][@type='com.amplitude.api.Identify']]"
		[Register ("identify", "(Lcom/amplitude/api/Identify;)V", "GetIdentify_Lcom_amplitude_api_Identify_Handler")]
		public virtual unsafe void Identify (global::Com.Amplitude.Api.Identify p0)
		{
			if (id_identify_Lcom_amplitude_api_Identify_ == IntPtr.Zero)
				id_identify_Lcom_amplitude_api_Identify_ = JNIEnv.GetMethodID (class_ref, "identify", "(Lcom/amplitude/api/Identify;)V");
			try {
				// One slot, for the Identify argument.
				JValue* __args = stackalloc JValue [1];
				// Only the handle of p0 is copied, so the managed wrapper has to stay alive until
				// the call ends.
				__args [0] = new JValue (p0);
				// Void result, so the CallVoidMethod variants are used and nothing is wrapped.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_identify_Lcom_amplitude_api_Identify_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "identify", "(Lcom/amplitude/api/Identify;)V"), __args);
			} finally {
				// Prevents the Identify wrapper from being collected between copying its handle
				// into __args and the end of the JNI call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for identify(Identify, boolean). It has its own field because the connector and
		/// signature differ from the one-argument form.
		/// </summary>
		static Delegate cb_identify_Lcom_amplitude_api_Identify_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument Identify. The Action delegate takes an Identify handle
		/// and a bool.
		/// </summary>
		static Delegate GetIdentify_Lcom_amplitude_api_Identify_ZHandler ()
		{
			if (cb_identify_Lcom_amplitude_api_Identify_Z == null)
				cb_identify_Lcom_amplitude_api_Identify_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_Identify_Lcom_amplitude_api_Identify_Z);
			return cb_identify_Lcom_amplitude_api_Identify_Z;
		}

		/// <summary>
		/// Rebuilds the Identify wrapper and forwards both values to the managed overload.
		/// </summary>
		static void n_Identify_Lcom_amplitude_api_Identify_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amplitude.Api.Identify p0 = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Identify (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for identify with descriptor (Lcom/amplitude/api/Identify;Z)V.
		/// </summary>
		static IntPtr id_identify_Lcom_amplitude_api_Identify_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='identify' and count(parameter)=2 and parameter[1][@type='com.amplitude.api.Identify'] and parameter[2][@type='boolean']]"
		[Register ("identify", "(Lcom/amplitude/api/Identify;Z)V", "GetIdentify_Lcom_amplitude_api_Identify_ZHandler")]
		public virtual unsafe void Identify (global::Com.Amplitude.Api.Identify p0, bool p1)
		{
			if (id_identify_Lcom_amplitude_api_Identify_Z == IntPtr.Zero)
				id_identify_Lcom_amplitude_api_Identify_Z = JNIEnv.GetMethodID (class_ref, "identify", "(Lcom/amplitude/api/Identify;Z)V");
			try {
				// Two slots whose order must follow the descriptor: the Identify object first,
				// then the boolean. Swapping them would pass a bool where Java expects an object
				// reference.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				// The boolean needs no cleanup. Only p0 is held alive in the finally block.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_identify_Lcom_amplitude_api_Identify_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "identify", "(Lcom/amplitude/api/Identify;Z)V"), __args);
			} finally {
				// Only p0 is a Java object, so it is the only argument that needs GC.KeepAlive.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for initialize(Context, String) callbacks.
		/// </summary>
		static Delegate cb_initialize_Landroid_content_Context_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument Initialize. The delegate takes two handles and returns
		/// one.
		/// </summary>
		static Delegate GetInitialize_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_initialize_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_initialize_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Initialize_Landroid_content_Context_Ljava_lang_String_);
			return cb_initialize_Landroid_content_Context_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's initialize(Context, String) on a subclass peer. The arguments are
		/// converted to a Context wrapper and a managed string.
		/// </summary>
		static IntPtr n_Initialize_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context reference belongs to the caller, so DoNotTransfer is used.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the Java string's characters and leaves the
			// reference with the JNI caller. A null handle gives null.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The AmplitudeClient result becomes a local handle for Java. If the override returns
			// null, Java receives null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Initialize (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for initialize with descriptor
		/// (Landroid/content/Context;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_initialize_Landroid_content_Context_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='initialize' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("initialize", "(Landroid/content/Context;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;", "GetInitialize_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient Initialize (global::Android.Content.Context p0, string p1)
		{
			// Cached against class_ref. The three-argument initialize has a different descriptor
			// and so its own field.
			if (id_initialize_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_initialize_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;");
			// Created before the try so that the finally block can always delete it. NewString
			// returns a local reference, or IntPtr.Zero when p1 is null.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two slots, one for the Context and one for the Java string created above.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				// Holds the Java string handle, not the managed string, because JNI can only pass
				// references.
				__args [1] = new JValue (native_p1);
				// The exact type calls virtually with the cached ID. A subclass calls
				// ThresholdClass non-virtually with the same arguments.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_initialize_Landroid_content_Context_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the Java string whether the call returns or throws. Each call that skipped
				// this would use up one slot in the thread's local reference table, which has a
				// limited size.
				JNIEnv.DeleteLocalRef (native_p1);
				// p0 is still a managed wrapper whose handle was copied into __args, so it is kept
				// alive until the call ends.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for initialize(Context, String, String) callbacks.
		/// </summary>
		static Delegate cb_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the three-argument Initialize. The delegate takes three argument handles
		/// and returns one.
		/// </summary>
		static Delegate GetInitialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_);
			return cb_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Context and both strings from their JNI handles, none of which are owned
		/// here, and forwards them to the managed overload.
		/// </summary>
		static IntPtr n_Initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Like p1, the second string is copied, and the reference is left to the caller.
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			// The wrapper result is handed back to Java as a fresh local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Initialize (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the three-argument initialize. Its descriptor lists Context, String,
		/// String and returns AmplitudeClient.
		/// </summary>
		static IntPtr id_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='initialize' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("initialize", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;", "GetInitialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient Initialize (global::Android.Content.Context p0, string p1, string p2)
		{
			if (id_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;");
			// The first Java string. It is created before the try so that the finally block can
			// free it.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The second Java string. If NewString for p1 succeeded and this call throws, the try
			// has not started yet, so native_p1 would not be freed by the finally block.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots, in descriptor order: Context, String, String.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_initialize_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both strings are deleted separately. Each NewString call produced its own local
				// reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Deleting IntPtr.Zero, which is what a null p2 produces, is allowed by
				// JNIEnv.DeleteLocalRef.
				JNIEnv.DeleteLocalRef (native_p2);
				// Only the Context needs holding. The strings were Java references created and
				// freed here.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for logEvent(String), the shortest of the logEvent overloads.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LogEvent(string). The delegate takes the event string handle and returns
		/// nothing.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Handler ()
		{
			if (cb_logEvent_Ljava_lang_String_ == null)
				cb_logEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LogEvent_Ljava_lang_String_);
			return cb_logEvent_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's logEvent(String) on a subclass peer. It copies the string and forwards it
		/// to the virtual managed overload.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The event name arrives as a caller-owned handle and is copied into managed memory.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LogEvent (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for logEvent with descriptor (Ljava/lang/String;)V. Every logEvent overload
		/// has its own ID field because each descriptor differs.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logEvent", "(Ljava/lang/String;)V", "GetLogEvent_Ljava_lang_String_Handler")]
		public virtual unsafe void LogEvent (string p0)
		{
			if (id_logEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;)V");
			// Converts the managed string to a Java local reference before the try, so the finally
			// block can always free it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				// Passes the Java string handle as the single argument.
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the Java string after the call, including when the call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for logEvent(String, JSONObject) callbacks.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for this overload. The delegate takes a string handle and an object handle.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Rebuilds the string and the JSONObject wrapper from caller-owned handles and forwards
		/// both.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The JSONObject wrapper is created with DoNotTransfer, so it does not release the
			// caller's reference.
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.LogEvent (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for logEvent with descriptor (Ljava/lang/String;Lorg/json/JSONObject;)V.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void LogEvent (string p0, global::Org.Json.JSONObject p1)
		{
			if (id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;)V");
			// Only the string argument needs a new Java reference. The JSONObject already is one.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// Stores the JSONObject's handle, or zero for null. A null JSON argument therefore
				// reaches Java as null.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;)V"), __args);
			} finally {
				// The string was created here, so it is deleted here.
				JNIEnv.DeleteLocalRef (native_p0);
				// The JSONObject was supplied by the caller, so it is kept alive rather than
				// deleted.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for logEvent(String, JSONObject, boolean) callbacks.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the three-argument logEvent that ends in a boolean.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z == null)
				cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Z);
			return cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Forwards the string, the JSON wrapper and the flag to the managed overload.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			// p2 already is a bool, so it is passed without conversion.
			__this.LogEvent (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor (Ljava/lang/String;Lorg/json/JSONObject;Z)V.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='boolean']]"
		[Register ("logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V", "GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_ZHandler")]
		public virtual unsafe void LogEvent (string p0, global::Org.Json.JSONObject p1, bool p2)
		{
			if (id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots: string handle, JSONObject handle, boolean.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// The trailing boolean goes last, matching the Z at the end of the descriptor.
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V"), __args);
			} finally {
				// Frees the string whether the call finished normally or not.
				JNIEnv.DeleteLocalRef (native_p0);
				// Only p1 is a managed wrapper passed by handle.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for logEvent(String, JSONObject, JSONObject) callbacks.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the overload that takes two JSONObject arguments.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ == null)
				cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_);
			return cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Rebuilds both JSON wrappers and the string, none of which take ownership of the caller's
		/// references.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The second JSONObject is wrapped the same way as the first and is passed as p2.
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LogEvent (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V. It is a separate field
		/// from the boolean-ending overload that has the same parameter count.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject']]"
		[Register ("logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V", "GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void LogEvent (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2)
		{
			if (id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V");
			// The string handle must exist before the argument array is filled.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots, in the order string, first JSONObject, second JSONObject.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Either JSON argument may be null and is passed as a zero handle.
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V"), __args);
			} finally {
				// Only the string reference was created here, so it is the only one deleted.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				// Both JSON wrappers are kept alive, because both of their handles were copied
				// into __args.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for logEvent(String, JSONObject, JSONObject, boolean) callbacks.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the four-argument logEvent. The Action delegate ends in a bool.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z == null)
				cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z);
			return cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Forwards all four values, three rebuilt from handles and one bool, to the managed
		/// overload.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The arguments keep the order of the Java signature, so an override sees the same
			// sequence.
			__this.LogEvent (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='boolean']]"
		[Register ("logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V", "GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ZHandler")]
		public virtual unsafe void LogEvent (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2, bool p3)
		{
			if (id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Four slots, one for each Java parameter.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// The final slot holds the boolean, matching the Z in the descriptor.
				__args [3] = new JValue (p3);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V"), __args);
			} finally {
				// Cleanup follows the same pattern: the created string is deleted and both JSON
				// wrappers are kept alive.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				// The second JSONObject is also passed only as a handle and needs the same guard.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for the five-argument logEvent, whose descriptor ends in J then Z: a long
		/// followed by a boolean.
		/// </summary>
		static Delegate cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
#pragma warning disable 0169
		/// <summary>
		/// Connector for that overload. The delegate's long and bool parameters follow the three
		/// handles.
		/// </summary>
		static Delegate GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZHandler ()
		{
			if (cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ == null)
				cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, long, bool>) n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ);
			return cb_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
		}

		/// <summary>
		/// Receives the long and bool as primitives and only has to convert the three reference
		/// arguments.
		/// </summary>
		static void n_LogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, long p3, bool p4)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			// Forwards all five arguments to the managed overload, which may be overridden.
			__this.LogEvent (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEvent' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='long'] and parameter[5][@type='boolean']]"
		[Register ("logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V", "GetLogEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZHandler")]
		public virtual unsafe void LogEvent (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2, long p3, bool p4)
		{
			if (id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ = JNIEnv.GetMethodID (class_ref, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Five slots, the largest argument array among the logEvent overloads.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// The long goes into a JValue as a 64-bit jlong, so large values such as
				// 5000000000 are not truncated.
				__args [3] = new JValue (p3);
				// The boolean comes last, as the descriptor's closing Z requires.
				__args [4] = new JValue (p4);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEvent_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEvent", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V"), __args);
			} finally {
				// The string handle is the only reference created by this method.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				// Holds the second JSON wrapper until the JNI call has returned.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for logEventSync(String). The logEventSync family mirrors the logEvent
		/// overloads one for one.
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LogEventSync(string). It is built lazily in the same way.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Handler ()
		{
			if (cb_logEventSync_Ljava_lang_String_ == null)
				cb_logEventSync_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LogEventSync_Ljava_lang_String_);
			return cb_logEventSync_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's logEventSync(String) on a subclass peer by copying the string and
		/// forwarding it.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual LogEventSync, so an override in a subclass handles the Java-side
			// call.
			__this.LogEventSync (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for logEventSync with descriptor (Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logEventSync", "(Ljava/lang/String;)V", "GetLogEventSync_Ljava_lang_String_Handler")]
		public virtual unsafe void LogEventSync (string p0)
		{
			if (id_logEventSync_Ljava_lang_String_ == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;)V");
			// A Java copy of p0 is made up front. A null p0 passes a null reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Chooses virtual or non-virtual dispatch with the same type test as every other
				// member.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Deleting the string in finally keeps repeated calls from filling the local
				// reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for logEventSync(String, JSONObject) callbacks.
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for that overload. The delegate takes two handles.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Rebuilds the string and the JSON wrapper without taking ownership of either reference.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Forwards to the two-argument LogEventSync.
			__this.LogEventSync (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor (Ljava/lang/String;Lorg/json/JSONObject;)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;)V", "GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void LogEventSync (string p0, global::Org.Json.JSONObject p1)
		{
			if (id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;)V");
			// The string must be converted before the array is filled. The JSONObject is passed
			// through as its handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JSONObject handle is the second argument.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;)V"), __args);
			} finally {
				// Frees the string created for this call.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSON wrapper alive for the duration of the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for logEventSync(String, JSONObject, boolean) callbacks.
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the three-argument logEventSync that ends in a boolean.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z == null)
				cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z);
			return cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Forwards the string, the JSON wrapper and the flag to the matching managed overload.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.LogEventSync (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor (Ljava/lang/String;Lorg/json/JSONObject;Z)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='boolean']]"
		[Register ("logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V", "GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_ZHandler")]
		public virtual unsafe void LogEventSync (string p0, global::Org.Json.JSONObject p1, bool p2)
		{
			if (id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots in descriptor order.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// The boolean is the last argument and needs no cleanup.
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Z)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Only p1 needs holding, because p2 is a primitive.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for logEventSync(String, JSONObject, JSONObject) callbacks.
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the logEventSync overload that takes two JSONObjects.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Handler ()
		{
			if (cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ == null)
				cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_);
			return cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Rebuilds the string and both JSON wrappers from caller-owned handles.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LogEventSync (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject']]"
		[Register ("logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V", "GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void LogEventSync (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2)
		{
			if (id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three reference arguments: one created here and two borrowed from the caller.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;)V"), __args);
			} finally {
				// Deletes the created string. The two JSON arguments are kept alive, not deleted.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for logEventSync(String, JSONObject, JSONObject, boolean) callbacks.
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the four-argument logEventSync.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z == null)
				cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z);
			return cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Forwards three converted references and a bool to the managed overload.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LogEventSync (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='boolean']]"
		[Register ("logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V", "GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_ZHandler")]
		public virtual unsafe void LogEventSync (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2, bool p3)
		{
			if (id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Four slots, with the boolean last.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;Z)V"), __args);
			} finally {
				// The cleanup order does not matter here. Deleting the string and keeping the
				// wrappers alive are independent of each other.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for the five-argument logEventSync, descriptor suffix JZ (long, boolean).
		/// </summary>
		static Delegate cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
#pragma warning disable 0169
		/// <summary>
		/// Connector for that overload. It mirrors the five-argument logEvent connector.
		/// </summary>
		static Delegate GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZHandler ()
		{
			if (cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ == null)
				cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, long, bool>) n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ);
			return cb_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
		}

		/// <summary>
		/// Converts the three reference arguments, receives the long and bool directly, and
		/// forwards all five.
		/// </summary>
		static void n_LogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, long p3, bool p4)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LogEventSync (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor
		/// (Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V.
		/// </summary>
		static IntPtr id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logEventSync' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='long'] and parameter[5][@type='boolean']]"
		[Register ("logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V", "GetLogEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZHandler")]
		public virtual unsafe void LogEventSync (string p0, global::Org.Json.JSONObject p1, global::Org.Json.JSONObject p2, long p3, bool p4)
		{
			if (id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ == IntPtr.Zero)
				id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ = JNIEnv.GetMethodID (class_ref, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Five slots in signature order.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// The long is stored as a jlong and the following slot holds the boolean.
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logEventSync_Ljava_lang_String_Lorg_json_JSONObject_Lorg_json_JSONObject_JZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logEventSync", "(Ljava/lang/String;Lorg/json/JSONObject;Lorg/json/JSONObject;JZ)V"), __args);
			} finally {
				// Frees the one Java string this call created.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate for logRevenue(double). D is the JNI code for a Java double.
		/// </summary>
		static Delegate cb_logRevenue_D;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LogRevenue(double). The delegate receives a managed double.
		/// </summary>
		static Delegate GetLogRevenue_DHandler ()
		{
			if (cb_logRevenue_D == null)
				cb_logRevenue_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_LogRevenue_D);
			return cb_logRevenue_D;
		}

		/// <summary>
		/// Forwards the double to the managed overload. There are no references to convert.
		/// </summary>
		static void n_LogRevenue_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LogRevenue (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for logRevenue with descriptor (D)V.
		/// </summary>
		static IntPtr id_logRevenue_D;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logRevenue' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("logRevenue", "(D)V", "GetLogRevenue_DHandler")]
		public virtual unsafe void LogRevenue (double p0)
		{
			// This overload shares the Java name logRevenue with two others, so the descriptor is
			// what picks the right one.
			if (id_logRevenue_D == IntPtr.Zero)
				id_logRevenue_D = JNIEnv.GetMethodID (class_ref, "logRevenue", "(D)V");
			try {
				// A single slot holding the double.
				JValue* __args = stackalloc JValue [1];
				// The double is passed bit for bit as a jdouble, so a value such as 9.99 reaches
				// Java unchanged.
				__args [0] = new JValue (p0);
				// No references are created or borrowed, so the finally block has nothing to do.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logRevenue_D, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logRevenue", "(D)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for logRevenue(String, int, double). The name suffix ID stands for the
		/// descriptor's int and double.
		/// </summary>
		static Delegate cb_logRevenue_Ljava_lang_String_ID;
#pragma warning disable 0169
		/// <summary>
		/// Connector for this overload. The delegate takes a string handle, an int and a double.
		/// </summary>
		static Delegate GetLogRevenue_Ljava_lang_String_IDHandler ()
		{
			if (cb_logRevenue_Ljava_lang_String_ID == null)
				cb_logRevenue_Ljava_lang_String_ID = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, double>) n_LogRevenue_Ljava_lang_String_ID);
			return cb_logRevenue_Ljava_lang_String_ID;
		}

		/// <summary>
		/// Copies the string, takes the int and double as primitives, and forwards all three.
		/// </summary>
		static void n_LogRevenue_Ljava_lang_String_ID (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, double p2)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string belongs to the caller and is read with DoNotTransfer.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LogRevenue (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor (Ljava/lang/String;ID)V: a String, a 32-bit int and a double,
		/// returning void.
		/// </summary>
		static IntPtr id_logRevenue_Ljava_lang_String_ID;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logRevenue' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='double']]"
		[Register ("logRevenue", "(Ljava/lang/String;ID)V", "GetLogRevenue_Ljava_lang_String_IDHandler")]
		public virtual unsafe void LogRevenue (string p0, int p1, double p2)
		{
			if (id_logRevenue_Ljava_lang_String_ID == IntPtr.Zero)
				id_logRevenue_Ljava_lang_String_ID = JNIEnv.GetMethodID (class_ref, "logRevenue", "(Ljava/lang/String;ID)V");
			// Creates the Java string for p0, or a null reference if p0 is null.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots, in the order string, int, double.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				// The int fills a 32-bit jint slot.
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logRevenue_Ljava_lang_String_ID, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logRevenue", "(Ljava/lang/String;ID)V"), __args);
			} finally {
				// Frees the only reference created here.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for the five-argument logRevenue: String, int, double, String, String.
		/// </summary>
		static Delegate cb_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for that overload. The delegate mixes three handles with an int and a double.
		/// </summary>
		static Delegate GetLogRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_ == null)
				cb_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, double, IntPtr, IntPtr>) n_LogRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_);
			return cb_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the three string handles and passes the int and double through unchanged.
		/// </summary>
		static void n_LogRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, double p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			// The last two strings are copied the same way as the first. Any of them may be null.
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.LogRevenue (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for descriptor (Ljava/lang/String;IDLjava/lang/String;Ljava/lang/String;)V.
		/// </summary>
		static IntPtr id_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logRevenue' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='double'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String']]"
		[Register ("logRevenue", "(Ljava/lang/String;IDLjava/lang/String;Ljava/lang/String;)V", "GetLogRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void LogRevenue (string p0, int p1, double p2, string p3, string p4)
		{
			if (id_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logRevenue", "(Ljava/lang/String;IDLjava/lang/String;Ljava/lang/String;)V");
			// Three Java strings are created one after another before the try. If a later
			// NewString throws, the earlier ones are not reached by the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				// Five slots: string, int, double, string, string.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// The fourth and fifth slots hold the second and third Java strings, as the
				// descriptor orders them.
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (native_p4);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logRevenue_Ljava_lang_String_IDLjava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logRevenue", "(Ljava/lang/String;IDLjava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				// Every string created for the call is deleted. There are three NewString calls,
				// so there are three DeleteLocalRef calls.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		/// <summary>
		/// Delegate for logRevenueV2(Revenue) callbacks.
		/// </summary>
		static Delegate cb_logRevenueV2_Lcom_amplitude_api_Revenue_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for LogRevenueV2. The delegate takes one Revenue handle and returns nothing.
		/// </summary>
		static Delegate GetLogRevenueV2_Lcom_amplitude_api_Revenue_Handler ()
		{
			if (cb_logRevenueV2_Lcom_amplitude_api_Revenue_ == null)
				cb_logRevenueV2_Lcom_amplitude_api_Revenue_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LogRevenueV2_Lcom_amplitude_api_Revenue_);
			return cb_logRevenueV2_Lcom_amplitude_api_Revenue_;
		}

		/// <summary>
		/// Handles Java's logRevenueV2 on a subclass peer and rebuilds the Revenue wrapper.
		/// </summary>
		static void n_LogRevenueV2_Lcom_amplitude_api_Revenue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Revenue reference belongs to the caller, so DoNotTransfer is used.
			global::Com.Amplitude.Api.Revenue p0 = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Revenue> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LogRevenueV2 (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for logRevenueV2 with descriptor (Lcom/amplitude/api/Revenue;)V.
		/// </summary>
		static IntPtr id_logRevenueV2_Lcom_amplitude_api_Revenue_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='logRevenueV2' and count(parameter)=1 and parameter[1][@type='com.amplitude.api.Revenue']]"
		[Register ("logRevenueV2", "(Lcom/amplitude/api/Revenue;)V", "GetLogRevenueV2_Lcom_amplitude_api_Revenue_Handler")]
		public virtual unsafe void LogRevenueV2 (global::Com.Amplitude.Api.Revenue p0)
		{
			if (id_logRevenueV2_Lcom_amplitude_api_Revenue_ == IntPtr.Zero)
				id_logRevenueV2_Lcom_amplitude_api_Revenue_ = JNIEnv.GetMethodID (class_ref, "logRevenueV2", "(Lcom/amplitude/api/Revenue;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// Passes the Revenue object's handle, or zero for null.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_logRevenueV2_Lcom_amplitude_api_Revenue_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "logRevenueV2", "(Lcom/amplitude/api/Revenue;)V"), __args);
			} finally {
				// Holds the Revenue wrapper until the call returns, so its Java reference stays
				// valid throughout.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for regenerateDeviceId callbacks.
		/// </summary>
		static Delegate cb_regenerateDeviceId;
#pragma warning disable 0169
		/// <summary>
		/// Connector for RegenerateDeviceId. The delegate returns the handle of an AmplitudeClient.
		/// </summary>
		static Delegate GetRegenerateDeviceIdHandler ()
		{
			if (cb_regenerateDeviceId == null)
				cb_regenerateDeviceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_RegenerateDeviceId);
			return cb_regenerateDeviceId;
		}

		/// <summary>
		/// Calls the managed method, which may be overridden, and hands its result back to Java.
		/// </summary>
		static IntPtr n_RegenerateDeviceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The AmplitudeClient result becomes a new local reference for Java to own.
			return JNIEnv.ToLocalJniHandle (__this.RegenerateDeviceId ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for regenerateDeviceId with descriptor ()Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_regenerateDeviceId;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='regenerateDeviceId' and count(parameter)=0]"
		[Register ("regenerateDeviceId", "()Lcom/amplitude/api/AmplitudeClient;", "GetRegenerateDeviceIdHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient RegenerateDeviceId ()
		{
			if (id_regenerateDeviceId == IntPtr.Zero)
				id_regenerateDeviceId = JNIEnv.GetMethodID (class_ref, "regenerateDeviceId", "()Lcom/amplitude/api/AmplitudeClient;");
			try {

				// No arguments. The result is wrapped with TransferLocalRef on either branch.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_regenerateDeviceId), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "regenerateDeviceId", "()Lcom/amplitude/api/AmplitudeClient;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setDeviceId(String) callbacks.
		/// </summary>
		static Delegate cb_setDeviceId_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetDeviceId. The delegate takes a string handle and returns an object
		/// handle.
		/// </summary>
		static Delegate GetSetDeviceId_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceId_Ljava_lang_String_ == null)
				cb_setDeviceId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDeviceId_Ljava_lang_String_);
			return cb_setDeviceId_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's setDeviceId on a subclass peer. It converts the argument in and the
		/// result out.
		/// </summary>
		static IntPtr n_SetDeviceId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the caller's string. A null handle becomes a null managed string.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Turns the returned wrapper into a local reference that Java owns after the handler
			// returns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDeviceId (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setDeviceId with descriptor
		/// (Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setDeviceId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setDeviceId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setDeviceId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;", "GetSetDeviceId_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetDeviceId (string p0)
		{
			if (id_setDeviceId_Ljava_lang_String_ == IntPtr.Zero)
				id_setDeviceId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDeviceId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;");
			// Creates the Java string argument before the try so that it is always freed.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The Java result is wrapped and owned by the managed wrapper. The argument string
				// is freed separately in finally.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setDeviceId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDeviceId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// The string is deleted after the result has already been wrapped, so the result
				// does not depend on it.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for setEventMaxCount(int) callbacks.
		/// </summary>
		static Delegate cb_setEventMaxCount_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEventMaxCount. The delegate takes an int and returns an object handle.
		/// </summary>
		static Delegate GetSetEventMaxCount_IHandler ()
		{
			if (cb_setEventMaxCount_I == null)
				cb_setEventMaxCount_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetEventMaxCount_I);
			return cb_setEventMaxCount_I;
		}

		/// <summary>
		/// Forwards the int to the managed method and returns the resulting AmplitudeClient to
		/// Java.
		/// </summary>
		static IntPtr n_SetEventMaxCount_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetEventMaxCount (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setEventMaxCount with descriptor (I)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setEventMaxCount_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setEventMaxCount' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEventMaxCount", "(I)Lcom/amplitude/api/AmplitudeClient;", "GetSetEventMaxCount_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetEventMaxCount (int p0)
		{
			if (id_setEventMaxCount_I == IntPtr.Zero)
				id_setEventMaxCount_I = JNIEnv.GetMethodID (class_ref, "setEventMaxCount", "(I)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The int is passed as a 32-bit jint. No range check is made here, so negative
				// values reach Java unchanged.
				__args [0] = new JValue (p0);
				// The returned object is wrapped with TransferLocalRef, so chained calls on the
				// result do not leak references.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setEventMaxCount_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventMaxCount", "(I)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setEventUploadMaxBatchSize(int) callbacks.
		/// </summary>
		static Delegate cb_setEventUploadMaxBatchSize_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEventUploadMaxBatchSize. It has the same shape as the other int
		/// setters.
		/// </summary>
		static Delegate GetSetEventUploadMaxBatchSize_IHandler ()
		{
			if (cb_setEventUploadMaxBatchSize_I == null)
				cb_setEventUploadMaxBatchSize_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetEventUploadMaxBatchSize_I);
			return cb_setEventUploadMaxBatchSize_I;
		}

		/// <summary>
		/// Forwards the int and returns the wrapper result as a local handle.
		/// </summary>
		static IntPtr n_SetEventUploadMaxBatchSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetEventUploadMaxBatchSize (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setEventUploadMaxBatchSize with descriptor
		/// (I)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setEventUploadMaxBatchSize_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setEventUploadMaxBatchSize' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEventUploadMaxBatchSize", "(I)Lcom/amplitude/api/AmplitudeClient;", "GetSetEventUploadMaxBatchSize_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetEventUploadMaxBatchSize (int p0)
		{
			if (id_setEventUploadMaxBatchSize_I == IntPtr.Zero)
				id_setEventUploadMaxBatchSize_I = JNIEnv.GetMethodID (class_ref, "setEventUploadMaxBatchSize", "(I)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// A single jint argument. No validation happens on this side.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setEventUploadMaxBatchSize_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventUploadMaxBatchSize", "(I)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setEventUploadPeriodMillis(int) callbacks.
		/// </summary>
		static Delegate cb_setEventUploadPeriodMillis_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEventUploadPeriodMillis.
		/// </summary>
		static Delegate GetSetEventUploadPeriodMillis_IHandler ()
		{
			if (cb_setEventUploadPeriodMillis_I == null)
				cb_setEventUploadPeriodMillis_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetEventUploadPeriodMillis_I);
			return cb_setEventUploadPeriodMillis_I;
		}

		/// <summary>
		/// Forwards the period to the managed method and returns its result to Java.
		/// </summary>
		static IntPtr n_SetEventUploadPeriodMillis_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetEventUploadPeriodMillis (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setEventUploadPeriodMillis. The descriptor takes I, a 32-bit int, so the
		/// largest period it can express is 2147483647 milliseconds.
		/// </summary>
		static IntPtr id_setEventUploadPeriodMillis_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setEventUploadPeriodMillis' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEventUploadPeriodMillis", "(I)Lcom/amplitude/api/AmplitudeClient;", "GetSetEventUploadPeriodMillis_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetEventUploadPeriodMillis (int p0)
		{
			if (id_setEventUploadPeriodMillis_I == IntPtr.Zero)
				id_setEventUploadPeriodMillis_I = JNIEnv.GetMethodID (class_ref, "setEventUploadPeriodMillis", "(I)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The int is passed unchanged. Unlike the session-time setters, this one has no
				// long parameter.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setEventUploadPeriodMillis_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventUploadPeriodMillis", "(I)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setEventUploadThreshold(int) callbacks.
		/// </summary>
		static Delegate cb_setEventUploadThreshold_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEventUploadThreshold.
		/// </summary>
		static Delegate GetSetEventUploadThreshold_IHandler ()
		{
			if (cb_setEventUploadThreshold_I == null)
				cb_setEventUploadThreshold_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetEventUploadThreshold_I);
			return cb_setEventUploadThreshold_I;
		}

		/// <summary>
		/// Forwards the threshold and returns the wrapper as a local handle.
		/// </summary>
		static IntPtr n_SetEventUploadThreshold_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetEventUploadThreshold (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setEventUploadThreshold with descriptor
		/// (I)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setEventUploadThreshold_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setEventUploadThreshold' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setEventUploadThreshold", "(I)Lcom/amplitude/api/AmplitudeClient;", "GetSetEventUploadThreshold_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetEventUploadThreshold (int p0)
		{
			if (id_setEventUploadThreshold_I == IntPtr.Zero)
				id_setEventUploadThreshold_I = JNIEnv.GetMethodID (class_ref, "setEventUploadThreshold", "(I)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// One jint argument, with an empty finally block because there is nothing to free.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setEventUploadThreshold_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEventUploadThreshold", "(I)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setFlushEventsOnClose(boolean) callbacks.
		/// </summary>
		static Delegate cb_setFlushEventsOnClose_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetFlushEventsOnClose. The delegate takes a bool and returns an object
		/// handle.
		/// </summary>
		static Delegate GetSetFlushEventsOnClose_ZHandler ()
		{
			if (cb_setFlushEventsOnClose_Z == null)
				cb_setFlushEventsOnClose_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetFlushEventsOnClose_Z);
			return cb_setFlushEventsOnClose_Z;
		}

		/// <summary>
		/// Forwards the flag and returns the resulting AmplitudeClient to Java.
		/// </summary>
		static IntPtr n_SetFlushEventsOnClose_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetFlushEventsOnClose (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setFlushEventsOnClose with descriptor
		/// (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setFlushEventsOnClose_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setFlushEventsOnClose' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setFlushEventsOnClose", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetSetFlushEventsOnClose_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetFlushEventsOnClose (bool p0)
		{
			if (id_setFlushEventsOnClose_Z == IntPtr.Zero)
				id_setFlushEventsOnClose_Z = JNIEnv.GetMethodID (class_ref, "setFlushEventsOnClose", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The flag travels as a jboolean.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setFlushEventsOnClose_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFlushEventsOnClose", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setGroup(String, Object) callbacks.
		/// </summary>
		static Delegate cb_setGroup_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetGroup. The delegate takes two handles and returns nothing.
		/// </summary>
		static Delegate GetSetGroup_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_setGroup_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_setGroup_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetGroup_Ljava_lang_String_Ljava_lang_Object_);
			return cb_setGroup_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Handles Java's setGroup on a subclass peer. The second argument may be any Java object.
		/// </summary>
		static void n_SetGroup_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wrapped as Java.Lang.Object, the most general wrapper, because the descriptor only
			// promises java.lang.Object.
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetGroup (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setGroup with descriptor (Ljava/lang/String;Ljava/lang/Object;)V.
		/// </summary>
		static IntPtr id_setGroup_Ljava_lang_String_Ljava_lang_Object_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setGroup' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("setGroup", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetSetGroup_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe void SetGroup (string p0, global::Java.Lang.Object p1)
		{
			if (id_setGroup_Ljava_lang_String_Ljava_lang_Object_ == IntPtr.Zero)
				id_setGroup_Ljava_lang_String_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "setGroup", "(Ljava/lang/String;Ljava/lang/Object;)V");
			// The group name becomes a Java string that this method owns and frees.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// p1 is passed as its handle whatever its concrete Java type.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setGroup_Ljava_lang_String_Ljava_lang_Object_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setGroup", "(Ljava/lang/String;Ljava/lang/Object;)V"), __args);
			} finally {
				// Frees the group-name string.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p1's wrapper alive until Java has received and used its handle.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate for setLogLevel(int) callbacks.
		/// </summary>
		static Delegate cb_setLogLevel_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetLogLevel.
		/// </summary>
		static Delegate GetSetLogLevel_IHandler ()
		{
			if (cb_setLogLevel_I == null)
				cb_setLogLevel_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetLogLevel_I);
			return cb_setLogLevel_I;
		}

		/// <summary>
		/// Forwards the level as an int and returns the wrapper result.
		/// </summary>
		static IntPtr n_SetLogLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLogLevel (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setLogLevel with descriptor (I)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setLogLevel_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLogLevel", "(I)Lcom/amplitude/api/AmplitudeClient;", "GetSetLogLevel_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetLogLevel (int p0)
		{
			if (id_setLogLevel_I == IntPtr.Zero)
				id_setLogLevel_I = JNIEnv.GetMethodID (class_ref, "setLogLevel", "(I)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The int level is passed as it is. What each level value means is decided on the
				// Java side.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setLogLevel_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLogLevel", "(I)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setMinTimeBetweenSessionsMillis(long) callbacks.
		/// </summary>
		static Delegate cb_setMinTimeBetweenSessionsMillis_J;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetMinTimeBetweenSessionsMillis. The delegate takes a long, matching J.
		/// </summary>
		static Delegate GetSetMinTimeBetweenSessionsMillis_JHandler ()
		{
			if (cb_setMinTimeBetweenSessionsMillis_J == null)
				cb_setMinTimeBetweenSessionsMillis_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_SetMinTimeBetweenSessionsMillis_J);
			return cb_setMinTimeBetweenSessionsMillis_J;
		}

		/// <summary>
		/// Forwards the 64-bit value and returns the wrapper to Java.
		/// </summary>
		static IntPtr n_SetMinTimeBetweenSessionsMillis_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetMinTimeBetweenSessionsMillis (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setMinTimeBetweenSessionsMillis with descriptor
		/// (J)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setMinTimeBetweenSessionsMillis_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setMinTimeBetweenSessionsMillis' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setMinTimeBetweenSessionsMillis", "(J)Lcom/amplitude/api/AmplitudeClient;", "GetSetMinTimeBetweenSessionsMillis_JHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetMinTimeBetweenSessionsMillis (long p0)
		{
			if (id_setMinTimeBetweenSessionsMillis_J == IntPtr.Zero)
				id_setMinTimeBetweenSessionsMillis_J = JNIEnv.GetMethodID (class_ref, "setMinTimeBetweenSessionsMillis", "(J)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The long fills a jlong slot, so values above Int32.MaxValue are passed intact.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setMinTimeBetweenSessionsMillis_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMinTimeBetweenSessionsMillis", "(J)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setOffline(boolean) callbacks.
		/// </summary>
		static Delegate cb_setOffline_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetOffline.
		/// </summary>
		static Delegate GetSetOffline_ZHandler ()
		{
			if (cb_setOffline_Z == null)
				cb_setOffline_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetOffline_Z);
			return cb_setOffline_Z;
		}

		/// <summary>
		/// Forwards the flag to the managed method, which may be overridden, and returns its
		/// result.
		/// </summary>
		static IntPtr n_SetOffline_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOffline (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setOffline with descriptor (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setOffline_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setOffline' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setOffline", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetSetOffline_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetOffline (bool p0)
		{
			if (id_setOffline_Z == IntPtr.Zero)
				id_setOffline_Z = JNIEnv.GetMethodID (class_ref, "setOffline", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// A single boolean argument. Nothing has to be freed or kept alive.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setOffline_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOffline", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setOptOut(boolean) callbacks.
		/// </summary>
		static Delegate cb_setOptOut_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetOptOut.
		/// </summary>
		static Delegate GetSetOptOut_ZHandler ()
		{
			if (cb_setOptOut_Z == null)
				cb_setOptOut_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetOptOut_Z);
			return cb_setOptOut_Z;
		}

		/// <summary>
		/// Forwards the flag and returns the resulting AmplitudeClient as a local handle.
		/// </summary>
		static IntPtr n_SetOptOut_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOptOut (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setOptOut with descriptor (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setOptOut_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setOptOut' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setOptOut", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetSetOptOut_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetOptOut (bool p0)
		{
			if (id_setOptOut_Z == IntPtr.Zero)
				id_setOptOut_Z = JNIEnv.GetMethodID (class_ref, "setOptOut", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The boolean is the only argument. The IsOptedOut getter reads from the same Java
				// object through a separate method ID.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setOptOut_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOptOut", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setSessionTimeoutMillis(long) callbacks.
		/// </summary>
		static Delegate cb_setSessionTimeoutMillis_J;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetSessionTimeoutMillis.
		/// </summary>
		static Delegate GetSetSessionTimeoutMillis_JHandler ()
		{
			if (cb_setSessionTimeoutMillis_J == null)
				cb_setSessionTimeoutMillis_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr>) n_SetSessionTimeoutMillis_J);
			return cb_setSessionTimeoutMillis_J;
		}

		/// <summary>
		/// Forwards the long timeout and returns the wrapper result.
		/// </summary>
		static IntPtr n_SetSessionTimeoutMillis_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetSessionTimeoutMillis (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setSessionTimeoutMillis with descriptor
		/// (J)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setSessionTimeoutMillis_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setSessionTimeoutMillis' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setSessionTimeoutMillis", "(J)Lcom/amplitude/api/AmplitudeClient;", "GetSetSessionTimeoutMillis_JHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetSessionTimeoutMillis (long p0)
		{
			if (id_setSessionTimeoutMillis_J == IntPtr.Zero)
				id_setSessionTimeoutMillis_J = JNIEnv.GetMethodID (class_ref, "setSessionTimeoutMillis", "(J)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// Stored as a jlong, so a timeout such as 3000000000 milliseconds is not
				// truncated.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setSessionTimeoutMillis_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSessionTimeoutMillis", "(J)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setUserId(String) callbacks.
		/// </summary>
		static Delegate cb_setUserId_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetUserId.
		/// </summary>
		static Delegate GetSetUserId_Ljava_lang_String_Handler ()
		{
			if (cb_setUserId_Ljava_lang_String_ == null)
				cb_setUserId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetUserId_Ljava_lang_String_);
			return cb_setUserId_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's setUserId on a subclass peer by copying the string and forwarding it.
		/// </summary>
		static IntPtr n_SetUserId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The caller's string is copied without taking ownership. A null ID stays null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetUserId (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setUserId with descriptor
		/// (Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_setUserId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setUserId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setUserId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;", "GetSetUserId_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient SetUserId (string p0)
		{
			if (id_setUserId_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUserId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;");
			// The Java copy of the user ID, freed in finally. The UserId getter reads the value
			// back through getUserId.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_setUserId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUserId", "(Ljava/lang/String;)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the string reference once the call has returned or thrown.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for setUserProperties(JSONObject) callbacks.
		/// </summary>
		static Delegate cb_setUserProperties_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the one-argument SetUserProperties.
		/// </summary>
		static Delegate GetSetUserProperties_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setUserProperties_Lorg_json_JSONObject_ == null)
				cb_setUserProperties_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUserProperties_Lorg_json_JSONObject_);
			return cb_setUserProperties_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Handles Java's setUserProperties(JSONObject) and rebuilds the JSON wrapper from the
		/// caller's handle.
		/// </summary>
		static void n_SetUserProperties_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer, because the JSONObject reference belongs to the calling JNI frame.
			global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUserProperties (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setUserProperties with descriptor (Lorg/json/JSONObject;)V.
		/// </summary>
		static IntPtr id_setUserProperties_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setUserProperties' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("setUserProperties", "(Lorg/json/JSONObject;)V", "GetSetUserProperties_Lorg_json_JSONObject_Handler")]
		public virtual unsafe void SetUserProperties (global::Org.Json.JSONObject p0)
		{
			if (id_setUserProperties_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_setUserProperties_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "setUserProperties", "(Lorg/json/JSONObject;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// Passes the JSONObject handle, or zero for null.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setUserProperties_Lorg_json_JSONObject_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUserProperties", "(Lorg/json/JSONObject;)V"), __args);
			} finally {
				// Keeps the JSON wrapper alive until the call has completed.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for setUserProperties(JSONObject, boolean) callbacks.
		/// </summary>
		static Delegate cb_setUserProperties_Lorg_json_JSONObject_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument SetUserProperties.
		/// </summary>
		static Delegate GetSetUserProperties_Lorg_json_JSONObject_ZHandler ()
		{
			if (cb_setUserProperties_Lorg_json_JSONObject_Z == null)
				cb_setUserProperties_Lorg_json_JSONObject_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetUserProperties_Lorg_json_JSONObject_Z);
			return cb_setUserProperties_Lorg_json_JSONObject_Z;
		}

		/// <summary>
		/// Forwards the JSON wrapper and the flag to the matching managed overload.
		/// </summary>
		static void n_SetUserProperties_Lorg_json_JSONObject_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUserProperties (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setUserProperties with descriptor (Lorg/json/JSONObject;Z)V.
		/// </summary>
		static IntPtr id_setUserProperties_Lorg_json_JSONObject_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='setUserProperties' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='boolean']]"
		[Register ("setUserProperties", "(Lorg/json/JSONObject;Z)V", "GetSetUserProperties_Lorg_json_JSONObject_ZHandler")]
		public virtual unsafe void SetUserProperties (global::Org.Json.JSONObject p0, bool p1)
		{
			if (id_setUserProperties_Lorg_json_JSONObject_Z == IntPtr.Zero)
				id_setUserProperties_Lorg_json_JSONObject_Z = JNIEnv.GetMethodID (class_ref, "setUserProperties", "(Lorg/json/JSONObject;Z)V");
			try {
				JValue* __args = stackalloc JValue [2];
				// The JSONObject comes first and the boolean second, as in the descriptor.
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setUserProperties_Lorg_json_JSONObject_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUserProperties", "(Lorg/json/JSONObject;Z)V"), __args);
			} finally {
				// Only the JSONObject needs holding, because the flag is a primitive.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for trackSessionEvents(boolean) callbacks.
		/// </summary>
		static Delegate cb_trackSessionEvents_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for TrackSessionEvents.
		/// </summary>
		static Delegate GetTrackSessionEvents_ZHandler ()
		{
			if (cb_trackSessionEvents_Z == null)
				cb_trackSessionEvents_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_TrackSessionEvents_Z);
			return cb_trackSessionEvents_Z;
		}

		/// <summary>
		/// Forwards the flag and returns the resulting AmplitudeClient to Java.
		/// </summary>
		static IntPtr n_TrackSessionEvents_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TrackSessionEvents (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for trackSessionEvents with descriptor (Z)Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_trackSessionEvents_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='trackSessionEvents' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("trackSessionEvents", "(Z)Lcom/amplitude/api/AmplitudeClient;", "GetTrackSessionEvents_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient TrackSessionEvents (bool p0)
		{
			if (id_trackSessionEvents_Z == IntPtr.Zero)
				id_trackSessionEvents_Z = JNIEnv.GetMethodID (class_ref, "trackSessionEvents", "(Z)Lcom/amplitude/api/AmplitudeClient;");
			try {
				JValue* __args = stackalloc JValue [1];
				// A single boolean argument with no cleanup needed.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_trackSessionEvents_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "trackSessionEvents", "(Z)Lcom/amplitude/api/AmplitudeClient;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for truncate(String). This is one of three truncate overloads that differ only
		/// in argument and return types.
		/// </summary>
		static Delegate cb_truncate_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Truncate(string). The delegate takes one string handle and returns
		/// another.
		/// </summary>
		static Delegate GetTruncate_Ljava_lang_String_Handler ()
		{
			if (cb_truncate_Ljava_lang_String_ == null)
				cb_truncate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Truncate_Ljava_lang_String_);
			return cb_truncate_Ljava_lang_String_;
		}

		/// <summary>
		/// Handles Java's truncate(String) on a subclass peer. The managed result comes back as a
		/// new Java string.
		/// </summary>
		static IntPtr n_Truncate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new local reference from the managed result, and the JNI caller
			// owns it after the return. Null maps to a null reference.
			IntPtr __ret = JNIEnv.NewString (__this.Truncate (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for truncate with descriptor (Ljava/lang/String;)Ljava/lang/String;.
		/// </summary>
		static IntPtr id_truncate_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='truncate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("truncate", "(Ljava/lang/String;)Ljava/lang/String;", "GetTruncate_Ljava_lang_String_Handler")]
		public virtual unsafe string Truncate (string p0)
		{
			if (id_truncate_Ljava_lang_String_ == IntPtr.Zero)
				id_truncate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "truncate", "(Ljava/lang/String;)Ljava/lang/String;");
			// The argument string is created here and deleted in finally, separately from the
			// returned string.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned Java string is copied into managed memory, and TransferLocalRef
				// frees its reference. The argument reference is still freed in finally.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_truncate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "truncate", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the argument string. The result's reference was already released by
				// GetString.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for truncate(JSONArray) callbacks.
		/// </summary>
		static Delegate cb_truncate_Lorg_json_JSONArray_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Truncate(JSONArray). The delegate takes and returns an object handle.
		/// </summary>
		static Delegate GetTruncate_Lorg_json_JSONArray_Handler ()
		{
			if (cb_truncate_Lorg_json_JSONArray_ == null)
				cb_truncate_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Truncate_Lorg_json_JSONArray_);
			return cb_truncate_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Rebuilds the JSONArray from the caller's handle and returns the managed result as a
		/// local handle.
		/// </summary>
		static IntPtr n_Truncate_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer, because the array reference is the caller's.
			global::Org.Json.JSONArray p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Truncate (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for truncate with descriptor (Lorg/json/JSONArray;)Lorg/json/JSONArray;.
		/// </summary>
		static IntPtr id_truncate_Lorg_json_JSONArray_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='truncate' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
		[Register ("truncate", "(Lorg/json/JSONArray;)Lorg/json/JSONArray;", "GetTruncate_Lorg_json_JSONArray_Handler")]
		public virtual unsafe global::Org.Json.JSONArray Truncate (global::Org.Json.JSONArray p0)
		{
			if (id_truncate_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_truncate_Lorg_json_JSONArray_ = JNIEnv.GetMethodID (class_ref, "truncate", "(Lorg/json/JSONArray;)Lorg/json/JSONArray;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The result is wrapped as a JSONArray. Whether that is the same Java object as p0
				// depends on the Java method.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (JNIEnv.CallObjectMethod  (Handle, id_truncate_Lorg_json_JSONArray_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "truncate", "(Lorg/json/JSONArray;)Lorg/json/JSONArray;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's wrapper alive through the call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for truncate(JSONObject) callbacks.
		/// </summary>
		static Delegate cb_truncate_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Truncate(JSONObject).
		/// </summary>
		static Delegate GetTruncate_Lorg_json_JSONObject_Handler ()
		{
			if (cb_truncate_Lorg_json_JSONObject_ == null)
				cb_truncate_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Truncate_Lorg_json_JSONObject_);
			return cb_truncate_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Rebuilds the JSONObject, forwards it to the managed overload, and returns its result as
		/// a local handle.
		/// </summary>
		static IntPtr n_Truncate_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Truncate (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for truncate with descriptor (Lorg/json/JSONObject;)Lorg/json/JSONObject;.
		/// </summary>
		static IntPtr id_truncate_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='truncate' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("truncate", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "GetTruncate_Lorg_json_JSONObject_Handler")]
		public virtual unsafe global::Org.Json.JSONObject Truncate (global::Org.Json.JSONObject p0)
		{
			if (id_truncate_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_truncate_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "truncate", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The return type decides the wrapper: this overload wraps the result as a
				// JSONObject, not as a JSONArray or a string.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_truncate_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "truncate", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds the argument wrapper until the JNI call returns.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for uploadEvents callbacks.
		/// </summary>
		static Delegate cb_uploadEvents;
#pragma warning disable 0169
		/// <summary>
		/// Connector for UploadEvents. The delegate takes only env and this.
		/// </summary>
		static Delegate GetUploadEventsHandler ()
		{
			if (cb_uploadEvents == null)
				cb_uploadEvents = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UploadEvents);
			return cb_uploadEvents;
		}

		/// <summary>
		/// Java calls this when a subclass peer's uploadEvents runs. It forwards to the virtual
		/// managed method.
		/// </summary>
		static void n_UploadEvents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// No arguments and no result, so there is nothing to marshal in either direction.
			__this.UploadEvents ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for uploadEvents with descriptor ()V.
		/// </summary>
		static IntPtr id_uploadEvents;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='uploadEvents' and count(parameter)=0]"
		[Register ("uploadEvents", "()V", "GetUploadEventsHandler")]
		public virtual unsafe void UploadEvents ()
		{
			if (id_uploadEvents == IntPtr.Zero)
				id_uploadEvents = JNIEnv.GetMethodID (class_ref, "uploadEvents", "()V");
			try {

				// With no arguments and a void result, the only choice left is virtual or
				// non-virtual dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_uploadEvents);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "uploadEvents", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for useAdvertisingIdForDeviceId callbacks.
		/// </summary>
		static Delegate cb_useAdvertisingIdForDeviceId;
#pragma warning disable 0169
		/// <summary>
		/// Connector for UseAdvertisingIdForDeviceId.
		/// </summary>
		static Delegate GetUseAdvertisingIdForDeviceIdHandler ()
		{
			if (cb_useAdvertisingIdForDeviceId == null)
				cb_useAdvertisingIdForDeviceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_UseAdvertisingIdForDeviceId);
			return cb_useAdvertisingIdForDeviceId;
		}

		/// <summary>
		/// Calls the managed method, which may be overridden, and returns its AmplitudeClient
		/// result to Java.
		/// </summary>
		static IntPtr n_UseAdvertisingIdForDeviceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.AmplitudeClient __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle passes Java a new reference, or zero when the result is null.
			return JNIEnv.ToLocalJniHandle (__this.UseAdvertisingIdForDeviceId ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for useAdvertisingIdForDeviceId with descriptor
		/// ()Lcom/amplitude/api/AmplitudeClient;.
		/// </summary>
		static IntPtr id_useAdvertisingIdForDeviceId;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='AmplitudeClient']/method[@name='useAdvertisingIdForDeviceId' and count(parameter)=0]"
		[Register ("useAdvertisingIdForDeviceId", "()Lcom/amplitude/api/AmplitudeClient;", "GetUseAdvertisingIdForDeviceIdHandler")]
		public virtual unsafe global::Com.Amplitude.Api.AmplitudeClient UseAdvertisingIdForDeviceId ()
		{
			if (id_useAdvertisingIdForDeviceId == IntPtr.Zero)
				id_useAdvertisingIdForDeviceId = JNIEnv.GetMethodID (class_ref, "useAdvertisingIdForDeviceId", "()Lcom/amplitude/api/AmplitudeClient;");
			try {

				// Same dispatch choice as every instance member. Both branches wrap the result
				// with TransferLocalRef so the local reference is released.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallObjectMethod  (Handle, id_useAdvertisingIdForDeviceId), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.AmplitudeClient> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "useAdvertisingIdForDeviceId", "()Lcom/amplitude/api/AmplitudeClient;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
