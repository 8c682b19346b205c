/*
 * Carries a status label, its hex color string and approval and decline flags; ToString prints all
 * four values in one bracketed line.
 */
namespace Dormevel.Mobile.Core.AL.Screens.Models
{
	public class StatusViewModel
	{
		public string StatusText { get; set; }
		public string StatusHexColor { get; set; }
		public bool IsApproved { get; set; }
		public bool CanDecline { get; set; }

		public override string ToString()
		{
			return string.Format("[StatusViewModel: StatusText={0}, StatusHexColor={1}, IsApproved={2}, CanDecline={3}]",StatusText, StatusHexColor, IsApproved, CanDecline);
		}
	}
}
