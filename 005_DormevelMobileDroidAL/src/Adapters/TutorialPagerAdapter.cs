/*
 * Provides a state-saving pager with a fixed page count given at construction. Each page is a
 * tutorial fragment built from its index.
 */
using Android.Runtime;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Droid.AL.Fragments;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class TutorialPagerAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// This constructor lets the runtime wrap an existing Java instance. Count keeps its
        /// default of 0 on this path.
        /// </summary>
        public TutorialPagerAdapter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TutorialPagerAdapter(FragmentManager fm, int pagesCount) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
            Count = pagesCount;
        }

        public override int Count { get; }

        public override Fragment GetItem(int position)
        {
            return TutorialDefaultPageFragment.NewInstance(position);
        }
    }
}
