/*
 * Drives paging for the feed list. When the base endless-scroll listener calls OnLoadMore, the
 * view model is asked for its next page unless it reports that the last page has been reached.
 */
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Droid.AL.Fragments.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.MyFeed
{
    public class MyFeedEndlessRecyclerViewScrollListener : EndlessRecyclerViewScrollListener
    {
        private FeedViewModel _viewModel;

        public MyFeedEndlessRecyclerViewScrollListener(LinearLayoutManager layoutManager, FeedViewModel viewModel) : base(layoutManager)
        {
            _viewModel = viewModel;
        }

        public override void OnLoadMore(int page, int totalItemsCount, RecyclerView view)
        {
            if (!_viewModel.IsLastPageReached)
                _viewModel.RequestNextPage();
        }
    }
}
