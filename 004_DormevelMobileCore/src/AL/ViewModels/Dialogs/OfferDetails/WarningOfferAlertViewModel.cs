/*
 * Offer warning alert with a fixed header background, where the icon and header text share one
 * colour chosen by WarningType.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails
{
    public class WarningOfferAlertViewModel : WarningAlertViewModel
    {
        private string _titleForeground;
        private string TitleForeground
        {
            get
            {
                // The colour is picked and cached on first read: the orange constant for
                // AlternativeDates, the fixed hex code otherwise. Changing WarningType after the
                // first read of either colour does not change it.
                return _titleForeground ?? (_titleForeground = WarningType == WarningGroup.AlternativeDates
                                                              ? GlobalConstants.Color.Orange
                                                              : "#FA6C7D");
            }
        }

        public override string IconColor
        {
            get
            {
                return TitleForeground;
            }
        }

        public override string HeaderBackgroundColor
        {
            get
            {
                return GlobalConstants.Color.White;
            }
        }

        public override string HeaderForegroundColor
        {
            get
            {
                return TitleForeground;
            }
        }

        public WarningGroup WarningType { get; set; }
    }
}
