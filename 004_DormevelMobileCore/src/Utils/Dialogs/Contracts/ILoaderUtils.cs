/*
 * Declares showing a loader, with optional message and cancel handling, and hiding it.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.Dialogs.Contracts
{
	public interface ILoaderUtils
	{
		void Show(string message = null, string cancelCaption = null, Action cancelCallback = null);
		void Hide();
		void ShowProgressBarIfExist();
	}
}
