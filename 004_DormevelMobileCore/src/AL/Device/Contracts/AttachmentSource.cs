/*
 * Names where a picked attachment comes from; None is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public enum AttachmentSource
    {
        None = 0,

        FileManager = 1,

        PhotoLibrary = 2
    }
}
