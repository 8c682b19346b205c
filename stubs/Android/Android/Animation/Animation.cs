// Stand-in of the Android host (animations: they jump to their end on the next UI-loop turn) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject, IDisposable { float GetInterpolation(float input); }
    public interface ITypeEvaluator : IJavaObject, IDisposable { Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue); }

    public abstract class Animator : Java.Lang.Object
    {
        protected readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();
        protected Animator() { }
        protected Animator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual long Duration { get; set; } = 300;
        public virtual long StartDelay { get; set; }
        public bool IsRunning { get; protected set; }
        public bool IsStarted => IsRunning;
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationCancel;
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        public virtual void SetInterpolator(ITimeInterpolator value) { }
        public virtual void SetTarget(Java.Lang.Object target) { }
        public void AddListener(IAnimatorListener listener) => listeners.Add(listener);
        public void RemoveListener(IAnimatorListener listener) => listeners.Remove(listener);
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>
        /// Android plays frames across Duration after StartDelay. Here start and end listeners both
        /// run on the next main-looper turn, and the end state is set at once.
        /// </summary>
        public virtual void Start()
        {
            IsRunning = true;
            Looper.MainLooper.Post(() =>
            {
                if (!IsRunning) return;
                foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
                AnimationStart?.Invoke(this, EventArgs.Empty);
                RunToEnd();
                IsRunning = false;
                foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, EventArgs.Empty);
            });
        }
        protected virtual void RunToEnd() { }
        /// <summary>
        /// Listeners get cancel then end, as in Android, but only the AnimationCancel event fires
        /// here; in Android the AnimationEnd event fires too.
        /// </summary>
        public virtual void Cancel()
        {
            if (!IsRunning) return;
            IsRunning = false;
            foreach (var l in listeners.ToArray()) { l.OnAnimationCancel(this); l.OnAnimationEnd(this); }
            AnimationCancel?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Does nothing unless running. Android's end() also starts an idle animator, sets its end
        /// value and notifies listeners.
        /// </summary>
        public virtual void End() { if (IsRunning) { IsRunning = false; RunToEnd(); foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this); } }

        public interface IAnimatorListener : IJavaObject, IDisposable
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }


    public class ValueAnimator : Animator
    {
        protected object[] values = new object[0];
        ITypeEvaluator evaluator;
        public ValueAnimator() { }
        protected ValueAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfObject(ITypeEvaluator evaluator, params Java.Lang.Object[] values) => new ValueAnimator { evaluator = evaluator, values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfArgb(params int[] values) => OfInt(values);
        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; }
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void SetEvaluator(ITypeEvaluator value) => evaluator = value;
        public void SetIntValues(params int[] v) => values = v.Cast<object>().ToArray();
        public void SetFloatValues(params float[] v) => values = v.Cast<object>().ToArray();
        public event EventHandler<AnimatorUpdateEventArgs> Update;
        readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();
        public void AddUpdateListener(IAnimatorUpdateListener l) => updateListeners.Add(l);
        public void RemoveAllUpdateListeners() { updateListeners.Clear(); Update = null; }
        /// <summary>
        /// RepeatCount and RepeatMode are ignored, so an infinite or reversed repeat still ends on
        /// the last value.
        /// </summary>
        protected override void RunToEnd()
        {
            AnimatedFraction = 1f;
            var last = values.Length > 0 ? values[^1] : null;
            AnimatedValue = evaluator != null && values.Length > 1 ? evaluator.Evaluate(1f, Java.Lang.Object.FromValue(values[0]), Java.Lang.Object.FromValue(last)) : Java.Lang.Object.FromValue(last);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
            ApplyToTarget();
        }
        protected virtual void ApplyToTarget() { }
        public interface IAnimatorUpdateListener : IJavaObject, IDisposable { void OnAnimationUpdate(ValueAnimator animation); }
        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }
    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public sealed class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object target;
        string property;
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) => new ObjectAnimator { target = target, property = propertyName, values = values.Cast<object>().ToArray() };
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator { target = target, property = propertyName, values = values.Cast<object>().ToArray() };
        public static ObjectAnimator OfObject(Java.Lang.Object target, string propertyName, ITypeEvaluator evaluator, params Java.Lang.Object[] values) { var a = new ObjectAnimator { target = target, property = propertyName, values = values.Cast<object>().ToArray() }; a.SetEvaluator(evaluator); return a; }
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
        public override void SetTarget(Java.Lang.Object t) => target = t;
        /// <summary>Sets the named property (e.g. alpha, translationY, backgroundColor) of a view to the end value.</summary>
        protected override void ApplyToTarget()
        {
            // Only these property names are set and any other name is ignored here, while Android
            // calls the target's matching setter.
            if (target is not View v || property == null || values.Length == 0) return;
            var last = values[^1];
            float f = Convert.ToSingle(last);
            switch (property)
            {
                case "alpha": v.Alpha = f; break;
                case "translationX": v.TranslationX = f; break;
                case "translationY": v.TranslationY = f; break;
                case "rotation": v.Rotation = f; break;
                case "scaleX": v.ScaleX = f; break;
                case "scaleY": v.ScaleY = f; break;
                case "backgroundColor": v.SetBackgroundColor(new Android.Graphics.Color(Convert.ToInt32(last))); break;
                case "textColor": if (v is Android.Widget.TextView tv) tv.SetTextColor(new Android.Graphics.Color(Convert.ToInt32(last))); break;
            }
        }
    }


    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
    {
        /// <summary>
        /// Returns the start colour until fraction reaches 1, instead of blending the channels as
        /// Android does.
        /// </summary>
        public Java.Lang.Object Evaluate(float fraction, Java.Lang.Object startValue, Java.Lang.Object endValue) => fraction >= 1f ? endValue : startValue;
    }

    public enum LayoutTransitionType { Changing = 4, Appearing = 2, Disappearing = 3, ChangeAppearing = 0, ChangeDisappearing = 1 }

    public class LayoutTransition : Java.Lang.Object
    {
        readonly HashSet<LayoutTransitionType> enabled = new HashSet<LayoutTransitionType> { LayoutTransitionType.Appearing, LayoutTransitionType.Disappearing, LayoutTransitionType.ChangeAppearing, LayoutTransitionType.ChangeDisappearing };
        public void EnableTransitionType(LayoutTransitionType transitionType) => enabled.Add(transitionType);
        public void DisableTransitionType(LayoutTransitionType transitionType) => enabled.Remove(transitionType);
        public bool IsTransitionTypeEnabled(LayoutTransitionType transitionType) => enabled.Contains(transitionType);
        public void SetDuration(long duration) { }
        public void SetDuration(LayoutTransitionType transitionType, long duration) { }
        public void SetStartDelay(LayoutTransitionType transitionType, long delay) { }
        public void SetAnimateParentHierarchy(bool animateParentHierarchy) { }
        public void SetInterpolator(LayoutTransitionType transitionType, ITimeInterpolator interpolator) { }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator { }

    public abstract class BaseInterpolator : Java.Lang.Object, IInterpolator
    {
        public virtual float GetInterpolation(float input) => input;
    }
    public class LinearInterpolator : BaseInterpolator { public LinearInterpolator() { } public LinearInterpolator(Context c, Android.Util.IAttributeSet a) { } }
    /// <summary>
    /// The factor is ignored. Android's curve for factor f is 1 - (1 - t)^(2f), which equals this
    /// only for f = 1.
    /// </summary>
    public class DecelerateInterpolator : BaseInterpolator { public DecelerateInterpolator() { } public DecelerateInterpolator(float factor) { } public override float GetInterpolation(float t) => 1 - (1 - t) * (1 - t); }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;
        public Animation() { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public bool FillAfter { get; set; }
        public bool FillBefore { get; set; } = true;
        public bool FillEnabled { get; set; }
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        IAnimationListener listener;
        public void SetAnimationListener(IAnimationListener l) => listener = l;
        public void SetInterpolator(IInterpolator i) => Interpolator = i;
        public void SetInterpolator(Context context, int resID) { }
        public virtual void Start() => HasStarted = true;
        public void StartNow() => HasStarted = true;
        /// <summary>
        /// Only marks the end. Android's cancel() also calls the listener's end callback when the
        /// animation had started.
        /// </summary>
        public virtual void Cancel() => HasEnded = true;
        public void Reset() { HasStarted = HasEnded = false; }
        /// <summary>Runs on the next UI-loop turn: start, then (unless repeating forever) end.</summary>
        internal void RunOn(View v)
        {
            HasStarted = true; HasEnded = false;
            Looper.MainLooper.Post(() =>
            {
                listener?.OnAnimationStart(this);
                if (RepeatCount == Infinite) return;
                HasEnded = true;
                listener?.OnAnimationEnd(this);
            });
        }
        public interface IAnimationListener : IJavaObject, IDisposable
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
        public AlphaAnimation(Context context, Android.Util.IAttributeSet attrs) { }
    }
    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }
    /// <summary>An animation resource: a plain animation that ends on the next UI-loop turn.</summary>
    public class ResourceAnimation : Animation { internal ResourceAnimation(int id) { ResourceId = id; } public int ResourceId { get; } }

    public static class AnimationUtils
    {
        /// <summary>
        /// No resource is read: the id is kept and every XML attribute, such as duration, stays
        /// unset.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new ResourceAnimation(id);
        public static IInterpolator LoadInterpolator(Context context, int id) => new LinearInterpolator();
        public static long CurrentAnimationTimeMillis() => SystemClock.UptimeMillis();
    }
}

namespace Android.Transitions
{
    public class Transition : Java.Lang.Object
    {
        public Transition() { }
        protected Transition(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public long Duration { get; set; }
        public virtual Transition SetDuration(long duration) { Duration = duration; return this; }
        public virtual Transition SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public virtual Transition AddTarget(int targetId) => this;
    }

    public class TransitionInflater : Java.Lang.Object
    {
        TransitionInflater() { }
        public static TransitionInflater From(Context context) => new TransitionInflater();
        public Transition InflateTransition(int resource) => new Transition();
    }

}
