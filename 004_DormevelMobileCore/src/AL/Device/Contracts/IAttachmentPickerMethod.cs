/*
 * Represents one attachment source: it reports its Source and whether it can pick now, then
 * returns the picked result asynchronously.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAttachmentPickerMethod : IAttachmentFilter
    {
        AttachmentSource Source { get; }

        bool CanGetAttachment { get; }

        Task<IAttachmentPickerResult> GetAttachment();
    }
}
