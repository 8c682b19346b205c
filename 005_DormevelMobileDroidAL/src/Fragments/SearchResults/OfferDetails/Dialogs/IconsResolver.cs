using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public static class IconsResolver
    {
        #region OFFER

        /// <summary>
        /// Maps a warning group to a drawable resource id. Unlisted groups fall back to
        /// ic_error_header_rounded.
        /// </summary>
        public static int GetIcon(this WarningGroup dialogType)
        {
            switch (dialogType)
            {
                case WarningGroup.InfantOverage:
                    return (Resource.Drawable.ic_error_header_rounded);

                case WarningGroup.OldAgeOverage:
                    return (Resource.Drawable.ic_error);

                case WarningGroup.AbortTimeLimit:
                    // These are literal resource ids rather than Resource.Drawable constants.
                    // Generated ids can change between builds, so they only hold while the
                    // resource table stays the same.
                    return (2131165625);

                case WarningGroup.LimitExchangeOrRefund:
                    return (2131165626);

                case WarningGroup.RouteCorrection:
                    return (2131165701);

                case WarningGroup.EnableOfflineSelling:
                    return (2131165655);

                case WarningGroup.TicketTypeChange:
                // Both change warnings share the ic_error icon.
                case WarningGroup.TicketQuantityChange:
                    return (Resource.Drawable.ic_error);

                default:
                    return (Resource.Drawable.ic_error_header_rounded);
            }
        }

        /// <summary>
        /// Maps an error icon type to a drawable. Unknown types use the rounded error header icon.
        /// </summary>
        public static int GetIcon(this ErrorIconType errorType)
        {
            switch (errorType)
            {
                case ErrorIconType.Error:
                    return (Resource.Drawable.ic_error_header_rounded);
                case ErrorIconType.WiFi:
                    return (Resource.Drawable.ic_big_wifi);
                case ErrorIconType.Attention:
                    return (Resource.Drawable.ic_error);
                default:
                    return (Resource.Drawable.ic_error_header_rounded);
            }
        }

        #endregion
    }
}
