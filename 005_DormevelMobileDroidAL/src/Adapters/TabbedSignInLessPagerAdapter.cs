/*
 * Feeds a tabbed pager whose tab count and titles come from the view model's Titles array. Every
 * page is an empty Fragment, so only the tab strip carries content.
 */
using System;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class TabbedSignInLessPagerAdapter : FragmentPagerAdapter
    {
        private TabbedSignInLessPromptViewModel _viewModel;

        /// <summary>
        /// Read on every call, so the count follows the current length of Titles.
        /// </summary>
        public override int Count => _viewModel.Titles.Length;

        public TabbedSignInLessPagerAdapter(FragmentManager fm, TabbedSignInLessPromptViewModel viewModel) : base (fm, BehaviorResumeOnlyCurrentFragment)
        {
            _viewModel = viewModel;
        }

        public override Fragment GetItem(int position)
        {
            return new Fragment();
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // A position beyond the titles gets an empty title instead of an index exception.
            if (position < _viewModel.Titles.Length)
                return new Java.Lang.String(_viewModel.Titles[position]);

            return new Java.Lang.String();
        }
    }
}
