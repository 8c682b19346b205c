/*
 * Logs a push by id and ContentType, returning a Task with no result.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.ActionParser;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IPushLoggingService
    {
        Task LogPush(string id, ContentType pushType);
    }
}
