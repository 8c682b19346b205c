/*
 * Builds the row view models for the flight search results filter list, one row per airline,
 * comfort option, airport, connection, stop count or time-of-day band. Each concrete row receives
 * a FilterRowData pairing the cheapest price with a filter-specific payload. It passes the price
 * to the FilterRowViewModel base and derives its title from the payload, often through the
 * GetTitle extensions that map enum values to localized strings. The base class keeps the active,
 * checked, formatted-price and colour state consistent. A row becomes active only when given a
 * positive price, and tapping it toggles its check and publishes a FilterRowChecked event carrying
 * the row.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Utils.Extentions;
using Newtonsoft.Json;
using System;
using Resources = Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels
{
   public sealed class AirlineFilterRowViewModel : FilterRowViewModel
   {
      internal readonly string CarrierId;

      private readonly string _rowTitle;

      public readonly string AirlineIconName;

      internal override AirSearchFilterType FilterType => AirSearchFilterType.Airline;

      public override string RowTitle => this._rowTitle;

      public AirlineFilterRowViewModel(FilterRowData<AirlineNameNativeApiModel> data) : base(data.MinPrice)
      {
         this.CarrierId = data.FilterData.AirlineId;
         this._rowTitle = data.FilterData.AirlineName;
         // The icon name is the carrier id prefixed with "c", so carrier id "AA" gives "cAA".
         this.AirlineIconName = "c" + CarrierId;
      }
   }

   public sealed class ComfortsAndValueFilterRowViewModel : FilterRowViewModel
   {
      internal readonly ComfortsAndValueType ComfortsAndValueType;

      private readonly string _rowTitle;

      internal override AirSearchFilterType FilterType => AirSearchFilterType.ComfortsAndValue;

      public override string RowTitle => this._rowTitle;

      public ComfortsAndValueFilterRowViewModel(FilterRowData<ComfortsAndValueType> data) : base(data.MinPrice)
      {
         this.ComfortsAndValueType = data.FilterData;
         this._rowTitle = this.ComfortsAndValueType.GetTitle();
      }
   }

   public static class ComfortsAndValueTypeExtensions
   {
      /// <summary>
      /// Enum values not listed here produce an empty title instead of throwing.
      /// </summary>
      public static string GetTitle(this ComfortsAndValueType type)
      {
         switch (type)
         {
            case ComfortsAndValueType.ExcludeOvernight:
               return Resources.AppStrings.SearchResultsFilter_Comforts_ExcludeOvernights;
            case ComfortsAndValueType.ExcludeAirportChange:
               return Resources.AppStrings.SearchResultsFilter_Comforts_ExcludeAirportChange;
            default:
               return string.Empty;
         }
      }
   }

   public abstract class FilterRowViewModel
   {
      private EventsHub.IEventAggregator _hub;
      /// <summary>
      /// The event aggregator is resolved from the container on first use and cached in _hub, so
      /// building rows does not touch the container; only RowChecked needs it.
      /// </summary>
      private EventsHub.IEventAggregator EvenHub => this._hub ?? (_hub = App.IoCContainer.Resolve<EventsHub.IEventAggregator>());

      protected const string _disabledForeColor = "#4C646F";

      private string _priceFormatted;
      private bool _isActive;
      private bool _isChecked;

      internal FullResult.PriceModel Price;

      public string ForeColor { get; private set; }
      public string PriceFormatted
      {
         // An inactive row shows no price, even when _priceFormatted holds text.
         get => _isActive ? _priceFormatted : string.Empty;
      }

      internal abstract AirSearchFilterType FilterType { get; }

      public abstract string RowTitle { get; }

      public bool IsActive
      {
         get => _isActive;
         // Both setters recompute ForeColor, so the colour always follows the latest active and
         // checked combination.
         internal set
         {
            _isActive = value;
            SetupForegroundColor();
         }
      }

      public bool IsChecked
      {
         get => _isChecked;
         internal set
         {
            _isChecked = value;
            SetupForegroundColor();
         }
      }

      /// <summary>
      /// SetPrice runs before the derived constructor body, so price, active state and colour are
      /// already set when the subclass assigns its payload and title.
      /// </summary>
      protected FilterRowViewModel(FullResult.PriceModel minPrice)
      {
         SetPrice(minPrice);
      }

      /// <summary>
      /// Taps on inactive rows are ignored. Otherwise the check is toggled and the row itself is
      /// published, so subscribers can read its FilterType and payload fields.
      /// </summary>
      public void RowChecked()
      {
         if (!IsActive)
            return;

         this.IsChecked = !this.IsChecked;

         this.EvenHub.Publish(new Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters.FilterRowChecked(this));
      }

      public override string ToString()
      {
         // Json.NET serializes the row's public state, including RowTitle, PriceFormatted and
         // ForeColor.
         return JsonConvert.SerializeObject(this);
      }

      /// <summary>
      /// Price is stored even when null or zero. IsActive is only ever set to true here, never back
      /// to false, so a row that once had a positive price stays active and keeps its earlier
      /// formatted text.
      /// </summary>
      internal void SetPrice(FullResult.PriceModel minPrice)
      {
         this.Price = minPrice;
         if (minPrice != null && minPrice.AmountValue > 0)
         {
            this._priceFormatted = minPrice.AmountValue.ToMoneyString(minPrice.Currency);
            this.IsActive = true;
         }
         // This runs even when the price branch was skipped, so a row built without a positive
         // price gets the disabled colour at construction.
         SetupForegroundColor();
      }
      private void SetupForegroundColor()
      {
         // Colour order: an inactive row gets "#4C646F" whatever its check state, an active
         // checked row gets TintBlue, and an active unchecked row gets DarkGrayText.
         if (!IsActive)
            ForeColor = _disabledForeColor;
         else
            ForeColor = this.IsChecked ? GlobalConstants.Color.TintBlue : GlobalConstants.Color.DarkGrayText;
      }
   }

   /// <summary>
   /// Pairs the minimum price with the payload that identifies the filter; T is the payload type
   /// each row constructor expects.
   /// </summary>
   public struct FilterRowData<T>
   {
      internal readonly FullResult.PriceModel MinPrice;
      internal readonly T FilterData;

      public FilterRowData(FullResult.PriceModel minPrice, T filterData)
      {
         this.MinPrice = minPrice;
         this.FilterData = filterData;
      }
   }

   public abstract class LocationFilterRowViewModel : FilterRowViewModel
   {
      internal readonly string LocationId;

      /// <summary>
      /// The location id is shared by airport and connection rows and also appears in their titles.
      /// </summary>
      protected LocationFilterRowViewModel(FilterRowData<ICityLocation> data) : base(data.MinPrice)
      {
         this.LocationId = data.FilterData.LocationId;
      }
   }

   public sealed class AirportFilterRowViewModel : LocationFilterRowViewModel
   {
      internal override AirSearchFilterType FilterType => AirSearchFilterType.Airport;
      public override string RowTitle { get; }

      public AirportFilterRowViewModel(FilterRowData<ICityLocation> data) : base(data)
      {
         // For example, CityName "Paris" with LocationId "CDG" gives "Paris (CDG)".
         this.RowTitle = $"{data.FilterData.CityName} ({data.FilterData.LocationId})";
      }
   }

   public sealed class ConnectionFilterRowViewModel : LocationFilterRowViewModel
   {
      internal override AirSearchFilterType FilterType => AirSearchFilterType.Connection;
      public override string RowTitle { get; }

      public ConnectionFilterRowViewModel(FilterRowData<ICityLocation> data) : base(data)
      {
         // Connection rows show the metro name, not the city name, before the location id.
         this.RowTitle = $"{data.FilterData.MetroName} ({data.FilterData.LocationId})";
      }
   }

   public sealed class StopsFilterRowViewModel : FilterRowViewModel
   {
      public readonly StopType StopType;

      private readonly string _rowTitle;

      internal override AirSearchFilterType FilterType => AirSearchFilterType.Stop;

      public override string RowTitle => this._rowTitle;

      public StopsFilterRowViewModel(FilterRowData<StopType> data) : base(data.MinPrice)
      {
         this.StopType = data.FilterData;
         this._rowTitle = this.StopType.GetTitle();
      }
   }

   public static class StopTypeExtensions
   {
      public static string GetTitle(this StopType stopType)
      {
         switch (stopType)
         {
            case StopType.NonStop:
               return Resources.AppStrings.SearchResultsFilter_Stops_NonStop;
            case StopType.OneStop:
               return Resources.AppStrings.SearchResultsFilter_Stops_OneStop;
            case StopType.TwoStopsAndMore:
               return Resources.AppStrings.SearchResultsFilter_Stops_TwoStopsAndMore;
            default:
               return string.Empty;
         }
      }
   }

   public sealed class TimeFilterRowViewModel : FilterRowViewModel
   {
      private readonly string _rowTitle;

      internal readonly TimeFilterData Data;

      internal override AirSearchFilterType FilterType => AirSearchFilterType.Time;

      public override string RowTitle => this._rowTitle;

      /// <summary>
      /// The constructor is internal because its payload type TimeFilterData is internal.
      /// </summary>
      internal TimeFilterRowViewModel(FilterRowData<TimeFilterData> data) : base(data.MinPrice)
      {
         this.Data = data.FilterData;
         // Only the day-time band forms the title; lift type and leg index are kept in Data to
         // identify the filter but are not shown.
         this._rowTitle = this.Data.DayTime.GetTitle();
      }
   }

   /// <summary>
   /// Identifies a time filter by day-time band, takeoff or landing, and the leg it applies to.
   /// </summary>
   internal struct TimeFilterData
   {
      internal readonly DayTimeType DayTime;
      internal readonly PlaneLiftType LiftType;
      internal readonly int LegIndex;

      internal TimeFilterData(DayTimeType dayTime, PlaneLiftType liftType, int legindex)
      {
         this.DayTime = dayTime;
         this.LiftType = liftType;
         this.LegIndex = legindex;
      }
   }

   public static class DayTimeTypeExtensions
   {
      public static string GetTitle(this DayTimeType dayTimeType)
      {
         switch (dayTimeType)
         {
            case DayTimeType.EarlyMorning:
               return Resources.AppStrings.SearchResultsFilter_DayTime_EarlyMorning;
            case DayTimeType.Morning:
               return Resources.AppStrings.SearchResultsFilter_DayTime_Morning;
            case DayTimeType.Noon:
               return Resources.AppStrings.SearchResultsFilter_DayTime_Noon;
            case DayTimeType.AfterNoon:
               return Resources.AppStrings.SearchResultsFilter_DayTime_Afternoon;
            case DayTimeType.Evening:
               return Resources.AppStrings.SearchResultsFilter_DayTime_Evening;
            case DayTimeType.Night:
               return Resources.AppStrings.SearchResultsFilter_DayTime_Night;
            default:
               return string.Empty;
         }
      }

      /// <summary>
      /// Ranges are half-open on fractional TotalHours: [5,7) EarlyMorning, [7,10) Morning, [10,14)
      /// Noon, [14,18) AfterNoon, [18,22) Evening. Everything else is Night, including 22:00 to
      /// 04:59, negative spans and spans of 24 hours or more. For example, 06:59 gives
      /// EarlyMorning, 07:00 gives Morning and 23:30 gives Night.
      /// </summary>
      public static DayTimeType GetDayTimeByLegTime(this TimeSpan legTime)
      {
         if (legTime.TotalHours >= 5 && legTime.TotalHours < 7)
            return DayTimeType.EarlyMorning;
         else if (legTime.TotalHours >= 7 && legTime.TotalHours < 10)
            return DayTimeType.Morning;
         else if (legTime.TotalHours >= 10 && legTime.TotalHours < 14)
            return DayTimeType.Noon;
         else if (legTime.TotalHours >= 14 && legTime.TotalHours < 18)
            return DayTimeType.AfterNoon;
         else if (legTime.TotalHours >= 18 && legTime.TotalHours < 22)
            return DayTimeType.Evening;
         else
            return DayTimeType.Night;
      }
   }

   public static class PlaneLiftTypeExtensions
   {
      /// <summary>
      /// Unknown values fall back to an empty title.
      /// </summary>
      public static string GetTitle(this PlaneLiftType planeLiftType)
      {
         switch (planeLiftType)
         {
            case PlaneLiftType.Takeoff:
               return Resources.AppStrings.SearchResultsFilter_PlaneLiftType_Takeoff;
            case PlaneLiftType.Landing:
               return Resources.AppStrings.SearchResultsFilter_PlaneLiftType_Landing;
            default:
               return string.Empty;
         }
      }
   }
}
