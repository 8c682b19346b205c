/*
 * Interface for the dialogs, input prompts, snack bars and loader that callers reach through one
 * helper rather than platform code.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils.Dialogs.Contracts
{
	/// <summary>
	/// Platform dialogs, snack bars and the loader.
	/// </summary>
	public interface IAlertHelper
	{
		ILoaderUtils Loader { get; }

		/// <summary>
		/// Only the message is required; the title, button text and action default to null.
		/// </summary>
		void ShowOkDialog(string message, string title = null, string okBtnText = null, Action okAction = null);
		void ShowOptionsDialog(string content, string title, List<DialogOption> options);
		void ShowMenuOptionsDialog(string message, string title, List<DialogOption> options, Action onDismiss = null);
		void ShowCheckMenuOptionsDialog(string title, List<CheckBoxDialogOption> options);
		/// <summary>
		/// msec defaults to 1350 when the caller gives none.
		/// </summary>
		void ShowSnackBar(string text, int msec = 1350);
		/// <summary>
		/// okButtonAction takes a string argument.
		/// </summary>
		void InputAlert(string title, string message, string placeholder, Action<string> okButtonAction);
	}
}
