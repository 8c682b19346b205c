/*
 * Guards click handlers against rapid repeat taps and against re-entry while a handler is still
 * running. OnClick asks CanInvokeCallback, and if it passes, calls the subclass's InvokeCallback,
 * which sets and clears IsInProgress around the user handler.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Object = Java.Lang.Object;

namespace Dormevel.Mobile.Droid.AL.Listeners
{
    public abstract class BaseSingleClickListener : Object, View.IOnClickListener
    {
        protected abstract void InvokeCallback();
        protected bool IsInProgress { get; set; }

        private long _lastClickTime;

        public void OnClick(View view)
        {
            if (!CanInvokeCallback()) return;

            InvokeCallback();
        }

        /// <summary>
        /// _lastClickTime is updated even when the click is rejected, so the interval is measured
        /// from the previous tap and not from the last accepted one: a steady burst of taps, each
        /// closer together than the interval, is rejected all the way through. The first click
        /// compares against 0, so it passes as long as uptime exceeds the interval.
        /// </summary>
        private bool CanInvokeCallback()
        {
            var uptimeMs = SystemClock.UptimeMillis();

            var diff = uptimeMs - _lastClickTime;
            _lastClickTime = uptimeMs;

            if (diff <= AppConstants.UI.MinDoubleClickPreventIntervalMs)
                return false;

            return IsInProgress == false;
        }
    }

    public sealed class SingleClickListener : BaseSingleClickListener
    {
        private readonly Action _eventHandler;

        public SingleClickListener(Action eventHandler)
        {
            _eventHandler = eventHandler;
        }

        protected override void InvokeCallback()
        {
            IsInProgress = true;
            try
            {
                _eventHandler?.Invoke();
            }
            finally
            {
                IsInProgress = false;
            }
        }
    }


    public sealed class SingleClickListenerAsync : BaseSingleClickListener
    {
        private readonly Func<Task> _handler;

        public SingleClickListenerAsync(Func<Task> handler)
        {
            _handler = handler;
        }

        /// <summary>
        /// The handler runs on a thread-pool task, and IsInProgress is only set once that task
        /// starts; OnClick returns right away, and the flag stays true until the awaited Task
        /// finishes.
        /// </summary>
        protected override void InvokeCallback()
        {
            Task.Run(async () =>
            {
                IsInProgress = true;
                try
                {
                    if (_handler != null)
                        await _handler.Invoke();
                }
                finally
                {
                    IsInProgress = false;
                }
            });
        }
    }
}
