using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;

namespace Dormevel.Mobile.Droid.AL.Adapters.DifferenceUtil
{
    /// <summary>
    /// Compares two trip lists for DiffUtil: the same order id is the same row, and a row is
    /// unchanged when its shown texts are equal (OrderListItemViewModel.Equals). A null list counts
    /// as empty.
    /// </summary>
    public class OrderListDiffCallback : DiffUtil.Callback
    {
        private readonly List<OrderListItemViewModel> _oldList;
        private readonly List<OrderListItemViewModel> _newList;

        public OrderListDiffCallback(List<OrderListItemViewModel> oldList, List<OrderListItemViewModel> newList)
        {
            _oldList = oldList ?? new List<OrderListItemViewModel>();
            _newList = newList ?? new List<OrderListItemViewModel>();
        }

        public override int OldListSize => _oldList.Count;

        public override int NewListSize => _newList.Count;

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return string.Equals(_oldList[oldItemPosition].Id, _newList[newItemPosition].Id);
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            return _oldList[oldItemPosition].Equals(_newList[newItemPosition]);
        }
    }
}
