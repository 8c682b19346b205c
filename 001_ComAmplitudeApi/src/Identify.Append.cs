/*
 * Binds the Java append overloads of Identify to managed Append methods over JNI, one set per Java
 * value type. Each managed Append looks up and caches its method ID on first use, turns the key
 * and value into JNI values, and passes them in a two-slot stack buffer. It then wraps the
 * returned Java reference as an Identify and deletes the local references it created. Each
 * connector builds a cached delegate for a static callback, which lets Java calls reach a managed
 * override. The array overloads copy elements back after the call in both directions, so changes
 * made on one side reach the other.
 */
using System;
using Android.Runtime;

namespace Com.Amplitude.Api
{
	public partial class Identify : global::Java.Lang.Object
	{
		/// <summary>
		/// The Register attribute ties this method to Java's append with descriptor (String,
		/// boolean) returning Identify, and names the connector used when a managed subclass
		/// overrides it; the descriptor must match the Java class exactly or the method ID lookup
		/// fails.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_ZHandler")]
		public virtual unsafe Identify Append (string p0, bool p1)
		{
			// Zero means the method ID is not yet resolved, so only the first call pays for the
			// lookup by name and descriptor; later calls reuse the stored ID.
			if (id_append_Ljava_lang_String_Z == IntPtr.Zero)
				id_append_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;");
			// The key becomes a Java string local reference before the try, so the finally block
			// deletes it whether the Java call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Two JValue slots on the stack, one per Java parameter, in descriptor order;
				// swapping them would hand Java arguments of the wrong JNI types.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// A bool travels by value inside the JValue, so there is no reference to create or
				// delete for it.
				__args [1] = new JValue (p1);
				Identify __ret;
				// A plain virtual call is used only when the runtime type is exactly the bound
				// type. For a managed subclass the call goes non-virtually through ThresholdClass,
				// so it reaches the Java implementation rather than dispatching back into the
				// managed override and recursing. In that branch the method ID is looked up again
				// on every call instead of being cached.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				// TransferLocalRef hands the returned local reference to the wrapper, so this
				// method does not delete it.
				return __ret;
			} finally {
				// Freeing the key reference keeps repeated calls from filling the JNI local
				// reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector named in the Register attribute of the (String, boolean[]) overload; the
		/// delegate is built once, kept in the field, and the same instance is returned on later
		/// calls.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayZHandler ()
		{
			if (cb_append_Ljava_lang_String_arrayZ == null)
				cb_append_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayZ));
			return cb_append_Ljava_lang_String_arrayZ;
		}

