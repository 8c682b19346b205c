/*
 * Fetches the server's date and time as a ServerDateTimeModel at the given priority.
 */
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IServerDateTimeService
    {
        Task<ServerDateTimeModel> GetServerDateTime(RequestPriority priority);
    }
}
