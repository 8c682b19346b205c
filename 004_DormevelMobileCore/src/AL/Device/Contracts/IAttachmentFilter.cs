/*
 * Restricts picked files to the given set of file extensions.
 */
namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAttachmentFilter
    {
        void SetAllowedFileExtension(string[] extensions);
    }
}
