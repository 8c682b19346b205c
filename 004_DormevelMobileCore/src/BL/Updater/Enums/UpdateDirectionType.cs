/*
 * Update directions. Undefined is -1, and FromServer starts at 0 with implicit 1 and 2 after it.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Enums
{
    public enum UpdateDirectionType
    {
        Undefined = -1,
        FromServer = 0,
        ToServer,
        PhotosToServer
    }
}
