/*
 * Feeds the onboarding pages to a `ViewPager`, one `OnboardingTutorialPageFragment` per page
 * model, and hands every page the same Next action. `BehaviorResumeOnlyCurrentFragment` keeps only
 * the visible page resumed. `Count` is 0 when no page array was given.
 */
using System;
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding.Pages;

namespace Dormevel.Mobile.Droid.AL.Fragments.OnboardingTutorial
{
   public class OnboardingTutorialAdapter : FragmentPagerAdapter
   {
      private readonly ImageTutorialViewModel[] _pages;
      private readonly Action _nextPageAction;

      public OnboardingTutorialAdapter(ImageTutorialViewModel[] pages, Action nextPageAction, FragmentManager fm)
         : base(fm, BehaviorResumeOnlyCurrentFragment)
      {
         _pages = pages;
         _nextPageAction = nextPageAction;
      }

      public override int Count => _pages?.Length ?? 0;

      public override Fragment GetItem(int position)
      {
         // An index outside the page array yields an empty `Fragment` instead of throwing.
         if (position >= _pages.Length || position < 0)
            return new Fragment();

         return OnboardingTutorialPageFragment.NewInstance(_pages[position], _nextPageAction);
      }

      /// <summary>
      /// A page restored with its activity is reused without GetItem, so it gets its model and
      /// Next action here.
      /// </summary>
      public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
      {
         // The base call returns a fragment already held by the `FragmentManager` when one exists,
         // and calls `GetItem` only otherwise.
         var fragment = base.InstantiateItem(container, position);
         (fragment as OnboardingTutorialPageFragment)?.SetPage(_pages[position], _nextPageAction);
         return fragment;
      }
   }
}
