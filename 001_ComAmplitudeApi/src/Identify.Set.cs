/*
 * Exposes the Java `set` overloads of Identify to C#, each pairing a string key with one value
 * type: float, int, long, string, Java object, JSON array, or an array of doubles, floats, ints,
 * longs or strings. Each public Set turns its arguments into JNI values, calls the Java method on
 * this object's handle and wraps the returned Identify, then releases the local references it
 * created. The static Get...Handler methods build and cache delegates to the n_ methods, through
 * which Java can call back into a managed override. Those n_ methods rebuild managed arguments
 * from JNI handles and call the virtual Set. Method IDs and delegates are cached in static fields
 * on first use, so no call order is required.
 */
using Android.Runtime;
using Java.Lang;
using Org.Json;
using System;


namespace Com.Amplitude.Api
{
	public partial class Identify : Java.Lang.Object
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='double[]']]"
		[Register("set", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayDHandler")]
		public virtual Com.Amplitude.Api.Identify Set(string p0, double[] p1)
		{
			// The method ID is looked up once and kept in a static field, so later calls skip the
			// JNI lookup.
			if (id_set_Ljava_lang_String_arrayD == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayD = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;");
			// NewString and NewArray create JNI local references that the finally block must
			// release, because a thread can hold only a limited number of local references at
			// once.
			IntPtr intPtr = JNIEnv.NewString(p0);
			IntPtr intPtr2 = JNIEnv.NewArray(p1);
			Com.Amplitude.Api.Identify result;
			try
			{
				// When the runtime type is exactly the bound type, an ordinary virtual call is
				// made. For a managed subclass, the call goes nonvirtually to the Java method on
				// ThresholdClass. A virtual call there would reach the subclass's registered
				// override, and an override that calls base.Set would then loop back into itself.
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_arrayD, new JValue(intPtr), new JValue(intPtr2)), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;"), new JValue(intPtr), new JValue(intPtr2)), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// The key string reference is released even when the Java call throws.
				JNIEnv.DeleteLocalRef(intPtr);
				// For a null p1 there is no array to copy back or release, so both steps are
				// skipped.
				if (p1 != null)
				{
					// Copies the Java array's elements back into p1, so any change the Java method
					// made is visible to the caller. For example, if Java stored 2.5 in element 0
					// of a two-element array, p1[0] reads 2.5 after this line.
					JNIEnv.CopyArray(intPtr2, p1);
					JNIEnv.DeleteLocalRef(intPtr2);
				}
			}
			// Keeps p1 reachable until after the copy-back has finished.
			GC.KeepAlive((object)p1);
			return result;
		}

		/// <summary>
		/// Supplies the delegate Java uses to reach the float overload of a managed subclass. It is
		/// created on first request and reused afterwards, and the Register attribute on
		/// Set(string, float) names this method.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_FHandler()
		{
			if (cb_set_Ljava_lang_String_F == null)
				cb_set_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, float, IntPtr>)n_Set_Ljava_lang_String_F);
			return cb_set_Ljava_lang_String_F;
		}

		/// <summary>
		/// Entry point from Java for the float overload. Handles arrive with DoNotTransfer because
		/// Java still owns those references. The virtual Set dispatches to any managed override,
		/// and ToLocalJniHandle returns a new local reference to the result for Java to use.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			// __this is the managed object whose Java peer received the call, so the call that
			// follows reaches its overridden Set if there is one.
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.amplitude.api']/class[@name='Identify']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float']]"
        [Register("set", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_FHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, float p1)
		{
			// The cached ID is used only on the virtual path below; the subclass path looks up its
			// own ID.
			if (id_set_Ljava_lang_String_F == IntPtr.Zero)
				id_set_Ljava_lang_String_F = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			try
			{
				// Both JNI arguments are laid out in a stack buffer that lives only as long as
				// this method, which is long enough because the Java call finishes before
				// returning. For Set("score", 2.5f), slot 0 holds the key reference and slot 1
				// holds 2.5.
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				ptr[1] = new JValue(p1);
				// This is the same dispatch rule as the other overloads, written with early
				// returns: the subclass path is tested first, then the cached-ID virtual call
				// runs.
				if (((object)this).GetType() != base.ThresholdType)
					return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns it and is responsible for releasing it.
				return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_F, ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// The finally block runs after the return expression has been evaluated, so the
				// key reference is freed only once the Java call is done with it.
				JNIEnv.DeleteLocalRef(intPtr);
			}
		}

		/// <summary>
		/// Supplies the cached delegate for the float-array overload, which is named by the
		/// Register attribute on Set(string, float[]).
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_arrayFHandler()
		{
			if (cb_set_Ljava_lang_String_arrayF == null)
				cb_set_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_arrayF);
			return cb_set_Ljava_lang_String_arrayF;
		}

		/// <summary>
		/// Entry point from Java for the float-array overload. The Java array is first copied into
		/// a managed array, and after Set returns, the managed elements are copied back so the Java
		/// caller sees any change the override made.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_arrayF(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray produces a managed float[] from the Java array handle without taking over
			// the reference.
			float[] p1 = (float[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(float));
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			// The copy-back is skipped when p1 is null.
			if (p1 != null)
				JNIEnv.CopyArray(p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// In the JNI signature, [F denotes a float array. The attribute ties the Java name, the
		/// signature and the handler together so that calls coming from Java reach the right n_
		/// method.
		/// </summary>
		[Register("set", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayFHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, float[] p1)
		{
			if (id_set_Ljava_lang_String_arrayF == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayF = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			// The managed array is copied into a new Java array before the call, and its elements
			// are copied back in the finally block.
			IntPtr intPtr2 = JNIEnv.NewArray(p1);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				// Unlike the scalar overloads, the value goes in as a reference to the Java array
				// rather than as the number itself.
				ptr[1] = new JValue(intPtr2);
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_arrayF, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
				if (p1 != null)
				{
					// Elements are copied back before the Java array reference is deleted;
					// reversing these two steps would read from a released reference.
					JNIEnv.CopyArray(intPtr2, p1);
					JNIEnv.DeleteLocalRef(intPtr2);
				}
			}
			// Keeps p1 reachable until the copy-back has finished.
			GC.KeepAlive((object)p1);
			return result;
		}

		/// <summary>
		/// Supplies the cached delegate for the int overload, which Register on Set(string, int)
		/// names.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_IHandler()
		{
			if (cb_set_Ljava_lang_String_I == null)
				cb_set_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>)n_Set_Ljava_lang_String_I);
			return cb_set_Ljava_lang_String_I;
		}

		/// <summary>
		/// Entry point from Java for the int overload. The int arrives as a plain value, so only
		/// the key and this object need converting.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

		[Register("set", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_IHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, int p1)
		{
			// The ID is cached on first use, in the same way as the other overloads.
			if (id_set_Ljava_lang_String_I == IntPtr.Zero)
				id_set_Ljava_lang_String_I = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				// The int goes into slot 1 by value, so it needs no local reference and no
				// cleanup.
				ptr[1] = new JValue(p1);
				if (((object)this).GetType() != base.ThresholdType)
					return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_I, ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Only the key string holds a local reference that needs releasing here.
				JNIEnv.DeleteLocalRef(intPtr);
			}
		}

		/// <summary>
		/// Supplies the cached delegate for the int-array overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_arrayIHandler()
		{
			if (cb_set_Ljava_lang_String_arrayI == null)
				cb_set_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_arrayI);
			return cb_set_Ljava_lang_String_arrayI;
		}

		/// <summary>
		/// Entry point from Java for the int-array overload. It mirrors the float-array handler: it
		/// copies the array in, calls Set, then copies the elements back to the Java array.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_arrayI(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed int[] is built from the Java array without taking ownership of its
			// reference.
			int[] p1 = (int[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(int));
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			// Writes the managed elements back into the Java array so the Java caller sees changes
			// made by an override.
			if (p1 != null)
				JNIEnv.CopyArray(p1, native_p1);
			return __ret;
		}

		[Register("set", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayIHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, int[] p1)
		{
			if (id_set_Ljava_lang_String_arrayI == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayI = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			// A Java int array is created from p1, and the finally block releases it.
			IntPtr intPtr2 = JNIEnv.NewArray(p1);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				ptr[1] = new JValue(intPtr2);
				// Dispatch follows the same ThresholdType rule as the other overloads.
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_arrayI, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
				if (p1 != null)
				{
					// Brings any change the Java side made to the array back into p1.
					JNIEnv.CopyArray(intPtr2, p1);
					JNIEnv.DeleteLocalRef(intPtr2);
				}
			}
			// Keeps p1 reachable until the copy-back has finished.
			GC.KeepAlive((object)p1);
			return result;
		}

		/// <summary>
		/// Supplies the cached delegate for the Java-object overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_Ljava_lang_Object_Handler()
		{
			if (cb_set_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_set_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_Ljava_lang_Object_);
			return cb_set_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Entry point from Java for the Object overload. Both the key and the value arrive as JNI
		/// handles owned by the Java caller.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// GetObject yields a managed wrapper for the Java value without taking over its
			// reference.
			Java.Lang.Object p1 = Java.Lang.Object.GetObject<Java.Lang.Object>(native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

		/// <summary>
		/// This overload accepts any Java object and passes its existing handle straight through,
		/// with no conversion.
		/// </summary>
		[Register("set", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, Java.Lang.Object p1)
		{
			if (id_set_Ljava_lang_String_Ljava_lang_Object_ == IntPtr.Zero)
				id_set_Ljava_lang_String_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;");
			// Only the key needs a new local reference, because p1 already carries its own handle.
			IntPtr intPtr = JNIEnv.NewString(p0);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				// A JValue built from an IJavaObject reuses the wrapper's handle, so nothing extra
				// needs releasing in the finally block.
				ptr[1] = new JValue((IJavaObject)p1);
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_Ljava_lang_Object_, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
			}
			// Keeps the p1 wrapper alive until the Java call has returned, so its handle stays
			// valid while the call runs.
			GC.KeepAlive((object)p1);
			return result;
		}

		/// <summary>
		/// Supplies the cached delegate for the string-value overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_Ljava_lang_String_Handler()
		{
			if (cb_set_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_set_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_Ljava_lang_String_);
			return cb_set_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java for the string-value overload. Both Java strings are converted to
		/// C# strings before the virtual Set is called.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// The value is read with DoNotTransfer, so the Java caller keeps ownership of its
			// reference.
			string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

		/// <summary>
		/// C# strings are marshalled as Java strings rather than as Java.Lang.Object, so
		/// Set("plan", "pro") resolves to this overload.
		/// </summary>
		[Register("set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, string p1)
		{
			if (id_set_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_set_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			// Both strings need their own local references.
			IntPtr intPtr2 = JNIEnv.NewString(p1);
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				ptr[1] = new JValue(intPtr2);
				// Dispatch follows the same early-return pattern used by the float overload.
				if (((object)this).GetType() != base.ThresholdType)
					return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_Ljava_lang_String_, ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
				// The value string's reference is released alongside the key's, including when the
				// call throws.
				JNIEnv.DeleteLocalRef(intPtr2);
			}
		}

		/// <summary>
		/// Supplies the cached delegate for the string-array overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_arrayLjava_lang_String_Handler()
		{
			if (cb_set_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_set_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_set_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java for the string-array overload. After Set returns, the managed
		/// string elements are copied back into the Java array.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_arrayLjava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray converts each element of the Java string array into a C# string.
			string[] p1 = (string[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			if (p1 != null)
				JNIEnv.CopyArray(p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// [Ljava/lang/String; denotes a Java array of String.
		/// </summary>
		[Register("set", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, string[] p1)
		{
			if (id_set_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			// A Java String array is built from p1 and released in the finally block when p1 is
			// not null.
			IntPtr intPtr2 = JNIEnv.NewArray(p1);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				ptr[1] = new JValue(intPtr2);
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_arrayLjava_lang_String_, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
				if (p1 != null)
				{
					// Copies the Java array's strings back into p1 before the Java reference is
					// deleted.
					JNIEnv.CopyArray(intPtr2, p1);
					JNIEnv.DeleteLocalRef(intPtr2);
				}
			}
			// Keeps p1 reachable until the copy-back has finished.
			GC.KeepAlive((object)p1);
			return result;
		}

		/// <summary>
		/// Supplies the cached delegate for the long overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_JHandler()
		{
			if (cb_set_Ljava_lang_String_J == null)
				cb_set_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, long, IntPtr>)n_Set_Ljava_lang_String_J);
			return cb_set_Ljava_lang_String_J;
		}

		/// <summary>
		/// Entry point from Java for the long overload. The long arrives by value and is passed
		/// through unchanged.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_J(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

		/// <summary>
		/// J denotes a Java long, which maps to a 64-bit C# long.
		/// </summary>
		[Register("set", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_JHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, long p1)
		{
			if (id_set_Ljava_lang_String_J == IntPtr.Zero)
				id_set_Ljava_lang_String_J = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				// The long goes into slot 1 by value, so it needs no cleanup.
				ptr[1] = new JValue(p1);
				if (((object)this).GetType() != base.ThresholdType)
					return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;J)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
				return Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_J, ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Only the key's local reference is released here.
				JNIEnv.DeleteLocalRef(intPtr);
			}
		}

		/// <summary>
		/// Supplies the cached delegate for the long-array overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_arrayJHandler()
		{
			if (cb_set_Ljava_lang_String_arrayJ == null)
				cb_set_Ljava_lang_String_arrayJ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_arrayJ);
			return cb_set_Ljava_lang_String_arrayJ;
		}

		/// <summary>
		/// Entry point from Java for the long-array overload. The array is copied into managed
		/// memory, Set is called, and the elements are copied back.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_arrayJ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed long[] is built without taking over the Java array's reference.
			long[] p1 = (long[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(long));
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			if (p1 != null)
				JNIEnv.CopyArray(p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// [J denotes a Java long array.
		/// </summary>
		[Register("set", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_arrayJHandler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, long[] p1)
		{
			if (id_set_Ljava_lang_String_arrayJ == IntPtr.Zero)
				id_set_Ljava_lang_String_arrayJ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			// A Java long array is created from p1 for the duration of the call.
			IntPtr intPtr2 = JNIEnv.NewArray(p1);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				ptr[1] = new JValue(intPtr2);
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_arrayJ, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;[J)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
				if (p1 != null)
				{
					// Copies elements back into p1 before the Java array reference is released.
					JNIEnv.CopyArray(intPtr2, p1);
					JNIEnv.DeleteLocalRef(intPtr2);
				}
			}
			GC.KeepAlive((object)p1);
			// p1 has been kept alive by the KeepAlive call above, so the managed array seen here
			// already holds any copied-back values.
			return result;
		}

		/// <summary>
		/// Supplies the cached delegate for the JSONArray overload.
		/// </summary>
		private static Delegate GetSet_Ljava_lang_String_Lorg_json_JSONArray_Handler()
		{
			if (cb_set_Ljava_lang_String_Lorg_json_JSONArray_ == null)
				cb_set_Ljava_lang_String_Lorg_json_JSONArray_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_Lorg_json_JSONArray_);
			return cb_set_Ljava_lang_String_Lorg_json_JSONArray_;
		}

		/// <summary>
		/// Entry point from Java for the JSONArray overload. The JSON array is wrapped as an
		/// Org.Json.JSONArray without being copied, so the override works on the same Java object.
		/// </summary>
		private static IntPtr n_Set_Ljava_lang_String_Lorg_json_JSONArray_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Amplitude.Api.Identify __this = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves ownership of the JSON array reference with the Java caller.
			Org.Json.JSONArray p1 = Java.Lang.Object.GetObject<Org.Json.JSONArray>(native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
			return __ret;
		}

		/// <summary>
		/// This overload takes an org.json JSONArray, which stays a Java object throughout, unlike
		/// the primitive arrays above; its elements are never copied into or out of managed memory.
		/// </summary>
		[Register("set", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Lorg_json_JSONArray_Handler")]
		public unsafe virtual Com.Amplitude.Api.Identify Set(string p0, Org.Json.JSONArray p1)
		{
			if (id_set_Ljava_lang_String_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_set_Ljava_lang_String_Lorg_json_JSONArray_ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;");
			IntPtr intPtr = JNIEnv.NewString(p0);
			Com.Amplitude.Api.Identify result;
			try
			{
				JValue* ptr = stackalloc JValue[2];
				*ptr = new JValue(intPtr);
				// The JSON array is passed by its existing handle, so no new reference is created
				// or deleted for it.
				ptr[1] = new JValue((IJavaObject)p1);
				if (((object)this).GetType() == base.ThresholdType)
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_set_Ljava_lang_String_Lorg_json_JSONArray_, ptr), JniHandleOwnership.TransferLocalRef);
				else
					result = Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(((Java.Lang.Object)this).Handle, base.ThresholdClass, JNIEnv.GetMethodID(base.ThresholdClass, "set", "(Ljava/lang/String;Lorg/json/JSONArray;)Lcom/amplitude/api/Identify;"), ptr), JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(intPtr);
			}
			// Keeps the JSONArray wrapper alive until the Java call has returned, so its handle is
			// not collected mid-call.
			GC.KeepAlive((object)p1);
			return result;
		}
	}
}
