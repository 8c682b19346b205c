/*
 * Mutable title and visibility pair, used for AlertModel's left and right buttons.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Models
{
	public class ButtonModel
	{
		public string Title { get; set; }

		public bool IsVisible { get; set; }
	}
}
