/*
 * Supplies the two pages of the favorites pager, favorites at position 0 and my searches at
 * position 1, together with their tab titles; any other position falls back to the favorites page
 * and title. Fragments are cached per position until DestroyItem drops them, so GetItem returns
 * the same instance while that page lives.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Fragments.MySearches;
using Java.Lang;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites
{
    public class FavoritesPagerAdapter : FragmentPagerAdapter
    {
        private readonly Dictionary<int, Fragment> _fragmentsCash;

        public override int Count => 2;

        /// <summary>
        /// BehaviorResumeOnlyCurrentFragment lets only the page being shown reach the resumed
        /// state.
        /// </summary>
        public FavoritesPagerAdapter(FragmentManager fm) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
            _fragmentsCash = new Dictionary<int, Fragment>();
        }

        public override Fragment GetItem(int position)
        {
            if (_fragmentsCash.TryGetValue(position, out var fragment))
                return fragment;

            fragment = position switch
            {
                0 => FavoritesScreenFragment.NewInstance(),
                1 => MySearchesFragment.NewInstance(),
                _ => FavoritesScreenFragment.NewInstance(),
            };

            // Add cannot meet a duplicate key here because a cached position has already returned
            // above.
            _fragmentsCash.Add(position, fragment);

            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            base.DestroyItem(container, position, @object);
            _fragmentsCash.Remove(position);
        }

        public override ICharSequence GetPageTitleFormatted(int position) => position switch
        {
            0 => new Java.Lang.String(AppStrings.Favorites_ScreenTitle),
            1 => new Java.Lang.String(AppStrings.MySearches_ScreenTitle),
            _ => new Java.Lang.String(AppStrings.Favorites_ScreenTitle),
        };
    }
}
