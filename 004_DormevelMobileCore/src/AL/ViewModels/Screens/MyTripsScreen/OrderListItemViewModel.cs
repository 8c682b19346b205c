/*
 * Builds one row of a trips list from an OrderViewModel: a route title, localized departure and
 * arrival dates, optional schedule-change text and a free date change banner. Construction fills
 * placeholders with InitWithDefaults, then MapOrderData overwrites them from the order's best air
 * itinerary, and derived classes reuse both protected methods. Schedule-change text comes from
 * GetAlertStatusText only for personal upcoming orders. Equals and GetHashCode compare the
 * displayed fields.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Waiver;
using Dormevel.Mobile.Core.BL.Helpers;
using Dormevel.Mobile.Core.Resources;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
	public class OrderListItemViewModel : BaseItineraryScreenViewModel
	{
		public string Id { get; private set; }

		public string Title { get; protected set; }

		public string DepartureDateTime { get; protected set; }

		public string DepartureLabel => AppStrings.MyTrips_Depart_Label;

		public string ArriveLabel { get; protected set; }

		public string ArriveDateTime { get; protected set; }

		public bool IsScheduleChange { get; private set; }

		public string ScheduleChangeContent { get; private set; }

		public bool IsActiveTrip { get; private set; }

		public FreeDateChangeViewModel FreeDateChange { get; private set; }

		public OrderListItemViewModel()
		{
		}

		public OrderListItemViewModel(OrderViewModel order, bool highlited = false)
		{
			InitWithDefaults();

			IsActiveTrip = highlited;
			// Created before MapOrderData because the personal upcoming branch writes its Visible
			// flag and penalty text.
			FreeDateChange = new FreeDateChangeViewModel();
			MapOrderData(order, OwnerTypeEnum.Personal);
		}

		/// <summary>
		/// ArriveLabel, IsScheduleChange and FreeDateChange are not compared; IsScheduleChange
		/// follows from ScheduleChangeContent, which is compared.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is OrderListItemViewModel model)
			{
				return string.Equals(Id, model.Id) &&
				       IsActiveTrip.Equals(model.IsActiveTrip) &&
				       string.Equals(Title, model.Title) &&
				       string.Equals(DepartureDateTime, model.DepartureDateTime) &&
				       string.Equals(ArriveDateTime, model.ArriveDateTime) &&
				       string.Equals(ScheduleChangeContent, model.ScheduleChangeContent);
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals, so equal items give equal hashes; null strings count
			// as 0.
			return HashOrDefault(Id) +
			       IsActiveTrip.GetHashCode() +
			       HashOrDefault(Title) +
				   HashOrDefault(DepartureDateTime) +
			       HashOrDefault(ArriveDateTime) +
			       HashOrDefault(ScheduleChangeContent);
		}

		protected void InitWithDefaults()
		{
			ArriveLabel = AppStrings.MyTrips_Arrive_Label;
			Id = string.Empty;
			Title = AppStrings.DefaultEmptyValue;
			DepartureDateTime = AppStrings.DefaultEmptyValue;
			ArriveDateTime = AppStrings.DefaultEmptyValue;
			ScheduleChangeContent = string.Empty;
			IsScheduleChange = false;
		}

		protected void MapOrderData(OrderViewModel order, OwnerTypeEnum ownerType)
		{
			// With no order, no Air part or no AirItinerary, the row keeps its placeholders and
			// shows no schedule change.
			if (order?.Air?.AirItinerary == null)
			{
				InitWithDefaults();
				return;
			}

			OrderAirItineraryViewModel airItinerary = order.Air.AirItineraryBest;

			Id = order.OrderId;
			Title = airItinerary.ItineraryRouteTitle;
			// For a round trip, the second date is labelled as a return rather than an arrival.
			ArriveLabel = airItinerary.IsRoundTrip ? AppStrings.MyTrips_Return_Label : AppStrings.MyTrips_Arrive_Label;
			DepartureDateTime = GetDepartureDateString(airItinerary);
			ArriveDateTime = GetArriveDateString(airItinerary);

			// Foreign owners and orders that are not upcoming get no alert text and leave the free
			// date change banner untouched.
			if (ownerType == OwnerTypeEnum.Personal && order.IsOrderUpcomingByAir())
			{
				ScheduleChangeContent = GetAlertStatusText(order);

				//Free date change banner.
				FreeDateChange.Visible = order.ShouldDisplayBookWithConfidenceBanner;

				if (FreeDateChange.Visible)
				{
					//Update free date content
					FreeDateChange.SetChangePenaltyText(new OrderConfidenceChangePenaltyResolver(order));
				}
			}
			else
			{
				ScheduleChangeContent = string.Empty;
			}

			// For example, when GetAlertStatusText finds no unapproved sector, the text is empty
			// and this flag is false.
			IsScheduleChange = !string.IsNullOrEmpty(ScheduleChangeContent);
		}

		private string GetAlertStatusText(OrderViewModel order)
		{
			string schedulChangeStatus = string.Empty;

			// A High schedule change shows the major label. That label is replaced by a
			// cancellation message when a diff exists and at least one cancelled flight is found.
			if (order.Air.ScheduleChangeType == ScheduleChangeTypeEnum.High)
			{
				schedulChangeStatus = AppStrings.MyTrips_ScheduleChange_Major_Label;
				if (order.Air.AirItineraryDiff != null)
				{
					var cancelledFlights = order.GetCancelledFlightsByAmadeus();
					var messageForCancelledFlights = BuildMessageForCancelledFlights(cancelledFlights);
					if (!string.IsNullOrEmpty(messageForCancelledFlights))
						schedulChangeStatus = messageForCancelledFlights;
				}
			}
			else
			{
				// Otherwise, the first sector whose most-priority status change is not approved
				// decides the label. The checks below run in a fixed order and the first match
				// returns; for example, an unapproved Diverted sector gives the diverted label.
				var notApprovedSector = order.Air.SectorsBest.FirstOrDefault(p =>
					!p.State.StatusDetails.IsChangeApproved(p.State.StatusDetails.MostPriorityStatus));

				if (notApprovedSector != null)
				{
					var statusDetails = notApprovedSector.State.StatusDetails;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ScheduleChange))
						return AppStrings.MyTrips_ScheduleChange_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.Canceled))
						return AppStrings.MyTrips_ScheduleChange_Cancelled_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.Diverted))
						return AppStrings.MyTrips_ScheduleChange_Diverted_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.DepartureDelay))
						return AppStrings.MyTrips_ScheduleChange_Delay_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.DepartureAdvance))
						return AppStrings.MyTrips_ScheduleChange_Advance_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ArrivalDelay))
						return AppStrings.MyTrips_ScheduleChange_ArrivalDelay_Label;

					if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ArrivalAdvance))
						return AppStrings.MyTrips_ScheduleChange_ArrivalAdvance_Label;
				}
			}

			// Returns an empty string when no sector is unapproved or when its status matches none
			// of the checks.
			return schedulChangeStatus;
		}

		protected static string GetArriveDateString(OrderAirItineraryViewModel orderAirItinerary)
		{
			var arriveDateTime = OrderHelpers.GetArrivalDateForWholeTrip(orderAirItinerary);

			// default(DateTime) means no date was found and is shown as the empty placeholder.
			return arriveDateTime != default(DateTime)
				? arriveDateTime.LocalizedDateTime()
				: AppStrings.DefaultEmptyValue;
		}

		protected static string GetDepartureDateString(OrderAirItineraryViewModel orderAirItinerary)
		{
			var departureDateTime = OrderHelpers.GetDepartureDateForWholeTrip(orderAirItinerary);

			return departureDateTime != default(DateTime)
				? departureDateTime.LocalizedDateTime()
				: AppStrings.DefaultEmptyValue;
		}

		private string BuildMessageForCancelledFlights(System.Collections.Generic.IEnumerable<OrderAirItinerarySectorViewModel> cancelledFlights)
		{
			// Only the first cancelled flight is named: with two cancelled flights, the text is
			// the header, a space and the first one's FlightNumber. Null or empty input returns an
			// empty string, so the caller keeps the major label.
			if (cancelledFlights != null && cancelledFlights.Any())
			{
				return AppStrings.Notification_FlightCancelled_Header + " " + cancelledFlights.FirstOrDefault().FlightNumber;
			}

			return string.Empty;
		}

		private static int HashOrDefault(string strProp) => strProp?.GetHashCode() ?? 0;
	}
}
