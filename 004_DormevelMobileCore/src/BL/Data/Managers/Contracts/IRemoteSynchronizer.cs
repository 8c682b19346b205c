/*
 * Starts synchronization for one ItemSynchronizerType or for an array of them. Here the priority
 * defaults to Background, not UserInitiated.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IRemoteSynchronizer
    {
        Task SynchronizeAsync(ItemSynchronizerType[] itemTypes, RequestPriority requestPriority = RequestPriority.Background);
        Task SynchronizeAsync(ItemSynchronizerType itemType, RequestPriority requestPriority = RequestPriority.Background);
    }
}