		/// <summary>
		/// Runs when Java calls append with a boolean array on an object that has a managed peer.
		/// It unwraps the receiver, key and array, calls the managed Append, which may be an
		/// override, and returns the result to Java as a local reference.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer because the incoming references belong to the calling Java frame, so
			// the wrapper must not delete them.
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java array is read into a managed bool[]; a null Java array yields null, which
			// the check below handles.
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writing the managed elements back into the Java array lets the Java caller see any
			// element changes made by the managed Append.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			// The result goes back as a new local reference that the Java caller now owns.
			return __ret;
		}

		/// <summary>
		/// Unlike the scalar overloads, this one must build a Java array for the value and keep it
		/// in step with the managed array after the call.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayZHandler")]
		public virtual unsafe Identify Append (string p0, bool[] p1)
		{
			if (id_append_Ljava_lang_String_arrayZ == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayZ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The bool[] becomes a Java boolean array with the same elements, for example {true,
			// false} gives a Java array of length 2, held as a local reference.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// Declared outside the try because the return comes after the finally block and the
			// KeepAlive call.
			Identify __ret;
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// Slot 1 carries a reference to the Java array, not its elements.
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_arrayZ, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Copy-back and delete happen only for a non-null array, so a null argument never
				// touches a Java array here.
				if (p1 != null) {
					// Java-side element changes, for example index 0 set to false, are copied into
					// the caller's bool[] before the reference is freed.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			// Keeps the managed array reachable until after the copy-back, so it cannot be
			// collected while the call is still using it.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// The delegate type carries a double as its fourth parameter because the value arrives as
		/// a JNI primitive, not as a reference.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_DHandler ()
		{
			if (cb_append_Ljava_lang_String_D == null)
				cb_append_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, double, IntPtr> (n_Append_Ljava_lang_String_D));
			return cb_append_Ljava_lang_String_D;
		}

		/// <summary>
		/// Only the receiver and key need unwrapping; the double is used as received.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}

		/// <summary>
		/// Descriptor letter D selects Java's double overload; a mismatch with the parameter type
		/// would call a different Java method or fail the lookup.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_DHandler")]
		public virtual unsafe Identify Append (string p0, double p1)
		{
			if (id_append_Ljava_lang_String_D == IntPtr.Zero)
				id_append_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The double is stored by value in slot 1.
				__args [1] = new JValue (p1);
				Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for the double[] callback; its delegate takes four IntPtr arguments because
		/// the array arrives as a reference.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayDHandler ()
		{
			if (cb_append_Ljava_lang_String_arrayD == null)
				cb_append_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayD));
			return cb_append_Ljava_lang_String_arrayD;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, double[]), following the same unwrap, call and
		/// copy-back steps as the boolean array callback.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Element changes made by a managed override go back into the Java caller's double
			// array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Bound to the Java descriptor with [D, an array of double.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayDHandler")]
		public virtual unsafe Identify Append (string p0, double[] p1)
		{
			if (id_append_Ljava_lang_String_arrayD == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayD = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed double[] is turned into a Java double array local reference with the
			// same length and values.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			Identify __ret;
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_arrayD, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Values the Java method wrote into the array, for example 2.5 at index 1,
					// appear in the caller's double[] after this copy.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			// Holds the managed array alive until both the call and the copy-back have finished.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Connector for the float overload; its delegate takes a float parameter, matching the JNI
		/// primitive.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_FHandler ()
		{
			if (cb_append_Ljava_lang_String_F == null)
				cb_append_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, float, IntPtr> (n_Append_Ljava_lang_String_F));
			return cb_append_Ljava_lang_String_F;
		}

		/// <summary>
		/// The float arrives unboxed and goes straight to the managed Append.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}

		/// <summary>
		/// Descriptor letter F selects Java's float overload rather than the double one.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_FHandler")]
		public virtual unsafe Identify Append (string p0, float p1)
		{
			if (id_append_Ljava_lang_String_F == IntPtr.Zero)
				id_append_Ljava_lang_String_F = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The float is stored by value in slot 1; no local reference is created for it.
				__args [1] = new JValue (p1);
				Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for the float[] callback, with the delegate cached after the first request.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayFHandler ()
		{
			if (cb_append_Ljava_lang_String_arrayF == null)
				cb_append_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayF));
			return cb_append_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, float[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java float array becomes a managed float[]; a null array skips the copy-back
			// below.
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Managed element changes are written back so the Java caller sees them.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Bound to the Java descriptor with [F, an array of float.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayFHandler")]
		public virtual unsafe Identify Append (string p0, float[] p1)
		{
			if (id_append_Ljava_lang_String_arrayF == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayF = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed float[] such as {1f, 2f, 3f} becomes a Java float array of length 3.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			Identify __ret;
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_arrayF, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Java-side element changes reach the caller's float[] before the Java array
					// reference is deleted.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			// Keeps the float[] reachable through the end of the call and the copy-back.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Connector for the int overload; its delegate passes the value as an int.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_IHandler ()
		{
			if (cb_append_Ljava_lang_String_I == null)
				cb_append_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, int, IntPtr> (n_Append_Ljava_lang_String_I));
			return cb_append_Ljava_lang_String_I;
		}

		/// <summary>
		/// The int arrives by value; only the receiver and key are unwrapped.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}

		[Register ("append", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_IHandler")]
		public virtual unsafe Identify Append (string p0, int p1)
		{
			if (id_append_Ljava_lang_String_I == IntPtr.Zero)
				id_append_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The int is stored by value in slot 1.
				__args [1] = new JValue (p1);
				Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for the int[] callback; the delegate is created once and reused.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayIHandler ()
		{
			if (cb_append_Ljava_lang_String_arrayI == null)
				cb_append_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayI));
			return cb_append_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, int[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Reads the Java int array into a managed int[] for the managed Append.
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writes managed element changes back into the Java array, for example a value changed
			// at index 0.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Bound to the Java descriptor with [I, an array of int.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayIHandler")]
		public virtual unsafe Identify Append (string p0, int[] p1)
		{
			if (id_append_Ljava_lang_String_arrayI == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayI = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed int[] such as {1, 2} becomes a Java int array of length 2.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			Identify __ret;
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_arrayI, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Elements the Java method changed are copied into the caller's int[], then
					// the local reference is freed.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			// The int[] stays reachable until the copy-back is done.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Connector for the overload whose value is also a string, so the delegate takes the value
		/// as a reference.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_append_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_append_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_Ljava_lang_String_));
			return cb_append_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, String), where both the key and the value are
		/// Java string references.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The value is read into a managed string, just as the key is.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}

		/// <summary>
		/// The descriptor names String for both parameters, so the value needs its own local
		/// reference, unlike the scalar overloads.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe Identify Append (string p0, string p1)
		{
			if (id_append_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_append_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The value becomes a second Java string local reference, stored in slot 1.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Both string references are freed, because each NewString call created one.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Connector for the String[] callback.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_append_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_append_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayLjava_lang_String_));
			return cb_append_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, String[]).
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java String array is read into a managed string[].
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Writing the strings back lets the Java caller see any elements the managed Append
			// replaced.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Bound to the Java descriptor with an array of java.lang.String.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe Identify Append (string p0, string[] p1)
		{
			if (id_append_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_append_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed string[] such as {"a", "b"} becomes a Java String array of length 2.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			Identify __ret;
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Strings the Java method stored in the array are copied into the caller's
					// string[] before the local reference is deleted.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
			// Keeps the string[] reachable until the copy-back is complete.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Connector for the long overload; its delegate passes the value as a long.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_JHandler ()
		{
			if (cb_append_Ljava_lang_String_J == null)
				cb_append_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, long, IntPtr> (n_Append_Ljava_lang_String_J));
			return cb_append_Ljava_lang_String_J;
		}

		/// <summary>
		/// The long arrives by value and is handed to the managed Append unchanged.
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			return __ret;
		}

		/// <summary>
		/// Descriptor letter J selects Java's long overload.
		/// </summary>
		[Register ("append", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetAppend_Ljava_lang_String_JHandler")]
		public virtual unsafe Identify Append (string p0, long p1)
		{
			if (id_append_Ljava_lang_String_J == IntPtr.Zero)
				id_append_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "append", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The long is stored by value in slot 1.
				__args [1] = new JValue (p1);
				Identify __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallObjectMethod (Handle, id_append_Ljava_lang_String_J, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<Identify> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "append", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for the long[] callback; the delegate is created once, then reused.
		/// </summary>
		static Delegate GetAppend_Ljava_lang_String_arrayJHandler ()
		{
			if (cb_append_Ljava_lang_String_arrayJ == null)
				cb_append_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_Append_Ljava_lang_String_arrayJ));
			return cb_append_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Java-to-managed entry for append(String, long[]); the call it makes resolves to an
		/// Append overload taking a long[].
		/// </summary>
		static IntPtr n_Append_Ljava_lang_String_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Identify> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java long array is read into a managed long[]; a null array leaves nothing to
			// copy back.
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Append (p0, p1));
			// Element changes made on the managed side are written back into the Java long array
			// for the caller.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}
	}
}
