namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Blocks
{
	/// <summary>
	/// One block of a dialog's info content.
	/// </summary>
	public interface IDialogInfoBlock
	{
	}
}
