/*
 * Three range selection modes: both directions, left only, right only.
 */
using DK.Ostebaronen.Droid.ViewPagerIndicator;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
	internal enum RangeSelectionMode
	{
		BothDirections,
		LeftOnly,
		RightOnly
	}
}
