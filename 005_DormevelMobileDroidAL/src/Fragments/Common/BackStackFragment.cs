/*
 * Gives nested fragments the first chance to handle a back press. The static walk offers the press
 * to each visible BackStackFragment in a manager. Each one recurses into its own child manager
 * before popping that manager's back stack, so the deepest visible level acts first.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Dormevel.Mobile.Droid.AL.Fragments.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public class BackStackFragment : BaseFragment
    {
        public static bool HandleBackPressed(FragmentManager fm)
        {
            var fragments = fm.Fragments;
            if (fragments != null)
            {
                foreach (var frag in fragments)
                {
                    var childFrag = frag as BackStackFragment;
                    if ((childFrag != null) && childFrag.IsVisible)
                        if (childFrag.OnBackPressed())
                            return true;
                }
            }
            return false;

        }
        protected bool OnBackPressed()
        {
            var childFm = ChildFragmentManager;


            if (HandleBackPressed(childFm))
            {
                return true;
            }


            else if (Lifecycle.CurrentState.IsAtLeast(Lifecycle.State.Resumed) && childFm.BackStackEntryCount > 0)
            {
                childFm.PopBackStack();
                return true;
            }

            return false;
        }
    }
}
