/*
 * Sends a preference change request and returns a bool; it takes no priority parameter.
 */
using Dormevel.Mobile.Core.AL.Settings.Models;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IPreferencesService
    {
        Task<bool> UserPreferences(ChangePreferencesRequest request);
    }
}
