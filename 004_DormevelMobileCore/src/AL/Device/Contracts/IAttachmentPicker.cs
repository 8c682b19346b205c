/*
 * Picks an attachment through registered picker methods, inherits extension filtering, and hands
 * the outcome to a registered listener.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAttachmentPicker : IAttachmentFilter
    {
        Task PickAttachment();

        void RegisterAttachmentMethod(IAttachmentPickerMethod pickerMethod);

        void RegisterListener(IAttachmentPickerResultListener listener);

        void RemoveListener();
    }
}
