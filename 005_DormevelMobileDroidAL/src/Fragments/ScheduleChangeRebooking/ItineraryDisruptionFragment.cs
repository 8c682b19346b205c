/*
 * Itinerary disruption rebooking screen: uses the base variant-selection flow with RequestType
 * values and adds no extra views or input.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Droid.AL.Fragments.ScheduleChangeRebooking
{
	public sealed class ItineraryDisruptionFragment: BaseScheduleRebookingFragment<
		ItineraryDisruptionViewModel, RequestType>
	{
		public static ItineraryDisruptionFragment NewInstance()
		{
			return new ItineraryDisruptionFragment();
		}

		protected override void AddAditionalViews()
		{
		}

		protected override void AditionalViewsProcessing()
		{
		}
	}
}
