/*
 * Managed wrappers for the Java Identify methods setOnce (with string, string array, long, long
 * array, JSONArray and JSONObject values) and unset, each returning the Identify the Java call
 * hands back. Every public wrapper turns its arguments into JNI values, calls the Java method
 * through a method ID cached in a field on first use, wraps the returned reference as a managed
 * Identify, and releases the local references it made. Most overloads also have a paired
 * Get…Handler and n_… method, named in their Register attribute. These build, once, a delegate
 * that Java can call, convert the JNI arguments back to managed values, and run the virtual
 * managed method, so that an override in a managed subclass takes effect.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Amplitude.Api
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']"
	public partial class Identify : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setOnce", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, string p1)
		{
			// The method ID is looked up on the first call only, then read from the field on later
			// calls.
			if (id_setOnce_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			// Each NewString result is a local JNI reference owned by this method, which the
			// finally block deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// The two JValue slots hold the arguments in the order of the Java signature,
				// string key first and then the value; the buffer lives only on this stack frame.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				// When the runtime type is exactly the bound type, a virtual JNI call is used. For
				// a managed subclass, the call is made non-virtually against ThresholdClass so it
				// reaches the Java implementation and does not re-enter the managed override.
				// TransferLocalRef lets GetObject take over and release the returned local
				// reference.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Deleting in finally releases both local references even when the Java call
				// throws, so repeated calls do not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Builds the Java-callable delegate for the string-array overload on the first request and
		/// returns the same cached instance afterwards; the Register attribute on that overload
		/// names this method.
		/// </summary>
		static Delegate GetSetOnce_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetOnce_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_setOnce_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java calls this entry point with raw JNI handles; it returns a local handle to the
		/// Identify that the managed SetOnce produced.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves ownership of the incoming handles with the JNI caller, so this
			// method never deletes them.
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed string array.
			string[] p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// After the managed call, any changes it made to the array elements are copied back
			// into the Java array so the Java caller sees them; a null array skips the copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, string[] p1)
		{
			if (id_setOnce_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray copies the managed elements into a new Java array held as a local
			// reference.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// For a non-null array, elements the Java side may have changed are copied back
				// into the caller's managed array before the local reference is deleted. With a
				// null array there is nothing to copy or delete.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps the managed array reachable until the Java call and copy-back have
				// finished.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches and returns the delegate through which Java reaches the managed long overload.
		/// </summary>
		static Delegate GetSetOnce_Ljava_lang_String_JHandler ()
		{
			if (cb_setOnce_Ljava_lang_String_J == null)
				cb_setOnce_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_SetOnce_Ljava_lang_String_J);
			return cb_setOnce_Ljava_lang_String_J;
		}

		/// <summary>
		/// The long arrives as a plain value, so only the receiver and the string key need
		/// converting.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[Register ("setOnce", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_JHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, long p1)
		{
			if (id_setOnce_Ljava_lang_String_J == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// A primitive long goes into the JValue directly and creates no reference, so only
				// the string needs cleanup.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Caches and returns the delegate through which Java reaches the managed long-array
		/// overload.
		/// </summary>
		static Delegate GetSetOnce_Ljava_lang_String_arrayJHandler ()
		{
			if (cb_setOnce_Ljava_lang_String_arrayJ == null)
				cb_setOnce_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetOnce_Ljava_lang_String_arrayJ);
			return cb_setOnce_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Mirrors the string-array entry point, but the elements are 64-bit values.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java long array is copied into a new managed long array.
			long[] p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			// Values the managed override changed are written back into the Java array; a null
			// array skips this step.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register ("setOnce", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, long[] p1)
		{
			if (id_setOnce_Ljava_lang_String_arrayJ == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_arrayJ = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed long values are copied into a new Java long array, which is deleted in
			// finally after the copy-back.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_arrayJ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copies possibly changed elements back into the managed array, then frees the
				// Java array; a null argument skips both steps.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches and returns the delegate through which Java reaches the managed JSONArray
		/// overload.
		/// </summary>
		static Delegate GetSetOnce_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			if (cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetOnce_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_setOnce_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Wraps the Java JSONArray argument in its managed type and passes it to the virtual
		/// SetOnce.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetObject returns a managed wrapper over the existing Java JSONArray without taking
			// ownership of its handle.
			global::Org.Json.JSONArray p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register ("setOnce", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, global::Org.Json.JSONArray p1)
		{
			if (id_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_Lorg_json_JSONArray_ = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JValue uses the JSONArray's own handle instead of a new reference, so
				// nothing extra is deleted for it. The KeepAlive in finally keeps the wrapper, and
				// so its handle, alive until the call returns.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_Lorg_json_JSONArray_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches and returns the delegate through which Java reaches the managed JSONObject
		/// overload.
		/// </summary>
		static Delegate GetSetOnce_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetOnce_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_setOnce_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Converts the key and the Java JSONObject to managed values, then returns a local handle
		/// to the result of the virtual SetOnce.
		/// </summary>
		static IntPtr n_SetOnce_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetOnce (p0, p1));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='setOnce' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register ("setOnce", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify SetOnce (string p0, global::Org.Json.JSONObject p1)
		{
			if (id_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_setOnce_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "setOnce", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// As with the JSONArray overload, the JSONObject's existing handle is passed and
				// no new reference is created for it.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_setOnce_Ljava_lang_String_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnce", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONObject wrapper reachable until the Java call has finished using
				// its handle.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches and returns the delegate through which Java reaches the managed Unset.
		/// </summary>
		static Delegate GetUnset_Ljava_lang_String_Handler ()
		{
			if (cb_unset_Ljava_lang_String_ == null)
				cb_unset_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Unset_Ljava_lang_String_);
			return cb_unset_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java-to-managed entry for unset takes only the receiver and the key.
		/// </summary>
		static IntPtr n_Unset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the returned managed Identify into a local reference that
			// Java receives as the return value.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Unset (p0));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='unset' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("unset", "(Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetUnset_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Unset (string p0)
		{
			// Follows the same lazy lookup as the setOnce overloads, but with the one-argument
			// unset signature.
			if (id_unset_Ljava_lang_String_ == IntPtr.Zero)
				id_unset_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "unset", "(Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single JValue slot is enough for the one string argument.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Amplitude.Api.Identify __ret;
				// The same dispatch as setOnce applies: a virtual call for the bound type itself,
				// a non-virtual call on ThresholdClass for managed subclasses.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_unset_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unset", "(Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the key's local reference whether the call returns or throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
