/*
 * Flattens a list of sections, each an optional header model followed by its item models, into the
 * single position range a RecyclerView pages through. Callers fill the adapter with
 * SetSectionHeaders and one of the SetData overloads, then call ApplyNewDataSet, which fixes
 * ItemCount and redraws the list. Every later lookup for view type, binding or click walks the
 * sections from the start to turn a flat position back into either a header or a section and row.
 * Subclasses supply the two view types, which double as layout resource ids, and create and bind
 * the holders.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters
{
    public abstract class BaseFiltersAdapter<TItem, THeaderItem, TItemViewHolder, THeaderViewHolder> : RecyclerView.Adapter
        where TItem: class
        where THeaderItem : class
        where TItemViewHolder : RecyclerView.ViewHolder
        where THeaderViewHolder : RecyclerView.ViewHolder
    {
        readonly ILogger _logger;
        /// <summary>
        /// One inner list per section; the single-list SetData overload makes the whole list one
        /// section.
        /// </summary>
        readonly List<List<TItem>> _models;
        readonly List<THeaderItem> _headerModels;
        /// <summary>
        /// Cached count behind ItemCount; it changes only in ApplyNewDataSet, so setting data alone
        /// leaves the list at its old count.
        /// </summary>
        int _itemCount;

        /// <summary>
        /// Raised with the item model when an item holder reports a click through
        /// OnItemClickWithPosition.
        /// </summary>
        public Action<TItem> OnItemClick;

        public sealed override int ItemCount => _itemCount;

        protected abstract int HeaderViewType { get; }
        protected abstract int ItemViewType { get; }

        protected BaseFiltersAdapter(ILogger logger)
        {
            _logger = logger;
            _models = new List<List<TItem>>();
            _headerModels = new List<THeaderItem>();
        }

        public void SetSectionHeaders(List<THeaderItem> data)
        {
            _headerModels.Clear();
            if (data != null)
                _headerModels.AddRange(data);
        }

        public void SetData(List<TItem> data)
        {
            _models.Clear();
            if (data != null)
                _models.Add(data);
        }

        public void SetData(List<List<TItem>> data)
        {
            _models.Clear();
            if (data != null)
                _models.AddRange(data);
        }

        public void ApplyNewDataSet()
        {
            // Counts every item across all sections plus every header, e.g. headers [H0, H1] and
            // sections [[a, b], [c]] give 3 + 2 = 5 positions.
            _itemCount = _models.SelectMany(x => x).Count() + _headerModels.Count;
            NotifyDataSetChanged();
        }

        public sealed override int GetItemViewType(int position)
        {
            if (TryGetHeaderModel(position, out var headerViewModel))
                return HeaderViewType;
            if (TryGetItemModel(position, out var viewModel))
                return ItemViewType;
            // Zero when the position maps to neither a header nor an item.
            return 0;
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The view type is used directly as the layout resource to inflate, so HeaderViewType
            // and ItemViewType must be layout ids.
            var itemView = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);
            if (viewType == HeaderViewType)
                return CreateHeaderViewHolder(itemView);
            if (viewType == ItemViewType)
                return CreateItemViewHolder(itemView, OnItemClickWithPosition);
            return null;
        }

        public sealed override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions past the cached count are ignored.
            if (position > ItemCount - 1)
                return;
            // Item holders are tested before header holders, so a holder matching both types is
            // bound as an item.
            if (holder is TItemViewHolder itemVH)
            {
                if (TryGetItemModel(position, out var model))
                    BindItem(itemVH, model);
                else
                    _logger.Error(GetType().Name,
                        $"No model for item view holder type {holder.GetType()} at position {position}");
                return;
            }
            if (holder is THeaderViewHolder headerVH)
            {
                if (TryGetHeaderModel(position, out var model))
                    BindHeader(headerVH, model);
                else
                    _logger.Error(GetType().Name,
                        $"No model for header view holder type {holder.GetType()} at position {position}");
                return;
            }

            _logger.Error(GetType().Name,
                $"Unknown view holder type {holder.GetType()} at position {position}");
        }

        /// <summary>
        /// Given to every item holder as its click callback; a position that no longer maps to an
        /// item raises nothing.
        /// </summary>
        void OnItemClickWithPosition(int position)
        {
            if (TryGetItemModel(position, out var model))
                OnItemClick?.Invoke(model);
        }

        bool TryGetHeaderModel(int position, out THeaderItem headerModel)
        {
            headerModel = default;
            if (_headerModels.Count == 0)
                return false;

            // Each section takes one slot for its header, then its items; when the remaining
            // offset is zero at a section's start the position is that header. With the example
            // above, position 3 goes 3 - 1 - 2 = 0 after section 0 and returns H1, while position
            // 1 goes 1 - 1 - 2 = -2 and stops with no header.
            int globalIndex = position;
            int section = 0;
            for (; section < _models.Count; section++)
            {
                if (globalIndex == 0)
                {
                    // A section with no header model at its index does not match, even at offset
                    // zero.
                    headerModel = _headerModels.ElementAtOrDefault(section);
                    if (headerModel != null)
                        return true;
                }
                globalIndex--;
                globalIndex -= _models[section].Count;
                if (globalIndex < 0)
                {
                    break;
                }
            }
            return false;
        }

        bool TryGetItemModel(int position, out TItem itemModel)
        {
            itemModel = default;
            var indexPath = GetModelIndexPath(position);
            if (indexPath == null)
                return false;

            itemModel = _models.ElementAtOrDefault(indexPath.Section)?.ElementAtOrDefault(indexPath.Row);
            return itemModel != null;
        }

        IndexPath GetModelIndexPath(int position)
        {
            // Total ends each pass as the first position after the section, and the in-section
            // index drops by one when that section has a header. With the example above, position
            // 4: section 0 gives 4 - 1 = 3, not below 2; section 1 gives 4 - 3 - 1 = 0, so section
            // 1, row 0 (c). Position 3 gives -1 in section 1 and returns null, being H1.
            int total = 0;
            int indexInSection = 0;
            int s = 0;
            for (; s < _models.Count; s++)
            {
                var section = _models[s];
                indexInSection = position - total;
                total += section.Count;
                if (_headerModels.Count > s)
                {
                    indexInSection--;
                    total++;
                }

                if (indexInSection < section.Count)
                {
                    break;
                }
            }
            if (indexInSection < 0)
                return null;
            // If no section matched, s equals the section count and the later lookup finds no
            // model.
            return new IndexPath(s, indexInSection);
        }

        private class IndexPath
        {
            public IndexPath(int section, int row)
            {
                Section = section;
                Row = row;
            }

            public int Section { get; }

            public int Row { get; }
        }

        //abstract
        protected abstract THeaderViewHolder CreateHeaderViewHolder(View itemView);

        /// <summary>
        /// clickCallback maps a flat position to an item model and raises OnItemClick.
        /// </summary>
        protected abstract TItemViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback);

        protected abstract void BindItem(TItemViewHolder viewHolder, TItem viewModel);

        protected abstract void BindHeader(THeaderViewHolder viewHolder, THeaderItem viewModel);
    }
}
