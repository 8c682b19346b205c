/*
 * Opens the file at the given path on the device.
 */
namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IFileExplorer
    {
        void OpenFile(string path);
    }
}
