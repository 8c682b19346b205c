/*
 * Android attachment picker offering the file manager and photo library sources, registered in
 * that order.
 */
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public sealed class AttachmentPickerDroid : AttachmentPicker
    {
        public AttachmentPickerDroid(IAlertHelper alertHelper) : base(alertHelper)
        {
            RegisterAttachmentMethod(new AttachmentFilePicker());
            RegisterAttachmentMethod(new AttachmentPhotoLibraryPicker());
        }

        public override void RegisterListener(IAttachmentPickerResultListener listener)
        {
            base.RegisterListener(listener);

            // A listener that registers while the base reports IsBusy gets the loader shown at
            // once with its own LoaderText.
            if (IsBusy)
                AlertHelper.Loader.Show(listener.LoaderText);
        }
    }
}
