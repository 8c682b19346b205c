/*
 * A diagnostic element that carries only a settable text.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	public sealed class DiagnosticLabel : DiagnosticElement
	{
		public string Text { get; set; }
	}
}
