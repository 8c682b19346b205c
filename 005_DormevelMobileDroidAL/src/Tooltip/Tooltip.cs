/*
 * Shows tooltip content in a PopupWindow placed next to an anchor view. The constructor rejects
 * null arguments and creates the popup. SetDefaults builds and measures the content view to get
 * its natural size, then configures the popup. Show uses that measured size, the screen size and
 * the anchor's on-screen rectangle to pick an absolute position. It shows the popup there and, if
 * a timeout is set, schedules it to be dismissed.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Droid.AL.Tooltip.Content;

namespace Dormevel.Mobile.Droid.AL.Tooltip
{
    public class Tooltip
    {
        private readonly View _anchor;
        /// <summary>
        /// Gap kept between the tooltip and both the anchor and the screen edges, in raw pixels.
        /// </summary>
        private readonly int _tooltipMargin = 16;

        private readonly BaseTooltipContent _contentView;
        private readonly Context _context;

        private readonly PopupWindow _popup;

        /// <summary>
        /// Zero means the tooltip is not dismissed automatically; a value set after Show has no
        /// effect on the popup already shown.
        /// </summary>
        private int _timeoutMsec = 0;

        public Tooltip(View anchor, BaseTooltipContent contentView)
        {
            if (anchor == null)
            {
                throw new System.ArgumentException("Non-null argument for anchor required");
            }
            if (contentView == null)
            {
                throw new System.ArgumentException("Non-null argument for contentView required");
            }

            _anchor = anchor;
            _contentView = contentView;
            _context = _anchor.Context;
            _popup = new PopupWindow(_context);
            SetDefaults();
        }

        public void SetTimeout(int timeout)
        {
            _timeoutMsec = timeout;
        }

        public void Show()
        {
            var xyPosition = this.GetXYPosition();
            _popup.ShowAtLocation(_anchor, GravityFlags.NoGravity, xyPosition.Item1, xyPosition.Item2);
            
            if (_timeoutMsec > 0)
            {
                // The continuation runs on a pool thread with no captured context, so dismissal
                // is posted to the anchor's UI thread.
                Task.Delay(_timeoutMsec)
                    .ContinueWith(it => _anchor.Post(() => _popup.Dismiss()));
            }
        }

        private void SetDefaults()
        {
            var toolTipView = _contentView.GetView();
            // Measure(0, 0) passes unspecified measure specs, so MeasuredWidth and MeasuredHeight
            // hold the content's natural size, which GetXYPosition reads.
            toolTipView.Measure(0, 0);

            _popup.Height = ViewGroup.LayoutParams.WrapContent;
            _popup.Width = ViewGroup.LayoutParams.WrapContent;
            _popup.ContentView = toolTipView;
            _popup.OutsideTouchable = true;

            _popup.SetBackgroundDrawable(_context.GetDrawable(Resource.Drawable.shape_rounded_background));
            _popup.AnimationStyle = Resource.Style.PopupAnimationStyle;
            _popup.Elevation = 16f;
        }

        private System.ValueTuple<int, int> GetXYPosition()
        {
            var screenMetrics = GetScreenMetrics();
            var toolTipMetrics = GetTooltipMetrics();
            var anchorRect = GetAnchorRect();

            // The tooltip goes below the anchor when it fits, otherwise above. For example, with
            // anchor bottom 1800, tooltip height 300 and screen height 2000, 1800 + 16 + 300 =
            // 2116 is over 2000, so y becomes anchor top - 16 - 300.
            var yPos = anchorRect.Bottom + _tooltipMargin + toolTipMetrics.Item2 <= screenMetrics.Item2
                           ? anchorRect.Bottom + _tooltipMargin
                           : anchorRect.Top - _tooltipMargin - toolTipMetrics.Item2;

            // The tooltip is centered on the anchor. If its right edge would pass the screen width
            // minus the margin, it is aligned to that edge instead, and x is never less than the
            // margin. For example, with screen 1080, width 400 and anchor center 1000, xEnd = 1200
            // > 1064, so x = 1080 - 400 - 16 = 664.
            var xStart = anchorRect.CenterX() - (toolTipMetrics.Item1 / 2);
            var xEnd = xStart + toolTipMetrics.Item1;

            var fitsOnLeft = xEnd <= screenMetrics.Item1 - _tooltipMargin;
            var xPos = System.Math.Max(_tooltipMargin, fitsOnLeft ? xStart : screenMetrics.Item1 - toolTipMetrics.Item1 - _tooltipMargin);

            return (xPos, yPos);
        }

        private System.ValueTuple<int, int> GetTooltipMetrics()
        {
            var view = _popup.ContentView;
            return (view.MeasuredWidth, view.MeasuredHeight);
        }

        private System.ValueTuple<int, int> GetScreenMetrics()
        {
            // On API 30 and above the size comes from the current window metrics, and on older
            // versions from the default display. Both paths need the anchor's context to be an
            // Activity.
            if ((int)Build.VERSION.SdkInt >= 30)
            {
                var bounds = (_context as Activity).WindowManager.CurrentWindowMetrics.Bounds;
                return (bounds.Width(), bounds.Height());
            }
            else
            {
                DisplayMetrics displayMetrics = new DisplayMetrics();
                (_context as Activity).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                return (displayMetrics.WidthPixels, displayMetrics.HeightPixels);
            }
        }

        private Rect GetAnchorRect()
        {
            int[] location = new int[2];
            _anchor.GetLocationOnScreen(location);
            // Builds the anchor's rectangle in screen coordinates, matching the absolute
            // coordinates passed to ShowAtLocation.
            return new Rect(location[0], location[1], location[0] + _anchor.Width, location[1] + _anchor.Height);
        }
    }
}
