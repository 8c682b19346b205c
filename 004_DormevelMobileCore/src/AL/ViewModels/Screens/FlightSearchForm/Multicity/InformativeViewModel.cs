/*
 * Holds whether an informative message is visible and its description text.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public class InformativeViewModel
    {
        public bool Visible { get; internal set; }
        public string Description { get; internal set; }
    }
}
