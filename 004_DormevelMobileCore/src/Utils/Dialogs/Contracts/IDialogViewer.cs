using System;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;

namespace Dormevel.Mobile.Core.Utils.Dialogs.Contracts
{
	/// <summary>
	/// Shows the dialogs for the flags set in an enum value and reports the option selected.
	/// </summary>
	public interface IDialogViewer<TEnum, TSelected>
	{
		Action<TEnum> OnDialogOpened { get; set; }
		Action<TSelected> OptionSelectedNonConditional { get; set; }
		void ShowDialogs(TEnum enumValue, Func<TEnum, BaseDialogViewModel> getDialogFunc);
	}
}
