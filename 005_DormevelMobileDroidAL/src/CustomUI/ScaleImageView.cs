using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    /// <summary>
    /// Image view that shows its bitmap fitted and centred, and lets the user zoom with two
    /// fingers, pan with one and double-tap to switch between fitted and full zoom. The image is
    /// never panned past its edges.
    /// </summary>
    public class ScaleImageView : ImageView
    {
        /// <summary>
        /// Largest zoom, as a multiple of the fitted scale.
        /// </summary>
        private const float MaxZoom = 3f;

        private readonly Matrix _matrix = new Matrix();
        private readonly float[] _matrixValues = new float[9];

        private GestureDetector _gestureDetector;

        private int _viewWidth;
        private int _viewHeight;
        private int _imageWidth;
        private int _imageHeight;

        private float _minScale;
        private float _scale;

        private bool _isScaling;
        private float _prevDistance;
        private float _prevMoveX;
        private float _prevMoveY;

        public ScaleImageView(Context context) : base(context)
        {
            Initialize();
        }

        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ScaleImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        private void Initialize()
        {
            SetScaleType(ScaleType.Matrix);
            _gestureDetector = new GestureDetector(Context, new ScaleImageViewGestureDetector(this));
        }

        /// <summary>
        /// A new bitmap starts fitted to the view.
        /// </summary>
        public override void SetImageBitmap(Bitmap bm)
        {
            base.SetImageBitmap(bm);

            _imageWidth = bm?.Width ?? 0;
            _imageHeight = bm?.Height ?? 0;
            FitImage();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            _viewWidth = w;
            _viewHeight = h;
            FitImage();
        }

        /// <summary>
        /// Double-tap zoom around the tapped point: from the fitted scale to full zoom, from any
        /// larger scale back to fitted.
        /// </summary>
        public void MaxZoomTo(int x, int y)
        {
            if (_minScale <= 0)
                return;

            var targetScale = _scale > _minScale ? _minScale : _minScale * MaxZoom;
            ZoomTo(targetScale / _scale, x, y);
        }

        /// <summary>
        /// Keeps the image inside the view: a side smaller than the view is centred, a larger one
        /// may not leave an empty margin at either edge.
        /// </summary>
        public void Cutting()
        {
            _matrix.GetValues(_matrixValues);
            var translateX = _matrixValues[Matrix.MtransX];
            var translateY = _matrixValues[Matrix.MtransY];
            var scaledWidth = _imageWidth * _scale;
            var scaledHeight = _imageHeight * _scale;

            var dx = GetEdgeCorrection(translateX, scaledWidth, _viewWidth);
            var dy = GetEdgeCorrection(translateY, scaledHeight, _viewHeight);

            _matrix.PostTranslate(dx, dy);
            ImageMatrix = _matrix;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The detector sees every event for the double tap; pinch and pan are tracked here
            // from the same events, so the down position is always recorded.
            _gestureDetector.OnTouchEvent(e);

            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    _prevMoveX = e.GetX();
                    _prevMoveY = e.GetY();
                    break;

                case MotionEventActions.PointerDown:
                    if (e.PointerCount >= 2)
                    {
                        _isScaling = true;
                        _prevDistance = GetDistance(e);
                    }
                    break;

                case MotionEventActions.Move:
                    if (_isScaling && e.PointerCount >= 2)
                        Pinch(e);
                    else if (!_isScaling)
                        Pan(e);
                    break;

                case MotionEventActions.PointerUp:
                    // The pan continues from the finger that stays down.
                    if (e.PointerCount <= 2)
                    {
                        _isScaling = false;
                        var remaining = e.ActionIndex == 0 ? 1 : 0;
                        _prevMoveX = e.GetX(remaining);
                        _prevMoveY = e.GetY(remaining);
                    }
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    _isScaling = false;
                    break;
            }

            return true;
        }

        private void FitImage()
        {
            if (_viewWidth == 0 || _viewHeight == 0 || _imageWidth == 0 || _imageHeight == 0)
                return;

            _minScale = Math.Min((float)_viewWidth / _imageWidth, (float)_viewHeight / _imageHeight);
            _scale = _minScale;

            _matrix.Reset();
            _matrix.PostScale(_scale, _scale);
            _matrix.PostTranslate((_viewWidth - _imageWidth * _scale) / 2f, (_viewHeight - _imageHeight * _scale) / 2f);
            ImageMatrix = _matrix;
        }

        private void ZoomTo(float factor, float focusX, float focusY)
        {
            _matrix.PostScale(factor, factor, focusX, focusY);
            _scale *= factor;
            ImageMatrix = _matrix;
        }

        /// <summary>
        /// Scales by the change of the distance between the two fingers, around their midpoint,
        /// within the fitted scale and full zoom.
        /// </summary>
        private void Pinch(MotionEvent e)
        {
            var distance = GetDistance(e);
            if (_prevDistance <= 0 || _minScale <= 0)
            {
                _prevDistance = distance;
                return;
            }

            var targetScale = Math.Max(_minScale, Math.Min(_minScale * MaxZoom, _scale * distance / _prevDistance));
            var focusX = (e.GetX(0) + e.GetX(1)) / 2f;
            var focusY = (e.GetY(0) + e.GetY(1)) / 2f;

            ZoomTo(targetScale / _scale, focusX, focusY);
            Cutting();
            _prevDistance = distance;
        }

        private void Pan(MotionEvent e)
        {
            var x = e.GetX();
            var y = e.GetY();

            _matrix.PostTranslate(x - _prevMoveX, y - _prevMoveY);
            Cutting();

            _prevMoveX = x;
            _prevMoveY = y;
        }

        private static float GetDistance(MotionEvent e)
        {
            var dx = e.GetX(0) - e.GetX(1);
            var dy = e.GetY(0) - e.GetY(1);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Shift that brings one side of the image back into the view.
        /// </summary>
        private static float GetEdgeCorrection(float translate, float imageSize, float viewSize)
        {
            if (imageSize <= viewSize)
                return (viewSize - imageSize) / 2f - translate;
            if (translate > 0)
                return -translate;
            if (translate + imageSize < viewSize)
                return viewSize - (translate + imageSize);
            return 0;
        }
    }
}
