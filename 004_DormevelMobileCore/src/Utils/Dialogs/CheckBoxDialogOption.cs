/*
 * Dialog option that also carries a checked state beside the inherited fields.
 */
namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	public class CheckBoxDialogOption : DialogOption
	{
		public bool Checked;
	}
}
