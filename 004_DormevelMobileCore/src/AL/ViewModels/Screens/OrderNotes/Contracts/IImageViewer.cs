/*
 * Contract for a viewer that opens one image from its path.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes.Contracts
{
	public interface IImageViewer
	{
		void OpenImage(string imagePath);
	}
}
