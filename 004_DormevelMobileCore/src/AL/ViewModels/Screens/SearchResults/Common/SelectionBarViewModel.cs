/*
 * Holds the text and visibility state of the search-results selection bar. The base bar carries
 * the message lines and starts visible. A round-trip variant adds a change-direction button that
 * forwards taps to a callback supplied at construction. A multi-city variant adds step, divider
 * and date text. Setters are internal, so only this assembly fills them.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common
{
	public class SelectionBarViewModel
	{
		public string SelectLegMessage { get; internal set; }
		public bool SubMessageVisible { get; internal set; }
		public string SelectLegSubMessage { get; internal set; }
		public bool Visible { get; set; }

		public SelectionBarViewModel()
		{
			Visible = true;
		}
	}

	public class RoundTripSelectionBarViewModel : SelectionBarViewModel
	{
		private readonly System.Action _onChangeDirection;

		public string ChangeLegDirectionButtonText { get; internal set; }
		public bool IsChangeDirectionButtonVisible { get; internal set; }

		public RoundTripSelectionBarViewModel(System.Action onChangeDirection)
		{
			_onChangeDirection = onChangeDirection;
			ChangeLegDirectionButtonText = string.Empty;
		}

		public void OnChangeDirection()
		{
			// Does nothing when the constructor was given no callback.
			_onChangeDirection?.Invoke();
		}
	}

	public sealed class MultiCitySelectionBarViewModel : SelectionBarViewModel
	{
		public string CurrentStep { get; internal set; }
		public string Divider => "/";
		public string TotalSteps { get; internal set; }
		public string Date { get; internal set; }
	}
}
