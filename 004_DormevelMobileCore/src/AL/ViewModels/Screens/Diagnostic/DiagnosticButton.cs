/*
 * A clickable diagnostic element: a title plus the action run on click, which subclasses can
 * replace.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	public class DiagnosticButton : DiagnosticElement
	{
		public string Title { get; set; }
		public Action OnClick { get; protected set; }

		public DiagnosticButton(Action onClick)
		{
			OnClick = onClick;
		}
	}
}
