/*
 * Turns an order's air itinerary into per-sector result models and picks the single most relevant
 * sector from such a list. Each result carries a leg index and a sector index that restarts at
 * zero in every leg. When a diff itinerary exists, its sectors drive the results.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core
{
	public static class OrderResultExtension
	{
		/// <summary>
		/// Sorts the caller's list in place by departure time, so each category keeps its
		/// earliest-departing sector. Cancelled sectors are ignored. The result follows a fixed
		/// priority: en route and not landed, then departing within 8 hours, then landed within the
		/// last 3 hours, then departing within 7 days, then later. For example, a sector departing
		/// in 5 hours beats one that landed 1 hour ago. Returns null for an empty list or when
		/// nothing matches.
		/// </summary>
		public static OrderResultModel<T> GetMostPrioritySectorResult<T>(this List<OrderResultModel<T>> sectors)
			where T:class
		{
			OrderResultModel<T> inProgressSector = null;
			OrderResultModel<T> comingSoonAudatelySector = null;
			OrderResultModel<T> justLandedSector = null;
			OrderResultModel<T> comingSoonDaysSector = null;
			OrderResultModel<T> comingTomorrowSector = null;

			sectors.Sort((x, y) => (x.SectorBest.DepartureDateBestUtc < y.SectorBest.DepartureDateBestUtc) ? -1 :
			(x.SectorBest.DepartureDateBestUtc == y.SectorBest.DepartureDateBestUtc) ? 0 : 1
			);

			foreach (var sector in sectors)
			{
				if (sector.SectorBest.IsCancelled)
					continue;

				bool isLanded;
				var departingIn = sector.SectorBest.DepartureIn;
				bool isNotFinished = sector.SectorBest.IsNotFinished;

				if (inProgressSector == null && sector.SectorBest.GetIsEnRoute(out isLanded) && !sector.SectorBest.GetIsLanded(out isLanded))
					inProgressSector = sector;

				// A sector departing in 6 hours also meets the 7-day condition, so one sector can
				// fill several slots.
				var comingAudatelyCondition = isNotFinished && departingIn.TotalHours <= 8d;
				if (comingSoonAudatelySector == null && comingAudatelyCondition)
					comingSoonAudatelySector = sector;

				var justLandedSectorTimespan = sector.SectorBest.TimeAfterLanding;
				var justLandedCondition = justLandedSectorTimespan.TotalHours > 0 && justLandedSectorTimespan.TotalHours <= 3d;
				if (justLandedSector == null && justLandedCondition)
					justLandedSector = sector;

				var comingSoonDaysCondition = isNotFinished && departingIn.TotalDays <= 7d;
				if (comingSoonDaysSector == null && comingSoonDaysCondition)
					comingSoonDaysSector = sector;

				var comingTomorrowCondition = isNotFinished && departingIn.TotalDays > 7d;
				if (comingTomorrowSector == null && comingTomorrowCondition)
					comingTomorrowSector = sector;
			}

			if (inProgressSector != null)
				return inProgressSector;
			if (comingSoonAudatelySector != null)
				return comingSoonAudatelySector;
			if (justLandedSector != null)
				return justLandedSector;
			if (comingSoonDaysSector != null)
				return comingSoonDaysSector;
			if (comingTomorrowSector != null)
				return comingTomorrowSector;

			return null;
		}

		/// <summary>
		/// Without a diff itinerary, each original sector yields one result whose Sector and
		/// SectorBest are the same. Otherwise there is one result per diff sector. The query is
		/// deferred, so it reads the order's state only when it is enumerated.
		/// </summary>
		public static IEnumerable<OrderResultModel<T>> GetResultModelsWithDiffAndIndexes<T>(this IOrderContainer orderContainer)
			where T:class, IOrderContainer
		{
			OrderViewModel order = orderContainer.Order;

			IEnumerable<(OrderAirItinerarySectorViewModel sector, int SectorIndex, int LegNumber)> sectors =
				order.Air.AirItinerary.Legs.SelectMany((leg, legIndex) => GetSectorsWithIndexes(leg, legIndex));

			var diffSectors = order.Air.AirItineraryDiff?.Legs
				.SelectMany((leg, legIndex) => GetSectorsWithIndexes(leg, legIndex));

			if (diffSectors == null)
			{
				return sectors.Select(s => new OrderResultModel<T>
				{
					Order = (T)orderContainer,
					Sector = s.sector,
					SectorBest = s.sector,
					SectorIndex = s.SectorIndex,
					LegNumber = s.LegNumber
				});
			}

			return diffSectors.Select(diff =>
			{
				// With no equal original sector, FirstOrDefault returns a default tuple whose
				// sector is null, and the diff sector is then used as Sector.
				OrderAirItinerarySectorViewModel sector = sectors.FirstOrDefault(s => s.sector.Equals(diff.sector)).sector;

				return new OrderResultModel<T>
				{
					Order = (T)orderContainer,
					Sector = sector ?? diff.sector,
					SectorBest = diff.sector,
					SectorDiff = diff.sector,
					SectorIndex = diff.SectorIndex,
					LegNumber = diff.LegNumber
				};
			});
		}

		/// <summary>
		/// For legs with 2 and 1 sectors, this yields (s0,0,0), (s1,1,0) and (s2,0,1).
		/// </summary>
		private static IEnumerable<(OrderAirItinerarySectorViewModel sector, int SectorIndex, int LegNumber)> GetSectorsWithIndexes(
			OrderAirItineraryLegViewModel leg, int legIndex)
		{
			return leg.Sectors.Select((s, si) => (s, si, legIndex));
		}
	}
}
