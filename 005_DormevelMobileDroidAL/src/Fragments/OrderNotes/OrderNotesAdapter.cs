/*
 * A RecyclerView adapter lists order notes. It keeps its own list of OrderNoteViewModel, which
 * SetData replaces as a whole, and binds each item into an OrderNoteViewHolder inflated from
 * order_note_item. A click travels from the holder's item view as a position; the adapter maps
 * that position to a model and passes it to the modelSelected callback. Errors during binding are
 * logged and swallowed, so a failing item leaves its row showing whatever it held before instead
 * of crashing the list.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using AndroidX.Core.Text;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.OrderNotes
{
    public class OrderNotesAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Never null. SetData copies into this list, so later changes to the caller's list have no
        /// effect until SetData is called again.
        /// </summary>
        private List<OrderNoteViewModel> _items;
        private Action<OrderNoteViewModel> _modelSelected;
        private readonly ILogger _logger;

        public override int ItemCount => _items.Count;

        public OrderNotesAdapter(
            Action<OrderNoteViewModel> modelSelected, 
            ILogger logger)
        {
            _items = new List<OrderNoteViewModel>();
            _modelSelected = modelSelected;
            _logger = logger;
        }

        public override void OnBindViewHolder(
            RecyclerView.ViewHolder holder, 
            int position)
        {
            // Any exception while binding, such as Color.ParseColor rejecting a colour string, is
            // logged here and not rethrown.
            try
            {
                if (holder is OrderNoteViewHolder myHolder)
                {
                    // ElementAtOrDefault returns null for a position outside the list, and such a
                    // row is left unbound.
                    var _itemViewModel = _items.ElementAtOrDefault(position);
                    if (_itemViewModel != null)
                        BindOrderNoteViewHolder(myHolder, _itemViewModel);
                }
            }
            catch (Exception e)
            {
                _logger.Error(nameof(OrderNotesAdapter), e.Message, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(
            ViewGroup parent, 
            int viewType)
        {
            View view = LayoutInflater.From(parent.Context)
                               .Inflate(Resource.Layout.order_note_item, parent, false);

            // Each holder reports clicks as positions to OnItemClick, so they are resolved against
            // the adapter's current list.
            var viewHolder = new OrderNoteViewHolder(view, OnItemClick);
            return viewHolder;
        }

        public void SetData(List<OrderNoteViewModel> items)
        {
            // A null argument simply empties the list. NotifyDataSetChanged then makes every
            // visible row rebind.
            _items.Clear();
            if (items != null)
            {
                _items.AddRange(items);
            }

            NotifyDataSetChanged();
        }

        private void BindOrderNoteViewHolder(
            OrderNoteViewHolder viewHolder, 
            OrderNoteViewModel itemViewModel)
        {
            // ItemBackgroundColor must be a string that Color.ParseColor accepts, for example
            // "#RRGGBB".
            viewHolder.RootContainer.SetBackgroundColor(Color.ParseColor(itemViewModel.ItemBackgroundColor));

            // Exactly one of the two avatars is shown: the image when ShowDormevelAvatar is set,
            // the text avatar otherwise.
            viewHolder.AgentAvatar.Visibility = itemViewModel.ShowDormevelAvatar.GetVisibilityOrGone();
            viewHolder.TxtUserAvatar.Visibility = (!itemViewModel.ShowDormevelAvatar).GetVisibilityOrGone();
            viewHolder.TxtUserAvatar.Text = itemViewModel.AvatarText;
            viewHolder.TxtSender.Text = itemViewModel.Title;
            viewHolder.TxtDate.Text = itemViewModel.Date;

            viewHolder.AttachmentIcon.Visibility = itemViewModel.HasAttachments.GetVisibilityOrGone();

            // When decoding is needed, the text is parsed as HTML in legacy mode, so "<b>Hi</b>"
            // shows a bold "Hi". Otherwise it is shown as is, with the tags visible.
            if (itemViewModel.NeedDecoding)
            {
                viewHolder.TxtContent.TextFormatted = HtmlCompat.FromHtml(itemViewModel.Text, HtmlCompat.FromHtmlModeLegacy);
            }
            else
            {
                viewHolder.TxtContent.Text = itemViewModel.Text;
            }
        }

        private void OnItemClick(int position)
        {
            // A position outside the list, including -1, gives null, and that null is passed on to
            // the callback.
            _modelSelected?.Invoke(GetItemByPosition(position));
        }

        private OrderNoteViewModel GetItemByPosition(int position)
        {
            return _items.ElementAtOrDefault(position);
        }
    }

    /// <summary>
    /// Child views are looked up once per inflated item and reused on every bind.
    /// </summary>
    public class OrderNoteViewHolder : RecyclerView.ViewHolder
    {
        public TextView TxtSender { get; set; }
        public TextView TxtDate { get; set; }
        public TextView TxtUserAvatar { get; set; }
        public ImageView AgentAvatar { get; set; }
        public AndroidX.ConstraintLayout.Widget.ConstraintLayout RootContainer { get; set; }
        public TextView TxtContent { get; set; }
        public ImageView AttachmentIcon { get; set; }
        public Action<int> OnClick { get; set; }

        public OrderNoteViewHolder(View itemView, Action<int> onClickAction) : base(itemView)
        {
            TxtSender = itemView.FindViewById<TextView>(Resource.Id.txtSender);
            TxtDate = itemView.FindViewById<TextView>(Resource.Id.txtDate);
            RootContainer = itemView.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.rootContainer);
            TxtContent = itemView.FindViewById<TextView>(Resource.Id.txtContent);
            AttachmentIcon = itemView.FindViewById<ImageView>(Resource.Id.attachmentIcon);
            TxtUserAvatar = itemView.FindViewById<TextView>(Resource.Id.txtUserAvatar);
            AgentAvatar = itemView.FindViewById<ImageView>(Resource.Id.icAgentAvatar);

            OnClick = onClickAction;
            itemView.Click += ItemView_Click;
        }

        private void ItemView_Click(object sender, EventArgs e)
        {
            // LayoutPosition can be -1 when the item has no position in the current layout.
            // GetItemByPosition turns that into null.
            OnClick?.Invoke(LayoutPosition);
        }
    }
}
