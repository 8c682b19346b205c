/*
 * Adapts an Animator listener to three optional Actions for start, end and repeat, skipping any
 * that are null. Cancellation has no action of its own. The class derives from Java.Lang.Object,
 * so Android can hold it as a Java listener.
 */
using System;
using Android.Animation;

namespace Dormevel.Mobile.Droid.AL.Utils.Animations
{
    public class AnimatorListenerActionHandler : Java.Lang.Object, Animator.IAnimatorListener
    {
        Action _onAnimationStart;
        Action _onAnimationEnd;
        Action _onAnimationRepeat;

        public AnimatorListenerActionHandler(Action onAnimationStart, Action onAnimationEnd, Action onAnimationRepeat)
        {
            _onAnimationStart = onAnimationStart;
            _onAnimationEnd = onAnimationEnd;
            _onAnimationRepeat = onAnimationRepeat;
        }

        /// <summary>
        /// On Android, a cancelled Animator also reports its end, so the end action still runs
        /// after a cancel.
        /// </summary>
        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            _onAnimationEnd?.Invoke();
        }

        public void OnAnimationRepeat(Animator animation)
        {
            _onAnimationRepeat?.Invoke();
        }

        public void OnAnimationStart(Animator animation)
        {
            _onAnimationStart?.Invoke();
        }
    }
}
