/*
 * Builds one FlightFragment page for each flight sector of a details view model and titles each
 * tab with the sector's short route. The count starts at zero, so no pages exist until
 * UpdateContent runs. Each fragment receives only its index and the trips-screen flag.
 */
using System.Linq;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Fragments;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    internal class FlightPagerAdapter : FragmentPagerAdapter
    {
        private bool _fromTripsScreen;
        private int _pageCount;

        private string[] _tabTitles;

        public FlightPagerAdapter(FragmentManager fm) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
            _tabTitles = System.Array.Empty<string>();
        }

        public void UpdateContent(FlightDetailsScreenViewModel viewModel, bool fromTripsScreen)
        {
            // A null sector array gives zero pages instead of failing.
            var sectors = viewModel.SectorsBest ?? System.Array.Empty<Core.AL.ViewModels.Entities.Order.OrderAirItinerarySectorViewModel>();
            
            _pageCount = sectors.Length;
            // A null sector yields a null title, which GetPageTitleFormatted turns into an empty
            // string.
            _tabTitles = sectors.Select(x => x?.RouteTitleShort).ToArray();
            _fromTripsScreen = fromTripsScreen;
            // Count has changed, so the pager must rebuild its pages.
            NotifyDataSetChanged();
        }

        public override int Count => _pageCount;
        public override Fragment GetItem(int position)
        {
            var frag = FlightFragment.NewInstance(position, _fromTripsScreen);
            return frag;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // A position outside the title array also gives an empty title.
            var name = _tabTitles.ElementAtOrDefault(position) ?? string.Empty;
            return new Java.Lang.String(name);
        }
    }
}
