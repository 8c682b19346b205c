/*
 * A trip widget for a shared trip that adds the sharer's name, the shared key, and whether the
 * whole order or only one sector was shared.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget
{
	public class SharedTripWidgetViewModel : TripWidgetViewModel
	{
		public string Key { get; private set; }

		public string MakerName { get; private set; }

		public bool IsWholeOrder { get; private set; }

		/// <summary>
		/// The base constructor has already mapped the order, but the defaults reset here clear
		/// that. MapSharedTripData then maps the order again for a whole order, or fills the route
		/// and dates from the shared sector.
		/// </summary>
		public SharedTripWidgetViewModel(SharedTripViewModel model) : base(model.Order)
		{
			InitWithDefaults();
			MapSharedTripData(model);
		}

		protected void InitWithDefaults()
		{
			base.InitWithDefaults();
			Key = string.Empty;
			MakerName = string.Empty;
		}

		protected void MapSharedTripData(SharedTripViewModel model)
		{
			if (model == null)
				return;

			MakerName = string.Format(AppStrings.MyTrips_SharedTrips_TxtSharedBy_Title, model.MakerName);
			Key = model.Key;
			if (model.Order != null)
			{
				IsWholeOrder = true;
				MapOrderData();
			}
			else
			{
				IsWholeOrder = false;
				RouteTitle = model.Sector.RouteTitle;
				DepartureDateTime = model.Sector.DepartureDateBest.LocalizedDateTime();
				ArriveDateTime = model.Sector.ArrivalDateBest.LocalizedDateTime();
			}
		}

		/// <summary>
		/// Hashes like the base widget, but with Key in place of Id, so the result depends on the
		/// shared key and not the order id.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 13;

			hashCode = (hashCode * 7) + Type.GetHashCode();
			if (!string.IsNullOrEmpty(Key))
			{
				hashCode = (hashCode * 7) + Key.GetHashCode();
			}

			if (PlaceCover != null)
			{
				hashCode = (hashCode * 7) + PlaceCover.Length;
			}

			return hashCode;
		}
	}
}
