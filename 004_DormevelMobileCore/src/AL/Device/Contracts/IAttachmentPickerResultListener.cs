/*
 * Receives a pick result together with an optional exception, and supplies the text shown by a
 * loader.
 */
using System;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAttachmentPickerResultListener
    {
        string LoaderText { get; }

        void HandlePickerResult(IAttachmentPickerResult result, Exception error = null);
    }
}
