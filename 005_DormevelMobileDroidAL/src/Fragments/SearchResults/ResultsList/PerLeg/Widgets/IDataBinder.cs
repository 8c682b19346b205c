namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
	// Used to bind view model data to user widgets
	public interface IDataBinder<TVM>
	{
		/// <summary>
		/// Fills the widget's views from the given view model.
		/// </summary>
		void SetData(TVM viewModel);
	}
}
