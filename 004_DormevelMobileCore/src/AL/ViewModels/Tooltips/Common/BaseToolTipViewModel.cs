/*
 * Declares an empty abstract tooltip base marked not binding-editable, plus a tooltip holding
 * title and description text.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Attributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common
{
	[BindingEditable(false)]
	public abstract class BaseToolTipViewModel : BaseViewModel
	{
	}

	public class TextLinesToolTipViewModel : BaseToolTipViewModel
	{
		public string TitleText;

		public string DescriptionDetails;
	}
}
