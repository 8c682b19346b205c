using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core
{
	/// <inheritdoc cref="IFlightTabParameters" />
	public class FlightTabParameters : IFlightTabParameters
	{
		/// <summary>
		/// ctor
		/// </summary>
		public FlightTabParameters() { }


		/// <summary>
		/// owner
		/// </summary>
		public OwnerTypeEnum OwnerType { get; set; }

		/// <summary>
		/// order id
		/// </summary>
		public string OrderId { get; set; }

		/// <summary>
		/// leg number
		/// </summary>
		public int LegNumber { get; set; }

		/// <summary>
		/// sector index
		/// </summary>
		public int SectorIndex { get; set; }

		/// <summary>
		/// local notif type
		/// </summary>
		public LocalNotificationTypeEnum NavigationNotifType { get; set; }
	}
}
