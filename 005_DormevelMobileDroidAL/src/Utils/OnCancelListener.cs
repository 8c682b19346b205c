/*
 * Adapts a .NET Action to Android's dialog cancel listener. A null action makes cancelling a
 * no-op.
 */
using System;
using Android.Content;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public class OnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
    {
        private readonly Action _cancelAction;

        public OnCancelListener(Action cancelAction)
        {
            _cancelAction = cancelAction;
        }

        public void OnCancel(IDialogInterface dialog)
        {
            _cancelAction?.Invoke();
        }
    }
}
