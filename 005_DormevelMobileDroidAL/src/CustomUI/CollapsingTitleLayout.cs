/*
 * Draws a title that slides and shrinks from a large expanded position at the bottom of the layout
 * to the content area of a child Toolbar as SetScrollOffset moves from 0 to 1. AddView finds the
 * Toolbar and a ConstraintLayout child, and places a dummy view inside the Toolbar whose laid-out
 * bounds OnLayout copies into mToolbarContentBounds. Recalculate (CalculateTextBounds then
 * CalculateOffsets) derives the expanded and collapsed sizes and positions, and runs only once the
 * view has a height. During the transition, SetInterpolatedTextSize scales the canvas instead of
 * changing the paint size. Draw clips the layout and resizes the expanded child to the
 * interpolated height before painting the title.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Util;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Android.Text;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using AndroidX.ConstraintLayout.Widget;
using Android.Graphics;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("com.dormevel.CollapsingTitleLayout")]
    public class CollapsingTitleLayout : FrameLayout
    {
        /// <summary>
        /// True only below API 18; then, between the two end sizes, the title is drawn from a
        /// cached bitmap that is scaled instead of from text.
        /// </summary>
        private static bool USE_SCALING_TEXTURE;
        /// <summary>
        /// Being false, the debug rectangle in Draw is skipped and DEBUG_DRAW_PAINT stays null.
        /// </summary>
        private static readonly bool DEBUG_DRAW = false;
        private static readonly Paint DEBUG_DRAW_PAINT;

        private Toolbar mToolbar;
        private View mDummyView;
        /// <summary>
        /// Transition progress as used by Interpolate: 0 gives the expanded values and 1 the
        /// collapsed ones; nothing here limits it to that range.
        /// </summary>
        private float mScrollOffset;

        /// <summary>
        /// Toolbar content area in this layout's coordinates, refreshed on every OnLayout from the
        /// dummy view added to the Toolbar.
        /// </summary>
        private readonly Rect mToolbarContentBounds;
        private readonly float mExpandedHeight;
        private readonly float mCollapsedHeight;
        private readonly float mExpandedMarginLeft;
        private readonly float mExpandedMarginRight;
        private readonly float mExpandedMarginBottom;
        /// <summary>
        /// Upper bound for the expanded size search in CalculateTextBounds; the fitted result is
        /// never allowed below the collapsed size.
        /// </summary>
        private readonly int mRequestedExpandedTitleTextSize;

        private int mExpandedTitleTextSize;
        private int mCollapsedTitleTextSize;
        private float mExpandedTop;
        private float mCollapsedTop;

        private string mTitle;
        /// <summary>
        /// Title after ellipsizing to the current width; null means the next
        /// SetInterpolatedTextSize must measure again at a real text size.
        /// </summary>
        private string mTitleToDraw;

        private bool mUseTexture;
        private Bitmap mExpandedTitleTexture;

        private float mTextLeft;
        private float mTextRight;
        private float mTextTop;
        /// <summary>
        /// Canvas scale applied in Draw while the text size lies between the two end sizes; 1 at
        /// either end.
        /// </summary>
        private float mScale;

        private readonly TextPaint mTextPaint;
        private Paint mTexturePaint;
        private readonly IInterpolator mTextSizeInterpolator;
        private ConstraintLayout _expandedView;

        static CollapsingTitleLayout()
        {
            USE_SCALING_TEXTURE = Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2;

            if (DEBUG_DRAW)
            {
                DEBUG_DRAW_PAINT = new Paint();
                DEBUG_DRAW_PAINT.AntiAlias = true;
                DEBUG_DRAW_PAINT.Color = Color.Magenta;
            }
            else
            {
                DEBUG_DRAW_PAINT = null;
            }
        }

        public CollapsingTitleLayout(
             Context context) : this(context, null)
        {
        }

        public CollapsingTitleLayout(
             Context context,
             IAttributeSet attrs) : this(context, attrs, 0)
        { }

        public CollapsingTitleLayout(
             Context context,
             IAttributeSet attrs,
             int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {

            mTextPaint = new TextPaint();
            mTextPaint.AntiAlias = true;

            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.CollapsingTitleLayout);

            // The shared expandedMargin fills all three margins first; the more specific
            // attributes below then override single sides.
            mExpandedMarginRight = mExpandedMarginLeft = mExpandedMarginBottom =
                    a.GetDimensionPixelSize(
                            Resource.Styleable.CollapsingTitleLayout_expandedMargin,
                            0);

            if (a.HasValue(Resource.Styleable.CollapsingTitleLayout_collapsedHeight))
            {
                mCollapsedHeight = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_collapsedHeight, 0);
            }

            if (a.HasValue(Resource.Styleable.CollapsingTitleLayout_expandedHeight))
            {
                mExpandedHeight = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_expandedHeight, 0);
            }

            // Start and end margins are turned into left and right with the layout direction as
            // known at construction time.
            int ldir = AndroidX.Core.View.ViewCompat.GetLayoutDirection(this);
            bool isRtl = ldir == AndroidX.Core.View.ViewCompat.LayoutDirectionRtl;

            if (a.HasValue(
                    Resource.Styleable.CollapsingTitleLayout_expandedMarginStart))
            {
                int marginStart = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_expandedMarginStart, 0);
                if (isRtl)
                {
                    mExpandedMarginRight = marginStart;
                }
                else
                {
                    mExpandedMarginLeft = marginStart;
                }
            }

            if (a.HasValue(
                    Resource.Styleable.CollapsingTitleLayout_expandedMarginEnd))
            {
                int marginEnd = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_expandedMarginEnd, 0);
                if (isRtl)
                {
                    mExpandedMarginLeft = marginEnd;
                }
                else
                {
                    mExpandedMarginRight = marginEnd;
                }
            }

            if (a.HasValue(
                    Resource.Styleable.CollapsingTitleLayout_expandedMarginBottom))
            {
                mExpandedMarginBottom = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_expandedMarginBottom, 0);
            }

            var expandedAppearance = a.GetResourceId(
                    Resource.Styleable.CollapsingTitleLayout_expandedTextAppearance,
                    Android.Resource.Style.TextAppearance);

            // Sets the colour and collapsed size; Height is still zero during construction, so the
            // Recalculate inside it does nothing yet.
            SetTextAppearance(expandedAppearance);

            if (a.HasValue(
                    Resource.Styleable.CollapsingTitleLayout_collapsedTextAppearance))
            {
                mCollapsedTitleTextSize = a.GetDimensionPixelSize(
                        Resource.Styleable.CollapsingTitleLayout_collapsedTextAppearance, 0);
            }

            // Without expandedTitleTextSize the upper bound equals the collapsed size, so the
            // expanded title is the same size as the collapsed one.
            mRequestedExpandedTitleTextSize = a.GetDimensionPixelSize(
                    Resource.Styleable.CollapsingTitleLayout_expandedTitleTextSize,
                    mCollapsedTitleTextSize);

            var textSizeInterpolatorResId = a.GetResourceId(
                    Resource.Styleable.CollapsingTitleLayout_textSizeInterpolator,
                    Android.Resource.Animation.AccelerateInterpolator);

            // Shapes only the text-size change; position still moves linearly with the raw offset.
            mTextSizeInterpolator = AnimationUtils.LoadInterpolator(context,
                    textSizeInterpolatorResId);

            a.Recycle();


            mToolbarContentBounds = new Rect();

            SetWillNotDraw(false);
        }

        /// <summary>
        /// Reads the colour (white by default) and the collapsed text size from a text appearance
        /// style, then recalculates if the view already has a height.
        /// </summary>
        public void SetTextAppearance(int resId)
        {
            var a = this.Context.ObtainStyledAttributes(resId,
                    Resource.Styleable.CollapsingTextAppearance);
            
            mTextPaint.Color = a.GetColor(Resource.Styleable.CollapsingTextAppearance_collapsingTextColor, (int)Color.White);

            mCollapsedTitleTextSize =
                    a.GetDimensionPixelSize(
                            Resource.Styleable.CollapsingTextAppearance_textSize, 0);

            a.Recycle();

            Recalculate();
        }

        /// <summary>
        /// The Toolbar child gets a match-parent dummy view so its content area can be measured; a
        /// ConstraintLayout child is kept as the part whose height Draw changes.
        /// </summary>
        public override void AddView(View child, int index,
                ViewGroup.LayoutParams @params)
        {

            base.AddView(child, index, @params);

            if (child as Toolbar != null)
            {
                mToolbar = (Toolbar)child;

                mDummyView = new View(this.Context);
                mToolbar.AddView(mDummyView, -1, -1);
            }
            else if (child as ConstraintLayout != null)
            {
                _expandedView = child as ConstraintLayout;
            }
        }

        /// <summary>
        /// Exact float comparison: only a changed offset recomputes positions and schedules a
        /// redraw.
        /// </summary>
        public void SetScrollOffset(float offset)
        {
            if (!offset.Equals(mScrollOffset))
            {
                mScrollOffset = offset;

                CalculateOffsets();
            }
        }

        /// <summary>
        /// Left and right move from the expanded margins to the toolbar content edges, the baseline
        /// moves from mExpandedTop to mCollapsedTop, and the size follows the interpolated
        /// progress; e.g. sizes 40 and 20 at title progress 0.25 give 35.
        /// </summary>
        private void CalculateOffsets()
        {
            float progress = mScrollOffset;
            float titleProgress = mTextSizeInterpolator != null
            ? mTextSizeInterpolator.GetInterpolation(mScrollOffset)
            : progress;

            mTextLeft = Interpolate(mExpandedMarginLeft,
                    mToolbarContentBounds.Left, progress);
            mTextTop = Interpolate(mExpandedTop,
                    mCollapsedTop, progress);
            mTextRight = Interpolate(Width - mExpandedMarginRight,
                    mToolbarContentBounds.Right, progress);

            SetInterpolatedTextSize(
                    Interpolate(mExpandedTitleTextSize, mCollapsedTitleTextSize, titleProgress));

            AndroidX.Core.View.ViewCompat.PostInvalidateOnAnimation(this);
        }

        private void CalculateTextBounds()
        {
            DisplayMetrics metrics = this.Resources.DisplayMetrics;
            // First calculate some values for the collapsed text size
            mTextPaint.TextSize = mCollapsedTitleTextSize;
            // Ascent is negative, so f is the full line height; e.g. ascent -15 and descent 5 give
            // f = 20 and a baseline offset of 20/2 - 5 = 5, so a content centre at 28 puts the
            // baseline at 33 and the glyphs over 18..38.
            var f = mTextPaint.Descent() - mTextPaint.Ascent();
            var baseline = f / 2 - mTextPaint.Descent();
            mCollapsedTop = mToolbarContentBounds.CenterY() + baseline;

            // Now calculate some values which will be used for the expanded state
            mExpandedTitleTextSize = (int)Math.Max(mCollapsedTitleTextSize,
                    GetSingleLineTextSize(mTitle ?? string.Empty, mTextPaint,
                            Width - mExpandedMarginLeft - mExpandedMarginRight,
                            0, mRequestedExpandedTitleTextSize, 0.5f, metrics));

            // The expanded baseline sits mExpandedMarginBottom above the bottom edge.
            mExpandedTop = this.Height - mExpandedMarginBottom;

            // The cached bitmap was drawn at the old expanded size, so it is dropped and rebuilt
            // on demand.
            ClearTexture();
        }

        public override void Draw(Canvas canvas)
        {
            var saveCount = canvas.Save();

            // The clip and the expanded child's height follow the same progress as the title,
            // shrinking from mExpandedHeight to mCollapsedHeight.
            var height = Interpolate(mExpandedHeight, mCollapsedHeight, mScrollOffset);
            canvas.ClipRect(0, 0, canvas.Width, height);

            _expandedView.LayoutParameters.Height = (int)height;
            _expandedView.RequestLayout();

            base.Draw(canvas);

            if (mTitleToDraw != null)
            {
                var x = mTextLeft;
                var y = mTextTop;

                var ascent = mTextPaint.Ascent() * mScale;
                var descent = mTextPaint.Descent() * mScale;

                var textHeight = descent - ascent;

                if (DEBUG_DRAW)
                {
                    canvas.DrawRect(
                        mTextLeft, y - textHeight + descent,
                        mTextRight, y + descent,
                        DEBUG_DRAW_PAINT);
                }

                if (mUseTexture)
                {
                    // A bitmap is placed by its top-left corner, so y moves from the text baseline
                    // to the top of the scaled text line.
                    y = y - textHeight + descent;
                }

                if (!mScale.Equals(1f))
                {
                    // Scales about the text origin so the title shrinks in place rather than
                    // toward the canvas corner.
                    canvas.Scale(mScale, mScale, x, y);
                }

                if (mUseTexture && mExpandedTitleTexture != null)
                {
                    canvas.DrawBitmap(mExpandedTitleTexture, x, y, mTexturePaint);
                }
                else
                {                    
                    canvas.DrawText(mTitleToDraw, x, y, mTextPaint);
                }
            }

            // Drops the clip and scale so they do not leak into later drawing on this canvas.
            canvas.RestoreToCount(saveCount);
        }

        /// <summary>
        /// At either end size, or when nothing has been measured yet, the paint gets the real size
        /// and the title is ellipsized to the current width; between them only mScale changes,
        /// avoiding a re-measure on every scroll step.
        /// </summary>
        private void SetInterpolatedTextSize(float textSize)
        {
            if (mTitle == null)
                return;

            if (IsClose(textSize, mCollapsedTitleTextSize) || IsClose(textSize, mExpandedTitleTextSize) || mTitleToDraw == null)
            {
                // We're at one of the text sizes, so don't need to faking it
                mTextPaint.TextSize = textSize;
                mScale = 1f;

                string title = TextUtils.Ellipsize(mTitle, mTextPaint, mTextRight - mTextLeft, TextUtils.TruncateAt.End);

                if (title != mTitleToDraw)
                {
                    mTitleToDraw = (string)title;
                }
                // The texture is built only at the expanded size, so later frames can scale it
                // down.
                if (USE_SCALING_TEXTURE && IsClose(textSize, mExpandedTitleTextSize))
                {
                    // If we're currently at the expanded text size, make sure the texture is drawn
                    EnsureExpandedTexture();
                }
                mUseTexture = false;
            }
            else
            {
                // Update the newly generated texture (if needed) with the new scale and invalidate
                if (mExpandedTitleTexture != null)
                {
                    // The bitmap holds text at the expanded size, so scale is relative to that;
                    // e.g. expanded 40 and target 30 give 0.75.
                    mScale = textSize / mExpandedTitleTextSize;
                }
                else
                {
                    // Without a bitmap the scale is taken against the size the paint last had,
                    // which is the size mTitleToDraw was laid out at.
                    mScale = textSize / mTextPaint.TextSize;
                }

                mUseTexture = USE_SCALING_TEXTURE;
            }

            AndroidX.Core.View.ViewCompat.PostInvalidateOnAnimation(this);
        }

        /// <summary>
        /// Builds the bitmap once per expanded layout; the width is the space between the expanded
        /// margins and the height one text line, with the baseline at h minus descent so descenders
        /// fit inside.
        /// </summary>
        private void EnsureExpandedTexture()
        {
            if (mExpandedTitleTexture != null)
                return;

            int w = (int)(Width - mExpandedMarginLeft - mExpandedMarginRight);
            int h = (int)(mTextPaint.Descent() - mTextPaint.Ascent());

            mExpandedTitleTexture = Bitmap.CreateBitmap(w, h,
                    Bitmap.Config.Argb8888);

            var c = new Canvas(mExpandedTitleTexture);
            c.DrawText(mTitleToDraw, 0, h - mTextPaint.Descent(), mTextPaint);

            if (mTexturePaint == null)
            {
                mTexturePaint = new Paint();
                mTexturePaint.AntiAlias = true;
                mTexturePaint.FilterBitmap = true;
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            // Copies the dummy view's bounds, which are relative to the Toolbar, as the collapsed
            // target area.
            mToolbarContentBounds.Left = mDummyView.Left;
            mToolbarContentBounds.Top = mDummyView.Top;
            mToolbarContentBounds.Right = mDummyView.Right;
            mToolbarContentBounds.Bottom = mDummyView.Bottom;

            if (changed && mTitle != null)
            {
                Recalculate();
            }
        }

        /// <summary>
        /// A view without height has no expanded position yet, so the work waits for a later
        /// layout.
        /// </summary>
        private void Recalculate()
        {
            if (Height > 0)
            {
                CalculateTextBounds();
                CalculateOffsets();
            }
        }

        public void SetTitle(string title)
        {
            // Checking null first avoids calling Equals on null; a null title always passes and
            // clears the drawn title.
            if (title == null || !title.Equals(mTitle))
            {
                mTitle = title;
                mTitleToDraw = null;
                ClearTexture();

                if (Height > 0)
                {
                    Recalculate();
                }
            }
        }

        /// <summary>
        /// Recycles the bitmap's pixel memory, then disposes the managed wrapper so a fresh texture
        /// is built next time.
        /// </summary>
        private void ClearTexture()
        {
            if (mExpandedTitleTexture != null)
            {
                mExpandedTitleTexture.Recycle();
                mExpandedTitleTexture.Dispose();
                mExpandedTitleTexture = null;
            }
        }

        /// <summary>
        /// Binary search on text size: measure at the midpoint, go to the lower half if too wide
        /// and the upper half if narrower; once the range is under precision it returns low, the
        /// largest size known to fit. E.g. 0..40 tries 20, then 10 or 30.
        /// </summary>
        private static float GetSingleLineTextSize(string text, TextPaint paint,
                float targetWidth, float low, float high,
                float precision, DisplayMetrics metrics)
        {

            float mid = (low + high) / 2.0f;
            // Px makes ApplyDimension return mid unchanged, so metrics do not alter the size.
            paint.TextSize = TypedValue.ApplyDimension(
                    ComplexUnitType.Px, mid, metrics);
            float maxLineWidth = paint.MeasureText(text);

            if (high - low < precision)
            {
                return low;
            }
            else if (maxLineWidth > targetWidth)
            {
                return GetSingleLineTextSize(text, paint,
                        targetWidth, low, mid, precision, metrics);
            }
            else if (maxLineWidth < targetWidth)
            {
                return GetSingleLineTextSize(text, paint,
                        targetWidth, mid, high, precision, metrics);
            }
            else
            {
                return mid;
            }
        }

        /// <summary>
        /// Treats sizes within 0.01 as equal, so float results of Interpolate still match the end
        /// sizes.
        /// </summary>
        private static bool IsClose(float value, float targetValue)
        {
            return Math.Abs(value - targetValue) < 0.01f;
        }

        /// <summary>
        /// Linear interpolation: progress 0 returns startValue, 1 returns endValue, and 0.5 the
        /// midpoint.
        /// </summary>
        private static float Interpolate(float startValue, float endValue, float progress)
        {
            return (float)(startValue + (endValue - startValue) * progress);
        }
    }
}
