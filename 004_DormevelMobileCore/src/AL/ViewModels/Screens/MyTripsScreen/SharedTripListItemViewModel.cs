/*
 * Builds a shared-trip row. It fills placeholders first, then sets the sharer name, viewed and
 * muted state and key. The trip details come from the whole order through MapOrderData, or from a
 * single sector's title and dates.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
	public class SharedTripListItemViewModel : OrderListItemViewModel
	{
		public string Key { get; private set; }

		public bool IsViewed { get; private set; }

		public bool IsMuted { get; private set; }

		public string MakerName { get; private set; }

		public bool IsWholeOrder { get; private set; }

		public string RemoveButtonTitle => AppStrings.MyTrips_SharedTrips_BtnRemove_Title;

		public SharedTripListItemViewModel(SharedTripViewModel model)
		{
			InitWithDefaults();
			MapSharedTripData(model);
		}

		protected void InitWithDefaults()
		{
			base.InitWithDefaults();
			Key = string.Empty;
			IsViewed = true;
			MakerName = string.Empty;
		}
		
		protected void MapSharedTripData(SharedTripViewModel model)
		{
			// A null model leaves the defaults, with IsViewed true.
			if (model == null)
			{
				return;
			}

			MakerName = string.Format(AppStrings.MyTrips_SharedTrips_TxtSharedBy_Title, model.MakerName);
			IsViewed = model.IsViewed;
			IsMuted = model.IsMuted;
			Key = model.Key;

			if (model.Order != null)
			{
				IsWholeOrder = true;
				// The Foreign owner type skips the alert text and the free date change banner, and
				// this constructor path never creates the banner.
				MapOrderData(model.Order, OwnerTypeEnum.Foreign);
				return;
			}

			// Without an order, the row uses the sector, so the sector must be present;
			// IsScheduleChange stays false.
			IsWholeOrder = false;
			Title = model.Sector.RouteTitle;
			DepartureDateTime = model.Sector.DepartureDateBest.LocalizedDateTime();
			ArriveDateTime = model.Sector.ArrivalDateBest.LocalizedDateTime();
		}
	}
}
