/*
 * Summary view models for the legs of a flight search form, covering one-way, round-trip and
 * multi-city items. Each item holds From, To, Departure and Return blocks, which the subclass
 * InitItem methods fill from leg data through a formatter. User taps are not handled locally. Each
 * handler publishes a message on the event aggregator carrying the item itself, and ToggleState
 * and remove-flight requests are published the same way. SetupBlockWithText is the single place
 * that chooses between a Select placeholder and a real value, and it is overridable.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using AppStrings = Dormevel.Mobile.Core.Resources.AppStrings;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public class FlightSearchItemViewModel
    {
        private readonly IEventAggregator _eventHub;

        protected string GrayColor => GlobalConstants.Color.GrayText;

        protected string BlueColor => GlobalConstants.Color.TintBlue;

        /// <summary>
        /// The red used for the remove-flight button, the same value ReturnBlock uses for an active
        /// remove button.
        /// </summary>
        private readonly string _redColor = "#FA6C7D";

        public string FlightTitle { get; protected set; }

        public bool FlightTitleBlockVisible { get; protected set; }

        public bool RemoveFlightButtonVisible { get; protected set; }

        public string RemoveFlightButtonColor { get; protected set; }

        public SearchItemBlock From { get; protected set; }

        public SearchItemBlock To { get; protected set; }

        public SearchItemBlock Departure { get; protected set; }

        public ReturnBlock Return { get; }

        public bool Expanded { get; protected set; }

        public bool IsFilled { get; protected set; }

        /// <summary>
        /// Gray until the item is filled, then a dark gray.
        /// </summary>
        public virtual string ArrowTintColor
        {
            get
            {
                if (!IsFilled)
                {
                    return GrayColor;
                }
                return "#333333";
            }
        }


        // Title: From - To
        public string DirectionTitle => From.TextValue + " - " + To.TextValue;

        /// <summary>
        /// Returns an empty string while no departure text is set.
        /// </summary>
        public string DatesTitle => Departure.TextValue ?? "";

        public FlightSearchItemViewModel(IEventAggregator eventHub, int flightNumber)
        {
            _eventHub = eventHub;
            // The flight number is inserted into the localized title format, for example 2 yields
            // the title for the second flight.
            FlightTitle = string.Format(AppStrings.SummaryScreen_FlightTitle, flightNumber);
            RemoveFlightButtonColor = _redColor;
            From = new SearchItemBlock(AppStrings.From.ToUpper());
            To = new SearchItemBlock(AppStrings.To.ToUpper());
            Departure = new SearchItemBlock(AppStrings.Date.ToUpper());
            Return = new ReturnBlock(AppStrings.Return.ToUpper());
            // Items start unfilled and expanded.
            IsFilled = false;
            Expanded = true;
        }

        public void OnFromClick()
        {
            // Each click handler publishes the clicked field and this item, so listeners know
            // which leg and field to edit.
            _eventHub.Publish(new SummaryListItemClicked(FieldClickedType.Origin, this));
        }

        public void OnToClick()
        {
            _eventHub.Publish(new SummaryListItemClicked(FieldClickedType.Destination, this));
        }

        public void OnDepartClick()
        {
            _eventHub.Publish(new SummaryListItemClicked(FieldClickedType.Deprature, this));
        }

        public void OnReturnClick()
        {
            _eventHub.Publish(new SummaryListItemClicked(FieldClickedType.Return, this));
        }

        public void OnRemoveReturnClick()
        {
            // Taps are ignored while the remove button is inactive, even though the button may
            // still be visible.
            if (!Return.RemoveButtonActive)
            {
                return;
            }

            _eventHub.Publish(new SummaryListItemClicked(FieldClickedType.RemoveReturn, this));
        }

        public void OnRemoveFlightClick()
        {
            // Asks listeners to remove this item from their collection, passing it as a
            // one-element array.
            _eventHub.Publish(new CollectionChangedMessage<FlightSearchItemViewModel>(
                new FlightSearchItemViewModel[] { this },
                AlterType.Remove));
        }

        public virtual void ToggleState()
        {
            // Unfilled items never collapse, and no state-change message is sent for them.
            if (!IsFilled)
            {
                return;
            }

            Expanded = !Expanded;
            _eventHub.Publish(new StateChanged<FlightSearchItemViewModel>(this));
        }

        /// <summary>
        /// A null or empty value shows the Select text in gray, and any other value shows as given
        /// in blue.
        /// </summary>
        protected virtual void SetupBlockWithText(SearchItemBlock block, string propValue)
        {
            var isNoValueSelected = string.IsNullOrEmpty(propValue);

            block.TextValue = isNoValueSelected ? AppStrings.Select : propValue;
            block.ValueColor = isNoValueSelected ? GrayColor : BlueColor;
        }
    }

    #region One-Way

    public class OneWaySearchItem : FlightSearchItemViewModel
    {
        public OneWaySearchItem(IEventAggregator eventHub, int flightNumber) : base(eventHub, flightNumber)
        {

        }

        internal virtual void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            if (legSearchModel == null)
            {
                return;
            }

            SetupBlockWithText(From, itemDataFormatter.GetLocationFormatted(legSearchModel.Origin));
            SetupBlockWithText(To, itemDataFormatter.GetLocationFormatted(legSearchModel.Destination));
            SetupBlockWithText(Departure, itemDataFormatter.GetDateFormatted(legSearchModel.DepartureDate, legSearchModel.DepartDateOffsetPositive > 0));
            // Passing an empty value puts the Select placeholder in the return block, which is
            // then shown so a return can be chosen.
            SetupBlockWithText(Return, string.Empty);
            Return.ReturnBlockVisible = true;
        }
    }
    #endregion

    #region Round-Trip

    public class RoundTripSearchItem : FlightSearchItemViewModel
    {
        public RoundTripSearchItem(IEventAggregator eventHub, int flightNumber) : base(eventHub, flightNumber)
        {

        }

        internal virtual void InitItem(List<LegSearchModel> legs, ISearchItemDataFormatter itemDataFormatter)
        {
            // Both legs are required, because legs[1] supplies the destination and the return
            // date.
            if (legs == null || legs.Count < 2)
            {
                return;
            }

            SetupBlockWithText(From, itemDataFormatter.GetLocationFormatted(legs[0].Origin));
            // The second leg's origin is used as the destination.
            SetupBlockWithText(To, itemDataFormatter.GetLocationFormatted(legs[1].Origin));


            // The departure block is retitled Depart to pair with the return block.
            Departure.Title = AppStrings.Depart.ToUpper();

            SetupBlockWithText(Departure, itemDataFormatter.GetDateFormatted(legs[0].DepartureDate, legs[0].DepartDateOffsetPositive > 0));


            // Return input
            var returnTextValue = itemDataFormatter.GetDateFormatted(legs[1].DepartureDate, legs[1].DepartDateOffsetPositive > 0);
            SetupBlockWithText(Return, returnTextValue);

            // RemoveButtonActive Flag for disable/enable Remove Button visibility
            Return.RemoveButtonActive = !string.IsNullOrEmpty(returnTextValue);

            Return.RemoveButtonVisible = true;
            Return.ReturnBlockVisible = true;
        }
    }
    #endregion

    #region Multi-City

    public class MultiCitySearchItem : FlightSearchItemViewModel
    {
        public MultiCitySearchItem(IEventAggregator eventHub, int flightNumber) : base(eventHub, flightNumber)
        {
            FlightTitleBlockVisible = true;
            RemoveFlightButtonVisible = true;
        }

        internal virtual void InitItem(LegSearchModel legSearchModel, ISearchItemDataFormatter itemDataFormatter)
        {
            if (legSearchModel == null)
            {
                return;
            }

            SetupBlockWithText(From, itemDataFormatter.GetLocationFormatted(legSearchModel.Origin));
            SetupBlockWithText(To, itemDataFormatter.GetLocationFormatted(legSearchModel.Destination));
            SetupBlockWithText(Departure, itemDataFormatter.GetDateFormatted(legSearchModel.DepartureDate, legSearchModel.DepartDateOffsetPositive > 0));

            // Filled state comes from the leg itself, and that state is what makes ToggleState
            // work and turns the arrow dark.
            IsFilled = legSearchModel.IsFilled();
        }
    }
    #endregion
}
