/*
 * Maps dialog enum values to drawable resource ids through two GetIcon extension methods, one for
 * offer WarningGroup values and one for ErrorIconType values. Callers pass the returned id to
 * ContextCompat.GetDrawable. Both mappings fall back to ic_error_header_rounded for any value
 * without its own case, so new enum values still get an icon.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public static class IconsResolver
    {
        #region OFFER

        public static int GetIcon(this WarningGroup dialogType)
        {
            // Several groups share a drawable: OldAgeOverage, TicketTypeChange and
            // TicketQuantityChange all give ic_error, and InfantOverage gives the same drawable as
            // the default.
            switch (dialogType)
            {
                case WarningGroup.InfantOverage:
                    return (Resource.Drawable.ic_error_header_rounded);

                case WarningGroup.OldAgeOverage:
                    return (Resource.Drawable.ic_error);

                case WarningGroup.AbortTimeLimit:
                    return (Resource.Drawable.ic_time_limit);

                case WarningGroup.LimitExchangeOrRefund:
                    return (Resource.Drawable.ic_limit_exchange_refund);

                case WarningGroup.RouteCorrection:
                    return (Resource.Drawable.ic_route_correction);

                case WarningGroup.EnableOfflineSelling:
                    return (Resource.Drawable.ic_offline_selling);

                case WarningGroup.TicketTypeChange:
                case WarningGroup.TicketQuantityChange:
                    return (Resource.Drawable.ic_error);

                default:
                    return (Resource.Drawable.ic_error_header_rounded);
            }
        }

        public static int GetIcon(this ErrorIconType errorType)
        {
            // Error and any unlisted value both give ic_error_header_rounded, while Attention
            // gives ic_error, the same icon the offer warnings use for OldAgeOverage.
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
