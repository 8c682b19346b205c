/*
 * Plain data for one dialog button: its label, its callback and its kind.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	public class DialogOption
	{
		public string Title;
		public Action OptionAction;
		public DialogOptionKind Kind;
	}
}
