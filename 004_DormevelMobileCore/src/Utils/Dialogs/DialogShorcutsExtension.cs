/*
 * Shortcut extensions on IAlertHelper: a generic error dialog with an OK button, and a yes/no
 * confirmation exposed as an awaitable result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	public static class DialogShorcutsExtension
	{
		public static void SomethingWentWrong(this IAlertHelper alertHelper, System.Action okAction = null,
			System.Exception exception = null)
		{
			alertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message,
				AppStrings.Error_SomethingWentWrong, AppStrings.Message_Ok, okAction);
		}

		/// <summary>
		/// A TaskCompletionSource turns the button callbacks into a Task: Yes completes it with
		/// true and No with false. invertedKind swaps the styling so Yes is shown as destructive.
		/// The task stays pending until one of the actions runs, and a second SetResult call would
		/// throw InvalidOperationException.
		/// </summary>
		public static Task<bool> IsActionConfirmed(this IAlertHelper alertHelper, string title, string message, bool invertedKind = false)
		{
			var tsc = new TaskCompletionSource<bool>();

			alertHelper.ShowOptionsDialog(message, title,
				new List<DialogOption>
				{
					new DialogOption
					{
						Title = AppStrings.Message_Yes,
						Kind = invertedKind ? DialogOptionKind.Destructive : DialogOptionKind.Positive,
						OptionAction = () => tsc.SetResult(true)
					},
					new DialogOption
					{
						Title = AppStrings.Message_No,
						Kind = invertedKind ? DialogOptionKind.Positive : DialogOptionKind.Destructive,
						OptionAction = () => tsc.SetResult(false)
					}
				});

			//task completes when user closes alert dialog
			return tsc.Task;
		}
	}
}
