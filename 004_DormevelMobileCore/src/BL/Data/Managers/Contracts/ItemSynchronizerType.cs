/*
 * Synchronizer kinds; Undefined is zero and so the default value.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public enum ItemSynchronizerType
    {
        Undefined,
        PastSearches,
        Feed
    }
}
