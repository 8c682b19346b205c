using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    /// <summary>
    /// Calls OnLoadMore once the last visible item comes within _visibleThreshold of the end, and
    /// waits for the count to grow before it fires again.
    /// </summary>
    public abstract class EndlessRecyclerViewScrollListener : RecyclerView.OnScrollListener
    {
        private RecyclerView.LayoutManager _layoutManager;
        // The minimum amount of items to have below your current scroll position
        // before loading more.
        private int _visibleThreshold = 5;
        // The current offset index of data you have loaded
        private int _currentPage = 0;
        // The total number of items in the dataset after the last load
        private int _previousTotalItemCount = 0;
        // True if we are still waiting for the last set of data to load.
        private bool _loading = true;
        // Sets the starting page index
        private int _startingPageIndex = 0;

        public EndlessRecyclerViewScrollListener(LinearLayoutManager layoutManager)
        {
            _layoutManager = layoutManager;
        }

        public EndlessRecyclerViewScrollListener(GridLayoutManager layoutManager)
        {
            _layoutManager = layoutManager;
            // Threshold counts items, so it is scaled by columns: 5 rows of 3 spans gives 15.
            _visibleThreshold *= layoutManager.SpanCount;
        }

        public EndlessRecyclerViewScrollListener(StaggeredGridLayoutManager layoutManager)
        {
            _layoutManager = layoutManager;
            _visibleThreshold *= layoutManager.SpanCount;
        }

        /// <summary>
        /// Largest position over all spans; returns 0 for an empty array.
        /// </summary>
        public int GetLastVisibleItem(int[] lastVisibleItemPositions)
        {
            int maxSize = 0;
            for (int i = 0; i < lastVisibleItemPositions.Length; i++)
            {
                if (i == 0)
                {
                    maxSize = lastVisibleItemPositions[i];
                }
                else if (lastVisibleItemPositions[i] > maxSize)
                {
                    maxSize = lastVisibleItemPositions[i];
                }
            }
            return maxSize;
        }


        // This happens many times a second during a scroll, so be wary of the code you place here.
        // We are given a few useful parameters to help us work out if we need to load some more data,
        // but first we check if we are waiting for the previous load to finish.
        public override void OnScrolled(RecyclerView view, int dx, int dy)
        {

            int lastVisibleItemPosition = 0;
            int totalItemCount = _layoutManager.ItemCount;

            // StaggeredGrid is checked first, then Grid before Linear, because GridLayoutManager
            // is a LinearLayoutManager.
            if (_layoutManager is StaggeredGridLayoutManager)
            {
                int[] lastVisibleItemPositions = (_layoutManager as StaggeredGridLayoutManager).FindLastVisibleItemPositions(null);
                lastVisibleItemPosition = GetLastVisibleItem(lastVisibleItemPositions);
            }
            else if (_layoutManager is GridLayoutManager)
            {
                lastVisibleItemPosition = (_layoutManager as GridLayoutManager).FindLastVisibleItemPosition();
            }
            else if (_layoutManager is LinearLayoutManager)
            {
                lastVisibleItemPosition = (_layoutManager as LinearLayoutManager).FindLastVisibleItemPosition();
            }


            // If the total item count is zero and the previous isn't, assume the
            // list is invalidated and should be reset back to initial state
            if (totalItemCount < _previousTotalItemCount)
            {
                _currentPage = _startingPageIndex;
                _previousTotalItemCount = totalItemCount;
                if (totalItemCount == 0)
                {
                    _loading = true;
                }
            }
            // If it’s still loading, we check to see if the dataset count has
            // changed, if so we conclude it has finished loading and update the current page
            // number and total item count.
            if (_loading && totalItemCount > _previousTotalItemCount)
            {
                _loading = false;
                _previousTotalItemCount = totalItemCount;
            }

            // If it isn’t currently loading, we check to see if we have breached
            // the visibleThreshold and need to reload more data.
            // If we do need to reload some more data, we execute onLoadMore to fetch the data.
            // threshold should reflect how many total columns there are too
            if (!_loading && (lastVisibleItemPosition + _visibleThreshold) > totalItemCount)
            {
                _currentPage++;
                OnLoadMore(_currentPage, totalItemCount, view);
                // Stays loading until ItemCount grows, so a load that adds nothing blocks further
                // calls until ResetState or the list shrinks to zero.
                _loading = true;
            }
        }

        // Call this method whenever performing new searches
        public void ResetState()
        {
            _currentPage = this._startingPageIndex;
            _previousTotalItemCount = 0;
            _loading = true;
        }

        // Defines the process for actually loading more data based on page
        public abstract void OnLoadMore(int page, int totalItemsCount, RecyclerView view);
    }
}
