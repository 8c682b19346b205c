// Stand-in for Drawabletoolbox (Top.Defaults.Drawabletoolbox.DrawableBuilder): builds a rectangle GradientDrawable with the corner radius, fill and border asked for.
using Android.Graphics.Drawables;

namespace Top.Defaults.Drawabletoolbox
{
	public class DrawableBuilder
	{
		bool rounded;
		int cornerRadius;
		int solidColor;
		int strokeColor;
		int strokeWidth;

		public DrawableBuilder Rounded()
		{
			rounded = true;
			return this;
		}

		public DrawableBuilder CornerRadius(int radius)
		{
			cornerRadius = radius;
			return this;
		}

		/// <summary>A border one pixel wide.</summary>
		public DrawableBuilder HairlineBordered()
		{
			strokeWidth = 1;
			return this;
		}

		public DrawableBuilder SolidColor(int color)
		{
			solidColor = color;
			return this;
		}

		public DrawableBuilder StrokeColor(int color)
		{
			strokeColor = color;
			return this;
		}

		public DrawableBuilder StrokeWidth(int width)
		{
			strokeWidth = width;
			return this;
		}

		public Drawable Build()
		{
			var drawable = new GradientDrawable();
			drawable.SetShape(ShapeType.Rectangle);
			if (rounded)
				drawable.SetCornerRadius(cornerRadius);
			drawable.SetColor(solidColor);
			if (strokeWidth > 0)
				drawable.SetStroke(strokeWidth, strokeColor);
			return drawable;
		}
	}
}
