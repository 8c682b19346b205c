/*
 * Exposes Java setOnce overloads of Identify, plus one set overload taking a JSONObject, to C# by
 * marshalling arguments over JNI and wrapping the Java result. Each overload has three cooperating
 * parts: a public virtual method that calls from C# into Java, a static handler getter named by
 * the Register attribute, and a static n_ callback through which Java calls back into C# and
 * reaches the virtual method. Method IDs and callback delegates are cached lazily in static fields
 * shared by all instances. Array overloads copy element values in both directions around each
 * call, so element changes made on one side are seen on the other.
 */
using System;
using Android.Runtime;
using Com.Amplitude.Api;
using Org.Json;

namespace Com.Amplitude.Api
{
    public partial class Identify
    {
        #region setOnce
        /// <summary>
        /// Binds this method to Java setOnce with descriptor
        /// (Ljava/lang/String;Z)Lcom/amplitude/api/Identify;, meaning a String and a boolean in, an
        /// Identify out, and names the handler getter used to register the Java-to-C# callback.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_ZHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, bool p1)
        {
            // The method ID is looked up by name and descriptor only while the static field is
            // still zero, then reused, so later calls skip the lookup; the field is shared by
            // every instance.
            if (id_setOnce_Ljava_lang_String_Z == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;");
            // Makes a Java string copy of p0 held by a JNI local reference; the finally block
            // frees it so local references do not pile up, even if the Java call throws.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                // One JValue per Java parameter, in declaration order; stack memory is enough
                // because JNI only reads it during the call.
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                // When the runtime type is exactly the bound type, a plain virtual call through
                // the cached ID is used. For a managed subclass the call goes nonvirtually to
                // ThresholdClass's method, so the Java implementation itself runs instead of
                // dispatching through the subclass's Java peer back into a C# override. That
                // branch looks its method ID up on every call rather than caching it.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                // TransferLocalRef hands the returned local reference to the wrapper from
                // GetObject, so there is no separate DeleteLocalRef for the result.
                return __ret;
            }
            finally
            {
                // Runs on both normal return and exception, after the Java call has finished with
                // the string.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Supplies the delegate the runtime registers as the native body of Java setOnce(String,
        /// boolean); it is built once and cached so each registration gets the same instance.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_ZHandler()
        {
            // Func parameters are the JNIEnv pointer, the Java this, the string handle and the
            // boolean by value; the last IntPtr is the returned object handle.
            if (cb_setOnce_Ljava_lang_String_Z == null)
                cb_setOnce_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr>)n_SetOnce_Ljava_lang_String_Z);
            return cb_setOnce_Ljava_lang_String_Z;
        }

