/*
 * Internal contract that starts an air search under a cancellation token and yields a started
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    interface IAirSearchStarter
    {
        Task<AirSearchStartedToken> StartSearch(CancellationToken token);
    }
}
