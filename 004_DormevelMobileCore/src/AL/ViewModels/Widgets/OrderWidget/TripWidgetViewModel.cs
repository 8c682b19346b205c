/*
 * A trip widget built from one order. The constructor fills the route, departure and arrival
 * dates, a countdown and schedule-change details, and falls back to placeholder text when the
 * order has no air itinerary. Derived widgets reuse InitWithDefaults, MapOrderData and
 * GetDepartureInString. The hash code combines the widget type, the order id and the cover length.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget
{
	public class TripWidgetViewModel : BaseOrderWidgetViewModel
	{
		#region Public properties

		public OrderViewModel Order { get; private set; }

		public string Id { get; private set; }

		public string RouteTitle { get; protected set; }

		public string DepartureDateTime { get; protected set; }

		public string DepartureLabel
		{
			get { return AppStrings.MyTrips_Depart_Label; }
		}

		public string DepartureInTitle { get; protected set; }

		public string ArriveLabel { get; protected set; }

		public string ArriveDateTime { get; protected set; }

		public bool IsScheduleChange { get; private set; }

		public string ScheduleChangeContent { get; private set; }

		public FreeDateChangeViewModel FreeDateChange { get; private set; }

		#endregion Public properties

		public TripWidgetViewModel(OrderViewModel order)
		{
			Order = order;
			InitWithDefaults();
			MapOrderData();
		}

		#region Protected methods

		/// <summary>
		/// Resets the labels to placeholders; DepartureInTitle and FreeDateChange are not touched
		/// and keep any earlier values.
		/// </summary>
		protected void InitWithDefaults()
		{
			ArriveLabel = AppStrings.MyTrips_Arrive_Label;
			Id = string.Empty;
			RouteTitle = AppStrings.DefaultEmptyValue;
			DepartureDateTime = AppStrings.DefaultEmptyValue;
			ArriveDateTime = AppStrings.DefaultEmptyValue;
			ScheduleChangeContent = string.Empty;
			IsScheduleChange = false;
		}

		protected void MapOrderData()
		{
			// Because in some scenarios Order.Air.AirItinerary can be null
			if (Order?.Air?.AirItinerary == null)
			{
				InitWithDefaults();
				return;
			}

			// Every display value except the countdown comes from an order list item built for the
			// same order.
			var orderListItem = new OrderListItemViewModel(Order);
			Id = orderListItem.Id;
			RouteTitle = orderListItem.Title;
			ArriveLabel = orderListItem.ArriveLabel;
			DepartureInTitle = GetDepartureInString().ToUpperInvariant();
			DepartureDateTime = orderListItem.DepartureDateTime;
			ArriveDateTime = orderListItem.ArriveDateTime;
			ScheduleChangeContent = orderListItem.ScheduleChangeContent;
			IsScheduleChange = orderListItem.IsScheduleChange;
			FreeDateChange = orderListItem.FreeDateChange;
		}

		/// <summary>
		/// Formats the time until the sector returned by GetNearestSector departs. Days are
		/// floored: 2.7 days gives 2 with the plural day text, and 1.4 days gives 1 with the
		/// singular text. Under a day but at least one minute, it uses an hours-based text. A
		/// smaller or negative offset, such as an already departed sector, gives the departing-now
		/// label.
		/// </summary>
		protected string GetDepartureInString()
		{
			var firstNotPassedSector = Order.GetNearestSector();

			var offset = firstNotPassedSector.DepartureIn;

			var days = (int)Math.Floor(offset.TotalDays);
			if (days > 1)
				return string.Format(AppStrings.TripWidget_DepartureInLabel, days) + " " + AppStrings.FlightWidget_DepartureDaysTxt;
			if (days == 1)
				return string.Format(AppStrings.TripWidget_DepartureInLabel, days) + " " + AppStrings.FlightWidget_DepartureDayTxt;
			if (offset >= TimeSpan.FromMinutes(1))
				return string.Format(AppStrings.TripWidget_DepartureInLabel, offset.TotalHours.GetTimeSpan().NotEmpty());

			return AppStrings.TripWidget_DepartureNowLabel;
		}

		#endregion Protected methods

		#region Public Overrides

		/// <summary>
		/// Uses Id, so two trip widgets for the same order and type with equal cover length hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 13;

			hashCode = (hashCode * 7) + Type.GetHashCode();
			if (!string.IsNullOrEmpty(Id))
			{
				hashCode = (hashCode * 7) + Id.GetHashCode();
			}

			if (PlaceCover != null)
			{
				hashCode = (hashCode * 7) + PlaceCover.Length;
			}

			return hashCode;
		}

		#endregion Public Overrides
	}
}
