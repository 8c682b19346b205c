namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	/// <summary>
	/// Server push type codes that the push simulator is asked to send.
	/// </summary>
	public enum NotificationType : uint
	{
		ItineraryPriceChangeHasOccurred = 1
	}
}
