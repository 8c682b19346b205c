/*
 * Declares one asynchronous entry point, PushAction, which takes no arguments and returns a Task.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.ActionParser.Contracts
{
    interface IActionFactory
    {
        Task PushAction();
    }
}
