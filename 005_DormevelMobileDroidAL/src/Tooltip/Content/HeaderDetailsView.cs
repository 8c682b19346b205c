/*
 * Tooltip content that shows a title and a description from a TextLinesToolTipViewModel, using the
 * d_item_tooltip_details layout.
 */
using Android.Content;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;

namespace Dormevel.Mobile.Droid.AL.Tooltip.Content
{
    public class HeaderDetailsView : BaseTooltipContent
    {
        private readonly TextLinesToolTipViewModel _data;
        
        private TextView _headerText;
        private TextView _contentText;

        public HeaderDetailsView(Context context, TextLinesToolTipViewModel data) : base(context, Resource.Layout.d_item_tooltip_details)
        {
            // The base constructor has already inflated the layout at this point; the data is read
            // only later, in BindData.
            _data = data;
        }

        /// <summary>
        /// The base class GetView calls this before BindData, so the two TextView fields are set
        /// when binding runs.
        /// </summary>
        protected override void InitViewItems()
        {
            _headerText = _contentView.FindViewById<TextView>(Resource.Id.headerText);
            _contentText = _contentView.FindViewById<TextView>(Resource.Id.contentText);
        }

        protected override void BindData()
        {
            _headerText.Text = _data.TitleText;
            _contentText.Text = _data.DescriptionDetails;
        }
    }
}
