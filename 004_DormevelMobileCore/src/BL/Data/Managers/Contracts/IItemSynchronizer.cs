/*
 * One synchronizable item kind, identified by ItemType, that syncs asynchronously at a given
 * request priority.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IItemSynchronizer
    {
        ItemSynchronizerType ItemType { get; }

        Task SynchronizeAsync(RequestPriority requestPriority);
    }
}
