/*
 * Exposes the Java Identify methods append, clearAll and prepend to C#, and lets Java call back
 * into C# overrides of them. Each public method looks up and caches the Java method ID, converts
 * its arguments to JNI values, calls the Java method and wraps the returned Java object as an
 * Identify. Each Get…Handler method builds and caches a delegate around its matching n_ method.
 * That n_ method turns raw JNI handles back into managed values, calls the public virtual method,
 * and hands the result to Java as a new local reference. Array arguments are copied across in both
 * directions, so edits made on either side reach the caller's array.
 */
using System;
using Android.Runtime;

namespace Com.Amplitude.Api
{
	public partial class Identify
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long[]']]"
		[Register("append", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayJHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Append (string p0, long[] p1)
		{
			// The method ID is looked up once by name and signature and kept in a static field.
			// IntPtr.Zero means it has not been looked up yet, so later calls skip the lookup.
			if (id_append_Ljava_lang_String_arrayJ == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayJ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;");
			// Java needs its own string object. NewString returns a local reference that the
			// finally block must release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Copies the managed long values into a new Java long array. Java works on this copy,
			// so p1 only sees Java's changes after the copy-back below.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The try makes sure the local references are deleted, and p1 is refreshed, even when
			// the Java call throws.
			try {
				// The two JNI arguments live on the stack only for this call, so nothing is
				// allocated on the heap or pinned.
				JValue* __args = stackalloc JValue [2];
				// Argument order must match the JNI signature: the string first, then the array.
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __retval;
				// When the runtime type is exactly the bound type, the cached ID is called
				// virtually. For a C# subclass, the Java implementation on ThresholdClass is
				// called nonvirtually. A virtual call there would dispatch back into the C#
				// override, which calls this method again and recurses.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_append_Ljava_lang_String_arrayJ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// TransferLocalRef gives the wrapper ownership of the returned local reference, so
				// the reference is not deleted here.
				return __retval;
			} finally {
				// Runs on every path. Otherwise local references would pile up until control
				// returns to Java, and many calls in a row could fill the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
				// The copy-back and the delete only run when the caller passed a non-null p1.
				if (p1 != null) {
					// Copies the Java array back into p1 so Java's edits are visible. If p1 was
					// {1, 2, 3} and Java set element 0 to 9, p1 becomes {9, 2, 3}.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until the Java call and the copy-back have both finished.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// The Register attribute on the JSONArray overload of Append names this method. The
		/// delegate is kept in a static field, so it is built once and is not collected while Java
		/// may still call it.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_Lorg_json_JSONArray_Handler ()
		{
			// Lazily wraps n_Append_…JSONArray_ in the delegate type whose parameters match the
			// JNI callback: environment, receiver, two arguments, and the result.
			if (cb_append_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_append_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Append_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_append_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Entry point for calls from Java. It converts the handles, then calls the virtual Append,
		/// so a C# override is the code that runs.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Lorg_json_JSONArray_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer applies because the receiver and argument handles belong to the Java
			// caller, so the wrappers must not delete them.
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The JSONArray argument is wrapped, not copied, so the override sees the same Java
			// object the caller passed.
			global::Org.Json.JSONArray p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle makes a fresh local reference for Java to own; the wrapper returned
			// by Append keeps its own handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONArray']]"
		[Register("append", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Append (string p0, global::Org.Json.JSONArray p1)
		{
			// Uses the same one-time lookup as the other overloads, but with the JSONArray
			// signature.
			if (id_append_Ljava_lang_String_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_append_Ljava_lang_String_Lorg_json_JSONArray_ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;");
			// Only the string needs converting; p1 already wraps a Java object.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// Passes p1's existing Java handle directly. No reference is created, so the
				// finally block deletes only native_p0.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				// A C# subclass takes the nonvirtual path, so the Java append runs instead of
				// recursing into the override.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_append_Ljava_lang_String_Lorg_json_JSONArray_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Releases the one local reference this method created.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONArray wrapper, and so its handle, alive until Java has finished
				// with the argument.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// Supplies the delegate for the JSONObject overload; its cached instance is returned on
		/// every later request.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_Lorg_json_JSONObject_Handler ()
		{
			if (cb_append_Ljava_lang_String_Lorg_json_JSONObject_ == null)
				cb_append_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Append_Ljava_lang_String_Lorg_json_JSONObject_);
			return cb_append_Ljava_lang_String_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Java-to-C# path for the JSONObject overload. Like the JSONArray handler, it wraps the
		/// argument rather than copying it.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// The receiver is found from the Java handle, which stays owned by Java.
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The result of the override goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='append' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.json.JSONObject']]"
		[Register("append", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Append (string p0, global::Org.Json.JSONObject p1)
		{
			// Looks up and caches the ID for the JSONObject signature the first time it is needed.
			if (id_append_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_append_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JSONObject's own handle goes into the argument slot; no extra local
				// reference is made for it.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				// Picks a virtual or nonvirtual call in the same way as the other overloads.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_append_Ljava_lang_String_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Deletes the string reference only; p1's handle is still owned by its wrapper.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the JSONObject wrapper reachable until the Java call returns.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// Delegate for clearAll, which takes no arguments beyond the environment and the receiver.
		/// </summary>
		static Delegate GetClearAllHandler ()
		{
			if (cb_clearAll == null)
				cb_clearAll = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ClearAll);
			return cb_clearAll;
		}

		/// <summary>
		/// Java calls this to reach a C# ClearAll override; only the receiver needs converting.
		/// </summary>
		static IntPtr n_ClearAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the returned Identify straight into a new local reference for the Java
			// caller.
			return JNIEnv.ToLocalJniHandle (__this.ClearAll ());
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='clearAll' and count(parameter)=0]"
		[Register("clearAll", "()Lcom/amplitude/api/Identify;", "GetClearAllHandler")]
		public virtual global::Com.Amplitude.Api.Identify ClearAll ()
		{
			// Caches the ID of the parameterless clearAll the first time it is called.
			if (id_clearAll == IntPtr.Zero)
				id_clearAll = JNIEnv.GetMethodID (class_ref, "clearAll", "()Lcom/amplitude/api/Identify;");
			// Nothing is created that needs releasing, so the finally block is empty.
			try {
				// Exact bound type gets a virtual call; a subclass gets a nonvirtual call to
				// ThresholdClass so its override is not re-entered.
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod (Handle, id_clearAll), JniHandleOwnership.TransferLocalRef);
				else
					return Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearAll", "()Lcom/amplitude/api/Identify;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


		/// <summary>
		/// The delegate takes a bool directly, because JNI passes boolean values by value.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_ZHandler ()
		{
			if (cb_prepend_Ljava_lang_String_Z == null)
				cb_prepend_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_Prepend_Ljava_lang_String_Z);
			return cb_prepend_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Java-to-C# path for the boolean overload. Only the string needs converting.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string is read without taking ownership of the caller's handle.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Prepend, so a C# override is the code that runs.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register("prepend", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_ZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, bool p1)
		{
			// Caches the method ID for the boolean signature.
			if (id_prepend_Ljava_lang_String_Z == IntPtr.Zero)
				id_prepend_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;");
			// The only reference this overload creates is the string, which the finally block
			// releases.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The bool is stored by value in the JValue, so nothing needs freeing or keeping
				// alive for it.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				// Subclass instances take the nonvirtual path to the Java implementation.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Deletes the string reference even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}


		/// <summary>
		/// Delegate for the boolean-array overload. The array arrives as a handle, so the callback
		/// signature uses IntPtr.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayZHandler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayZ == null)
				cb_prepend_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayZ);
			return cb_prepend_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Java-to-C# path for boolean arrays. It copies the array in, calls the override, and
		/// copies the array back out.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java booleans into a new managed array; the override works on
			// that copy.
			bool[] p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			// The result handle is made before the copy-back, but Java sees both when this method
			// returns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Writes the managed array back into the Java array, so edits by the override reach
			// the Java caller. Example: if the override sets {true, false} to {false, false}, Java
			// sees {false, false}.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean[]']]"
		[Register("prepend", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, bool[] p1)
		{
			// Caches the ID for the boolean-array signature.
			if (id_prepend_Ljava_lang_String_arrayZ == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayZ = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Builds a Java boolean array from p1. Java works on this copy until it is copied
			// back.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The array handle goes second, matching the signature.
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __retval;
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayZ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// The returned wrapper owns the Java result reference.
				return __retval;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Only a non-null p1 is copied back and its array reference deleted.
				if (p1 != null) {
					// Copies the Java array back into p1, so changes Java made show up in the
					// caller's array.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable through the Java call and the copy-back.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// Delegate for the double overload; the double is passed by value.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_DHandler ()
		{
			if (cb_prepend_Ljava_lang_String_D == null)
				cb_prepend_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double, IntPtr>) n_Prepend_Ljava_lang_String_D);
			return cb_prepend_Ljava_lang_String_D;
		}

		/// <summary>
		/// Java-to-C# path for a single double.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Prepend and hands Java a new local reference to its result.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double']]"
		[Register("prepend", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_DHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, double p1)
		{
			// Caches the ID for the double signature.
			if (id_prepend_Ljava_lang_String_D == IntPtr.Zero)
				id_prepend_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The double goes into the JValue by value; no handle is needed.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				// Subclass instances call the Java implementation nonvirtually.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Releases the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}


		/// <summary>
		/// Delegate for the double-array overload.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayDHandler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayD == null)
				cb_prepend_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayD);
			return cb_prepend_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Copies the Java double array in and copies it back after the override returns.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override receives a managed copy, not the Java array itself.
			double[] p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Copies back only when there was an array to copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register("prepend", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, double[] p1)
		{
			// Caches the ID for the double-array signature.
			if (id_prepend_Ljava_lang_String_arrayD == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayD = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Makes a Java double array holding p1's values.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __retval;
				// Chooses a virtual or nonvirtual call in the same way as the other overloads.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayD, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copy-back and delete are skipped when p1 is null.
				if (p1 != null) {
					// If Java changed element 1 of {1.5, 2.5} to 0.0, p1 becomes {1.5, 0.0}.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 alive until the copy-back has finished.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// Delegate for the float overload; the float is passed by value.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_FHandler ()
		{
			if (cb_prepend_Ljava_lang_String_F == null)
				cb_prepend_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, float, IntPtr>) n_Prepend_Ljava_lang_String_F);
			return cb_prepend_Ljava_lang_String_F;
		}

		/// <summary>
		/// Java-to-C# path for a single float.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override's result is returned as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
		[Register("prepend", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_FHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, float p1)
		{
			// Caches the ID for the float signature.
			if (id_prepend_Ljava_lang_String_F == IntPtr.Zero)
				id_prepend_Ljava_lang_String_F = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The float is stored by value in the JValue.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Deletes the only reference created, the string.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}


		/// <summary>
		/// Delegate for the float-array overload.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayFHandler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayF == null)
				cb_prepend_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayF);
			return cb_prepend_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Converts the float array both ways around the call to the override.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Makes a managed float copy of the Java array.
			float[] p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Pushes the override's edits back into the Java array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float[]']]"
		[Register("prepend", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, float[] p1)
		{
			// Caches the ID for the float-array signature.
			if (id_prepend_Ljava_lang_String_arrayF == IntPtr.Zero)
				id_prepend_Ljava_lang_String_arrayF = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Creates a Java float array from p1.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Amplitude.Api.Identify __retval;
				// A subclass reaches the Java implementation through the nonvirtual path.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_arrayF, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copy-back and delete happen only for a non-null array.
				if (p1 != null) {
					// Refreshes p1 with any values Java wrote.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// Keeps p1 reachable until after the copy-back.
				GC.KeepAlive (p1);
			}
		}


		/// <summary>
		/// Delegate for the int overload; the int is passed by value.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_IHandler ()
		{
			if (cb_prepend_Ljava_lang_String_I == null)
				cb_prepend_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_Prepend_Ljava_lang_String_I);
			return cb_prepend_Ljava_lang_String_I;
		}

		/// <summary>
		/// Java-to-C# path for a single int.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual Prepend so an override runs, then returns its result to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='prepend' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register("prepend", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetPrepend_Ljava_lang_String_IHandler")]
		public virtual unsafe global::Com.Amplitude.Api.Identify Prepend (string p0, int p1)
		{
			// Caches the ID for the int signature.
			if (id_prepend_Ljava_lang_String_I == IntPtr.Zero)
				id_prepend_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "prepend", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The int is stored by value, so only the string needs cleanup.
				__args [1] = new JValue (p1);
				global::Com.Amplitude.Api.Identify __retval;
				// Subclass instances call Java's prepend nonvirtually to avoid re-entering the
				// override.
				if (GetType () == ThresholdType)
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallObjectMethod  (Handle, id_prepend_Ljava_lang_String_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					__retval = Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepend", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __retval;
			} finally {
				// Releases the string reference on every path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}


		/// <summary>
		/// Delegate for the int-array callback.
		/// </summary>
		static Delegate GetPrepend_Ljava_lang_String_arrayIHandler ()
		{
			if (cb_prepend_Ljava_lang_String_arrayI == null)
				cb_prepend_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Prepend_Ljava_lang_String_arrayI);
			return cb_prepend_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Java-to-C# path for int arrays: copy in, call the override, copy back.
		/// </summary>
		static IntPtr n_Prepend_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Makes a managed int copy of the Java array for the override.
			int[] p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Prepend (p0, p1));
			// Copies back only when the Java caller passed an array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			// Java gets both the edited array and a new local reference to the result.
			return __ret;
		}
#pragma warning restore 0169
	}
}
