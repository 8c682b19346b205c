/*
 * Base for one flight row in an exchange summary, showing each old departure date, origin and
 * destination next to its new value. The constructor colors the three old-value blocks gray. The
 * date and location setup methods compare an old leg with a new leg and fill both the old-value
 * block and the editable block. A part the old leg marks as not mutable is shown gray and disabled
 * with the old value, and the old-value line is hidden. A mutable part is enabled and shows the
 * old-value line only when the value changed.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public abstract class BaseExchangeSummaryItem : FlightSearchItemViewModel, IOldDepartureContainer, IOldOriginContainer, IOldDestinationContainer
    {
        public OldValueModel OldDeprature { get; set; }

        public OldValueModel OldFrom { get; set; }

        public OldValueModel OldTo { get; set; }

        public BaseExchangeSummaryItem(IEventAggregator eventHub, int flightNumber)
         : base(eventHub, flightNumber)
        {
            // Each old-value block starts gray; the setup methods later change only its Visible
            // and TextValue.
            OldDeprature = new OldValueModel() { ValueColor = GrayColor };
            OldFrom = new OldValueModel() { ValueColor = GrayColor };
            OldTo = new OldValueModel() { ValueColor = GrayColor };
        }

        public override void ToggleState()
        {
            //don't toggle state for exchange transition
        }

        protected virtual void SetupDateBlock(LegSearchModel oldLegSearchModel, LegSearchModel newLegSearchModel, ISearchItemDataFormatter itemDataFormatter, OldValueModel oldBlock, SearchItemBlock newBlock)
        {
            // Cleared first so a hidden old-value line carries no stale text from an earlier
            // setup.
            oldBlock.TextValue = string.Empty;
            // The date is formatted as flexible when the leg's positive day offset is above zero;
            // the new date uses the same rule.
            var oldDate = itemDataFormatter.GetDateFormatted(oldLegSearchModel.DepartureDate, oldLegSearchModel.DepartDateOffsetPositive > 0);
            // An immutable date never shows the old-value line; the block shows the old date, gray
            // and disabled, even if the new leg holds another date.
            if (!oldLegSearchModel.IsDateMutable)
            {
                oldBlock.Visible = false;
                SetupExchnageBlockWithText(newBlock, oldDate);
                return;
            }

            bool isDateChanged = ExchangeSummaryItemHelper.IsDateChanged(newLegSearchModel, oldLegSearchModel);
            oldBlock.Visible = isDateChanged;
            // Mutable dates always leave the block enabled, undoing a disable from the immutable
            // path.
            newBlock.IsEnabled = true;
            if (isDateChanged)
            {
                oldBlock.TextValue = oldDate;
                SetupBlockWithText(newBlock, itemDataFormatter.GetDateFormatted(newLegSearchModel.DepartureDate, newLegSearchModel.DepartDateOffsetPositive > 0));
                return;
            }
            SetupBlockWithText(newBlock, oldDate);
        }

        protected virtual void SetupLocationBlock(
            LegSearchModel oldLegSearchModel,
            LegSearchModel legSearchModel,
            ISearchItemDataFormatter itemDataFormatter,
            bool isOrigin)
        {
            // isOrigin picks one consistent set: origin location, OldFrom, From and
            // IsOriginMutable, or the destination counterparts.
            GeoLocationModel oldLocation = isOrigin ? oldLegSearchModel.Origin : oldLegSearchModel.Destination;
            GeoLocationModel newLocation = isOrigin ? legSearchModel.Origin : legSearchModel.Destination;

            OldValueModel oldBlock = isOrigin ? OldFrom : OldTo;
            SearchItemBlock newBlock = isOrigin ? From : To;
            bool mutable = isOrigin ? oldLegSearchModel.IsOriginMutable : oldLegSearchModel.IsDestinationMutable;

            var oldValue = itemDataFormatter.GetLocationFormatted(oldLocation);
            if (!mutable)
            {
                oldBlock.Visible = false;
                SetupExchnageBlockWithText(newBlock, oldValue);
                return;
            }

            bool isLocationChanged = ExchangeSummaryItemHelper.IsLocationChanged(oldLocation, newLocation);
            oldBlock.Visible = isLocationChanged;
            newBlock.IsEnabled = true;
            if (isLocationChanged)
            {
                oldBlock.TextValue = oldValue;
                SetupBlockWithText(newBlock, itemDataFormatter.GetLocationFormatted(newLocation));
                return;
            }

            // For an unchanged location the old-value line is hidden and emptied, and the block
            // keeps the old formatted value.
            oldBlock.TextValue = string.Empty;
            SetupBlockWithText(newBlock, oldValue);
        }

        protected virtual void SetupExchnageBlockWithText(SearchItemBlock block, string propValue)
        {
            // Gray color and the disabled state are set after SetupBlockWithText so they take
            // effect last.
            SetupBlockWithText(block, propValue);
            block.ValueColor = GrayColor;
            block.IsEnabled = false;
        }
    }
}
