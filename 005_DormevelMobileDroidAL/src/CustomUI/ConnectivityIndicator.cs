/*
 * A banner view that inflates its own layout and shows a message on a background colour, both
 * taken from a view model. It also pushes the message down below the system window's top inset.
 * Init records the message's top margin from the layout once, and each OnApplyWindowInsets call
 * adds the current inset to that stored value.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Controls;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.ConnectivityIndicator")]
    public class ConnectivityIndicator : LinearLayout
    {
        /// <summary>
        /// Margin from the inflated layout, kept so that insets are added to the base value and not
        /// to a margin that already includes an inset.
        /// </summary>
        private int _initialMessageTopMargin;
        
        private TextView MessageTextView { get; set; }

        public ConnectivityIndicator(Context context) : base(context)
        {
            Init();
        }

        public ConnectivityIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public ConnectivityIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public override WindowInsets OnApplyWindowInsets(WindowInsets insets)
        {
            if (MessageTextView.LayoutParameters is ViewGroup.MarginLayoutParams messageParams)
            {
                // For example, a base of 8 plus an inset of 24 gives 32, and a second pass with
                // the same inset still gives 32 rather than 56.
                messageParams.TopMargin = _initialMessageTopMargin + InsetApplierHelper.GetSystemWindowInsetTop(insets);

                MessageTextView.LayoutParameters = messageParams;
            }
            return insets;
        }

        public void SetData(ConnectivityIndicatorViewModel viewModel)
        {
            MessageTextView.Text = viewModel.Message;
            // BackgroundColor must be a string that Color.ParseColor accepts, such as "#RRGGBB".
            SetBackgroundColor(Color.ParseColor(viewModel.BackgroundColor));
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.view_connectivity_indicator, this);

            MessageTextView = FindViewById<TextView>(Resource.Id.messageTextView);

            if(MessageTextView.LayoutParameters is MarginLayoutParams messageLayoutParams)
            {
                _initialMessageTopMargin = messageLayoutParams.TopMargin;
            }
        }
    }
}
