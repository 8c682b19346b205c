/*
 * Exposes a Java Identify object to managed code through JNI: each wrapper holds a handle to one
 * Java instance and forwards work across the boundary. Outgoing calls go through the public Add
 * overloads. Each one looks up and caches a method ID, turns its arguments into JNI values, calls
 * Java and wraps the Identify that comes back. Incoming calls, made when a managed subclass
 * overrides a method, arrive at the static n_ methods, whose delegates the Get…Handler methods
 * build once. Class, field and method IDs are static, so every instance shares them, and they are
 * filled lazily, with IntPtr.Zero or null meaning not yet looked up.
 */
using System;
using Android.Runtime;

namespace Com.Amplitude.Api {
	[global::Android.Runtime.Register ("com/amplitude/api/Identify", DoNotGenerateAcw=true)]
	public partial class Identify : global::Java.Lang.Object {

		/// <summary>
		/// JNI field ID of the Java userProperties field, shared by all instances; it stays
		/// IntPtr.Zero until the first get or set looks it up, and both accessors reuse it after
		/// that.
		/// </summary>
		static IntPtr userProperties_jfieldId;

		/// <summary>
		/// Reads and writes the Java field directly instead of calling a Java method; the
		/// "Ljava/util/Set;" signature must match the field's declared Java type or GetFieldID
		/// fails.
		/// </summary>
		[global::Android.Runtime.Register ("userProperties")]
		 protected global::System.Collections.ICollection UserProperties {
			get {
				if (userProperties_jfieldId == IntPtr.Zero)
					userProperties_jfieldId = JNIEnv.GetFieldID (class_ref, "userProperties", "Ljava/util/Set;");
				// GetObjectField returns a new local reference; passing TransferLocalRef hands it
				// to the JavaSet wrapper, which then owns it, so no DeleteLocalRef is needed here.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, userProperties_jfieldId);
				return global::Android.Runtime.JavaSet.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter repeats the lazy lookup because a set can come before any get.
				if (userProperties_jfieldId == IntPtr.Zero)
					userProperties_jfieldId = JNIEnv.GetFieldID (class_ref, "userProperties", "Ljava/util/Set;");
			// ToLocalJniHandle makes a new local reference that this method owns, so the finally
			// block deletes it after SetField whether or not the store throws; leaking one per set
			// would slowly fill the JNI local reference table.
			IntPtr native_value = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, userProperties_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI field ID of the Java userPropertiesOperations field, cached the same way as
		/// userProperties_jfieldId.
		/// </summary>
		static IntPtr userPropertiesOperations_jfieldId;

		[global::Android.Runtime.Register ("userPropertiesOperations")]
		 protected global::Org.Json.JSONObject UserPropertiesOperations {
			get {
				if (userPropertiesOperations_jfieldId == IntPtr.Zero)
					userPropertiesOperations_jfieldId = JNIEnv.GetFieldID (class_ref, "userPropertiesOperations", "Lorg/json/JSONObject;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, userPropertiesOperations_jfieldId);
				// The local reference from GetObjectField is handed over with TransferLocalRef, so
				// the returned JSONObject wrapper owns it.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (userPropertiesOperations_jfieldId == IntPtr.Zero)
					userPropertiesOperations_jfieldId = JNIEnv.GetFieldID (class_ref, "userPropertiesOperations", "Lorg/json/JSONObject;");
			// The local reference made for the value belongs to this setter and is released in
			// finally, following the same rule as the UserProperties setter.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, userPropertiesOperations_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reference to the Java class, filled in by JNIEnv.FindClass the first time class_ref is
		/// read and reused on later reads through the ref parameter.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field, method and constructor lookup in this class starts from this value, so the
		/// Java class is found once rather than on each call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amplitude/api/Identify", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark the line between this binding and managed
		/// subclasses; each Add overload compares GetType() with ThresholdType to decide how to
		/// dispatch into Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Identify); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller. GetObject uses this path when it
		/// builds a managed peer for an Identify returned from Java.
		/// </summary>
		protected Identify (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID of the Java no-argument constructor, cached after the first construction of an
		/// exact Identify.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/constructor[@name='Identify' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Identify () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already nonzero when this managed object is being attached to a Java
			// instance that exists; returning early avoids creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs an instance of its own Java peer class rather than the
				// base Java class, so that calls from Java reach its overrides;
				// StartCreateInstance finds that class from GetType().
				if (GetType () != typeof (Identify)) {
					// Allocation and the constructor run are split into two steps. The handle is
					// attached to this managed object before FinishCreateInstance runs the Java
					// constructor, so any call back into managed code during Java construction
					// finds this instance.
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// For an exact Identify, the base Java class is built with the cached no-argument
				// constructor ID.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, double). It stays null until
		/// the handler getter builds it, and keeping it in a static field keeps the delegate alive
		/// while native code may call it.
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_D;
#pragma warning disable 0169
		/// <summary>
		/// Named as the handler in the Register attribute on Add(string, double); the runtime calls
		/// it when it registers native methods for a managed subclass, and the delegate it returns
		/// routes each call into n_Add_Ljava_lang_String_D.
		/// </summary>
		static Delegate GetAdd_Ljava_lang_String_DHandler ()
		{
			if (cb_add_Ljava_lang_String_D == null)
				cb_add_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double, IntPtr>) n_Add_Ljava_lang_String_D);
			return cb_add_Ljava_lang_String_D;
		}

		/// <summary>
		/// Entry point for calls from Java. The incoming references belong to the Java caller, so
		/// they are wrapped with DoNotTransfer. The call goes through the virtual Add, so a managed
		/// override runs, and the result is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, double), looked up once on class_ref.
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_D;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_DHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, double p1)
		{
			if (id_add_Ljava_lang_String_D == IntPtr.Zero)
				id_add_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;");
			// NewString creates a local reference to a Java copy of p0; the finally block deletes
			// it after the call, whether the call succeeds or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The two stack-allocated JValue slots match the two JNI parameters in order; for
				// example, Add("score", 2.5) puts the string handle in slot 0 and the double 2.5
				// in slot 1, matching (Ljava/lang/String;D).
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				// For an exact Identify, a normal virtual call is used. For a subclass, a virtual
				// JNI call would reach the subclass's Java add, which calls back into the managed
				// override, and a base.Add inside that override would loop.
				// CallNonvirtualObjectMethod on ThresholdClass runs the base Java implementation
				// instead.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// The Java method's return value is wrapped with TransferLocalRef, so the wrapper
				// owns that local reference; returning an Identify lets calls chain, as in
				// Add("a", 1).Add("b", 2).
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, float); it is built lazily and
		/// kept reachable in the same way as the double variant.
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_F;
#pragma warning disable 0169
		static Delegate GetAdd_Ljava_lang_String_FHandler ()
		{
			if (cb_add_Ljava_lang_String_F == null)
				cb_add_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, float, IntPtr>) n_Add_Ljava_lang_String_F);
			return cb_add_Ljava_lang_String_F;
		}

		/// <summary>
		/// Java passes the float unchanged; only the string and the this reference need conversion
		/// before the virtual Add(string, float) call.
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, float).
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_FHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, float p1)
		{
			// C# overload resolution picks this overload only for a float argument: Add("k", 1.5f)
			// reaches signature F, while Add("k", 1.5) goes to the double overload.
			if (id_add_Ljava_lang_String_F == IntPtr.Zero)
				id_add_Ljava_lang_String_F = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The float is stored as a JNI jfloat, so the Java float overload receives it
				// without widening.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, int).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetAdd_Ljava_lang_String_IHandler ()
		{
			if (cb_add_Ljava_lang_String_I == null)
				cb_add_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Add_Ljava_lang_String_I);
			return cb_add_Ljava_lang_String_I;
		}

