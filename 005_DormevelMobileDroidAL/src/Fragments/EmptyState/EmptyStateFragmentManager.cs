/*
 * Adds, updates and removes a single tagged EmptyStateFragment in a given FragmentManager
 * according to a view model's Status. Views meant to sit above the placeholder are remembered.
 * Views given while no fragment exists wait in a queue. Each view handed on is kept in a list, so
 * a freshly created fragment gets them all again after an earlier one was removed.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.AL.Fragments.EmptyState
{
    public class EmptyStateFragmentManager
    {
        private string _emptyStateFragmentTag = "emptyState";
        private Queue<View> _pendingTopViews;
        private List<View> _addedTopViews;
        private FragmentManager _fragmentManager;

        public EmptyStateFragmentManager(FragmentManager fragmentManager) : this()
        {
            _fragmentManager = fragmentManager;
        }

        private EmptyStateFragmentManager()
        {
            _pendingTopViews = new Queue<View>();
            _addedTopViews = new List<View>();
        }

        public void RefreshContent(EmptyStateViewModel viewModel)
        {
            if (viewModel == null)
                return;

            // Nothing is done once the manager has been destroyed.
            if (_fragmentManager.IsDestroyed)
                return;

            // Flushes queued transactions so the tag lookups below see their result, such as a
            // fragment added by an earlier call.
            _fragmentManager.ExecutePendingTransactions();

            if (viewModel.Status == EmptyStateStatus.Hidden)
            {
                var f = _fragmentManager.FindFragmentByTag(_emptyStateFragmentTag);
                if (f != null)
                {
                    var transation = _fragmentManager.BeginTransaction();
                    transation.Remove(f);
                    // CommitAllowingStateLoss lets the removal go ahead even after the host has
                    // saved its state.
                    transation.CommitAllowingStateLoss();
                }
            }
            else
            {
                var f = _fragmentManager.FindFragmentByTag(_emptyStateFragmentTag) as EmptyStateFragment;
                if (f == null)
                {
                    f = EmptyStateFragment.NewInstance();

                    // check if top views are added ever before
                    foreach (var v in _addedTopViews)
                    {
                        // Previously added views go to the new fragment; EmptyStateFragment
                        // detaches each one from its old parent first.
                        f.AddTopView(v);
                    }

                    // check if any top view any pending to add
                    // these need to be added to 'addedtopviews'
                    foreach (var v in _pendingTopViews)
                    {
                        f.AddTopView(v);
                        _addedTopViews.Add(v);
                    }
                    // Cleared after copying so each pending view is handed on only once.
                    _pendingTopViews.Clear();
                }

                if (!f.IsAdded)
                {
                    var transation = _fragmentManager.BeginTransaction();
                    transation.Add(Resource.Id.empty_state_container, f, _emptyStateFragmentTag);
                    transation.CommitAllowingStateLoss();
                }

                // Called right after the commit, usually before the new fragment has a view; the
                // fragment reapplies the model in OnViewCreated.
                f.SetViewModel(viewModel);
            }
        }

        public void AddTopView(View view)
        {
            var emptyFm = _fragmentManager.FindFragmentByTag(_emptyStateFragmentTag) as EmptyStateFragment;
            if (emptyFm == null)
            {
                // Queued until the next RefreshContent call that creates the fragment.
                _pendingTopViews.Enqueue(view);
            }
            else
            {
                emptyFm.AddTopView(view);
                _addedTopViews.Add(view);
            }
        }
    }
}
