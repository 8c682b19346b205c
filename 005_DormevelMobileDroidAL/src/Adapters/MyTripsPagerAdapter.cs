/*
 * Builds the My Trips tabs: upcoming, shared, past and, when ShowCanceledTab is set, cancelled.
 * The cancelled tab is last, so hiding it only trims Count. GetItem creates a new fragment on each
 * call, and GetPageTitleFormatted returns the matching localized title. Both methods fall back to
 * the upcoming tab for out-of-range positions.
 */
using System;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Fragments;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class MyTripsPagerAdapter : FragmentPagerAdapter
    {
        private int _pagesCount => 4;

        public bool ShowCanceledTab { get; set; }

        /// <summary>
        /// With BehaviorResumeOnlyCurrentFragment, only the visible page's fragment is moved to the
        /// resumed state.
        /// </summary>
        public MyTripsPagerAdapter(FragmentManager fm) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
        }

        /// <summary>
        /// For example, with ShowCanceledTab false the count is 4 - 1 = 3, so only positions 0 to 2
        /// are shown and case 3 is not reached.
        /// </summary>
        public override int Count => _pagesCount - (ShowCanceledTab ? 0 : 1);

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return MyTripsUpcomingTripsFragment.NewInstance();
                case 1:
                    return MyTripsSharedTripsFragment.NewInstance();
                case 2:
                    return MyTripsPastTripsFragment.NewInstance();
                case 3:
                    return MyTripsCancelledTripsFragment.NewInstance();
                default:
                    return MyTripsUpcomingTripsFragment.NewInstance(); // never
            }
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            switch (position)
            {
                case 0:
                    return new Java.Lang.String(AppStrings.MyTrips_UpcomingTab_Title);
                case 1:
                    return new Java.Lang.String(AppStrings.MyTrips_SharedTab_Title);
                case 2:
                    return new Java.Lang.String(AppStrings.MyTrips_PastTab_Title);
                case 3:
                    return new Java.Lang.String(AppStrings.MyTrips_CancelledTab_Title);
                default:
                    return new Java.Lang.String(AppStrings.MyTrips_UpcomingTab_Title);
            }
        }
    }
}
