/*
 * Wraps one content fragment in a frame so a pager page can swap or stack its content through the
 * child fragment manager. NestedFragment tracks the current content. NewInstance sets it before
 * the view exists, the first view creation commits it, and on restore it is reconciled with what
 * the child manager brought back. Back presses reach the child back stack through
 * BackStackFragment, and page start and stop calls go to the content when it implements the page
 * lifecycle.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public class HostFragment : BackStackFragment, IPageFragmentLiFecycle
    {
        public Fragment NestedFragment { get; private set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.FragmentHost, container, false);

            // On restore the child manager has usually brought back the content; it is reused when
            // NestedFragment is unset or its type matches, otherwise NestedFragment is put back.
            if (savedInstanceState == null) ReplaceFragment(NestedFragment, false, false);
            else
            {
                var existingFragInChildManager = ChildFragmentManager.FindFragmentById(Resource.Id.frame_content_holder);
                var flag = NestedFragment == null || existingFragInChildManager.GetType() == NestedFragment.GetType();
                if (flag)
                    NestedFragment = ChildFragmentManager.FindFragmentById(Resource.Id.frame_content_holder);
                else
                    ReplaceFragment(NestedFragment, false, false);
            }

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public void ReplaceFragment(Fragment fragment, bool addToBackstack, bool useAnimation)
        {
            // A null fragment commits nothing and leaves NestedFragment unchanged, which is also
            // what first view creation does when NestedFragment was never set.
            if (fragment == null) return;

            // The type name labels the back-stack entry.
            var name = fragment.GetType().Name;
            if (addToBackstack)
            {
                var t = ChildFragmentManager.BeginTransaction();
                if (useAnimation)
                    t.SetCustomAnimations(Resource.Animation.slide_in_up, Resource.Animation.slide_out_up, Resource.Animation.slide_in_down, Resource.Animation.slide_out_down);
                t.Replace(Resource.Id.frame_content_holder, fragment);
                t.AddToBackStack(name);
                t.Commit();
            }
            else
            {
                // Without a back-stack entry the old content is replaced and cannot be popped back
                // to.
                ChildFragmentManager.BeginTransaction().Replace(Resource.Id.frame_content_holder, fragment).Commit();
            }

            // Set at once even though Commit runs later, so NestedFragment can name a fragment
            // whose transaction has not executed yet.
            NestedFragment = fragment;
        }


        public static HostFragment NewInstance(Fragment fragment)
        {
            var frag = new HostFragment();
            frag.NestedFragment = fragment;
            return frag;
        }


        public void OnStopPageFragment()
        {
            var pLifeCycleFrag = NestedFragment as IPageFragmentLiFecycle;
            pLifeCycleFrag?.OnStopPageFragment();

        }

        public void OnStartPageFragment()
        {
            var pLifeCycleFrag = NestedFragment as IPageFragmentLiFecycle;
            pLifeCycleFrag?.OnStartPageFragment();
        }


        public void ClearFragmentStack()
        {
            // Requests one pop per counted entry; PopBackStack is asynchronous, so the count read
            // in the condition does not drop while the loop runs.
            for (var i = 0; i < ChildFragmentManager.BackStackEntryCount; i++)
            {
                ChildFragmentManager.PopBackStack();
            }
        }
    }
}
