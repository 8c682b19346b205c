/*
 * Extension methods that sort order view models and stored order entities into upcoming, past and
 * cancelled by comparing flight sector dates with SystemTime.UtcNow. They also pick the active
 * order or sector, sort orders by first departure, build route titles and turn a reservation
 * status into display text. Every cancellation check ends in the ReservationStatusEnum overload of
 * IsOrderCancelled, so the list filters and the entity and view-model checks agree. View-model
 * checks read the last sector of the last leg of AirItineraryBest, while entity checks read the
 * ArrivalDateBestUtc that MapOrderSectorData stores, so that mapping must run before entity checks
 * can match view-model checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Comparers;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
	public static class OrderExtensions
	{
		public static List<OrderViewModel> GetUpcomingOrdersByAir(this IEnumerable<OrderViewModel> orders)
		{
			// Materializes the sequence once so that Any and the filter do not enumerate it twice;
			// an input that is already an array is reused as is.
			var array = orders as OrderViewModel[] ?? orders.ToArray();

			if (array.Any())
			{
				// The missing-sector filter must run before OrderBy, because the sort key indexes
				// Legs[0].Sectors[0] directly and would throw for an order whose first leg has no
				// sectors.
				return array
					.Where(IsOrderUpcomingByAir)
					// If for some reason the reservation data could not be obtained from the server or database, it does not need to be displayed.
					.Where(o => o.Air.AirItineraryBest.Legs.FirstOrDefault()?.Sectors.FirstOrDefault() != null)
					.OrderBy(m => m.Air.AirItineraryBest.Legs[0].Sectors[0].DepartureDateBestUtc)
					.ToList();
			}
			return new List<OrderViewModel>();
		}

		public static List<OrderViewModel> GetPastOrdersByAir(this IEnumerable<OrderViewModel> orders)
		{
			var array = orders as OrderViewModel[] ?? orders.ToArray();
			if (array.Any())
			{
				// Past orders come newest first, with the default hoursAfterLanding of 0. The sort
				// key calls First() on the legs and on the first leg's sectors, so every past
				// order must have a first leg with at least one sector.
				return array
					.Where(o => o.IsOrderPastByAir())
					.OrderByDescending(x => x.Air.AirItineraryBest.Legs.First().Sectors.First().DepartureDateBestUtc)
					.ToList();
			}
			return new List<OrderViewModel>();
		}


		public static List<OrderViewModel> GetCancelledOrdersByAir(this IEnumerable<OrderViewModel> orders)
		{
			var array = orders as OrderViewModel[] ?? orders.ToArray();
			if (array.Any())
			{
				// Cancelled orders are not checked for itinerary data, but the sort key
				// dereferences the first sector of the first leg, so each cancelled order must
				// carry at least one leg that has a sector.
				return array
					.Where(IsOrderCancelled)
					.OrderByDescending(x => x.Air.AirItineraryBest.Legs.First().Sectors.First().DepartureDateBestUtc)
					.ToList();
			}
			return new List<OrderViewModel>();
		}

		public static bool IsOrderUpcomingByAir(this OrderViewModel order)
		{
			// Cancellation is checked first so that a cancelled order with a future arrival is
			// never reported as upcoming.
			if (IsOrderCancelled(order))
				return false;

			// Uses the arrival of the final sector, so a trip whose first flight left yesterday
			// and whose return lands tomorrow is still upcoming. AirItineraryBest is read without
			// a null check, so it must be set whenever Air is.
			var sector = order?.Air?.AirItineraryBest.Legs.LastOrDefault()?.Sectors.LastOrDefault();
			return sector is not null && sector.ArrivalDateBestUtc >= SystemTime.UtcNow;
		}

		public static bool IsOrderUpcomingByAir(this OrderEntity orderEntity)
		{
			if (orderEntity is null)
				return false;

			if (IsOrderCancelled(orderEntity.OrderReservationStatus))
				return false;

			// Relies on the ArrivalDateBestUtc that MapOrderSectorData copies from the view model;
			// an arrival exactly equal to now still counts as upcoming, as in the view-model
			// overload.
			return orderEntity.ArrivalDateBestUtc >= SystemTime.UtcNow;
		}

		public static bool IsOrderPastByAir(this OrderViewModel order, int hoursAfterLanding = 0)
		{
			if (IsOrderCancelled(order))
				return false;

			var sector = order?.Air?.AirItineraryBest.Legs.LastOrDefault()?.Sectors.LastOrDefault();
			// The sector's TimeAfterLanding must reach the threshold: with hoursAfterLanding 3, a
			// value of 2.5 hours is not past and 3.0 hours is; with the default 0, any
			// non-negative value counts.
			return sector is not null && sector.TimeAfterLanding.TotalHours >= hoursAfterLanding;
		}

		public static OrderAirItinerarySectorViewModel FirstSectorOfUpcomingLeg(this OrderViewModel order)
		{
			// Takes the first sector of each leg; a leg with no sectors yields null here, and the
			// predicate below would then throw when it reads ActualStatuses.
			var tmp = order?.Air?.AirItineraryBest.Legs.Select(l => l.Sectors.FirstOrDefault());

			// Returns the first leg's first sector that IsOneOf does not match against the
			// combined en-route and landed flags, or null when every leg matches or the order has
			// no Air.
			return tmp?.FirstOrDefault(s => !s.ActualStatuses.IsOneOf(
				FlightStatusTypeEnum.EnRoute |
				FlightStatusTypeEnum.EnRouteEst |
				FlightStatusTypeEnum.Landed |
				FlightStatusTypeEnum.LandedEst
			));
		}

		public static bool IsOrderPastByAir(this OrderEntity orderEntity)
		{
			if (orderEntity is null)
				return false;

			if (IsOrderCancelled(orderEntity.OrderReservationStatus))
				return false;

			// Strictly earlier than now, so at the exact arrival instant the entity is upcoming
			// and not past, and the two entity checks are never both true.
			return orderEntity.ArrivalDateBestUtc < SystemTime.UtcNow;
		}

		public static bool IsOrderCancelled(this OrderViewModel order)
		{
			// A null order counts as not cancelled, which leaves null handling to the callers' own
			// sector checks.
			if (order is null)
				return false;
			return IsOrderCancelled(order.Status);
		}

		public static bool IsOrderCancelled(this OrderEntity order)
		{
			if (order is null)
				return false;
			return IsOrderCancelled(order.OrderReservationStatus);
		}

		public static bool IsOrderCancelled(this ReservationStatusEnum orderStatus)
		{
			// Relies on the numeric order of the enum: every value at or below Cancelled counts as
			// cancelled, and FutureTravelVoucher is added by name.
			return orderStatus <= ReservationStatusEnum.Cancelled || orderStatus == ReservationStatusEnum.FutureTravelVoucher;
		}

		public static bool CanCancelOrder(this OrderViewModel order, bool ignoreExtendedRules = false)
		{
			if (order?.Air?.AirItineraryBest?.Legs is null)
				return false;

			// With ignoreExtendedRules the server flag IsCanCancel is returned as is, skipping the
			// status, date and flight-state checks below.
			if (ignoreExtendedRules)
				return order.IsCanCancel;

			if (!order.IsCanCancel)
				return false;

			if (IsOrderCancelled(order))
				return false;

			// Uses the default threshold of 0 hours, so an order whose last sector has landed
			// cannot be cancelled.
			if (IsOrderPastByAir(order))
				return false;

			// Looks at the first sector of the last leg: once that flight is en route or landed,
			// for example a return leg that has already taken off, cancellation is refused.
			var sector = order.Air.AirItineraryBest.Legs.LastOrDefault()?.Sectors?.FirstOrDefault();
			return sector is not null &&
			       !sector.ActualStatuses.IsOneOf(
				       FlightStatusTypeEnum.EnRoute |
				       FlightStatusTypeEnum.EnRouteEst |
				       FlightStatusTypeEnum.Landed |
				       FlightStatusTypeEnum.LandedEst
			       );
		}

		public static string GetOrderStatus(this OrderViewModel order)
		{
			// The order is not null-checked here, so a null order throws a NullReferenceException.
			var status = order.Status;

			switch (status)
			{
				case ReservationStatusEnum.UNDEFINED:
					return AppStrings.OrderStatus_UNDEFINED;

				case ReservationStatusEnum.NotPurchased_Preserved:
					return AppStrings.OrderStatus_NotPurchased_Preserved;

				case ReservationStatusEnum.Exchanged:
					return AppStrings.OrderStatus_Exchaged;

				case ReservationStatusEnum.Cancel_FailedByProvider:
					return AppStrings.OrderStatus_Cancel_FailedByProvider;

				case ReservationStatusEnum.CancelledByCustomer_RequestedVoid:
					return AppStrings.OrderStatus_CancelledByCustomer_RequestedVoid;

				case ReservationStatusEnum.CancelledByAgent_PaymentNotReceived:
					return AppStrings.OrderStatus_CancelledByAgent_PaymentNotReceived;

				case ReservationStatusEnum.CancelledByAgent_InvalidQuotation:
					return AppStrings.OrderStatus_CancelledByAgent_InvalidQuotation;

				case ReservationStatusEnum.Cancelled:
					return AppStrings.OrderStatus_Cancelled;

				case ReservationStatusEnum.InCart:
					return AppStrings.OrderStatus_InCart;

				case ReservationStatusEnum.PurchaseDecisionPending:
					return AppStrings.OrderStatus_PurchaseDecisionPending;

				case ReservationStatusEnum.CustomerSubmitted:
					return AppStrings.OrderStatus_CustomerSubmitted;

				case ReservationStatusEnum.CreditCardPaymentVerificationRqd:
					return AppStrings.OrderStatus_CreditCardPaymentVerificationRqd;

				case ReservationStatusEnum.CreditCardPaymentVerified:
					return AppStrings.OrderStatus_CreditCardPaymentVerified;

				case ReservationStatusEnum.CreditCardFraudSuspect:
					return AppStrings.OrderStatus_CreditCardFraudSuspect;

				case ReservationStatusEnum.CreditCardChargeDeclined:
					return AppStrings.OrderStatus_CreditCardChargeDeclined;

				case ReservationStatusEnum.PendingAgentReview:
					return AppStrings.OrderStatus_PendingAgentReview;

				case ReservationStatusEnum.ConsumerComplaint:
					return AppStrings.OrderStatus_ConsumerComplaint;

				case ReservationStatusEnum.UnconfirmedService:
					return AppStrings.OrderStatus_UnconfirmedService;

                case ReservationStatusEnum.ScheduleChangeRebookingRequested:
					return AppStrings.OrderStatus_ScheduleChangeRebookingRequested;

                case ReservationStatusEnum.ScheduleChangeInProcess:
					return AppStrings.OrderStatus_ScheduleChangeInProcess;

				case ReservationStatusEnum.AwaitingScheduleChangeApproval:
					return AppStrings.OrderStatus_AwaitingScheduleChangeApproval;

				case ReservationStatusEnum.ScheduleChangeReissue:
					return AppStrings.OrderStatus_ScheduleChangeReissue;

				case ReservationStatusEnum.AwaitingCustomerApproval:
					return AppStrings.OrderStatus_AwaitingCustomerApproval;

				case ReservationStatusEnum.AwaitingVerbalAuthorization:
					return AppStrings.OrderStatus_AwaitingVerbalAuthorization;

				case ReservationStatusEnum.CallbackVerbalAuthorization:
					return AppStrings.OrderStatus_CallbackVerbalAuthorization;

				case ReservationStatusEnum.ObtainVerbalAuthorization:
					return AppStrings.OrderStatus_ObtainVerbalAuthorization;

				case ReservationStatusEnum.AwaitingCustomerPayment:
					return AppStrings.OrderStatus_AwaitingCustomerAlternatePayment;

				case ReservationStatusEnum.AwaitingCustomerAlternatePayment:
					return AppStrings.OrderStatus_AwaitingCustomerAlternatePayment;

				case ReservationStatusEnum.RetryPayment:
					return AppStrings.OrderStatus_RetryPayment;

				case ReservationStatusEnum.AwaitingCustomerDirectDeposit:
					return AppStrings.OrderStatus_AwaitingCustomerDirectDeposit;

				case ReservationStatusEnum.RetryCredit:
					return AppStrings.OrderStatus_RetryCredit;

				case ReservationStatusEnum.ProcessRebate:
					return AppStrings.OrderStatus_ProcessRebate;

				case ReservationStatusEnum.ProcessRefund:
					return AppStrings.OrderStatus_ProcessRefund;

				case ReservationStatusEnum.RefundActionRequired:
					return AppStrings.OrderStatus_RefundActionRequired;

				case ReservationStatusEnum.RefundCompletedClosed:
					return AppStrings.OrderStatus_RefundCompletedClosed;

				case ReservationStatusEnum.RefundWaiverPending:
					return AppStrings.OrderStatus_RefundWaiverPending;

				case ReservationStatusEnum.OnTicketingQueue:
					return AppStrings.OrderStatus_OnInternalTicketingQueue;

				case ReservationStatusEnum.OnInternalTicketingQueue:
					return AppStrings.OrderStatus_OnInternalTicketingQueue;

				case ReservationStatusEnum.OnSupplierTicketingQueue:
					return AppStrings.OrderStatus_OnSupplierTicketingQueue;

				case ReservationStatusEnum.VoidPending:
					return AppStrings.OrderStatus_VoidPending;
				
				case ReservationStatusEnum.ShipTravelDocs:
					return AppStrings.OrderStatus_ShipTravelDocs;

				case ReservationStatusEnum.Completed_Closed:
					return AppStrings.OrderStatus_Completed_Closed;

				case ReservationStatusEnum.CreditCardChargeback:
					return AppStrings.OrderStatus_CreditCardChargeback;

				case ReservationStatusEnum.Pnr_Exchange:
					return AppStrings.OrderStatus_Pnr_Exchange;

				case ReservationStatusEnum.Archived:
					return AppStrings.OrderStatus_Archived;

				case ReservationStatusEnum.FutureTravelVoucher:
					return AppStrings.OrderStatus_FutureTravelVoucher;

				// ProcessRefundFailure, RefundThroughAirline and any status not listed have no
				// localized string, so the enum name is shown instead.
				case ReservationStatusEnum.ProcessRefundFailure:
				case ReservationStatusEnum.RefundThroughAirline:
				default:
					return order.Status.ToString();
			}
		}

		public static string GetActiveOrderId(this IEnumerable<OrderViewModel> orders)
		{
			if (orders is null)
				return string.Empty;

			// Orders without legs are dropped, and cancelled sectors from SectorsBest are removed
			// before any date check.
			var activeOrders = orders
				.Where(nOrd => nOrd.Air?.AirItineraryBest?.Legs is not null)
				.Select(ord => new
				{
					ord.OrderId,
					Sectors = ord.Air.SectorsBest.Where(s => !s.IsCancelled)
				})
				.ToArray();

			if (activeOrders.Length == 0)
				return string.Empty;

			// One timestamp is used for every comparison below so that all sectors are judged
			// against the same instant.
			var now = SystemTime.UtcNow;

			// SectorId is A key in database, so every sector is unique
			var sectors = activeOrders.SelectMany(ord => ord.Sectors.Where(s => s.ArrivalDateBestUtc >= now)
				.Select(sel => new { ord.OrderId, Sector = sel }))
				.OrderBy(d => d.Sector.DepartureDateBestUtc)
				.ToArray();

			if (sectors.Length == 0)
				return string.Empty;
			// A single sector whose arrival is still ahead decides the active order directly.
			if (sectors.Length == 1)
				return sectors.First().OrderId;

			// Sectors are ascending by departure and already filtered to arrivals at or after now.
			// Example: A departs 10:00 and lands 12:00, B departs 15:00; at 11:00 A is airborne
			// and its order wins, and at 13:00 A is gone and B's order is returned.
			var tmp = sectors.FirstOrDefault(s => s.Sector.DepartureDateBestUtc <= now);
			return tmp is not null ? tmp.OrderId : sectors.First().OrderId;


		}

		/// <summary>
		/// The nearest sector to present
		/// Do NOT get the nearest order, because some orders could be cancelled.
		/// </summary>
		/// <param name="order"></param>
		/// <returns></returns>
		public static OrderAirItinerarySectorViewModel GetNearestSector(this OrderViewModel order)
		{
			// Same selection as GetActiveOrderId but within one order; order.Air is read without a
			// null check, so the order must carry air data.
			var now = SystemTime.UtcNow;

			var sectors = order.Air.SectorsBest
				.Where(s => !s.IsCancelled && s.ArrivalDateBestUtc >= now)
				.OrderBy(s => s.DepartureDateBestUtc)
				.ToArray();
			
			// Null means no sector of this order is still ahead or in progress.
			if (sectors.Length == 0)
				return null;
			if (sectors.Length == 1)
				return sectors.First();

			// Example: sectors departing 08:00 and 14:00, now 09:00 with the first landing at
			// 10:00; the first has departed, so it is returned as the nearest.
			var nearest = sectors.FirstOrDefault(s => s.DepartureDateBestUtc <= now);
			return nearest ?? sectors.First();
		}

		public static OrderAirItinerarySectorViewModel GetActiveSector(this IEnumerable<OrderViewModel> orders)
		{
			if (orders is null)
				return null;

			// Any exception raised while the query runs, such as an order with null Air, makes the
			// method return null instead of throwing.
			try
			{
				// Returns the earliest-departing sector, across all non-cancelled orders, that is
				// itself not cancelled and that GetIsEnRoute reports as en route; the order in
				// each pair is carried along but only the sector is returned.
				return orders
					.Where(ord => !IsOrderCancelled(ord))
					.SelectMany(ord => ord.Air.SectorsBest, (ord, sec) => new { ord, sec })
					.Where(a => !a.sec.IsCancelled && a.sec.GetIsEnRoute(out _))
					.Select(a => a.sec)
					.OrderBy(s => s.DepartureDateBestUtc)
					.FirstOrDefault();
			}
			catch
			{
				return null;
			}
		}

		public static OrderAirItinerarySectorViewModel GetSectorByVirtualId(this OrderViewModel order, string sectorVirtualId)
		{
			// Blank ids and orders without legs return null before any search.
			if (IsNullEverywhere(order) || string.IsNullOrWhiteSpace(sectorVirtualId))
				return null;

			// The id is compared with string equality, so the match is case-sensitive.
			return order.Air.SectorsBest.FirstOrDefault(s => s.SectorVirtualId == sectorVirtualId);
		}

		public static bool IsNullEverywhere(this OrderViewModel order)
		{
			// True when any link from the order to its legs is null; callers use it to guard
			// access to Air.SectorsBest.
			return order?.Air?.AirItineraryBest?.Legs is null;
		}

		public static IEnumerable<OrderAirItinerarySectorViewModel> GetCancelledFlightsByAmadeus(this OrderViewModel order)
		{
			// This extension returns cancelled sectors of current itinerary (current itinerary is which one is available in DB, and not diff one) 
			//		of those cancelled ones which have cancelled data as not acknowledged
            if (order?.Air?.AirItinerary is null || order.Air.AirItineraryDiff is null)
                return Array.Empty<OrderAirItinerarySectorViewModel>();

            // Keeps stored-itinerary sectors marked FlightCanceled whose acknowledged change type
            // differs from that value.
            var currentSectors = order.Air.AirItinerary
                .ExtractSectors()
                .Where(c => c.AmadeusChangeType == AmadeusChangeTypeEnum.FlightCanceled && c.AcknowledgedAmadeusChangeType != c.AmadeusChangeType);

			var diffSectors = order.Air.AirItineraryDiff
				.ExtractSectors();

			// Except drops sectors that the comparer matches in the diff itinerary and returns
			// distinct results; the query is deferred, so it is evaluated each time the result is
			// enumerated.
			var result = currentSectors.Except(diffSectors, new SectorFlightNumberComparer());
			return result;
        }

		public static IEnumerable<OrderAirItinerarySectorViewModel> GetNewFlightsByAmadeus(this OrderViewModel order)
		{
			if (order?.Air?.AirItinerary is null || order.Air.AirItineraryDiff is null)
				return Array.Empty<OrderAirItinerarySectorViewModel>();

			// The mirror of GetCancelledFlightsByAmadeus: the diff supplies the candidates and the
			// stored itinerary is what they are checked against.
			var currentSectors = order.Air.AirItinerary
				.ExtractSectors();

			var diffSectors = order.Air.AirItineraryDiff
				.ExtractSectors()
				.Where(c => c.AmadeusChangeType == AmadeusChangeTypeEnum.FlightAdded && c.AcknowledgedAmadeusChangeType != c.AmadeusChangeType);

			// Keeps unacknowledged FlightAdded sectors from the diff that the comparer finds
			// nowhere in the stored itinerary; the query is also deferred.
			var result = diffSectors.Except(currentSectors, new SectorFlightNumberComparer());
			return result;
		}

		public static void MapOrderSectorData(this OrderEntity orderEntity, OrderViewModel orderVm)
		{
			if (orderEntity is null || orderVm is null)
				return;

			// The status is copied even when no sector is found, so the entity's cancellation
			// checks still follow the latest status.
			orderEntity.OrderReservationStatus = orderVm.Status;
			var lastSector = orderVm?.Air?.AirItineraryBest.Legs.LastOrDefault()?.Sectors.LastOrDefault();

			// Without a last sector the stored arrival keeps its old value, which the entity
			// upcoming and past checks then continue to use.
			if (lastSector is not null)
				orderEntity.ArrivalDateBestUtc = lastSector.ArrivalDateBestUtc;
		}


		/// <summary>
		/// DO NOT modify value unless it's sorted by departure date! You're responsible for any returned value besides all orders sorted by departure!
		/// </summary>
		/// <param name="orders"></param>
		/// <returns></returns>
		public static IEnumerable<OrderViewModel> SortByDeparture(this IEnumerable<OrderViewModel> orders)
		{
			if (orders is null)
				return Array.Empty<OrderViewModel>();

			//HotFix for situation when first leg doesn't have some sectors, 
			//it is possible in transfer order, because system can't obtain actual data for transfer
			if (!orders.Any())
				return Array.Empty<OrderViewModel>();

			// Orders whose first leg has no sectors are dropped before sorting; Air and Legs[0]
			// must exist, or the filter throws. The result is an array, so it is a snapshot taken
			// now.
			return orders
					.Where(o => o.Air.AirItineraryBest.Legs[0].Sectors.FirstOrDefault() != null)
					.OrderBy(m => m.Air.AirItineraryBest.Legs[0].Sectors[0].DepartureDateBestUtc)
					.ToArray();
		}


		/// <summary>
		/// DO NOT modify value unless it's sorted by departure date! You're responsible for any returned value besides all orders sorted by departure UPSIDE DOWN!!!!
		/// </summary>
		/// <param name="orders"></param>
		/// <returns></returns>
		public static IEnumerable<OrderViewModel> SortByDepartureUpsideDown(this IEnumerable<OrderViewModel> orders)
		{
			if (orders is null)
				return Array.Empty<OrderViewModel>();

			//HotFix for situation when first leg doesn't have some sectors, 
			//it is possible in transfer order, because system can't obtain actual data for transfer
			if (!orders.Any())
				return Array.Empty<OrderViewModel>();

			// Same filter as SortByDeparture, sorted latest departure first.
			return orders
				.Where(o => o.Air.AirItineraryBest.Legs[0].Sectors.FirstOrDefault() != null)
				.OrderByDescending(m => m.Air.AirItineraryBest.Legs[0].Sectors[0].DepartureDateBestUtc)
				.ToArray();
		}


		/// <summary>
		/// Acquire title of route  
		/// Example
		/// For legs: WAW -> CAI, CAI -> WAW
		/// Will return "WAW - CAI - WAW"
		/// </summary>
		/// <param name="itinerary"></param>
		/// <returns></returns>
		public static string GetRouteTitle(this OrderAirItineraryViewModel itinerary)
		{
			// Adjacent legs that meet at the same place share one name; a gap is written as the
			// earlier arrival and the next departure joined by a comma. Example: WAW to CAI then
			// FRA to WAW gives "WAW - CAI, FRA - WAW"; no legs gives an empty string.
			var sb = new StringBuilder();
			OrderAirItineraryLegViewModel previousLeg = null;
			for (var i = 0; i < itinerary.Legs.Length; i++)
			{
				var leg = itinerary.Legs[i];
				if (previousLeg is null)
				{
					sb.Append(leg.DepartureLocation.ShortName);
				}
				else
				{
					if (previousLeg.ArrivalLocation.ShortName == leg.DepartureLocation.ShortName)
						sb.AppendFormat(" - {0}", leg.DepartureLocation.ShortName);
					else
						sb.AppendFormat(" - {0}, {1}", previousLeg.ArrivalLocation.ShortName, leg.DepartureLocation.ShortName);
				}
				// The final arrival is appended only after the last leg, so a single leg from WAW
				// to CAI gives "WAW - CAI".
				if (i == itinerary.Legs.Length - 1)
					sb.AppendFormat(" - {0}", leg.ArrivalLocation.ShortName);

				previousLeg = leg;
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds the same title as GetRouteTitle but from LocationID values instead of ShortName,
		/// including the comma for legs that do not join.
		/// </summary>
		public static string GetShortRouteTitle(this OrderAirItineraryViewModel itinerary)
		{
			var sb = new StringBuilder();
			OrderAirItineraryLegViewModel previousLeg = null;
			for (var i = 0; i < itinerary.Legs.Length; i++)
			{
				var leg = itinerary.Legs[i];
				if (previousLeg is null)
				{
					sb.Append(leg.DepartureLocation.LocationID);
				}
				else
				{
					if (previousLeg.ArrivalLocation.LocationID == leg.DepartureLocation.LocationID)
						sb.AppendFormat(" - {0}", leg.DepartureLocation.LocationID);
					else
						sb.AppendFormat(" - {0}, {1}", previousLeg.ArrivalLocation.LocationID, leg.DepartureLocation.LocationID);
				}
				if (i == itinerary.Legs.Length - 1)
					sb.AppendFormat(" - {0}", leg.ArrivalLocation.LocationID);

				previousLeg = leg;
			}
			return sb.ToString();
		}

		public static bool IsAnyScheduleChangeInOrder(this OrderViewModel orderViewModel)
		{
			// True when any best-itinerary sector has a most-priority status that IsChangeApproved
			// rejects; a null order or Air gives false through the null-coalescing operator.
			return orderViewModel?.Air?.SectorsBest.Any(s => !s.State.StatusDetails.IsChangeApproved(s.State.StatusDetails.MostPriorityStatus)) ?? false;
		}
	}
}
