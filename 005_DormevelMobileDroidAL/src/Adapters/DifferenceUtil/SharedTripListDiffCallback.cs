using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;

namespace Dormevel.Mobile.Droid.AL.Adapters.DifferenceUtil
{
    /// <summary>
    /// Compares two shared-trip lists for DiffUtil: a row is identified by its share key, since
    /// one order can be shared more than once. A row is unchanged when its order texts are equal
    /// and its viewed, muted and sharer state are too. A null list counts as empty.
    /// </summary>
    public class SharedTripListDiffCallback : DiffUtil.Callback
    {
        private readonly List<SharedTripListItemViewModel> _oldList;
        private readonly List<SharedTripListItemViewModel> _newList;

        public SharedTripListDiffCallback(List<SharedTripListItemViewModel> oldList, List<SharedTripListItemViewModel> newList)
        {
            _oldList = oldList ?? new List<SharedTripListItemViewModel>();
            _newList = newList ?? new List<SharedTripListItemViewModel>();
        }

        public override int OldListSize => _oldList.Count;

        public override int NewListSize => _newList.Count;

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return string.Equals(_oldList[oldItemPosition].Key, _newList[newItemPosition].Key);
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            var oldItem = _oldList[oldItemPosition];
            var newItem = _newList[newItemPosition];

            return oldItem.Equals(newItem) &&
                   oldItem.IsViewed == newItem.IsViewed &&
                   oldItem.IsMuted == newItem.IsMuted &&
                   string.Equals(oldItem.MakerName, newItem.MakerName);
        }
    }
}
