/*
 * Supplies the rows of the highlights dialog list. Each HighlightsInfoBlockViewModel becomes one
 * row_highlights_info item with an optional tinted icon, a colored title, a description and an
 * optional extra image. The adapter copies the rows it is given, so adding or removing items in
 * the caller's list later does not reach it. RecyclerView asks it for holders and bindings by
 * position, and HighlightBlocksViewHolder looks up a row's child views once so rebinding reuses
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    internal class HighlightBlocksAdapter : RecyclerView.Adapter
    {
        private readonly List<HighlightsInfoBlockViewModel> _rows;
    
        public HighlightBlocksAdapter(List<HighlightsInfoBlockViewModel> rows)
        {
            // A null list gives an empty adapter with an ItemCount of 0.
            _rows = new List<HighlightsInfoBlockViewModel>();
            if (null != rows)
                _rows.AddRange(rows);
        }

        public override int ItemCount => _rows.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches item views itself; parent is
            // still passed so the row's layout parameters are resolved against it.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_highlights_info, parent, false);
            return new HighlightBlocksViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // ElementAtOrDefault yields null for a position outside the list, and the check below
            // then leaves that row unbound.
            var item = _rows.ElementAtOrDefault(position);
            var vhHeader = holder as HighlightBlocksViewHolder;

            if (null == item || holder==null) return;

            vhHeader.ImgHeaderIcon.Visibility = item.TitleIconVisiblity.GetVisibilityOrGone();
            // The drawable is resolved only when the icon is shown: its id is looked up from
            // TitleIconName and it is tinted with the same TitleForeColor as the title.
            if(item.TitleIconVisiblity)
            {
                var context = holder.ItemView.Context;
                var drawable = ContextCompat.GetDrawable(context, context.GetResourceIdByName(item.TitleIconName, ResourceType.Drawable));
                drawable.SetColorFilterCompatIn(Color.ParseColor(item.TitleForeColor));
                vhHeader.ImgHeaderIcon.SetImageDrawable(drawable);
            }
            
            vhHeader.TxtHeaderTitle.Text = item.TitleText;
            vhHeader.TxtHeaderTitle.SetTextColor(Color.ParseColor(item.TitleForeColor));

            vhHeader.TxtBodyDescription.Text = item.DescriptionText;
            // Only the visibility of the extra image is set here; its content comes from the row
            // layout.
            vhHeader.ImgContentExtra.Visibility = item.IsDescriptionImage.GetVisibilityOrGone();
        }
    }

    internal class HighlightBlocksViewHolder : RecyclerView.ViewHolder
    {
        public ImageView ImgHeaderIcon;
        public TextView TxtHeaderTitle;
        public ImageView ImgContentExtra;
        public TextView TxtBodyDescription;

        /// <summary>
        /// Child views are found once per holder, so OnBindViewHolder does not search the view tree
        /// again.
        /// </summary>
        public HighlightBlocksViewHolder(View itemView) : base(itemView)
        {
            ImgHeaderIcon = itemView.FindViewById<ImageView>(Resource.Id.imgHeaderIcon);
            TxtHeaderTitle = itemView.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            ImgContentExtra = itemView.FindViewById<ImageView>(Resource.Id.imgContentExtra);
            TxtBodyDescription = itemView.FindViewById<TextView>(Resource.Id.txtBodyDescription);
        }
    }
}
