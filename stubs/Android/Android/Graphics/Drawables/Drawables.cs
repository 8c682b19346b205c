// Stand-in of the Android host (drawables: placeholders that keep colours, shapes and resource names) for running the app without a device.
using System;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }
        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Rect Bounds { get; set; } = new Rect();
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int Alpha { get; set; } = 255;
        public virtual int Opacity => -3;
        public ColorFilter ColorFilter { get; private set; }
        public Color? Tint { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public virtual void Draw(Canvas canvas) { }
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(int color, PorterDuff.Mode mode) => SetColorFilter(new Color(color), mode);
        public void ClearColorFilter() => ColorFilter = null;
        public virtual void SetTint(int tintColor) => Tint = new Color(tintColor);
        public virtual void SetTintList(Android.Content.Res.ColorStateList tint) => Tint = tint == null ? (Color?)null : new Color(tint.DefaultColor);
        public virtual void SetTintMode(PorterDuff.Mode tintMode) { }
        public virtual Drawable Mutate() => this;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public void InvalidateSelf() { }
        public bool SetVisible(bool visible, bool restart) { var c = IsVisible != visible; IsVisible = visible; return c; }
    }

    /// <summary>A drawable or mipmap resource (a blank placeholder named after the resource).</summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId, string name) { ResourceId = resourceId; Name = name; }
        public int ResourceId { get; }
        public string Name { get; }
        public override string ToString() => "@drawable/" + Name;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        protected ColorDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Color Color { get; set; }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        protected GradientDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Color Color { get; private set; }
        public int[] Colors { get; private set; }
        public float CornerRadius { get; private set; }
        public ShapeType Shape { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public void SetColor(int argb) => Color = new Color(argb);
        public void SetColor(Color argb) => Color = argb;
        public void SetColor(Android.Content.Res.ColorStateList colorStateList) => Color = new Color(colorStateList?.DefaultColor ?? 0);
        public void SetColors(int[] colors) => Colors = colors;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        /// <summary>
        /// SetCornerRadii, SetSize and SetGradientType keep nothing here, and SetStroke drops the
        /// dash, whereas Android's GradientDrawable stores and draws all of these.
        /// </summary>
        public void SetCornerRadii(float[] radii) { }
        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
        public void SetStroke(int width, int color) => SetStroke(width, new Color(color));
        public void SetStroke(int width, Color color, float dashWidth, float dashGap) => SetStroke(width, color);
        public void SetSize(int width, int height) { }
        public void SetGradientType(int gradient) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }




}
