/*
 * Returns a place's cover as a raw byte array, looked up by place id.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IPlaceCoverManager
    {
        byte[] GetCover(string placeId);
    }
}
