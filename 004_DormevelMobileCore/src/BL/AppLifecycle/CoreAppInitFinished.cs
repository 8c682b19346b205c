/*
 * Event message with no data; subscribers react to its type alone.
 */
namespace Dormevel.Mobile.Core.BL.AppLifecycle
{
	public class CoreAppInitFinished : EventsHub.EventMessage
	{
	}
}
