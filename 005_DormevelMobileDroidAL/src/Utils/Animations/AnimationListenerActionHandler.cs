/*
 * Adapts the three callbacks of a view Animation listener to optional Actions and skips any that
 * are null. The class derives from Java.Lang.Object, so it can be handed to Android as a Java
 * listener.
 */
using System;
using Android.Views.Animations;

namespace Dormevel.Mobile.Droid.AL.Utils.Animations
{
    public class AnimationListenerActionHandler : Java.Lang.Object, Animation.IAnimationListener
    {
        Action _onAnimationStart;
        Action _onAnimationEnd;
        Action _onAnimationRepeat;

        public AnimationListenerActionHandler(Action onAnimationStart, Action onAnimationEnd, Action onAnimationRepeat)
        {
            _onAnimationStart = onAnimationStart;
            _onAnimationEnd = onAnimationEnd;
            _onAnimationRepeat = onAnimationRepeat;
        }

        public void OnAnimationEnd(Animation animation)
        {
            _onAnimationEnd?.Invoke();
        }

        public void OnAnimationRepeat(Animation animation)
        {
            _onAnimationRepeat?.Invoke();
        }

        public void OnAnimationStart(Animation animation)
        {
            _onAnimationStart?.Invoke();
        }
    }
}
