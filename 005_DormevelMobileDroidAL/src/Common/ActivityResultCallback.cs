/*
 * Adapts a typed C# delegate to the AndroidX activity result callback. Each Java result object is
 * cast to T with JavaCast and then passed to the handler.
 */
using Android.Runtime;
using AndroidX.Activity.Result;
using System;

namespace Dormevel.Mobile.Droid.AL.Common
{
    public sealed class ActivityResultCallback<T> : Java.Lang.Object, IActivityResultCallback where T : Java.Lang.Object
    {
        private readonly Action<T> _handler;

        public ActivityResultCallback(Action<T> handler)
        {
            _handler = handler;
        }

        public void OnActivityResult(Java.Lang.Object p0)
        {
            // When no handler was given, the whole call is skipped, including the cast.
            _handler?.Invoke(p0.JavaCast<T>());
        }
    }
}