        /// <summary>
        /// Entry point when Java invokes setOnce(String, boolean) on the Java peer of a managed
        /// object; it rebuilds managed values and calls the virtual SetOnce, so a C# override
        /// receives the call.
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
        {
            // DoNotTransfer because these references belong to the calling Java frame; the wrapper
            // must not free them.
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives Java a new local reference to the result for it to own after
            // return.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Boolean-array overload, descriptor [Z; unlike the scalar form it copies element values
        /// into Java before the call and back out after it.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayZHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, bool[] p1)
        {
            // Separate cached ID per overload, because each descriptor names a different Java
            // method.
            if (id_setOnce_Ljava_lang_String_arrayZ == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_arrayZ = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // NewArray builds a Java boolean array filled from p1; Java works on that copy, not on
            // the managed array itself.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                global::Com.Amplitude.Api.Identify __ret;
                // Same exact-type versus subclass dispatch choice as the scalar overload.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_arrayZ, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;[Z)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                // Copy-back and release run only when a managed array was supplied.
                if (p1 != null)
                {
                    // Copies the Java array back into p1 before freeing its handle, since the
                    // handle is unusable after DeleteLocalRef. For example, passing {true, false}
                    // and having Java set element 1 to true leaves p1 as {true, true} on return.
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                // Keeps p1 reachable until the call and the copy-back have finished, so the
                // collector cannot reclaim it any earlier.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Arrays cross JNI as references, so this Func takes the array as an IntPtr handle instead
        /// of a value.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_arrayZHandler()
        {
            if (cb_setOnce_Ljava_lang_String_arrayZ == null)
                cb_setOnce_Ljava_lang_String_arrayZ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_arrayZ);
            return cb_setOnce_Ljava_lang_String_arrayZ;
        }

        /// <summary>
        /// Java-to-C# path for boolean arrays: the Java array is copied into a managed bool[],
        /// passed to the virtual SetOnce, then written back.
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_arrayZ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // GetArray with typeof(bool) returns a managed copy; edits to it do not reach the Java
            // array by themselves.
            bool[] p1 = (bool[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(bool));
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            // Writes managed edits back so the Java caller sees any elements a C# override
            // changed; skipped when no managed array was produced.
            if (p1 != null)
                JNIEnv.CopyArray(p1, native_p1);
            return __ret;
        }
        #endregion

        #region setOnce
        /// <summary>
        /// Double overload, descriptor D; the number travels by value inside the JValue, so only
        /// the string needs a local reference and cleanup.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_DHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, double p1)
        {
            if (id_setOnce_Ljava_lang_String_D == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_D = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                // The double fills the argument slot directly, with no boxing into a Java object.
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                // Only the string handle was created here, so it is the only reference to free.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for setOnce(String, double); its Func carries the double by value as the
        /// fourth parameter.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_DHandler()
        {
            if (cb_setOnce_Ljava_lang_String_D == null)
                cb_setOnce_Ljava_lang_String_D = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, double, IntPtr>)n_SetOnce_Ljava_lang_String_D);
            return cb_setOnce_Ljava_lang_String_D;
        }

        /// <summary>
        /// Only the string needs converting here; the double arrives ready to use.
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_D(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion

        #region setOnce
        /// <summary>
        /// Double-array overload, descriptor [D, following the same copy-in, copy-back protocol as
        /// the boolean array form.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayDHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, double[] p1)
        {
            if (id_setOnce_Ljava_lang_String_arrayD == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_arrayD = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // New Java double array holding p1's values, referenced locally until the finally
            // block.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                global::Com.Amplitude.Api.Identify __ret;
                // Exact-type calls use the cached ID; subclasses call ThresholdClass nonvirtually.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_arrayD, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;[D)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                if (p1 != null)
                {
                    // Example: p1 = {1.5, 2.0}; if Java sets element 0 to 3.0, p1 reads {3.0, 2.0}
                    // after this copy.
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                // Holds p1 reachable through the whole native call and copy-back.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Builds and caches the callback delegate for the double-array form; the array arrives as
        /// a handle.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_arrayDHandler()
        {
            if (cb_setOnce_Ljava_lang_String_arrayD == null)
                cb_setOnce_Ljava_lang_String_arrayD = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_arrayD);
            return cb_setOnce_Ljava_lang_String_arrayD;
        }

        private static IntPtr n_SetOnce_Ljava_lang_String_arrayD(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Managed double[] copy of the Java array passed in by the Java caller.
            double[] p1 = (double[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(double));
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            // Reflects any managed changes back into the caller's Java array before returning.
            if (p1 != null)
                JNIEnv.CopyArray(p1, native_p1);
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Float overload, descriptor F; the string is the only value needing a JNI reference.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_FHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, float p1)
        {
            if (id_setOnce_Ljava_lang_String_F == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_F = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                // The float goes into the JValue as a float, matching the F in the descriptor.
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_F, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                // Frees the string reference on every exit path.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for setOnce(String, float), with the float passed by value.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_FHandler()
        {
            if (cb_setOnce_Ljava_lang_String_F == null)
                cb_setOnce_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, float, IntPtr>)n_SetOnce_Ljava_lang_String_F);
            return cb_setOnce_Ljava_lang_String_F;
        }

        /// <summary>
        /// Converts only the string, then dispatches to the virtual float overload so an override
        /// runs.
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_F(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Float-array overload, descriptor [F, copying elements both ways around the call.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayFHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, float[] p1)
        {
            if (id_setOnce_Ljava_lang_String_arrayF == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_arrayF = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // Java float array built from p1's contents.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_arrayF, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;[F)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                if (p1 != null)
                {
                    // Copy-back must precede DeleteLocalRef; reversing them would read from a
                    // freed handle.
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                // Keeps the managed float array alive until the copy-back is done.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cached delegate for the float-array form, taking the array as an IntPtr handle.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_arrayFHandler()
        {
            if (cb_setOnce_Ljava_lang_String_arrayF == null)
                cb_setOnce_Ljava_lang_String_arrayF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_arrayF);
            return cb_setOnce_Ljava_lang_String_arrayF;
        }

        private static IntPtr n_SetOnce_Ljava_lang_String_arrayF(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Managed float[] copy built from the Java array.
            float[] p1 = (float[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(float));
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            // Pushes managed edits back to the Java caller's array.
            if (p1 != null)
                JNIEnv.CopyArray(p1, native_p1);
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Int overload, descriptor I; same string-only cleanup as the other scalar forms.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_IHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, int p1)
        {
            if (id_setOnce_Ljava_lang_String_I == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_I = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                // The int is stored by value as a JNI int.
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_I, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Builds and caches the delegate for setOnce(String, int).
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_IHandler()
        {
            if (cb_setOnce_Ljava_lang_String_I == null)
                cb_setOnce_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int, IntPtr>)n_SetOnce_Ljava_lang_String_I);
            return cb_setOnce_Ljava_lang_String_I;
        }

        /// <summary>
        /// Converts the string, passes the int through, and returns a new local reference to the
        /// result.
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Int-array overload, descriptor [I, using the copy-in, copy-back protocol.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_arrayIHandler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, int[] p1)
        {
            if (id_setOnce_Ljava_lang_String_arrayI == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_arrayI = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // Java int array with p1's values, freed in the finally block once copied back.
            IntPtr native_p1 = JNIEnv.NewArray(p1);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                __args[1] = new JValue(native_p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_arrayI, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;[I)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                if (p1 != null)
                {
                    // Example: p1 = {1, 2}; if Java sets element 1 to 7, p1 becomes {1, 7} here.
                    JNIEnv.CopyArray(native_p1, p1);
                    JNIEnv.DeleteLocalRef(native_p1);
                }
                // Prevents p1 from being collected before the native work on it ends.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cached delegate for the int-array callback.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_arrayIHandler()
        {
            if (cb_setOnce_Ljava_lang_String_arrayI == null)
                cb_setOnce_Ljava_lang_String_arrayI = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_arrayI);
            return cb_setOnce_Ljava_lang_String_arrayI;
        }

        private static IntPtr n_SetOnce_Ljava_lang_String_arrayI(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Managed int[] copy of the Java argument.
            int[] p1 = (int[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(int));
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            // Makes changes by a C# override visible to the Java caller.
            if (p1 != null)
                JNIEnv.CopyArray(p1, native_p1);
            return __ret;
        }
        #endregion
        #region setOnce
        /// <summary>
        /// Java Object overload; p1 already wraps a Java reference, so no new reference is made for
        /// it and only the string is freed.
        /// </summary>
        [Register("setOnce", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;", "GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler")]
        public virtual unsafe Com.Amplitude.Api.Identify SetOnce(string p0, global::Java.Lang.Object p1)
        {
            if (id_setOnce_Ljava_lang_String_Ljava_lang_Object_ == IntPtr.Zero)
                id_setOnce_Ljava_lang_String_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "setOnce", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                // JValue(p1) uses the wrapper's existing handle; the wrapper keeps ownership.
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_setOnce_Ljava_lang_String_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setOnce", "(Ljava/lang/String;Ljava/lang/Object;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                // Keeps the p1 wrapper, and with it its handle, alive until Java has returned.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cached delegate for setOnce(String, Object), where both arguments arrive as handles.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_Object_Handler()
        {
            if (cb_setOnce_Ljava_lang_String_Ljava_lang_Object_ == null)
                cb_setOnce_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_Ljava_lang_Object_);
            return cb_setOnce_Ljava_lang_String_Ljava_lang_Object_;
        }

        private static IntPtr n_SetOnce_Ljava_lang_String_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // Wraps the incoming Java object without taking ownership, since the Java frame still
            // owns the reference.
            global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_p1, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion

        #region setOnce
        /// <summary>
        /// Builds and caches the delegate for the Java setOnce(String, String) callback defined
        /// just below.
        /// </summary>
        static Delegate GetSetOnce_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_setOnce_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setOnce_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_SetOnce_Ljava_lang_String_Ljava_lang_String_);
            return cb_setOnce_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts both Java strings to managed strings; which managed SetOnce overload receives
        /// them is fixed by C# overload resolution on (string, string).
        /// </summary>
        private static IntPtr n_SetOnce_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            // The result is returned to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetOnce(p0, p1));
            return __ret;
        }
        #endregion
        #region jniset
        /// <summary>
        /// Binds to Java set rather than setOnce, taking a String and a JSONObject; it marshals
        /// like the Object overload.
        /// </summary>
        [Register("set", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;", "GetSet_Ljava_lang_String_Lorg_json_JSONObject_Handler")]
        public virtual unsafe Com.Amplitude.Api.Identify Set(string p0, Org.Json.JSONObject p1)
        {
            // Its own cached ID, looked up once by name set and this descriptor.
            if (id_set_Ljava_lang_String_Lorg_json_JSONObject_ == IntPtr.Zero)
                id_set_Ljava_lang_String_Lorg_json_JSONObject_ = JNIEnv.GetMethodID(class_ref, "set", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JValue* __args = stackalloc JValue[2];
                __args[0] = new JValue(native_p0);
                // The JSONObject is passed through its existing wrapper handle, not copied.
                __args[1] = new JValue(p1);
                global::Com.Amplitude.Api.Identify __ret;
                // Same exact-type versus subclass choice; subclasses reach Java set through
                // ThresholdClass nonvirtually.
                if (GetType() == ThresholdType)
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallObjectMethod(Handle, id_set_Ljava_lang_String_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
                else
                    __ret = global::Java.Lang.Object.GetObject<global::Com.Amplitude.Api.Identify>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "set", "(Ljava/lang/String;Lorg/json/JSONObject;)Lcom/amplitude/api/Identify;"), __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                // Keeps the JSONObject wrapper reachable until the Java call is complete.
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Cached delegate registered as the native body of Java set(String, JSONObject).
        /// </summary>
        static Delegate GetSet_Ljava_lang_String_Lorg_json_JSONObject_Handler()
        {
            if (cb_set_Ljava_lang_String_Lorg_json_JSONObject_ == null)
                cb_set_Ljava_lang_String_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_Set_Ljava_lang_String_Lorg_json_JSONObject_);
            return cb_set_Ljava_lang_String_Lorg_json_JSONObject_;
        }

        /// <summary>
        /// Java-to-C# path for set: converts the string, wraps the JSONObject, and calls the
        /// virtual Set so an override can handle it.
        /// </summary>
        private static IntPtr n_Set_Ljava_lang_String_Lorg_json_JSONObject_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            Com.Amplitude.Api.Identify __this = global::Java.Lang.Object.GetObject<Com.Amplitude.Api.Identify>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer leaves the incoming JSONObject reference owned by the Java caller.
            global::Org.Json.JSONObject p1 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(native_p1, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.Set(p0, p1));
            return __ret;
        }
        #endregion
    }
}
