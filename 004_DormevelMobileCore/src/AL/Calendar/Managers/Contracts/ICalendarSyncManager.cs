using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts
{
	/// <summary>
	/// The dialog flags are marked once shown so that the dialogs are not repeated.
	/// </summary>
	public interface ICalendarSyncManager
	{
		bool IsNeedToShowCalendarSyncDialog();

		void MarkSyncDialogAsShowed();

		bool IsNeedToShowFailedSyncDialog();

		void MarkFailedSyncDialogAsShowed();

		/// <summary>
		/// orderId - Synchronizes only event of specified flight
		/// </summary>
		/// <param name="orderId"></param>
		void SyncFlightEvents(string orderId = "");

		/// <summary>
		/// Passing false clears the local event records but leaves the device calendar untouched.
		/// </summary>
		Task RemoveAllEvents(bool isNeedToDeleteFromCalendar = true);

		bool IsNeedToShowTipsScreen();
	}
}
