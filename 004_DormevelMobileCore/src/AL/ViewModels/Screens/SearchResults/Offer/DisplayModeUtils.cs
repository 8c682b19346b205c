/*
 * Maps a flow type to a display mode: the change-dates flow shows in exchange mode, and every
 * other flow shows in regular mode.
 */
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public static class DisplayModeUtils
    {        
        public static DisplayMode ToDisplayMode(this FlowType flowType) {
            if(flowType == FlowType.ChangeDates) {
                return DisplayMode.Exchange;
            }
            return DisplayMode.Regular;
        }
    }

}
