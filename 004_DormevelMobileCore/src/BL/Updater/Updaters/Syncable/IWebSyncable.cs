/*
 * Declares one asynchronous synchronization entry point whose priority defaults to Background when
 * callers omit it.
 */
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable
{
    public interface IWebSyncable
    {
        Task RunSynchronization(RequestPriority priority = RequestPriority.Background);
    }
}
