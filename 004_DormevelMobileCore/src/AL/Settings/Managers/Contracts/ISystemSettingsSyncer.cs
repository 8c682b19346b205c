/*
 * Asynchronously copies system settings into the app's settings.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Settings.Managers.Contracts
{
	public interface ISystemSettingsSyncer
	{
		Task SyncSettingsToAppSettings();
	}
}
