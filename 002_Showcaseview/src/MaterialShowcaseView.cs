/*
 * Exposes the Java class showcaseview/MaterialShowcaseView and its nested Builder to managed code
 * by forwarding each member across JNI. Every instance method looks up its jmethodID lazily and
 * caches it in a static field. It packs its arguments into a stackalloc'd JValue array. It then
 * calls virtually when the runtime type is exactly the wrapper type, and calls the Java class's
 * own implementation nonvirtually otherwise. Each overridable member also has a static n_
 * callback, reached through the handler getter named in its Register attribute, which maps
 * incoming JNI handles back to managed objects and invokes the virtual member so that managed
 * subclasses can override Java behaviour. The two events share one lazily created listener
 * implementor registered through AddShowcaseListener. Builder's fluent setters each return a
 * Builder wrapped from the Java call's result.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using Showcaseview.Shape;
using Showcaseview.Target;
using System;
using System.Linq;
using System.Text;

namespace Showcaseview
{
    /// <summary>
    /// Register binds this type to the Java class name. DoNotGenerateAcw means no Java callable
    /// wrapper is produced for this type itself, so the Java class has to be present in the app
    /// already. Implementing IOnClickListener and IOnTouchListener lets this view be passed
    /// wherever those Android listener types are expected, and both interface methods forward to
    /// the Java onClick and onTouch below.
    /// </summary>
    [Register("showcaseview/MaterialShowcaseView", DoNotGenerateAcw = true)]
    public class MaterialShowcaseView : FrameLayout, View.IOnClickListener, View.IOnTouchListener
    {
        /// <summary>
        /// Global reference to the Java class, written by JNIEnv.FindClass through its ref
        /// parameter on the first read of class_ref and reused afterwards; it stays zero until
        /// then.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Cached constructor IDs, one per Java constructor signature. Each stays zero until its
        /// constructor first runs for an exact MaterialShowcaseView, and is then reused for every
        /// later instance of that type.
        /// </summary>
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_II;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
        private static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
        private static IntPtr id_ctor_Landroid_content_Context_;
        /// <summary>
        /// Fields named cb_ hold the wrapped delegate for a Java-to-managed callback, built once by
        /// its handler getter and kept in a static so it cannot be collected while Java may still
        /// call it. Fields named id_ cache the jmethodID of the matching Java method on class_ref.
        /// </summary>
        private static Delegate cb_hasFired;
        private static IntPtr id_hasFired;
        private static Delegate cb_addShowcaseListener_Lshowcaseview_IShowcaseListener_;
        private static IntPtr id_addShowcaseListener_Lshowcaseview_IShowcaseListener_;
        private static Delegate cb_fadeIn;
        private static IntPtr id_fadeIn;
        private static Delegate cb_fadeOut;
        private static IntPtr id_fadeOut;
        /// <summary>
        /// Static Java methods get only an ID field and no cb_ callback, since a static method
        /// cannot be overridden by a managed subclass and so is never called back into managed
        /// code.
        /// </summary>
        private static IntPtr id_getSoftButtonsBarSizePort_Landroid_app_Activity_;
        private static Delegate cb_hide;
        private static IntPtr id_hide;
        private static Delegate cb_onClick_Landroid_view_View_;
        private static IntPtr id_onClick_Landroid_view_View_;
        private static Delegate cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
        private static IntPtr id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
        private static Delegate cb_removeFromWindow;
        private static IntPtr id_removeFromWindow;
        private static IntPtr id_resetAll_Landroid_content_Context_;
        private static Delegate cb_resetSingleUse;
        private static IntPtr id_resetSingleUse;
        private static IntPtr id_resetSingleUse_Landroid_content_Context_Ljava_lang_String_;
        private static Delegate cb_setConfig_Lshowcaseview_ShowcaseConfig_;
        private static IntPtr id_setConfig_Lshowcaseview_ShowcaseConfig_;
        private static Delegate cb_setShape_Lshowcaseview_shape_Shape_;
        private static IntPtr id_setShape_Lshowcaseview_shape_Shape_;
        private static Delegate cb_setTarget_Lshowcaseview_target_Target_;
        private static IntPtr id_setTarget_Lshowcaseview_target_Target_;
        private static Delegate cb_show_Landroid_app_Activity_;
        private static IntPtr id_show_Landroid_app_Activity_;

        /// <summary>
        /// Weak reference to the single IShowcaseListenerImplementor shared by both events.
        /// EventHelper creates it on the first handler add and reads it back on every later add or
        /// remove. Because the reference is weak, this field alone does not keep the implementor
        /// alive.
        /// </summary>
        private WeakReference weak_implementor_AddShowcaseListener;

        /// <summary>
        /// Resolves the Java class lazily. FindClass stores the handle in java_class_handle through
        /// the ref argument, so the JNI lookup happens only while that field is still zero and
        /// every later read returns the cached handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("showcaseview/MaterialShowcaseView", ref java_class_handle); }
        }

        /// <summary>
        /// Together with ThresholdType, marks where this wrapper sits in the class hierarchy. Each
        /// method below compares GetType() against ThresholdType and, for a subclass, calls the
        /// method nonvirtually on this Java class.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override System.Type ThresholdType
        {
            get { return typeof(MaterialShowcaseView); }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists. transfer decides whether
        /// this wrapper takes over the given reference, and no new Java object is created.
        /// </summary>
        protected MaterialShowcaseView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates the Java object through its four-argument constructor and binds it to this
        /// wrapper. A nonzero Handle on entry means a Java object already backs this wrapper, as
        /// when construction started on the Java side, so the early return avoids creating a second
        /// one.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
        public unsafe MaterialShowcaseView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;II)V";
            if (Handle != IntPtr.Zero)
                return;

            // Arguments are packed in JNI order into stack memory that lives only for this
            // constructor call; nothing keeps the array afterwards.
            JValue* args = stackalloc JValue[4];
            args[0] = new JValue(context);
            args[1] = new JValue(attrs);
            args[2] = new JValue(defStyleAttr);
            args[3] = new JValue(defStyleRes);

            // A managed subclass needs an instance of its own Java peer type rather than of
            // MaterialShowcaseView, so this branch creates by GetType() and the signature string
            // instead of by the cached constructor ID.
            if (GetType() != typeof(MaterialShowcaseView))
            {
                // StartCreateInstance returns a local reference that SetHandle takes over
                // (TransferLocalRef), and FinishCreateInstance then runs the Java constructor on
                // it. Splitting the two steps sets Handle before any Java constructor code can
                // call back into managed overrides.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }

            // The constructor ID is fetched once. Later instances of the exact type skip
            // GetMethodID and reuse the cached value.
            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_II == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_II = JNIEnv.GetMethodID(class_ref, "<init>", signature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_II, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_II, args);
            // KeepAlive holds context and attrs until after the Java constructor returns. Only
            // their handles sit in args, so without it the managed wrappers could be collected and
            // finalized in the middle of the call.
            GC.KeepAlive(context);
            GC.KeepAlive(attrs);
        }

        /// <summary>
        /// Three-argument form. It follows the same early-return, subclass and cached-ID paths as
        /// the four-argument constructor, and differs only in its signature, its cached ID field
        /// and its three JValue slots.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe MaterialShowcaseView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[3];
            args[0] = new JValue(context);
            args[1] = new JValue(attrs);
            args[2] = new JValue(defStyleAttr);

            if (GetType() != typeof(MaterialShowcaseView))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }

            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID(class_ref, "<init>", signature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, args);
            GC.KeepAlive(context);
            GC.KeepAlive(attrs);
        }

        /// <summary>
        /// Two-argument form taking a context and an attribute set. Both are kept alive through the
        /// Java call, as in the longer forms, and the ID is cached in its own field.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe MaterialShowcaseView(Context context, IAttributeSet attrs)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(context);
            args[1] = new JValue(attrs);

            if (GetType() != typeof(MaterialShowcaseView))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }

            if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID(class_ref, "<init>", signature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args);
            GC.KeepAlive(context);
            GC.KeepAlive(attrs);
        }

        /// <summary>
        /// Context-only form with one JValue slot. Only context needs KeepAlive here, because there
        /// is no attribute set to protect.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe MaterialShowcaseView(Context context)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/content/Context;)V";
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(context);

            if (GetType() != typeof(MaterialShowcaseView))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, signature, args);
                return;
            }

            if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
                id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID(class_ref, "<init>", signature);

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_content_Context_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_content_Context_, args);
            GC.KeepAlive(context);
        }

        /// <summary>
        /// Named by the Register attribute on HasFired. The runtime calls it when it registers
        /// native methods for a Java peer of a managed subclass, and the delegate is built only on
        /// the first call and then returned from cb_hasFired.
        /// </summary>
        private static Delegate GetHasFiredHandler()
        {
            if (cb_hasFired == null)
                cb_hasFired = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_HasFired));
            return cb_hasFired;
        }

        /// <summary>
        /// Entry point when Java calls hasFired on a managed subclass's peer. GetObject maps the
        /// this-handle to the existing managed object without taking ownership, because the
        /// reference belongs to the JNI frame. The property is then read virtually, so a managed
        /// override supplies the answer.
        /// </summary>
        private static bool n_HasFired(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.HasFired;
        }

        /// <summary>
        /// Reads the Java hasFired() boolean.
        /// </summary>
        public virtual bool HasFired
        {
            [Register("hasFired", "()Z", "GetHasFiredHandler")]
            get
            {
                // The ID is looked up against class_ref only while the cached field is zero.
                if (id_hasFired == IntPtr.Zero)
                    id_hasFired = JNIEnv.GetMethodID(class_ref, "hasFired", "()Z");

                // For an exact MaterialShowcaseView the cached ID is called virtually. For a
                // subclass, the Java class's own implementation is called nonvirtually, because a
                // virtual call would reach the subclass peer, re-enter n_HasFired, and make an
                // override that reads base.HasFired recurse.
                if (GetType() == ThresholdType)
                    return JNIEnv.CallBooleanMethod(Handle, id_hasFired);
                // The nonvirtual path looks up the ID on ThresholdClass on every call rather than
                // taking it from id_hasFired.
                return JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "hasFired", "()Z"));
            }
        }

        /// <summary>
        /// Handler getter for addShowcaseListener; the delegate takes the JNI environment, this and
        /// the listener handle, and returns nothing.
        /// </summary>
        private static Delegate GetAddShowcaseListener_Lshowcaseview_IShowcaseListener_Handler()
        {
            if (cb_addShowcaseListener_Lshowcaseview_IShowcaseListener_ == null)
                cb_addShowcaseListener_Lshowcaseview_IShowcaseListener_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_AddShowcaseListener_Lshowcaseview_IShowcaseListener_));
            return cb_addShowcaseListener_Lshowcaseview_IShowcaseListener_;
        }

        /// <summary>
        /// Called from Java with a listener handle. GetObject yields the managed object for that
        /// handle without owning the reference, and the virtual AddShowcaseListener receives it, so
        /// a subclass override sees listeners added from either side.
        /// </summary>
        private static void n_AddShowcaseListener_Lshowcaseview_IShowcaseListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var listener = Java.Lang.Object.GetObject<IShowcaseListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            self.AddShowcaseListener(listener);
        }

        /// <summary>
        /// Forwards the listener to the Java addShowcaseListener. Only the listener's handle goes
        /// into args, so KeepAlive holds the managed object until the call returns; anything
        /// retained afterwards is held by the Java side. The ShowcaseDismissed and
        /// ShowcaseDisplayed events register their shared implementor through this same method.
        /// </summary>
        [Register("addShowcaseListener", "(Lshowcaseview/IShowcaseListener;)V", "GetAddShowcaseListener_Lshowcaseview_IShowcaseListener_Handler")]
        public virtual unsafe void AddShowcaseListener(IShowcaseListener listener)
        {
            if (id_addShowcaseListener_Lshowcaseview_IShowcaseListener_ == IntPtr.Zero)
                id_addShowcaseListener_Lshowcaseview_IShowcaseListener_ = JNIEnv.GetMethodID(class_ref, "addShowcaseListener", "(Lshowcaseview/IShowcaseListener;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(listener);

            // Same threshold dispatch as HasFired. A virtual call for an exact instance, and a
            // nonvirtual call on the Java class for a subclass, so an override calling
            // base.AddShowcaseListener does not loop back through n_AddShowcaseListener.
            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_addShowcaseListener_Lshowcaseview_IShowcaseListener_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addShowcaseListener", "(Lshowcaseview/IShowcaseListener;)V"), args);
            GC.KeepAlive(listener);
        }

        /// <summary>
        /// Handler getter for fadeIn. Its delegate has no extra parameters beyond the JNI
        /// environment and this.
        /// </summary>
        private static Delegate GetFadeInHandler()
        {
            if (cb_fadeIn == null)
                cb_fadeIn = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_FadeIn));
            return cb_fadeIn;
        }

        /// <summary>
        /// Java-to-managed entry for fadeIn; it resolves this and calls the virtual FadeIn, so a
        /// managed override replaces the Java behaviour for calls made from Java.
        /// </summary>
        private static void n_FadeIn(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.FadeIn();
        }

        /// <summary>
        /// Calls the Java fadeIn(). It has no arguments, so no JValue array is built and the call
        /// goes straight to CallVoidMethod or its nonvirtual form.
        /// </summary>
        [Register("fadeIn", "()V", "GetFadeInHandler")]
        public virtual void FadeIn()
        {
            if (id_fadeIn == IntPtr.Zero)
                id_fadeIn = JNIEnv.GetMethodID(class_ref, "fadeIn", "()V");

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_fadeIn);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "fadeIn", "()V"));
        }

        /// <summary>
        /// Handler getter for fadeOut, cached in cb_fadeOut after the first call.
        /// </summary>
        private static Delegate GetFadeOutHandler()
        {
            if (cb_fadeOut == null)
                cb_fadeOut = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_FadeOut));
            return cb_fadeOut;
        }

        /// <summary>
        /// Java-to-managed entry for fadeOut, dispatching to the virtual FadeOut on the resolved
        /// managed object.
        /// </summary>
        private static void n_FadeOut(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.FadeOut();
        }

        /// <summary>
        /// Calls the Java fadeOut(). It follows the same argument-free dispatch as FadeIn, with its
        /// own cached ID.
        /// </summary>
        [Register("fadeOut", "()V", "GetFadeOutHandler")]
        public virtual void FadeOut()
        {
            if (id_fadeOut == IntPtr.Zero)
                id_fadeOut = JNIEnv.GetMethodID(class_ref, "fadeOut", "()V");

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_fadeOut);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "fadeOut", "()V"));
        }

        /// <summary>
        /// Static call. The ID comes from GetStaticMethodID and is invoked on class_ref itself,
        /// with no virtual or nonvirtual choice because no instance is involved.
        /// </summary>
        [Register("getSoftButtonsBarSizePort", "(Landroid/app/Activity;)I", "")]
        public static unsafe int GetSoftButtonsBarSizePort(Activity activity)
        {
            if (id_getSoftButtonsBarSizePort_Landroid_app_Activity_ == IntPtr.Zero)
                id_getSoftButtonsBarSizePort_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID(class_ref, "getSoftButtonsBarSizePort", "(Landroid/app/Activity;)I");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(activity);

            // The Java int result is returned unchanged, after KeepAlive has held activity past
            // the call.
            var size = JNIEnv.CallStaticIntMethod(class_ref, id_getSoftButtonsBarSizePort_Landroid_app_Activity_, args);
            GC.KeepAlive(activity);
            return size;
        }

        /// <summary>
        /// Handler getter for hide.
        /// </summary>
        private static Delegate GetHideHandler()
        {
            if (cb_hide == null)
                cb_hide = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_Hide));
            return cb_hide;
        }

        /// <summary>
        /// Java-to-managed entry for hide; a managed override of Hide runs when Java calls hide on
        /// a subclass peer.
        /// </summary>
        private static void n_Hide(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.Hide();
        }

        /// <summary>
        /// Calls the Java hide() with no arguments, choosing between virtual and nonvirtual
        /// dispatch by runtime type.
        /// </summary>
        [Register("hide", "()V", "GetHideHandler")]
        public virtual void Hide()
        {
            if (id_hide == IntPtr.Zero)
                id_hide = JNIEnv.GetMethodID(class_ref, "hide", "()V");

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_hide);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "hide", "()V"));
        }

        /// <summary>
        /// Handler getter for onClick; its delegate carries the clicked view's handle as the third
        /// argument.
        /// </summary>
        private static Delegate GetOnClick_Landroid_view_View_Handler()
        {
            if (cb_onClick_Landroid_view_View_ == null)
                cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnClick_Landroid_view_View_));
            return cb_onClick_Landroid_view_View_;
        }

        /// <summary>
        /// Both handles are resolved with DoNotTransfer because the JNI caller owns them. The
        /// clicked view may be a different object from this one.
        /// </summary>
        private static void n_OnClick_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_view)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var view = Java.Lang.Object.GetObject<View>(native_view, JniHandleOwnership.DoNotTransfer);
            self.OnClick(view);
        }

        /// <summary>
        /// IOnClickListener implementation forwarded to the Java onClick. The clicked view is
        /// passed as a handle and kept alive until the call returns.
        /// </summary>
        [Register("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
        public virtual unsafe void OnClick(View view)
        {
            if (id_onClick_Landroid_view_View_ == IntPtr.Zero)
                id_onClick_Landroid_view_View_ = JNIEnv.GetMethodID(class_ref, "onClick", "(Landroid/view/View;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(view);

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_onClick_Landroid_view_View_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "onClick", "(Landroid/view/View;)V"), args);
            GC.KeepAlive(view);
        }

        /// <summary>
        /// Handler getter for onTouch. Its delegate returns a bool that becomes the JNI boolean
        /// result.
        /// </summary>
        private static Delegate GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler()
        {
            if (cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ == null)
                cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>(n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_));
            return cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
        }

        /// <summary>
        /// Resolves this, the touched view and the motion event without taking their references,
        /// and returns the managed OnTouch result to Java.
        /// </summary>
        private static bool n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_(IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_event)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var view = Java.Lang.Object.GetObject<View>(native_view, JniHandleOwnership.DoNotTransfer);
            var motionEvent = Java.Lang.Object.GetObject<MotionEvent>(native_event, JniHandleOwnership.DoNotTransfer);
            return self.OnTouch(view, motionEvent);
        }

        /// <summary>
        /// IOnTouchListener implementation forwarded to the Java onTouch. The boolean comes back
        /// unchanged; under the Android listener contract, true means the event was consumed.
        /// </summary>
        [Register("onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z", "GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler")]
        public virtual unsafe bool OnTouch(View view, MotionEvent e)
        {
            if (id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ == IntPtr.Zero)
                id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID(class_ref, "onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z");

            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(view);
            args[1] = new JValue(e);

            bool handled;
            if (GetType() == ThresholdType)
                handled = JNIEnv.CallBooleanMethod(Handle, id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_, args);
            else
                handled = JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z"), args);

            // Both view and e stay reachable until after the Java call, because only their handles
            // went into args.
            GC.KeepAlive(view);
            GC.KeepAlive(e);
            return handled;
        }

        /// <summary>
        /// Handler getter for removeFromWindow.
        /// </summary>
        private static Delegate GetRemoveFromWindowHandler()
        {
            if (cb_removeFromWindow == null)
                cb_removeFromWindow = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_RemoveFromWindow));
            return cb_removeFromWindow;
        }

        /// <summary>
        /// Java-to-managed entry for removeFromWindow, dispatching to the virtual RemoveFromWindow.
        /// </summary>
        private static void n_RemoveFromWindow(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.RemoveFromWindow();
        }

        /// <summary>
        /// Calls the Java removeFromWindow() with no arguments, using the cached ID for exact
        /// instances.
        /// </summary>
        [Register("removeFromWindow", "()V", "GetRemoveFromWindowHandler")]
        public virtual void RemoveFromWindow()
        {
            if (id_removeFromWindow == IntPtr.Zero)
                id_removeFromWindow = JNIEnv.GetMethodID(class_ref, "removeFromWindow", "()V");

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_removeFromWindow);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "removeFromWindow", "()V"));
        }

        /// <summary>
        /// Static call on class_ref with a context argument. There is no callback and no instance
        /// dispatch, and the context is kept alive past the call.
        /// </summary>
        [Register("resetAll", "(Landroid/content/Context;)V", "")]
        public static unsafe void ResetAll(Context context)
        {
            if (id_resetAll_Landroid_content_Context_ == IntPtr.Zero)
                id_resetAll_Landroid_content_Context_ = JNIEnv.GetStaticMethodID(class_ref, "resetAll", "(Landroid/content/Context;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(context);

            JNIEnv.CallStaticVoidMethod(class_ref, id_resetAll_Landroid_content_Context_, args);
            GC.KeepAlive(context);
        }

        /// <summary>
        /// Handler getter for the instance form of resetSingleUse. The static overload with a
        /// context and id has no handler.
        /// </summary>
        private static Delegate GetResetSingleUseHandler()
        {
            if (cb_resetSingleUse == null)
                cb_resetSingleUse = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_ResetSingleUse));
            return cb_resetSingleUse;
        }

        /// <summary>
        /// Java-to-managed entry for the argument-free resetSingleUse.
        /// </summary>
        private static void n_ResetSingleUse(IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.ResetSingleUse();
        }

        /// <summary>
        /// Instance overload with no arguments. It is a separate Java method from the static
        /// overload below, with its own cached ID.
        /// </summary>
        [Register("resetSingleUse", "()V", "GetResetSingleUseHandler")]
        public virtual void ResetSingleUse()
        {
            if (id_resetSingleUse == IntPtr.Zero)
                id_resetSingleUse = JNIEnv.GetMethodID(class_ref, "resetSingleUse", "()V");

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_resetSingleUse);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "resetSingleUse", "()V"));
        }

        /// <summary>
        /// Static overload. showcaseId is copied into a new Java string, whose local reference is
        /// released in finally even if the Java call throws, so repeated calls do not pile up local
        /// references.
        /// </summary>
        [Register("resetSingleUse", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public static unsafe void ResetSingleUse(Context context, string showcaseId)
        {
            if (id_resetSingleUse_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
                id_resetSingleUse_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "resetSingleUse", "(Landroid/content/Context;Ljava/lang/String;)V");

            // The Java string is created before the try, so the finally always has a handle to
            // release once the call has been attempted.
            IntPtr native_showcaseId = JNIEnv.NewString(showcaseId);
            try
            {
                JValue* args = stackalloc JValue[2];
                args[0] = new JValue(context);
                args[1] = new JValue(native_showcaseId);
                JNIEnv.CallStaticVoidMethod(class_ref, id_resetSingleUse_Landroid_content_Context_Ljava_lang_String_, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_showcaseId);
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Handler getter for setConfig.
        /// </summary>
        private static Delegate GetSetConfig_Lshowcaseview_ShowcaseConfig_Handler()
        {
            if (cb_setConfig_Lshowcaseview_ShowcaseConfig_ == null)
                cb_setConfig_Lshowcaseview_ShowcaseConfig_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetConfig_Lshowcaseview_ShowcaseConfig_));
            return cb_setConfig_Lshowcaseview_ShowcaseConfig_;
        }

        /// <summary>
        /// Resolves the config handle to its ShowcaseConfig wrapper without owning the reference,
        /// then calls the virtual SetConfig.
        /// </summary>
        private static void n_SetConfig_Lshowcaseview_ShowcaseConfig_(IntPtr jnienv, IntPtr native__this, IntPtr native_config)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var config = Java.Lang.Object.GetObject<ShowcaseConfig>(native_config, JniHandleOwnership.DoNotTransfer);
            self.SetConfig(config);
        }

        /// <summary>
        /// Passes the config to the Java setConfig and keeps the managed wrapper alive until the
        /// call returns.
        /// </summary>
        [Register("setConfig", "(Lshowcaseview/ShowcaseConfig;)V", "GetSetConfig_Lshowcaseview_ShowcaseConfig_Handler")]
        public virtual unsafe void SetConfig(ShowcaseConfig config)
        {
            if (id_setConfig_Lshowcaseview_ShowcaseConfig_ == IntPtr.Zero)
                id_setConfig_Lshowcaseview_ShowcaseConfig_ = JNIEnv.GetMethodID(class_ref, "setConfig", "(Lshowcaseview/ShowcaseConfig;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(config);

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_setConfig_Lshowcaseview_ShowcaseConfig_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setConfig", "(Lshowcaseview/ShowcaseConfig;)V"), args);
            GC.KeepAlive(config);
        }

        /// <summary>
        /// Handler getter for setShape on the view; Builder has its own separate cb_ field for its
        /// setShape.
        /// </summary>
        private static Delegate GetSetShape_Lshowcaseview_shape_Shape_Handler()
        {
            if (cb_setShape_Lshowcaseview_shape_Shape_ == null)
                cb_setShape_Lshowcaseview_shape_Shape_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetShape_Lshowcaseview_shape_Shape_));
            return cb_setShape_Lshowcaseview_shape_Shape_;
        }

        /// <summary>
        /// The Java argument is typed as showcaseview/shape/Shape, while the managed side uses the
        /// IShape interface, so GetObject&lt;IShape&gt; maps the handle to that interface.
        /// </summary>
        private static void n_SetShape_Lshowcaseview_shape_Shape_(IntPtr jnienv, IntPtr native__this, IntPtr native_shape)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var shape = Java.Lang.Object.GetObject<IShape>(native_shape, JniHandleOwnership.DoNotTransfer);
            self.SetShape(shape);
        }

        /// <summary>
        /// Forwards the shape to the Java setShape. The managed parameter is IShape, and JValue
        /// takes its handle.
        /// </summary>
        [Register("setShape", "(Lshowcaseview/shape/Shape;)V", "GetSetShape_Lshowcaseview_shape_Shape_Handler")]
        public virtual unsafe void SetShape(IShape shape)
        {
            if (id_setShape_Lshowcaseview_shape_Shape_ == IntPtr.Zero)
                id_setShape_Lshowcaseview_shape_Shape_ = JNIEnv.GetMethodID(class_ref, "setShape", "(Lshowcaseview/shape/Shape;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(shape);

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_setShape_Lshowcaseview_shape_Shape_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setShape", "(Lshowcaseview/shape/Shape;)V"), args);
            GC.KeepAlive(shape);
        }

        /// <summary>
        /// Handler getter for setTarget on the view.
        /// </summary>
        private static Delegate GetSetTarget_Lshowcaseview_target_Target_Handler()
        {
            if (cb_setTarget_Lshowcaseview_target_Target_ == null)
                cb_setTarget_Lshowcaseview_target_Target_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetTarget_Lshowcaseview_target_Target_));
            return cb_setTarget_Lshowcaseview_target_Target_;
        }

        /// <summary>
        /// Maps the target handle to ITarget, the managed interface for the Java
        /// showcaseview/target/Target type, before calling SetTarget.
        /// </summary>
        private static void n_SetTarget_Lshowcaseview_target_Target_(IntPtr jnienv, IntPtr native__this, IntPtr native_target)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var target = Java.Lang.Object.GetObject<ITarget>(native_target, JniHandleOwnership.DoNotTransfer);
            self.SetTarget(target);
        }

        /// <summary>
        /// Forwards an ITarget to the Java setTarget. Builder's SetTarget takes a plain View
        /// instead.
        /// </summary>
        [Register("setTarget", "(Lshowcaseview/target/Target;)V", "GetSetTarget_Lshowcaseview_target_Target_Handler")]
        public virtual unsafe void SetTarget(ITarget target)
        {
            if (id_setTarget_Lshowcaseview_target_Target_ == IntPtr.Zero)
                id_setTarget_Lshowcaseview_target_Target_ = JNIEnv.GetMethodID(class_ref, "setTarget", "(Lshowcaseview/target/Target;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(target);

            if (GetType() == ThresholdType)
                JNIEnv.CallVoidMethod(Handle, id_setTarget_Lshowcaseview_target_Target_, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTarget", "(Lshowcaseview/target/Target;)V"), args);
            GC.KeepAlive(target);
        }

        /// <summary>
        /// Handler getter for show(Activity); the delegate returns the bool result to Java.
        /// </summary>
        private static Delegate GetShow_Landroid_app_Activity_Handler()
        {
            if (cb_show_Landroid_app_Activity_ == null)
                cb_show_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_Show_Landroid_app_Activity_));
            return cb_show_Landroid_app_Activity_;
        }

        /// <summary>
        /// Resolves this and the activity handle, and returns the managed Show result as the JNI
        /// boolean.
        /// </summary>
        private static bool n_Show_Landroid_app_Activity_(IntPtr jnienv, IntPtr native__this, IntPtr native_activity)
        {
            var self = Java.Lang.Object.GetObject<MaterialShowcaseView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var activity = Java.Lang.Object.GetObject<Activity>(native_activity, JniHandleOwnership.DoNotTransfer);
            return self.Show(activity);
        }

        /// <summary>
        /// Calls the Java show(Activity) and returns its boolean result. The activity is kept alive
        /// until after the call.
        /// </summary>
        [Register("show", "(Landroid/app/Activity;)Z", "GetShow_Landroid_app_Activity_Handler")]
        public virtual unsafe bool Show(Activity activity)
        {
            if (id_show_Landroid_app_Activity_ == IntPtr.Zero)
                id_show_Landroid_app_Activity_ = JNIEnv.GetMethodID(class_ref, "show", "(Landroid/app/Activity;)Z");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(activity);

            bool shown;
            if (GetType() == ThresholdType)
                shown = JNIEnv.CallBooleanMethod(Handle, id_show_Landroid_app_Activity_, args);
            else
                shown = JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "show", "(Landroid/app/Activity;)Z"), args);

            GC.KeepAlive(activity);
            return shown;
        }

        /// <summary>
        /// Managed event over the Java listener interface.
        /// </summary>
        public event EventHandler<ShowcaseDismissedEventArgs> ShowcaseDismissed
        {
            // On the first add, EventHelper creates the implementor through
            // __CreateIShowcaseListenerImplementor, registers it once with AddShowcaseListener and
            // stores it weakly. Later adds reuse it and only attach the delegate. If the weak
            // target has been collected, a new implementor is created and registered again.
            add
            {
                Java.Interop.EventHelper.AddEventHandler<IShowcaseListener, IShowcaseListenerImplementor>(
                    ref weak_implementor_AddShowcaseListener,
                    __CreateIShowcaseListenerImplementor,
                    AddShowcaseListener,
                    implementor => implementor.OnShowcaseDismissedHandler += value);
            }
            // Removal detaches the delegate. When __IsEmpty reports the implementor has no
            // handlers left, EventHelper calls the unregister delegate, and that delegate throws
            // NotSupportedException, so removing the last remaining handler raises that exception.
            remove
            {
                Java.Interop.EventHelper.RemoveEventHandler<IShowcaseListener, IShowcaseListenerImplementor>(
                    ref weak_implementor_AddShowcaseListener,
                    IShowcaseListenerImplementor.__IsEmpty,
                    listener => { throw new NotSupportedException("Cannot unregister from Showcaseview.IShowcaseListener.AddShowcaseListener"); },
                    implementor => implementor.OnShowcaseDismissedHandler -= value);
            }
        }

        /// <summary>
        /// Shares weak_implementor_AddShowcaseListener with ShowcaseDismissed, so handlers for both
        /// events hang off one implementor and one Java registration.
        /// </summary>
        public event EventHandler<ShowcaseDisplayedEventArgs> ShowcaseDisplayed
        {
            add
            {
                Java.Interop.EventHelper.AddEventHandler<IShowcaseListener, IShowcaseListenerImplementor>(
                    ref weak_implementor_AddShowcaseListener,
                    __CreateIShowcaseListenerImplementor,
                    AddShowcaseListener,
                    implementor => implementor.OnShowcaseDisplayedHandler += value);
            }
            // Because the implementor is shared, the empty check counts handlers of both events.
            // Removing the last Displayed handler throws only once no Dismissed handler remains
            // either.
            remove
            {
                Java.Interop.EventHelper.RemoveEventHandler<IShowcaseListener, IShowcaseListenerImplementor>(
                    ref weak_implementor_AddShowcaseListener,
                    IShowcaseListenerImplementor.__IsEmpty,
                    listener => { throw new NotSupportedException("Cannot unregister from Showcaseview.IShowcaseListener.AddShowcaseListener"); },
                    implementor => implementor.OnShowcaseDisplayedHandler -= value);
            }
        }

        /// <summary>
        /// Factory passed to EventHelper. It is called only when no live implementor is held, and
        /// it hands this view to the implementor's constructor.
        /// </summary>
        private IShowcaseListenerImplementor __CreateIShowcaseListenerImplementor()
        {
            return new IShowcaseListenerImplementor(this);
        }

        /// <summary>
        /// Wraps the nested Java class MaterialShowcaseView$Builder. Each setter calls the Java
        /// method of the same name and wraps the returned Java reference as a Builder, so calls can
        /// be chained. Build and Show return a MaterialShowcaseView wrapper instead. ID caching,
        /// KeepAlive and threshold dispatch work as in the outer class, but against Builder's own
        /// ThresholdClass and ThresholdType.
        /// </summary>
        [Register("showcaseview/MaterialShowcaseView$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Kept apart from the outer class's handle, because the nested Java class is a
            /// distinct class resolved under its own $Builder name.
            /// </summary>
            internal static IntPtr java_class_handle;

            /// <summary>
            /// The only constructor ID. Builder exposes a single Java constructor, which takes an
            /// Activity.
            /// </summary>
            private static IntPtr id_ctor_Landroid_app_Activity_;
            /// <summary>
            /// Each cb_/id_ pair below belongs to one Builder method. The pairs for overloads, such
            /// as setContentText with an int or with a CharSequence, are kept separate because
            /// their JNI signatures differ.
            /// </summary>
            private static Delegate cb_build;
            private static IntPtr id_build;
            private static Delegate cb_renderOverNavigationBar;
            private static IntPtr id_renderOverNavigationBar;
            private static Delegate cb_setContentText_I;
            private static IntPtr id_setContentText_I;
            private static Delegate cb_setContentText_Ljava_lang_CharSequence_;
            private static IntPtr id_setContentText_Ljava_lang_CharSequence_;
            private static Delegate cb_setContentTextColor_I;
            private static IntPtr id_setContentTextColor_I;
            private static Delegate cb_setDelay_I;
            private static IntPtr id_setDelay_I;
            private static Delegate cb_setDismissOnTargetTouch_Z;
            private static IntPtr id_setDismissOnTargetTouch_Z;
            private static Delegate cb_setDismissOnTouch_Z;
            private static IntPtr id_setDismissOnTouch_Z;
            private static Delegate cb_setDismissText_I;
            private static IntPtr id_setDismissText_I;
            private static Delegate cb_setDismissText_Ljava_lang_CharSequence_;
            private static IntPtr id_setDismissText_Ljava_lang_CharSequence_;
            private static Delegate cb_setDismissTextColor_I;
            private static IntPtr id_setDismissTextColor_I;
            private static Delegate cb_setFadeDuration_I;
            private static IntPtr id_setFadeDuration_I;
            private static Delegate cb_setListener_Lshowcaseview_IShowcaseListener_;
            private static IntPtr id_setListener_Lshowcaseview_IShowcaseListener_;
            private static Delegate cb_setMaskColour_I;
            private static IntPtr id_setMaskColour_I;
            private static Delegate cb_setShape_Lshowcaseview_shape_Shape_;
            private static IntPtr id_setShape_Lshowcaseview_shape_Shape_;
            private static Delegate cb_setShapePadding_I;
            private static IntPtr id_setShapePadding_I;
            private static Delegate cb_setTarget_Landroid_view_View_;
            private static IntPtr id_setTarget_Landroid_view_View_;
            private static Delegate cb_setTargetTouchable_Z;
            private static IntPtr id_setTargetTouchable_Z;
            private static Delegate cb_setTitleText_I;
            private static IntPtr id_setTitleText_I;
            private static Delegate cb_setTitleText_Ljava_lang_CharSequence_;
            private static IntPtr id_setTitleText_Ljava_lang_CharSequence_;
            private static Delegate cb_setTitleTextColor_I;
            private static IntPtr id_setTitleTextColor_I;
            private static Delegate cb_show;
            private static IntPtr id_show;
            private static Delegate cb_singleUse_Ljava_lang_String_;
            private static IntPtr id_singleUse_Ljava_lang_String_;
            private static Delegate cb_withCircleShape;
            private static IntPtr id_withCircleShape;
            private static Delegate cb_withRectangleShape;
            private static IntPtr id_withRectangleShape;
            private static Delegate cb_withRectangleShape_Z;
            private static IntPtr id_withRectangleShape_Z;
            private static Delegate cb_withoutShape;
            private static IntPtr id_withoutShape;

            /// <summary>
            /// Resolves MaterialShowcaseView$Builder on first use and caches it in Builder's own
            /// java_class_handle.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return JNIEnv.FindClass("showcaseview/MaterialShowcaseView$Builder", ref java_class_handle); }
            }

            /// <summary>
            /// Points nonvirtual calls from Builder subclasses at the Java Builder class.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            /// <summary>
            /// An exact Builder matches this type and takes the cached-ID virtual path; any
            /// subclass takes the nonvirtual path.
            /// </summary>
            protected override System.Type ThresholdType
            {
                get { return typeof(MaterialShowcaseView.Builder); }
            }

            /// <summary>
            /// Wraps an existing Java Builder reference without creating a new Java object, as
            /// GetObject does when it needs a fresh wrapper for a returned Builder.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Builder for the given activity. It uses the same early return on an
            /// existing Handle, the same subclass branch by GetType(), and the same cached
            /// constructor ID as the outer class's constructors.
            /// </summary>
            [Register(".ctor", "(Landroid/app/Activity;)V", "")]
            public unsafe Builder(Activity activity)
                : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Landroid/app/Activity;)V";
                if (Handle != IntPtr.Zero)
                    return;

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(activity);

                if (GetType() != typeof(MaterialShowcaseView.Builder))
                {
                    SetHandle(JNIEnv.StartCreateInstance(GetType(), signature, args), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance(Handle, signature, args);
                    return;
                }

                if (id_ctor_Landroid_app_Activity_ == IntPtr.Zero)
                    id_ctor_Landroid_app_Activity_ = JNIEnv.GetMethodID(class_ref, "<init>", signature);

                SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Landroid_app_Activity_, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Landroid_app_Activity_, args);
                // The activity is kept alive until after the Java constructor has run on its
                // handle.
                GC.KeepAlive(activity);
            }

            /// <summary>
            /// Handler getter for build; its delegate returns an IntPtr, the handle of the built
            /// view.
            /// </summary>
            private static Delegate GetBuildHandler()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_Build));
                return cb_build;
            }

            /// <summary>
            /// Java-to-managed entry for build. ToLocalJniHandle gives Java a new local reference
            /// to the returned view's peer as the native method's return value, or zero when Build
            /// returned null.
            /// </summary>
            private static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.Build());
            }

            /// <summary>
            /// Calls the Java build() and wraps the resulting view.
            /// </summary>
            [Register("build", "()Lshowcaseview/MaterialShowcaseView;", "GetBuildHandler")]
            public virtual MaterialShowcaseView Build()
            {
                if (id_build == IntPtr.Zero)
                    id_build = JNIEnv.GetMethodID(class_ref, "build", "()Lshowcaseview/MaterialShowcaseView;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_build);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "build", "()Lshowcaseview/MaterialShowcaseView;"));
                // TransferLocalRef lets GetObject take over and release the local reference from
                // CallObjectMethod. It returns the existing managed wrapper if the Java view
                // already has one, or otherwise a new wrapper made through the protected IntPtr
                // constructor; a zero result gives null.
                return Java.Lang.Object.GetObject<MaterialShowcaseView>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for renderOverNavigationBar.
            /// </summary>
            private static Delegate GetRenderOverNavigationBarHandler()
            {
                if (cb_renderOverNavigationBar == null)
                    cb_renderOverNavigationBar = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_RenderOverNavigationBar));
                return cb_renderOverNavigationBar;
            }

            /// <summary>
            /// Returns a fresh local reference to the Builder produced by the managed call.
            /// </summary>
            private static IntPtr n_RenderOverNavigationBar(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.RenderOverNavigationBar());
            }

            /// <summary>
            /// Takes no arguments and returns the Builder wrapped from the Java result, so it can
            /// sit anywhere in a chain.
            /// </summary>
            [Register("renderOverNavigationBar", "()Lshowcaseview/MaterialShowcaseView$Builder;", "GetRenderOverNavigationBarHandler")]
            public virtual MaterialShowcaseView.Builder RenderOverNavigationBar()
            {
                if (id_renderOverNavigationBar == IntPtr.Zero)
                    id_renderOverNavigationBar = JNIEnv.GetMethodID(class_ref, "renderOverNavigationBar", "()Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_renderOverNavigationBar);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "renderOverNavigationBar", "()Lshowcaseview/MaterialShowcaseView$Builder;"));
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the int overload of setContentText.
            /// </summary>
            private static Delegate GetSetContentText_IHandler()
            {
                if (cb_setContentText_I == null)
                    cb_setContentText_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetContentText_I));
                return cb_setContentText_I;
            }

            /// <summary>
            /// The int arrives as a plain JNI int and is passed unchanged to the virtual
            /// SetContentText(int).
            /// </summary>
            private static IntPtr n_SetContentText_I(IntPtr jnienv, IntPtr native__this, int resId)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetContentText(resId));
            }

            /// <summary>
            /// Passes resId through as a JNI int with no checking here; what the value means is
            /// decided on the Java side.
            /// </summary>
            [Register("setContentText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetContentText_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetContentText(int resId)
            {
                if (id_setContentText_I == IntPtr.Zero)
                    id_setContentText_I = JNIEnv.GetMethodID(class_ref, "setContentText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(resId);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setContentText_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setContentText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                // If the returned Java object already has a managed peer, GetObject yields that
                // peer rather than a new wrapper.
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the CharSequence overload of setContentText.
            /// </summary>
            private static Delegate GetSetContentText_Ljava_lang_CharSequence_Handler()
            {
                if (cb_setContentText_Ljava_lang_CharSequence_ == null)
                    cb_setContentText_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetContentText_Ljava_lang_CharSequence_));
                return cb_setContentText_Ljava_lang_CharSequence_;
            }

            /// <summary>
            /// Maps the incoming CharSequence handle to ICharSequence without owning it, then calls
            /// the virtual overload.
            /// </summary>
            private static IntPtr n_SetContentText_Ljava_lang_CharSequence_(IntPtr jnienv, IntPtr native__this, IntPtr native_text)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var text = Java.Lang.Object.GetObject<ICharSequence>(native_text, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetContentText(text));
            }

            /// <summary>
            /// Passes a CharSequence to the Java setContentText.
            /// </summary>
            [Register("setContentText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetContentText_Ljava_lang_CharSequence_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetContentText(ICharSequence text)
            {
                if (id_setContentText_Ljava_lang_CharSequence_ == IntPtr.Zero)
                    id_setContentText_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID(class_ref, "setContentText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;");

                // CharSequence.ToLocalJniHandle creates a local reference for text. The finally
                // deletes it whether or not the call throws.
                IntPtr native_text = Android.Runtime.CharSequence.ToLocalJniHandle(text);
                MaterialShowcaseView.Builder builder;
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_text);

                    IntPtr result;
                    if (GetType() == ThresholdType)
                        result = JNIEnv.CallObjectMethod(Handle, id_setContentText_Ljava_lang_CharSequence_, args);
                    else
                        result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setContentText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                    // The result is wrapped inside the try, so the returned reference has already
                    // been taken over before the text reference is released.
                    builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_text);
                }
                // KeepAlive runs after the finally, holding the managed text object until the
                // whole call, including cleanup, is over.
                GC.KeepAlive(text);
                return builder;
            }

            /// <summary>
            /// Convenience overload with no Register attribute, so Java never calls it. A non-null
            /// string is wrapped in a temporary Java.Lang.String, passed to the ICharSequence
            /// overload and disposed straight afterwards, which releases its Java reference. null
            /// is passed on as a null CharSequence. For example, SetContentText("Tap here") creates
            /// one Java string, makes one Java call, then disposes that string.
            /// </summary>
            public MaterialShowcaseView.Builder SetContentText(string text)
            {
                var javaText = text == null ? null : new Java.Lang.String(text);
                var builder = SetContentText((ICharSequence)javaText);
                if (javaText != null)
                    javaText.Dispose();
                return builder;
            }

            /// <summary>
            /// Handler getter for setContentTextColor.
            /// </summary>
            private static Delegate GetSetContentTextColor_IHandler()
            {
                if (cb_setContentTextColor_I == null)
                    cb_setContentTextColor_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetContentTextColor_I));
                return cb_setContentTextColor_I;
            }

            /// <summary>
            /// Forwards the colour int from Java to the virtual managed setter.
            /// </summary>
            private static IntPtr n_SetContentTextColor_I(IntPtr jnienv, IntPtr native__this, int textColour)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetContentTextColor(textColour));
            }

            /// <summary>
            /// Passes textColour through as a JNI int with no conversion. Any packing of colour
            /// channels is left to the caller and the Java side.
            /// </summary>
            [Register("setContentTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetContentTextColor_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetContentTextColor(int textColour)
            {
                if (id_setContentTextColor_I == IntPtr.Zero)
                    id_setContentTextColor_I = JNIEnv.GetMethodID(class_ref, "setContentTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(textColour);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setContentTextColor_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setContentTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for setDelay.
            /// </summary>
            private static Delegate GetSetDelay_IHandler()
            {
                if (cb_setDelay_I == null)
                    cb_setDelay_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetDelay_I));
                return cb_setDelay_I;
            }

            /// <summary>
            /// Java-to-managed entry for setDelay, passing delayInMillis through unchanged.
            /// </summary>
            private static IntPtr n_SetDelay_I(IntPtr jnienv, IntPtr native__this, int delayInMillis)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDelay(delayInMillis));
            }

            /// <summary>
            /// Sends delayInMillis as a 32-bit JNI int. No range check is made here, so negative or
            /// very large values reach Java as given.
            /// </summary>
            [Register("setDelay", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDelay_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDelay(int delayInMillis)
            {
                if (id_setDelay_I == IntPtr.Zero)
                    id_setDelay_I = JNIEnv.GetMethodID(class_ref, "setDelay", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(delayInMillis);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setDelay_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDelay", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for setDismissOnTargetTouch; its delegate receives the flag as a
            /// managed bool.
            /// </summary>
            private static Delegate GetSetDismissOnTargetTouch_ZHandler()
            {
                if (cb_setDismissOnTargetTouch_Z == null)
                    cb_setDismissOnTargetTouch_Z = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool, IntPtr>(n_SetDismissOnTargetTouch_Z));
                return cb_setDismissOnTargetTouch_Z;
            }

            /// <summary>
            /// The JNI boolean has already been converted to a managed bool by the delegate
            /// signature before it is forwarded.
            /// </summary>
            private static IntPtr n_SetDismissOnTargetTouch_Z(IntPtr jnienv, IntPtr native__this, bool dismissOnTargetTouch)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDismissOnTargetTouch(dismissOnTargetTouch));
            }

            /// <summary>
            /// JValue(bool) carries the flag as a JNI boolean. The returned Builder is wrapped like
            /// every other setter's result.
            /// </summary>
            [Register("setDismissOnTargetTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDismissOnTargetTouch_ZHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDismissOnTargetTouch(bool dismissOnTargetTouch)
            {
                if (id_setDismissOnTargetTouch_Z == IntPtr.Zero)
                    id_setDismissOnTargetTouch_Z = JNIEnv.GetMethodID(class_ref, "setDismissOnTargetTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(dismissOnTargetTouch);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setDismissOnTargetTouch_Z, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDismissOnTargetTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for setDismissOnTouch, distinct from the target-touch variant above.
            /// </summary>
            private static Delegate GetSetDismissOnTouch_ZHandler()
            {
                if (cb_setDismissOnTouch_Z == null)
                    cb_setDismissOnTouch_Z = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool, IntPtr>(n_SetDismissOnTouch_Z));
                return cb_setDismissOnTouch_Z;
            }

            /// <summary>
            /// Forwards the dismissOnTouch flag from Java to the virtual managed setter.
            /// </summary>
            private static IntPtr n_SetDismissOnTouch_Z(IntPtr jnienv, IntPtr native__this, bool dismissOnTouch)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDismissOnTouch(dismissOnTouch));
            }

            /// <summary>
            /// Sets the Java dismissOnTouch flag and returns the wrapped Builder.
            /// </summary>
            [Register("setDismissOnTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDismissOnTouch_ZHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDismissOnTouch(bool dismissOnTouch)
            {
                if (id_setDismissOnTouch_Z == IntPtr.Zero)
                    id_setDismissOnTouch_Z = JNIEnv.GetMethodID(class_ref, "setDismissOnTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(dismissOnTouch);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setDismissOnTouch_Z, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDismissOnTouch", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the int overload of setDismissText.
            /// </summary>
            private static Delegate GetSetDismissText_IHandler()
            {
                if (cb_setDismissText_I == null)
                    cb_setDismissText_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetDismissText_I));
                return cb_setDismissText_I;
            }

            /// <summary>
            /// Passes the int from Java through to SetDismissText(int).
            /// </summary>
            private static IntPtr n_SetDismissText_I(IntPtr jnienv, IntPtr native__this, int resId)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDismissText(resId));
            }

            /// <summary>
            /// Int overload of setDismissText. The value crosses unchecked as a JNI int, just as in
            /// SetContentText(int).
            /// </summary>
            [Register("setDismissText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDismissText_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDismissText(int resId)
            {
                if (id_setDismissText_I == IntPtr.Zero)
                    id_setDismissText_I = JNIEnv.GetMethodID(class_ref, "setDismissText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(resId);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setDismissText_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDismissText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the CharSequence overload of setDismissText.
            /// </summary>
            private static Delegate GetSetDismissText_Ljava_lang_CharSequence_Handler()
            {
                if (cb_setDismissText_Ljava_lang_CharSequence_ == null)
                    cb_setDismissText_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetDismissText_Ljava_lang_CharSequence_));
                return cb_setDismissText_Ljava_lang_CharSequence_;
            }

            /// <summary>
            /// Resolves the text handle to ICharSequence without owning it, then calls the virtual
            /// overload.
            /// </summary>
            private static IntPtr n_SetDismissText_Ljava_lang_CharSequence_(IntPtr jnienv, IntPtr native__this, IntPtr native_text)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var text = Java.Lang.Object.GetObject<ICharSequence>(native_text, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDismissText(text));
            }

            /// <summary>
            /// Passes a CharSequence to the Java setDismissText. A local reference is made for the
            /// text and deleted in finally, with KeepAlive afterwards, in the same order as
            /// SetContentText.
            /// </summary>
            [Register("setDismissText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDismissText_Ljava_lang_CharSequence_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDismissText(ICharSequence text)
            {
                if (id_setDismissText_Ljava_lang_CharSequence_ == IntPtr.Zero)
                    id_setDismissText_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID(class_ref, "setDismissText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr native_text = Android.Runtime.CharSequence.ToLocalJniHandle(text);
                MaterialShowcaseView.Builder builder;
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_text);

                    IntPtr result;
                    if (GetType() == ThresholdType)
                        result = JNIEnv.CallObjectMethod(Handle, id_setDismissText_Ljava_lang_CharSequence_, args);
                    else
                        result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDismissText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                    builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_text);
                }
                GC.KeepAlive(text);
                return builder;
            }

            /// <summary>
            /// String convenience form with no Java registration. It wraps non-null text in a
            /// temporary Java.Lang.String and disposes it after the CharSequence overload returns;
            /// null goes through as null.
            /// </summary>
            public MaterialShowcaseView.Builder SetDismissText(string text)
            {
                var javaText = text == null ? null : new Java.Lang.String(text);
                var builder = SetDismissText((ICharSequence)javaText);
                if (javaText != null)
                    javaText.Dispose();
                return builder;
            }

            /// <summary>
            /// Handler getter for setDismissTextColor.
            /// </summary>
            private static Delegate GetSetDismissTextColor_IHandler()
            {
                if (cb_setDismissTextColor_I == null)
                    cb_setDismissTextColor_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetDismissTextColor_I));
                return cb_setDismissTextColor_I;
            }

            /// <summary>
            /// Forwards the colour int from Java to SetDismissTextColor.
            /// </summary>
            private static IntPtr n_SetDismissTextColor_I(IntPtr jnienv, IntPtr native__this, int textColour)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetDismissTextColor(textColour));
            }

            /// <summary>
            /// Passes textColour unchanged as a JNI int and wraps the returned Builder.
            /// </summary>
            [Register("setDismissTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetDismissTextColor_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetDismissTextColor(int textColour)
            {
                if (id_setDismissTextColor_I == IntPtr.Zero)
                    id_setDismissTextColor_I = JNIEnv.GetMethodID(class_ref, "setDismissTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(textColour);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setDismissTextColor_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDismissTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for setFadeDuration.
            /// </summary>
            private static Delegate GetSetFadeDuration_IHandler()
            {
                if (cb_setFadeDuration_I == null)
                    cb_setFadeDuration_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetFadeDuration_I));
                return cb_setFadeDuration_I;
            }

            /// <summary>
            /// Java-to-managed entry for setFadeDuration, passing fadeDurationInMillis through.
            /// </summary>
            private static IntPtr n_SetFadeDuration_I(IntPtr jnienv, IntPtr native__this, int fadeDurationInMillis)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetFadeDuration(fadeDurationInMillis));
            }

            /// <summary>
            /// Sends fadeDurationInMillis as a JNI int with no range check at this layer.
            /// </summary>
            [Register("setFadeDuration", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetFadeDuration_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetFadeDuration(int fadeDurationInMillis)
            {
                if (id_setFadeDuration_I == IntPtr.Zero)
                    id_setFadeDuration_I = JNIEnv.GetMethodID(class_ref, "setFadeDuration", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(fadeDurationInMillis);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setFadeDuration_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setFadeDuration", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for setListener; its delegate returns the Builder handle.
            /// </summary>
            private static Delegate GetSetListener_Lshowcaseview_IShowcaseListener_Handler()
            {
                if (cb_setListener_Lshowcaseview_IShowcaseListener_ == null)
                    cb_setListener_Lshowcaseview_IShowcaseListener_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetListener_Lshowcaseview_IShowcaseListener_));
                return cb_setListener_Lshowcaseview_IShowcaseListener_;
            }

            /// <summary>
            /// Resolves the listener handle to IShowcaseListener without owning it, then calls the
            /// virtual SetListener.
            /// </summary>
            private static IntPtr n_SetListener_Lshowcaseview_IShowcaseListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var listener = Java.Lang.Object.GetObject<IShowcaseListener>(native_listener, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetListener(listener));
            }

            /// <summary>
            /// Passes the listener straight to the Java setListener. This wrapper keeps no
            /// reference to it beyond the KeepAlive for the duration of the call, unlike the view's
            /// events, which keep a weak reference to their implementor.
            /// </summary>
            [Register("setListener", "(Lshowcaseview/IShowcaseListener;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetListener_Lshowcaseview_IShowcaseListener_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetListener(IShowcaseListener listener)
            {
                if (id_setListener_Lshowcaseview_IShowcaseListener_ == IntPtr.Zero)
                    id_setListener_Lshowcaseview_IShowcaseListener_ = JNIEnv.GetMethodID(class_ref, "setListener", "(Lshowcaseview/IShowcaseListener;)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(listener);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setListener_Lshowcaseview_IShowcaseListener_, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setListener", "(Lshowcaseview/IShowcaseListener;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                // The result is wrapped before KeepAlive, so listener stays reachable through both
                // the Java call and the conversion of its result.
                var builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                GC.KeepAlive(listener);
                return builder;
            }

            /// <summary>
            /// Handler getter for setMaskColour.
            /// </summary>
            private static Delegate GetSetMaskColour_IHandler()
            {
                if (cb_setMaskColour_I == null)
                    cb_setMaskColour_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetMaskColour_I));
                return cb_setMaskColour_I;
            }

            /// <summary>
            /// Forwards the mask colour int from Java to SetMaskColour.
            /// </summary>
            private static IntPtr n_SetMaskColour_I(IntPtr jnienv, IntPtr native__this, int maskColour)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetMaskColour(maskColour));
            }

            /// <summary>
            /// Passes maskColour as a JNI int, unchanged.
            /// </summary>
            [Register("setMaskColour", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetMaskColour_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetMaskColour(int maskColour)
            {
                if (id_setMaskColour_I == IntPtr.Zero)
                    id_setMaskColour_I = JNIEnv.GetMethodID(class_ref, "setMaskColour", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(maskColour);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setMaskColour_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setMaskColour", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Builder's own setShape callback. It is separate from the view's cb_setShape_ field
            /// of the same name because the Java signatures return different types.
            /// </summary>
            private static Delegate GetSetShape_Lshowcaseview_shape_Shape_Handler()
            {
                if (cb_setShape_Lshowcaseview_shape_Shape_ == null)
                    cb_setShape_Lshowcaseview_shape_Shape_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetShape_Lshowcaseview_shape_Shape_));
                return cb_setShape_Lshowcaseview_shape_Shape_;
            }

            /// <summary>
            /// Maps the Shape handle to IShape and returns a fresh local reference to the resulting
            /// Builder.
            /// </summary>
            private static IntPtr n_SetShape_Lshowcaseview_shape_Shape_(IntPtr jnienv, IntPtr native__this, IntPtr native_shape)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var shape = Java.Lang.Object.GetObject<IShape>(native_shape, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetShape(shape));
            }

            /// <summary>
            /// Forwards an IShape to the Java Builder's setShape. The shape is kept alive until the
            /// result has been wrapped.
            /// </summary>
            [Register("setShape", "(Lshowcaseview/shape/Shape;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetShape_Lshowcaseview_shape_Shape_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetShape(IShape shape)
            {
                if (id_setShape_Lshowcaseview_shape_Shape_ == IntPtr.Zero)
                    id_setShape_Lshowcaseview_shape_Shape_ = JNIEnv.GetMethodID(class_ref, "setShape", "(Lshowcaseview/shape/Shape;)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(shape);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setShape_Lshowcaseview_shape_Shape_, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setShape", "(Lshowcaseview/shape/Shape;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                var builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                GC.KeepAlive(shape);
                return builder;
            }

            /// <summary>
            /// Handler getter for setShapePadding.
            /// </summary>
            private static Delegate GetSetShapePadding_IHandler()
            {
                if (cb_setShapePadding_I == null)
                    cb_setShapePadding_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetShapePadding_I));
                return cb_setShapePadding_I;
            }

            /// <summary>
            /// Passes the padding int from Java through to SetShapePadding.
            /// </summary>
            private static IntPtr n_SetShapePadding_I(IntPtr jnienv, IntPtr native__this, int padding)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetShapePadding(padding));
            }

            /// <summary>
            /// Sends padding as a JNI int. Units and valid range are not checked here.
            /// </summary>
            [Register("setShapePadding", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetShapePadding_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetShapePadding(int padding)
            {
                if (id_setShapePadding_I == IntPtr.Zero)
                    id_setShapePadding_I = JNIEnv.GetMethodID(class_ref, "setShapePadding", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(padding);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setShapePadding_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setShapePadding", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the Builder's setTarget, which takes a View.
            /// </summary>
            private static Delegate GetSetTarget_Landroid_view_View_Handler()
            {
                if (cb_setTarget_Landroid_view_View_ == null)
                    cb_setTarget_Landroid_view_View_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetTarget_Landroid_view_View_));
                return cb_setTarget_Landroid_view_View_;
            }

            /// <summary>
            /// Resolves the target handle as a plain View, not as ITarget as in the view's own
            /// SetTarget.
            /// </summary>
            private static IntPtr n_SetTarget_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_target)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var target = Java.Lang.Object.GetObject<View>(native_target, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetTarget(target));
            }

            /// <summary>
            /// Passes a View as the target. Builder takes a View here, while
            /// MaterialShowcaseView.SetTarget takes an ITarget.
            /// </summary>
            [Register("setTarget", "(Landroid/view/View;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetTarget_Landroid_view_View_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetTarget(View target)
            {
                if (id_setTarget_Landroid_view_View_ == IntPtr.Zero)
                    id_setTarget_Landroid_view_View_ = JNIEnv.GetMethodID(class_ref, "setTarget", "(Landroid/view/View;)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(target);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setTarget_Landroid_view_View_, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTarget", "(Landroid/view/View;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                var builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                // KeepAlive on target runs after the result is wrapped, so the view's wrapper
                // outlives the whole Java call.
                GC.KeepAlive(target);
                return builder;
            }

            /// <summary>
            /// Handler getter for setTargetTouchable.
            /// </summary>
            private static Delegate GetSetTargetTouchable_ZHandler()
            {
                if (cb_setTargetTouchable_Z == null)
                    cb_setTargetTouchable_Z = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool, IntPtr>(n_SetTargetTouchable_Z));
                return cb_setTargetTouchable_Z;
            }

            /// <summary>
            /// Forwards the targetTouchable flag from Java to the virtual managed setter.
            /// </summary>
            private static IntPtr n_SetTargetTouchable_Z(IntPtr jnienv, IntPtr native__this, bool targetTouchable)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetTargetTouchable(targetTouchable));
            }

            /// <summary>
            /// Sends targetTouchable as a JNI boolean and returns the wrapped Builder.
            /// </summary>
            [Register("setTargetTouchable", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetTargetTouchable_ZHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetTargetTouchable(bool targetTouchable)
            {
                if (id_setTargetTouchable_Z == IntPtr.Zero)
                    id_setTargetTouchable_Z = JNIEnv.GetMethodID(class_ref, "setTargetTouchable", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(targetTouchable);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setTargetTouchable_Z, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTargetTouchable", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the int overload of setTitleText.
            /// </summary>
            private static Delegate GetSetTitleText_IHandler()
            {
                if (cb_setTitleText_I == null)
                    cb_setTitleText_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetTitleText_I));
                return cb_setTitleText_I;
            }

            /// <summary>
            /// Passes the int from Java through to SetTitleText(int).
            /// </summary>
            private static IntPtr n_SetTitleText_I(IntPtr jnienv, IntPtr native__this, int resId)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetTitleText(resId));
            }

            /// <summary>
            /// Int overload of setTitleText. The value is not checked before it crosses to Java.
            /// </summary>
            [Register("setTitleText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetTitleText_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetTitleText(int resId)
            {
                if (id_setTitleText_I == IntPtr.Zero)
                    id_setTitleText_I = JNIEnv.GetMethodID(class_ref, "setTitleText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(resId);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setTitleText_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleText", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the CharSequence overload of setTitleText.
            /// </summary>
            private static Delegate GetSetTitleText_Ljava_lang_CharSequence_Handler()
            {
                if (cb_setTitleText_Ljava_lang_CharSequence_ == null)
                    cb_setTitleText_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetTitleText_Ljava_lang_CharSequence_));
                return cb_setTitleText_Ljava_lang_CharSequence_;
            }

            /// <summary>
            /// Maps the text handle to ICharSequence without owning it, then calls the virtual
            /// overload.
            /// </summary>
            private static IntPtr n_SetTitleText_Ljava_lang_CharSequence_(IntPtr jnienv, IntPtr native__this, IntPtr native_text)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var text = Java.Lang.Object.GetObject<ICharSequence>(native_text, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetTitleText(text));
            }

            /// <summary>
            /// Passes a CharSequence to the Java setTitleText. A local reference for the text is
            /// deleted in finally, and the text is kept alive until after cleanup.
            /// </summary>
            [Register("setTitleText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetTitleText_Ljava_lang_CharSequence_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SetTitleText(ICharSequence text)
            {
                if (id_setTitleText_Ljava_lang_CharSequence_ == IntPtr.Zero)
                    id_setTitleText_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID(class_ref, "setTitleText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr native_text = Android.Runtime.CharSequence.ToLocalJniHandle(text);
                MaterialShowcaseView.Builder builder;
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_text);

                    IntPtr result;
                    if (GetType() == ThresholdType)
                        result = JNIEnv.CallObjectMethod(Handle, id_setTitleText_Ljava_lang_CharSequence_, args);
                    else
                        result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleText", "(Ljava/lang/CharSequence;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                    builder = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_text);
                }
                GC.KeepAlive(text);
                return builder;
            }

            /// <summary>
            /// String convenience form for the title, with no Java registration. A non-null value
            /// is wrapped in a temporary Java.Lang.String that is disposed once the CharSequence
            /// overload returns.
            /// </summary>
            public MaterialShowcaseView.Builder SetTitleText(string text)
            {
                var javaText = text == null ? null : new Java.Lang.String(text);
                var builder = SetTitleText((ICharSequence)javaText);
                if (javaText != null)
                    javaText.Dispose();
                return builder;
            }

            /// <summary>
            /// Handler getter for setTitleTextColor.
            /// </summary>
            private static Delegate GetSetTitleTextColor_IHandler()
            {
                if (cb_setTitleTextColor_I == null)
                    cb_setTitleTextColor_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_SetTitleTextColor_I));
                return cb_setTitleTextColor_I;
            }

            /// <summary>
            /// Forwards the colour int from Java to SetTitleTextColor.
            /// </summary>
            private static IntPtr n_SetTitleTextColor_I(IntPtr jnienv, IntPtr native__this, int textColour)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SetTitleTextColor(textColour));
            }

            /// <summary>
            /// Passes textColour unchanged as a JNI int.
            /// </summary>
            [Register("setTitleTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSetTitleTextColor_IHandler")]
            public virtual unsafe MaterialShowcaseView.Builder SetTitleTextColor(int textColour)
            {
                if (id_setTitleTextColor_I == IntPtr.Zero)
                    id_setTitleTextColor_I = JNIEnv.GetMethodID(class_ref, "setTitleTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(textColour);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_setTitleTextColor_I, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setTitleTextColor", "(I)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for Builder's show, which takes no arguments, unlike
            /// MaterialShowcaseView.Show(Activity).
            /// </summary>
            private static Delegate GetShowHandler()
            {
                if (cb_show == null)
                    cb_show = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_Show));
                return cb_show;
            }

            /// <summary>
            /// Returns a fresh local reference to the view produced by the managed Show, or zero
            /// for null.
            /// </summary>
            private static IntPtr n_Show(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.Show());
            }

            /// <summary>
            /// Calls the Java Builder.show(). It returns a MaterialShowcaseView wrapper rather than
            /// a Builder, which ends the chain; a zero result from Java yields null.
            /// </summary>
            [Register("show", "()Lshowcaseview/MaterialShowcaseView;", "GetShowHandler")]
            public virtual MaterialShowcaseView Show()
            {
                if (id_show == IntPtr.Zero)
                    id_show = JNIEnv.GetMethodID(class_ref, "show", "()Lshowcaseview/MaterialShowcaseView;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_show);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "show", "()Lshowcaseview/MaterialShowcaseView;"));
                return Java.Lang.Object.GetObject<MaterialShowcaseView>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for singleUse.
            /// </summary>
            private static Delegate GetSingleUse_Ljava_lang_String_Handler()
            {
                if (cb_singleUse_Ljava_lang_String_ == null)
                    cb_singleUse_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_SingleUse_Ljava_lang_String_));
                return cb_singleUse_Ljava_lang_String_;
            }

            /// <summary>
            /// JNIEnv.GetString copies the Java string into a managed string. DoNotTransfer leaves
            /// the reference owned by the JNI frame.
            /// </summary>
            private static IntPtr n_SingleUse_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_showcaseId)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var showcaseId = JNIEnv.GetString(native_showcaseId, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.SingleUse(showcaseId));
            }

            /// <summary>
            /// Copies showcaseId into a new Java string, calls the Java singleUse and wraps the
            /// returned Builder.
            /// </summary>
            [Register("singleUse", "(Ljava/lang/String;)Lshowcaseview/MaterialShowcaseView$Builder;", "GetSingleUse_Ljava_lang_String_Handler")]
            public virtual unsafe MaterialShowcaseView.Builder SingleUse(string showcaseId)
            {
                if (id_singleUse_Ljava_lang_String_ == IntPtr.Zero)
                    id_singleUse_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "singleUse", "(Ljava/lang/String;)Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr native_showcaseId = JNIEnv.NewString(showcaseId);
                try
                {
                    JValue* args = stackalloc JValue[1];
                    args[0] = new JValue(native_showcaseId);

                    IntPtr result;
                    if (GetType() == ThresholdType)
                        result = JNIEnv.CallObjectMethod(Handle, id_singleUse_Ljava_lang_String_, args);
                    else
                        result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "singleUse", "(Ljava/lang/String;)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                    // The return sits inside the try; the finally still runs afterwards and
                    // deletes the Java string's local reference once the result has been wrapped.
                    return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_showcaseId);
                }
            }

            /// <summary>
            /// Handler getter for withCircleShape.
            /// </summary>
            private static Delegate GetWithCircleShapeHandler()
            {
                if (cb_withCircleShape == null)
                    cb_withCircleShape = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_WithCircleShape));
                return cb_withCircleShape;
            }

            /// <summary>
            /// Java-to-managed entry for withCircleShape.
            /// </summary>
            private static IntPtr n_WithCircleShape(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.WithCircleShape());
            }

            /// <summary>
            /// Takes no arguments and returns the wrapped Builder from the Java withCircleShape().
            /// </summary>
            [Register("withCircleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;", "GetWithCircleShapeHandler")]
            public virtual MaterialShowcaseView.Builder WithCircleShape()
            {
                if (id_withCircleShape == IntPtr.Zero)
                    id_withCircleShape = JNIEnv.GetMethodID(class_ref, "withCircleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_withCircleShape);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "withCircleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;"));
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for the argument-free withRectangleShape. The bool overload has its
            /// own cb_ and id_ fields.
            /// </summary>
            private static Delegate GetWithRectangleShapeHandler()
            {
                if (cb_withRectangleShape == null)
                    cb_withRectangleShape = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_WithRectangleShape));
                return cb_withRectangleShape;
            }

            /// <summary>
            /// Java-to-managed entry for the argument-free withRectangleShape.
            /// </summary>
            private static IntPtr n_WithRectangleShape(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.WithRectangleShape());
            }

            /// <summary>
            /// Argument-free overload. It has the JNI signature
            /// ()Lshowcaseview/MaterialShowcaseView$Builder; and is a different Java method from
            /// the (Z) overload below.
            /// </summary>
            [Register("withRectangleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;", "GetWithRectangleShapeHandler")]
            public virtual MaterialShowcaseView.Builder WithRectangleShape()
            {
                if (id_withRectangleShape == IntPtr.Zero)
                    id_withRectangleShape = JNIEnv.GetMethodID(class_ref, "withRectangleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_withRectangleShape);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "withRectangleShape", "()Lshowcaseview/MaterialShowcaseView$Builder;"));
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for withRectangleShape(boolean); its delegate receives fullWidth as a
            /// managed bool.
            /// </summary>
            private static Delegate GetWithRectangleShape_ZHandler()
            {
                if (cb_withRectangleShape_Z == null)
                    cb_withRectangleShape_Z = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool, IntPtr>(n_WithRectangleShape_Z));
                return cb_withRectangleShape_Z;
            }

            /// <summary>
            /// Forwards the fullWidth flag from Java to the virtual bool overload.
            /// </summary>
            private static IntPtr n_WithRectangleShape_Z(IntPtr jnienv, IntPtr native__this, bool fullWidth)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.WithRectangleShape(fullWidth));
            }

            /// <summary>
            /// Bool overload that passes fullWidth as a JNI boolean. It uses its own cached ID, so
            /// it never shares state with the argument-free overload.
            /// </summary>
            [Register("withRectangleShape", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;", "GetWithRectangleShape_ZHandler")]
            public virtual unsafe MaterialShowcaseView.Builder WithRectangleShape(bool fullWidth)
            {
                if (id_withRectangleShape_Z == IntPtr.Zero)
                    id_withRectangleShape_Z = JNIEnv.GetMethodID(class_ref, "withRectangleShape", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;");

                JValue* args = stackalloc JValue[1];
                args[0] = new JValue(fullWidth);

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_withRectangleShape_Z, args);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "withRectangleShape", "(Z)Lshowcaseview/MaterialShowcaseView$Builder;"), args);
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Handler getter for withoutShape.
            /// </summary>
            private static Delegate GetWithoutShapeHandler()
            {
                if (cb_withoutShape == null)
                    cb_withoutShape = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_WithoutShape));
                return cb_withoutShape;
            }

            /// <summary>
            /// Java-to-managed entry for withoutShape.
            /// </summary>
            private static IntPtr n_WithoutShape(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(self.WithoutShape());
            }

            /// <summary>
            /// Takes no arguments and returns the Builder wrapped from the Java withoutShape()
            /// result, dispatched like every other Builder method by comparing the runtime type
            /// with ThresholdType.
            /// </summary>
            [Register("withoutShape", "()Lshowcaseview/MaterialShowcaseView$Builder;", "GetWithoutShapeHandler")]
            public virtual MaterialShowcaseView.Builder WithoutShape()
            {
                if (id_withoutShape == IntPtr.Zero)
                    id_withoutShape = JNIEnv.GetMethodID(class_ref, "withoutShape", "()Lshowcaseview/MaterialShowcaseView$Builder;");

                IntPtr result;
                if (GetType() == ThresholdType)
                    result = JNIEnv.CallObjectMethod(Handle, id_withoutShape);
                else
                    result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "withoutShape", "()Lshowcaseview/MaterialShowcaseView$Builder;"));
                return Java.Lang.Object.GetObject<MaterialShowcaseView.Builder>(result, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