		/// <summary>
		/// Incoming Java int values arrive as a C# int and reach the virtual Add(string, int).
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, int).
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, int p1)
		{
			if (id_add_Ljava_lang_String_I == IntPtr.Zero)
				id_add_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, String); both string arguments
		/// arrive as JNI references.
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAdd_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_add_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_add_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Add_Ljava_lang_String_Ljava_lang_String_);
			return cb_add_Ljava_lang_String_Ljava_lang_String_;
		}

		static IntPtr n_Add_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second argument is also a Java string reference owned by the caller, so it is
			// converted with DoNotTransfer like the first.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, String).
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, string p1)
		{
			if (id_add_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_add_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A second local reference is needed because both arguments are Java strings.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Both string references created above are released in finally, so neither leaks
				// if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, long).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_J;
#pragma warning disable 0169
		static Delegate GetAdd_Ljava_lang_String_JHandler ()
		{
			if (cb_add_Ljava_lang_String_J == null)
				cb_add_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_Add_Ljava_lang_String_J);
			return cb_add_Ljava_lang_String_J;
		}

		/// <summary>
		/// A Java long arrives as a C# long and goes to the virtual Add(string, long).
		/// </summary>
		static IntPtr n_Add_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, long).
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_JHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, long p1)
		{
			// Add("k", 3L) resolves here, and so does an integer literal too large for int, such
			// as 3000000000, which C# types as long; either reaches signature J.
			if (id_add_Ljava_lang_String_J == IntPtr.Zero)
				id_add_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of add(String, JSONObject).
		/// </summary>
		static Delegate cb_add_Ljava_lang_String_Lorg_json_JSONObject_;
#pragma warning disable 0169
		static Delegate GetAdd_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_add_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_add_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Add_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_add_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		static IntPtr n_Add_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The JSONObject argument is wrapped with DoNotTransfer because the reference still
			// belongs to the Java caller.
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Add (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java add(String, JSONObject).
		/// </summary>
		static IntPtr id_add_Ljava_lang_String_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='add' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("add", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetAdd_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Add (string p0, global::Org.Json.JSONObject p1)
		{
			if (id_add_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_add_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "add", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JValue takes the existing handle of the p1 wrapper, so no new local
				// reference is made for it, and only native_p0 needs deleting.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_add_Ljava_lang_String_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// GC.KeepAlive keeps the managed p1 wrapper reachable until the Java call has
				// returned, so its handle is not released while Java is still using it.
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of append(String, boolean), built lazily like
		/// the add delegates.
		/// </summary>
		static Delegate cb_append_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetAppend_Ljava_lang_String_ZHandler ()
		{
			if (cb_append_Ljava_lang_String_Z == null)
				cb_append_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Append_Ljava_lang_String_Z);
			return cb_append_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Converts the Java this reference and the key string, then calls this class's virtual
		/// Append with the boolean, so a managed override receives the call.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// These static delegate and ID fields start as null and IntPtr.Zero by language default,
		/// the same values the add members treat as not yet looked up.
		/// </summary>
		static IntPtr id_append_Ljava_lang_String_Z;
		static Delegate cb_append_Ljava_lang_String_arrayZ;
		static IntPtr id_append_Ljava_lang_String_arrayZ;
		static Delegate cb_append_Ljava_lang_String_D;
		static IntPtr id_append_Ljava_lang_String_D;
		static Delegate cb_append_Ljava_lang_String_arrayD;
		static IntPtr id_append_Ljava_lang_String_arrayD;
		static Delegate cb_append_Ljava_lang_String_F;
		static IntPtr id_append_Ljava_lang_String_F;
		static Delegate cb_append_Ljava_lang_String_arrayF;
		static IntPtr id_append_Ljava_lang_String_arrayF;
		static Delegate cb_append_Ljava_lang_String_I;
		static IntPtr id_append_Ljava_lang_String_I;
		static Delegate cb_append_Ljava_lang_String_arrayI;
		static IntPtr id_append_Ljava_lang_String_arrayI;
		static Delegate cb_append_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_append_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_append_Ljava_lang_String_arrayLjava_lang_String_;
		static IntPtr id_append_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate cb_append_Ljava_lang_String_J;
		static IntPtr id_append_Ljava_lang_String_J;
		static Delegate cb_append_Ljava_lang_String_arrayJ;
		static IntPtr id_append_Ljava_lang_String_arrayJ;
		static Delegate cb_append_Ljava_lang_String_Lorg_json_JSONArray_;
		static IntPtr id_append_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate cb_append_Ljava_lang_String_Lorg_json_JSONObject_;
		static IntPtr id_append_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate cb_clearAll;
		static IntPtr id_clearAll;
		static Delegate cb_prepend_Ljava_lang_String_Z;
		static IntPtr id_prepend_Ljava_lang_String_Z;
		static Delegate cb_prepend_Ljava_lang_String_arrayZ;
		static IntPtr id_prepend_Ljava_lang_String_arrayZ;
		static Delegate cb_prepend_Ljava_lang_String_D;
		static IntPtr id_prepend_Ljava_lang_String_D;
		static Delegate cb_prepend_Ljava_lang_String_arrayD;
		static IntPtr id_prepend_Ljava_lang_String_arrayD;
		static Delegate cb_prepend_Ljava_lang_String_F;
		static IntPtr id_prepend_Ljava_lang_String_F;
		static Delegate cb_prepend_Ljava_lang_String_arrayF;
		static IntPtr id_prepend_Ljava_lang_String_arrayF;
		static Delegate cb_prepend_Ljava_lang_String_I;
		static IntPtr id_prepend_Ljava_lang_String_I;
		static Delegate cb_prepend_Ljava_lang_String_arrayI;
		static IntPtr id_prepend_Ljava_lang_String_arrayI;
		static Delegate cb_prepend_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_prepend_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_prepend_Ljava_lang_String_arrayLjava_lang_String_;
		static IntPtr id_prepend_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate cb_prepend_Ljava_lang_String_J;
		static IntPtr id_prepend_Ljava_lang_String_J;
		static Delegate cb_prepend_Ljava_lang_String_arrayJ;
		static IntPtr id_prepend_Ljava_lang_String_arrayJ;
		static Delegate cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_;
		static IntPtr id_prepend_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_;
		static IntPtr id_prepend_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate cb_set_Ljava_lang_String_Z;
		static IntPtr id_set_Ljava_lang_String_Z;
		static Delegate cb_set_Ljava_lang_String_arrayZ;
		static IntPtr id_set_Ljava_lang_String_arrayZ;
		static Delegate cb_set_Ljava_lang_String_D;
		static IntPtr id_set_Ljava_lang_String_D;
		static Delegate cb_set_Ljava_lang_String_arrayD;
		static IntPtr id_set_Ljava_lang_String_arrayD;
		static Delegate cb_set_Ljava_lang_String_F;
		static IntPtr id_set_Ljava_lang_String_F;
		static Delegate cb_set_Ljava_lang_String_arrayF;
		static IntPtr id_set_Ljava_lang_String_arrayF;
		static Delegate cb_set_Ljava_lang_String_I;
		static IntPtr id_set_Ljava_lang_String_I;
		static Delegate cb_set_Ljava_lang_String_arrayI;
		static IntPtr id_set_Ljava_lang_String_arrayI;
		static Delegate cb_set_Ljava_lang_String_Ljava_lang_Object_;
		static IntPtr id_set_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate cb_set_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_set_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_set_Ljava_lang_String_arrayLjava_lang_String_;
		static IntPtr id_set_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate cb_set_Ljava_lang_String_J;
		static IntPtr id_set_Ljava_lang_String_J;
		static Delegate cb_set_Ljava_lang_String_arrayJ;
		static IntPtr id_set_Ljava_lang_String_arrayJ;
		static Delegate cb_set_Ljava_lang_String_Lorg_json_JSONArray_;
		static IntPtr id_set_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate cb_set_Ljava_lang_String_Lorg_json_JSONObject_;
		static IntPtr id_set_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate cb_setOnce_Ljava_lang_String_Z;
		static IntPtr id_setOnce_Ljava_lang_String_Z;
		static Delegate cb_setOnce_Ljava_lang_String_arrayZ;
		static IntPtr id_setOnce_Ljava_lang_String_arrayZ;
		static Delegate cb_setOnce_Ljava_lang_String_D;
		static IntPtr id_setOnce_Ljava_lang_String_D;
		static Delegate cb_setOnce_Ljava_lang_String_arrayD;
		static IntPtr id_setOnce_Ljava_lang_String_arrayD;
		static Delegate cb_setOnce_Ljava_lang_String_F;
		static IntPtr id_setOnce_Ljava_lang_String_F;
		static Delegate cb_setOnce_Ljava_lang_String_arrayF;
		static IntPtr id_setOnce_Ljava_lang_String_arrayF;
		static Delegate cb_setOnce_Ljava_lang_String_I;
		static IntPtr id_setOnce_Ljava_lang_String_I;
		static Delegate cb_setOnce_Ljava_lang_String_arrayI;
		static IntPtr id_setOnce_Ljava_lang_String_arrayI;
		static Delegate cb_setOnce_Ljava_lang_String_Ljava_lang_Object_;
		static IntPtr id_setOnce_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate cb_setOnce_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_setOnce_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_;
		static IntPtr id_setOnce_Ljava_lang_String_arrayLjava_lang_String_;
		static Delegate cb_setOnce_Ljava_lang_String_J;
		static IntPtr id_setOnce_Ljava_lang_String_J;
		static Delegate cb_setOnce_Ljava_lang_String_arrayJ;
		static IntPtr id_setOnce_Ljava_lang_String_arrayJ;
		static Delegate cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_;
		static IntPtr id_setOnce_Ljava_lang_String_Lorg_json_JSONArray_;
		static Delegate cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_;
		static IntPtr id_setOnce_Ljava_lang_String_Lorg_json_JSONObject_;
		static Delegate cb_unset_Ljava_lang_String_;
		static IntPtr id_unset_Ljava_lang_String_;
	}
}
