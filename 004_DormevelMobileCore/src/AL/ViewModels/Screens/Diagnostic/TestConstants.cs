/*
 * Builds the push simulator URL by appending a fixed path to the API host.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	internal static class TestConstants
	{
		internal static string PushSimulatorEndpoint => GlobalConstants.Api.Host + "/api/v2/Simulator/Notification";
	}
}
