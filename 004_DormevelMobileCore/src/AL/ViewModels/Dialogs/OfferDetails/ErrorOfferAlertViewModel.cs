/*
 * Error alert for an offer whose header colour and icon switch on IsPositiveContext: a star and
 * one header colour when true, an attention icon and another colour when false. The header
 * foreground and icon colour stay fixed in both cases.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails
{
    public class ErrorOfferAlertViewModel : RegularTextAlertViewModel, Contracts.IColouredHeader, Contracts.IHeaderIcon
    {
        public ErrorIconType Icon
        {
            get
            {
                // IsPositiveContext is a plain field read on every get, so changing it later
                // changes the icon and colour on the next read.
                return IsPositiveContext ? ErrorIconType.Star : ErrorIconType.Attention;
            }
        }

        public string HeaderBackgroundColor
        {
            get
            {
                return IsPositiveContext ? "#7ED321" : "#FA6C7D";
            }
        }

        public string HeaderForegroundColor
        {
            get
            {
                return "#FFFFFF";
            }
        }

        public string IconColor
        {
            get
            {
                return "#FFFFFF";
            }
        }

        public AirItineraryState ItitneraryState;
        public bool IsPositiveContext;
    }
}
