/*
 * View models for the legs of an exchange flight search summary, each built on a shared base with
 * an event hub and a flight number. After construction, InitItem fills the blocks from the new leg
 * data and the current legs held since construction, so current legs must be supplied before
 * InitItem runs. One-way and round-trip items pair each block with an old-value block for
 * comparison. Multi-city variants adjust visibility, expansion and enabled state after the base
 * fill. OldValueModel clears its text whenever it is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public static class ExchangeSummaryItemHelper
    {
        /// <summary>
        /// True only when the new location has a non-empty id that differs from the old id ignoring
        /// case. For example "JFK" to "jfk" gives false, and a null or empty new id gives false
        /// whatever the old value is.
        /// </summary>
        public static bool IsLocationChanged(GeoLocationModel oldValue, GeoLocationModel newValue)
        {
            return !string.IsNullOrEmpty(newValue?.GetLocationId()) && !string.Equals(newValue.GetLocationId(), oldValue.GetLocationId(), StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDateChanged(LegSearchModel legSearchModel, LegSearchModel oldLeg)
        {
            // A MinValue new date counts as unset and never as a change, so only a real date that
            // differs from the old leg's date returns true.
            return legSearchModel.DepartureDate != DateTime.MinValue && oldLeg.DepartureDate != legSearchModel.DepartureDate;
        }
    }

    public class OneWayExchangeSearchItem : BaseExchangeSummaryItem, IOldDepartureContainer, IOldOriginContainer, IOldDestinationContainer
    {
        /// <summary>
        /// The leg as it currently stands, kept from construction and compared against the leg data
        /// passed to InitItem.
        /// </summary>
        private readonly LegSearchModel _currentLeg;

        public OneWayExchangeSearchItem(IEventAggregator eventHub, int flightNumber, LegSearchModel currentLeg) : base(eventHub, flightNumber)
        {
            _currentLeg = currentLeg;
            // Sets the departure block title to the upper-cased Date string.
            Departure.Title = Resources.AppStrings.Date.ToUpper();
        }

        internal virtual void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            if (legSearchModel == null)
            {
                return;
            }

            // SetupLocationBlock is called once with true and once with false, each time comparing
            // the current leg with the incoming one.
            SetupLocationBlock(_currentLeg, legSearchModel, itemDataFormatter, true);
            SetupLocationBlock(_currentLeg, legSearchModel, itemDataFormatter, false);
            SetupDateBlock(_currentLeg, legSearchModel, itemDataFormatter, OldDeprature, Departure);

            // When the current leg's locations cannot be changed, the return block is left as it
            // is.
            if (!_currentLeg.AreLocationsMutable) return;

            // The return block is shown empty and enabled, so a return date can still be added to
            // the one-way exchange.
            SetupBlockWithText(Return, string.Empty);
            Return.ReturnBlockVisible = true;
            Return.IsEnabled = true;
        }
    }

    public sealed class RoundTripExchangeFlightSearchItem : BaseExchangeSummaryItem, IOldDepartureContainer, IOldReturnContainer, IOldOriginContainer, IOldDestinationContainer
    {
        private readonly LegSearchModel[] _currentLegs;

        public OldValueModel OldReturn { get; set; }

        public RoundTripExchangeFlightSearchItem(IEventAggregator eventHub, int flightNumber, List<LegSearchModel> currentLegs) : base(eventHub, flightNumber)
        {
            // ToArray copies the list, so later changes to the caller's list are not seen by this
            // item.
            _currentLegs = currentLegs.ToArray();
            // OldReturn starts in gray, the color used here for old values.
            OldReturn = new OldValueModel()
            {
                ValueColor = GrayColor
            };
        }

        internal void InitItem(List<LegSearchModel> legs, ISearchItemDataFormatter itemDataFormatter)
        {
            // Fewer than two legs leaves every block untouched, because both legs[0] and legs[1]
            // are read below.
            if (legs == null || legs.Count < 2)
            {
                return;
            }

            // The departure date and the true-flag location block come from the first current leg
            // and need at least one current leg.
            if (_currentLegs.Length > 0)
            {
                SetupDateBlock(_currentLegs[0], legs[0], itemDataFormatter, OldDeprature, Departure);
                SetupLocationBlock(_currentLegs[0], legs[0], itemDataFormatter, true);
            }

            Return.ReturnBlockVisible = true;
            if (_currentLegs.Length > 1)
            {
                // With two current legs, the return date is compared between the current and new
                // second legs and goes through OldReturn.
                SetupDateBlock(_currentLegs[1], legs[1], itemDataFormatter, OldReturn, Return);

                // The false-flag location block is still built from the first leg pair, not the
                // second.
                SetupLocationBlock(_currentLegs[0], legs[0], itemDataFormatter, false);

                // Fill Return remove button data

                var returnLeg = _currentLegs[1];
                // The return can be removed only if the current return leg's date, origin and
                // destination are all mutable. If any one is locked, the button is hidden and
                // inactive.
                Return.RemoveButtonVisible = returnLeg.IsDateMutable && returnLeg.IsOriginMutable && returnLeg.IsDestinationMutable;
                Return.RemoveButtonActive = Return.RemoveButtonVisible;
            }
            else
            {
                // With no current return leg there is nothing old to show. The old return and old
                // destination blocks are hidden, and the new second leg fills Return and To, with
                // its origin used as the destination.
                HideBlock(OldReturn);
                SetupBlockWithText(Return, itemDataFormatter.GetDateFormatted(legs[1].DepartureDate, legs[1].DepartDateOffsetPositive > 0));
                HideBlock(OldTo);
                SetupBlockWithText(To, itemDataFormatter.GetLocationFormatted(legs[1].Origin));
                Return.RemoveButtonVisible = true;
                // RemoveButtonActive Flag for disable/enable Remove Button visibility
                Return.RemoveButtonActive = legs[1].DepartureDate != default(DateTime);
            }
        }

        /// <summary>
        /// Setting Visible to false first clears the text to empty, and the next line then leaves
        /// it null.
        /// </summary>
        private void HideBlock(OldValueModel block)
        {
            block.Visible = false;
            block.TextValue = null;
        }
    }

    public sealed class MultiCityExchangeSearchItem : OneWayExchangeSearchItem
    {
        public override string ArrowTintColor => GlobalConstants.Color.GrayText;

        public MultiCityExchangeSearchItem(IEventAggregator eventHub, int flightNumber, LegSearchModel currentLeg, bool removeButtonVisible)
            : base(eventHub, flightNumber, currentLeg)
        {
            FlightTitleBlockVisible = true;
            RemoveFlightButtonVisible = removeButtonVisible;
        }

        internal override void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            base.InitItem(legSearchModel, itemDataFormatter);
            // Runs after the base fill, so the return block ends up hidden and disabled even when
            // the base enabled it for mutable locations.
            Return.IsEnabled = false;
            Return.ReturnBlockVisible = false;
        }
    }

    public sealed class MultiCityExchangeRegularItem : MultiCitySearchItem
    {
        public MultiCityExchangeRegularItem(IEventAggregator eventHub, int flightNumber) : base(eventHub, flightNumber)
        {
        }

        internal override void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            base.InitItem(legSearchModel, itemDataFormatter);
            // Forces the item open after every fill.
            Expanded = true;
        }
    }

    public sealed class CollapsedExchangeFlightSearchItem : MultiCitySearchItem
    {
        public override string ArrowTintColor => GlobalConstants.Color.GrayText;

        public CollapsedExchangeFlightSearchItem(IEventAggregator eventHub, int flightNumber) : base(eventHub, flightNumber)
        {
            // Starts collapsed with a flight title and without a remove button.
            Expanded = false;
            FlightTitleBlockVisible = true;
            RemoveFlightButtonVisible = false;
        }

        public override void ToggleState()
        {
            // Collapsed Item block is not clickable.
        }

        internal override void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            base.InitItem(legSearchModel, itemDataFormatter);
            // Keeps the item collapsed after the base fill.
            Expanded = false;
        }

        protected override void SetupBlockWithText(SearchItemBlock block, string propValue)
        {
            // The value is shown as given, with no placeholder for empty values, always in gray
            // and disabled, so the user cannot edit it.
            block.TextValue = propValue;
            block.ValueColor = GrayColor;
            block.IsEnabled = false;
        }
    }

    public sealed class OldValueModel : BaseSearchItemBlock
    {
        private bool _visible;

        public bool Visible
        {
            get => _visible;
            internal set
            {
                // Hiding the block also wipes its text.
                _visible = value;
                // Cleanup text, on invisible.
                if (!value)
                {
                    TextValue = string.Empty;
                }
            }
        }

        public OldValueModel()
        {
        }
    }
}
