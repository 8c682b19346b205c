/*
 * Holds the data for an acknowledgement alert: a message, type flags, two buttons, a most-priority
 * flight status and route links. Several read-only properties are derived from the message and the
 * flags.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Models;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel
{
    public class AlertModel
    {
		public ButtonModel LeftButton { get; set; }

		public ButtonModel RightButton { get; set; }

        public string AlertMessage { get; set; }
        
		public AlertTypeEnum AlertType { get; set; }

		public FlightStatusTypeEnum OrderMostPriorityStatus { get; set; }
		
		public List<RouteLink> RouteLinks { get; set; }

		/// <summary>
		/// Creating both buttons and the list here means a fresh model never returns null for them.
		/// </summary>
		public AlertModel()
		{
			LeftButton = new ButtonModel();
			RightButton = new ButtonModel();
			RouteLinks = new List<RouteLink>();
		}

		public bool IsAlertDisplayed => !string.IsNullOrEmpty(AlertMessage);

		public bool IsApproveOnApi => AlertType.HasFlag(AlertTypeEnum.WKChange);

		public bool IsLocalApprove => AlertType.HasFlag(AlertTypeEnum.FlightStatsChange);

		/// <summary>
		/// True only when IssuedScheduleChange is set and neither WKChange nor FlightStatsChange
		/// is. For example, IssuedScheduleChange alone gives true, and adding WKChange gives false.
		/// </summary>
		public bool IsOnlyIssuedScheduleChange => !AlertType.HasFlag(AlertTypeEnum.WKChange)
		                                          && !AlertType.HasFlag(AlertTypeEnum.FlightStatsChange)
		                                          && AlertType.HasFlag(AlertTypeEnum.IssuedScheduleChange);

		public bool ShouldShowWarningAlert { get; set; }
	}
}
