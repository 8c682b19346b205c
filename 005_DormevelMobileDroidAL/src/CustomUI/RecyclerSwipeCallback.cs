/*
 * Lets RecyclerView rows be swiped left to reveal action buttons drawn underneath them. For each
 * position, the instantiator decides whether swiping is allowed and supplies the buttons.
 * OnChildDraw builds the buttons on every frame, stores them per position, and scales the row's
 * travel so a full swipe exposes exactly their total width. When a swipe completes, that
 * position's buttons become the live list read by the gesture listener. The RecyclerView touch
 * handler then sends taps on the open row to those buttons, or closes the row on a touch
 * elsewhere. A row is closed by queueing its position and asking the adapter to redraw it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Math = System.Math;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class RecyclerSwipeCallback : ItemTouchHelper.SimpleCallback
    {
        /// <summary>
        /// Position whose buttons are showing. A negative value means no row is open, and the touch
        /// handler then ignores touches.
        /// </summary>
        private int _swipedPos = -1;
        private IRowActionsInstantiator _instantiator;
        private RecyclerView _recyclerView;
        /// <summary>
        /// The one list shared with GestureListener, so it is refilled in place and never replaced.
        /// </summary>
        private List<UnderlayButton> _buttons;
        private float _swipeThreshold = 0.1f;
        private GestureDetector _gestureDetector;
        /// <summary>
        /// Buttons built while drawing, keyed by adapter position, kept until a swipe completes.
        /// </summary>
        private Dictionary<int, List<UnderlayButton>> _buttonsBuffer;
        /// <summary>
        /// Positions waiting for NotifyItemChanged so their rows redraw closed.
        /// </summary>
        private Queue<int> _recoverQueue;

        /// <summary>
        /// A drag direction of 0 disables moving rows. Left is the swipe direction, narrowed per
        /// row in GetSwipeDirs.
        /// </summary>
        public RecyclerSwipeCallback(Context context, RecyclerView recyclerView, IRowActionsInstantiator instantiator)
            : base(0, ItemTouchHelper.Left)
        {
            _recyclerView = recyclerView;
            _instantiator = instantiator;
            _buttons = new List<UnderlayButton>();
            _gestureDetector = new GestureDetector(context, new GestureListener(_buttons));
            // Subscribing to Touch routes the RecyclerView's touches through OnTouchListener,
            // which never marks them handled.
            _recyclerView.Touch += OnTouchListener;
            _buttonsBuffer = new Dictionary<int, List<UnderlayButton>>();
            _recoverQueue = new Queue<int>();
        }

        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Rows the instantiator rejects get no swipe direction and cannot be swiped.
            var swipeDirs = _instantiator.CanShowUnderlayButton(viewHolder.LayoutPosition)
                ? ItemTouchHelper.Left
                : 0;
            return swipeDirs;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var pos = viewHolder.BindingAdapterPosition;

            // A different row was open, so it is queued to be closed.
            if (_swipedPos != pos)
                _recoverQueue.Enqueue(_swipedPos);

            _swipedPos = pos;

            // Clear and AddRange keep the same list object that GestureListener holds.
            _buttons.Clear();

            if (_buttonsBuffer.ContainsKey(_swipedPos))
                _buttons.AddRange(_buttonsBuffer[_swipedPos]);

            // Buffers for other rows are dropped; they are rebuilt the next time a row is drawn
            // mid-swipe.
            _buttonsBuffer.Clear();

            recoverSwipedItem();
        }

        /// <summary>
        /// A row counts as swiped once it is dragged past 10% of its width.
        /// </summary>
        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            return _swipeThreshold;
        }

        /// <summary>
        /// The escape velocity is far below the default, so even a slow fling completes the swipe.
        /// </summary>
        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            return 0.01f * defaultValue;
        }

        /// <summary>
        /// Raises the cap on fling velocity used in the swipe decision.
        /// </summary>
        public override float GetSwipeVelocityThreshold(float defaultValue)
        {
            return 45f * defaultValue;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var pos = viewHolder.BindingAdapterPosition;
            var translationX = dX;
            var itemView = viewHolder.ItemView;

            // The holder is no longer bound to a position. Recording that negative position leaves
            // the touch handler with no open row.
            if (pos < 0)
            {
                _swipedPos = pos;
                return;
            }

            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                if (dX < 0)
                {
                    // Buttons are rebuilt on every swipe frame, and the newest set replaces any
                    // stored for this position.
                    List<UnderlayButton> buffer = new List<UnderlayButton>();
                    _instantiator.InstantiateUnderlayButton(viewHolder, buffer);

                    if (_buttonsBuffer.ContainsKey(pos))
                    {
                        _buttonsBuffer.Remove(pos);
                    }
                    _buttonsBuffer.Add(pos, buffer);

                    // Scales the drag to the buttons. With a row width of 1000, buttons of 200 and
                    // 150, and dX of -1000, the result is -350, so a full swipe exposes exactly
                    // both buttons.
                    translationX = dX * buffer.Sum(x => x.ButtonWidth) / itemView.Width;
                    DrawButtons(c, itemView, buffer, pos, translationX);
                }
            }

            // The base call moves the row by the scaled translation, not the raw dX.
            base.OnChildDraw(c, recyclerView, viewHolder, translationX, dY, actionState, isCurrentlyActive);
        }

        /// <summary>
        /// Lays buttons out right to left from the row's right edge, with the first in the list at
        /// the far right, each as tall as the row.
        /// </summary>
        private void DrawButtons(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {
            float right = itemView.Right;
            foreach (var button in buffer)
            {
                float left = right - button.ButtonWidth;
                button.OnDraw(c, new RectF(left, itemView.Top, right, itemView.Bottom), pos);
                right = left;
            }
        }

        void OnTouchListener(object sender, View.TouchEventArgs e)
        {
            // No open row, so the RecyclerView handles the touch normally.
            if (_swipedPos < 0)
            {
                e.Handled = false;
                return;
            }
            var point = new Point((int)e.Event.RawX, (int)e.Event.RawY);
            var viewHolder = _recyclerView.FindViewHolderForAdapterPosition(_swipedPos);
            // The open position has no view holder right now, so there is nothing to hit-test.
            if (viewHolder == null)
            {
                e.Handled = false;
                return;
            }
            var swipedItem = viewHolder.ItemView;
            var rect = new Rect();
            swipedItem.GetGlobalVisibleRect(rect);

            if (e.Event.Action == MotionEventActions.Down
                || e.Event.Action == MotionEventActions.Up
                || e.Event.Action == MotionEventActions.Move)
            {
                // Only the vertical band is tested. A touch within the open row goes to the
                // gesture detector for button taps; a touch anywhere else closes the row.
                if (rect.Top < point.Y && rect.Bottom > point.Y)
                    _gestureDetector.OnTouchEvent(e.Event);
                else
                {
                    _recoverQueue.Enqueue(_swipedPos);
                    _swipedPos = -1;
                    recoverSwipedItem();
                }
            }

            // Never consumed, so scrolling and the swipe helper still receive every touch.
            e.Handled = false;
        }

        /// <summary>
        /// Drains the queue, asking the adapter to rebind each position so its row is redrawn
        /// unswiped.
        /// </summary>
        private void recoverSwipedItem()
        {
            while (_recoverQueue.Count != 0)
            {
                var pos = 0;
                if (_recoverQueue.TryDequeue(out pos))
                    _recyclerView.GetAdapter().NotifyItemChanged(pos);
            }
        }

        private class GestureListener : GestureDetector.SimpleOnGestureListener
        {
            List<UnderlayButton> _buttons;

            public GestureListener(List<UnderlayButton> buttons)
            {
                _buttons = buttons;
            }

            /// <summary>
            /// Offers the tap to each button in list order and stops at the first whose last drawn
            /// area contains it. The tap is reported as handled either way.
            /// </summary>
            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                foreach (var button in _buttons)
                {
                    if (button.OnClick(e.GetX(), e.GetY()))
                        break;
                }

                return true;
            }
        }
    }

    /// <summary>
    /// One action under a swiped row. It is sized from its text, painted by OnDraw, and hit-tested
    /// by OnClick against the area where it was last drawn.
    /// </summary>
    public class UnderlayButton
    {
        private Java.Lang.String _text;
        private Color _color;
        private int _pos;
        private RectF _clickRegion;
        private Action<int> _clickListener;
        private Paint _paint;

        public int TextHeight { get; }
        public int ButtonWidth { get; }

        public UnderlayButton(Java.Lang.String text, Color color, Action<int> clickListener)
        {
            _text = text;
            _color = color;
            _clickListener = clickListener;
            _paint = new Paint(PaintFlags.AntiAlias);
            _paint.TextAlign = Paint.Align.Left;
            float textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 18, Android.Content.Res.Resources.System.DisplayMetrics);
            _paint.TextSize = textSize;
            // Text width at 18sp plus 50 pixels; for example, 100 px of text gives a 150 px
            // button.
            ButtonWidth = (int)(_paint.MeasureText(_text, 0, _text.Length()) + 50);
            // The font's recommended line spacing at this text size.
            TextHeight = _paint.GetFontMetricsInt(null);
        }

        public bool OnClick(float x, float y)
        {
            // Until the first OnDraw there is no region, so clicks miss.
            if (_clickRegion != null && _clickRegion.Contains(x, y))
            {
                // The listener receives the position stored by the last OnDraw.
                if (_clickListener != null)
                    _clickListener(_pos);

                return true;
            }

            return false;
        }

        public void OnDraw(Canvas c, RectF rect, int pos)
        {
            Paint p = new Paint();
            p.Color = _color;
            c.DrawRect(rect, p);

            p.Color = Color.White;
            p.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 16, Android.Content.Res.Resources.System.DisplayMetrics);

            Rect r = new Rect();
            float cHeight = rect.Height();
            float cWidth = rect.Width();
            p.TextAlign = Paint.Align.Left;
            p.GetTextBounds(_text.ToCharArray(), 0, _text.Length(), r);
            // Centres the text bounds horizontally: width 150 and text 80 wide with left 2 give x
            // = 75 - 40 - 2 = 33.
            float x = (float)cWidth / 2f - r.Width() / 2f - r.Left;
            // Places the baseline so the bounds sit centred vertically: height 120 and text 30
            // tall with bottom 6 give y = 60 + 15 - 6 = 69.
            float y = cHeight / 2f + r.Height() / 2f - r.Bottom;
            c.DrawText((string)_text, rect.Left + x, rect.Top + y, p);

            // Kept for OnClick, in the same RecyclerView coordinates as the gesture listener's
            // taps.
            _clickRegion = rect;
            _pos = pos;
        }
    }
}
