/*
 * Exposes the Java Identify class's prepend and set overloads to managed code, and lets managed
 * subclasses override them. Every public method turns its arguments into JNI values, resolves and
 * caches the Java method ID, calls the Java method, and wraps the returned Identify as a managed
 * peer. The paired static Get…Handler and n_… methods carry calls the other way. When Java calls
 * one of these methods on an instance whose managed type overrides it, the n_ method converts the
 * JNI arguments to managed values, calls the virtual managed method and returns a new local
 * reference. Array arguments are copied across and back, so element changes made on either side
 * reach the caller.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Amplitude.Api {

	public partial class Identify : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int[]']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, int[] p1)
		{
			// The JNI method ID for prepend(String, int[]) is resolved against class_ref only on
			// first use and kept in this field, so later calls skip the lookup. The signature
			// string must match the Java declaration exactly, or the lookup fails.
			if (id_prepend_Ljava_lang_String_arrayI == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayI = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;");
			// Converts the key into a new JNI local reference. The finally block releases it
			// whether the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Builds a Java int[] holding a copy of p1's elements, so the Java method works on its
			// own array rather than on managed memory.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				// The two-slot argument block lives on the stack, which is why the method is
				// marked unsafe. The slots must follow the parameter order of the Java signature:
				// key first, array second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				// When the runtime type is exactly the bound type, a normal virtual call is made
				// with the cached ID. For a managed subclass, the call goes non-virtually to the
				// Java implementation on ThresholdClass, because a virtual call on that instance
				// would be routed back into the managed override and re-enter it. TransferLocalRef
				// lets GetObject take ownership of the returned local reference.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayI, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps the managed array reachable until the Java call has returned.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				// JNI allows only a limited number of local references per frame, so they are
				// released here instead of when the frame unwinds. This matters when Prepend is
				// called repeatedly from a long-running thread.
				JNIEnv.DeleteLocalRef (native_p0);
				// Both the copy-back and the release are skipped for a null array. Otherwise, any
				// change Java made to the elements is written into the caller's p1 before the Java
				// array is freed. For example, if Java sets element 0 to 5, p1[0] reads 5
				// afterwards.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of Prepend(string, string). The wrapping
		/// delegate is created once and cached in the cb_ field. Its Func shape is: JNIEnv pointer,
		/// receiver handle, key handle, value handle, returning the result handle.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_prepend_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_prepend_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_Ljava_lang_String_);
			return cb_prepend_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java calls to prepend(String, String) on an instance whose managed type
		/// overrides Prepend. The incoming handles belong to the JNI caller, hence DoNotTransfer:
		/// the method reads them but neither takes ownership nor frees them.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Looks up the managed peer of the Java receiver so the call below can reach its
			// override.
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch here reaches the subclass override, not the Java implementation.
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			// Hands Java a new local reference to the result, which the Java caller then owns.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, string p1)
		{
			// Lazy ID caching keyed on the (String, String) signature.
			if (id_prepend_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			// Both strings become local references. With no array involved there is nothing to
			// copy back, so the finally block deletes both unconditionally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				// Only the first branch uses the cached ID; the subclass branch looks up the
				// method ID on ThresholdClass on every call.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the prepend(String, String[]) override path; it builds the delegate on
		/// first request and reuses it afterwards.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_prepend_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_prepend_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for prepend(String, String[]). The array reaches the override as
		/// a managed copy, so changes only flow back through the explicit copy below.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java String[] into a new managed string[] without taking
			// ownership of the Java handle.
			string[] p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			// Pushes element changes made by the override back into the Java array, so the Java
			// caller sees them; this runs only when a managed array exists.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String[]']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, string[] p1)
		{
			// Same lazy ID caching, keyed on the String[] signature.
			if (id_prepend_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray creates a Java String[] whose elements are copies of p1's entries.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps p1 reachable until the Java call has finished.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Copies element changes from the Java array back into p1. Replacing index 1
					// on the Java side, for instance, also replaces p1[1].
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Here the delegate carries p1 as long, matching the JNI J primitive, which crosses the
		/// boundary by value with no handle.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_JHandler ()
		{
			if (cb_prepend_Ljava_lang_String_J == null)
				cb_prepend_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_Prepend_Ljava_lang_String_J);
			return cb_prepend_Ljava_lang_String_J;
		}

		/// <summary>
		/// A primitive long needs no conversion or cleanup; only the receiver and the key have to
		/// be resolved.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_JHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, long p1)
		{
			// ID cache for prepend(String, long).
			if (id_prepend_Ljava_lang_String_J == IntPtr.Zero)
				id_prepend_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The long is stored directly in the JValue. Only the key needs a local reference,
				// and only the key is released in finally.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for prepend(String, long[]); the cb_ field holds the single delegate instance.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayJHandler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayJ == null)
				cb_prepend_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayJ);
			return cb_prepend_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Java-to-managed bridge for prepend(String, long[]), using the same copy-in, call,
		/// copy-back sequence as the other array handlers.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Produces a managed long[] copy of the incoming Java long[].
			long[] p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			// Writes any element changes from the override back into the caller's Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, long[] p1)
		{
			// ID cache for prepend(String, long[]).
			if (id_prepend_Ljava_lang_String_arrayJ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayJ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Creates a Java long[] copy; for example, {1, 2} becomes a two-element Java array
			// with the same values.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayJ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps the managed array reachable until after the call.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Copies Java-side element changes back into p1 and frees the Java array, both
					// only when p1 is non-null.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for prepend(String, JSONArray), caching its delegate on first request.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			if (cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_prepend_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Java-to-managed bridge for prepend(String, JSONArray). Unlike the array handlers, there
		/// is no copy-back, because both sides refer to the same Java JSONArray object.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Finds or creates the managed peer for the Java JSONArray without taking ownership of
			// the caller's handle.
			global::Org.Json.JSONArray p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, global::Org.Json.JSONArray p1)
		{
			// ID cache for prepend(String, JSONArray).
			if (id_prepend_Ljava_lang_String_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_Lorg_json_JSONArray_ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JValue takes the JSONArray's existing Java handle, so no new local reference
				// is created; only the key is released in finally.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_Lorg_json_JSONArray_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps the JSONArray peer alive through the call so its handle stays valid while
				// Java uses it.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for prepend(String, JSONObject), caching its delegate like the others.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_prepend_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Java-to-managed bridge for prepend(String, JSONObject). The object is shared by
		/// reference, so no copy-back follows the call.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming JSONObject handle as a managed peer, leaving ownership with the
			// JNI caller.
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Com.Amplitude.Api.Identify __ret = __this.Prepend (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("prepend", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, global::Org.Json.JSONObject p1)
		{
			// ID cache for prepend(String, JSONObject).
			if (id_prepend_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// Passes the JSONObject's own Java handle, so only the key string needs cleanup.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps the JSONObject peer, and so its handle, alive until Java returns.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for set(String, boolean); the delegate carries p1 as bool, matching the JNI Z
		/// primitive.
		/// </summary>
		static Delegate GetSet_Ljava_lang_String_ZHandler ()
		{
			if (cb_set_Ljava_lang_String_Z == null)
				cb_set_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Set_Ljava_lang_String_Z);
			return cb_set_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Java-to-managed bridge for set(String, boolean). The bool arrives by value, so only the
		/// receiver and key are resolved.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed Set override rather than the Java implementation.
			global::Com.Amplitude.Api.Identify __ret = __this.Set (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Set (string p0, bool p1)
		{
			// ID cache for set(String, boolean), which uses Z as the boolean signature letter.
			if (id_set_Ljava_lang_String_Z == IntPtr.Zero)
				id_set_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The bool goes straight into the JValue with no local reference to release.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_set_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for set(String, boolean[]).
		/// </summary>
		static Delegate GetSet_Ljava_lang_String_arrayZHandler ()
		{
			if (cb_set_Ljava_lang_String_arrayZ == null)
				cb_set_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Set_Ljava_lang_String_arrayZ);
			return cb_set_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Java-to-managed bridge for set(String, boolean[]): copies the array in, calls the
		/// override, then copies it back.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray yields a managed bool[] copy of the Java boolean[].
			bool[] p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			global::Com.Amplitude.Api.Identify __ret = __this.Set (p0, p1);
			// Reflects any element flips made by the override back into the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Set (string p0, bool[] p1)
		{
			// ID cache for set(String, boolean[]).
			if (id_set_Ljava_lang_String_arrayZ == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayZ = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Creates a Java boolean[] copy of p1; for example, {true, false} becomes a
			// two-element Java array.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_set_Ljava_lang_String_arrayZ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// Keeps p1 reachable until the Java call returns.
				global::System.GC.KeepAlive (p1);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Brings Java-side element changes back into p1 before the Java array is
					// released.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for set(String, double); the delegate carries p1 as double, matching the JNI D
		/// primitive.
		/// </summary>
		static Delegate GetSet_Ljava_lang_String_DHandler ()
		{
			if (cb_set_Ljava_lang_String_D == null)
				cb_set_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double, IntPtr>) n_Set_Ljava_lang_String_D);
			return cb_set_Ljava_lang_String_D;
		}

		/// <summary>
		/// Java-to-managed bridge for set(String, double). The double needs no marshaling.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Amplitude.Api.Identify __ret = __this.Set (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_DHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Set (string p0, double p1)
		{
			// ID cache for set(String, double).
			if (id_set_Ljava_lang_String_D == IntPtr.Zero)
				id_set_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The double is stored by value in the second JValue slot.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_set_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the key's local reference, the only one created on this path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for set(String, double[]); it creates the delegate once and returns the cached
		/// instance afterwards.
		/// </summary>
		static Delegate GetSet_Ljava_lang_String_arrayDHandler ()
		{
			if (cb_set_Ljava_lang_String_arrayD == null)
				cb_set_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Set_Ljava_lang_String_arrayD);
			return cb_set_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Java-to-managed bridge for set(String, double[]), following the copy-in, call, copy-back
		/// sequence.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java double[] into a new managed double[].
			double[] p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			global::Com.Amplitude.Api.Identify __ret = __this.Set (p0, p1);
			// Writes element changes made by the override back into the Java array the caller
			// passed.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			// Returns a new local reference to the result for the Java caller.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
	}
}
