/*
 * Empty common base type that diagnostic buttons and labels derive from.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	public abstract class DiagnosticElement
	{
	}
}
