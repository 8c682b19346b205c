/*
 * Data for the multi-city summary panel, filled by RefreshSelectedLegBlock; IsVisible is false
 * when no legs are selected.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public sealed class SummaryPanelViewModel
    {
		public string SelectedDescription { get; internal set; }

		public string Price { get; internal set; }

		public string TotalPrice { get; internal set; }

		public bool IsVisible { get; internal set; }

		public SelectedLegViewModel[] SelectedLegViewModels { get; internal set; }
	}
}
