/*
 * Window-insets listener that moves one view clear of the system bars. It captures the view's
 * padding and margins once, at construction. On each insets dispatch, it sets each of the top and
 * bottom edges to its captured value plus the system window inset for that edge, but only where
 * the edge targets padding or margin. Because every pass starts from the captured values, repeated
 * dispatches do not stack.
 */
using System;
using Android.Graphics;
using Android.Views;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers
{
	public sealed class InsetApplier : Java.Lang.Object, View.IOnApplyWindowInsetsListener
	{
		readonly ViewPadding _initialPadding;
		readonly ViewMargin _initialMargin;
		readonly OffsetType _topOffset;
		readonly OffsetType _bottomOffset;

		public InsetApplier([NotNull] View view, OffsetType topTarget, OffsetType bottomTarget)
		{
			if (view == null) throw new ArgumentNullException(nameof(view));
			_initialPadding = new ViewPadding(view);
			_initialMargin = new ViewMargin(view);
			_topOffset = topTarget;
			_bottomOffset = bottomTarget;
		}

		public WindowInsets? OnApplyWindowInsets(View? v, WindowInsets? insets)
		{
			ApplyPadding(v, insets);
			ApplyMargin(v, insets);

			return insets;
		}

		void ApplyPadding(View? v, WindowInsets? insets)
		{
			// Left and right padding are restored from the captured values; only top and bottom
			// can change.
			v.SetPadding(_initialPadding.Left, GetTopPadding(insets),
				_initialPadding.Right, GetBottomPadding(insets));
		}

		void ApplyMargin(View? v, WindowInsets? insets)
		{
			// Views whose layout params are not margin params get only the padding adjustment.
			if (!(v.LayoutParameters is ViewGroup.MarginLayoutParams lp)) return;

			lp.TopMargin = GetTopMargin(insets);
			lp.BottomMargin = GetBottomMargin(insets);
			// Assigning the params back makes the view pick up the new margins.
			v.LayoutParameters = lp;
		}

		int GetTopPadding(WindowInsets? insets)
		{
			return GetEdge(_initialPadding.Top, _topOffset,
				OffsetType.Padding, insets, InsetApplierHelper.GetSystemWindowInsetTop);
		}

		int GetBottomPadding(WindowInsets? insets)
		{
			return GetEdge(_initialPadding.Bottom, _bottomOffset,
				OffsetType.Padding, insets, InsetApplierHelper.GetSystemWindowInsetBottom);
		}

		int GetTopMargin(WindowInsets? insets)
		{
			return GetEdge(_initialMargin.Top, _topOffset,
				OffsetType.Margin, insets, InsetApplierHelper.GetSystemWindowInsetTop);
		}

		int GetBottomMargin(WindowInsets? insets)
		{
			return GetEdge(_initialMargin.Bottom, _bottomOffset,
				OffsetType.Margin, insets, InsetApplierHelper.GetSystemWindowInsetBottom);
		}

		static int GetEdge(int edge, OffsetType target, OffsetType applyTarget,
			WindowInsets? insets, Func<WindowInsets?, int> getInset)
		{
			// For example, with a captured top margin of 8, a Margin target and a top inset of 24,
			// the margin becomes 32, while the top padding stays at its captured value.
			if (target == applyTarget) return edge + getInset(insets);
			return edge;
		}

		abstract class ViewEdges
		{
			public int Top { get; protected set; }
			public int Bottom { get; protected set; }
		}

		sealed class ViewPadding : ViewEdges
		{
			public int Left { get; }
			public int Right { get; }

			public ViewPadding(View view)
			{
				Top = view.PaddingTop;
				Left = view.PaddingLeft;
				Right = view.PaddingRight;
				Bottom = view.PaddingBottom;
			}
		}

		sealed class ViewMargin : ViewEdges
		{
			public ViewMargin(View view)
			{
				// Without margin params, Top and Bottom stay 0, and ApplyMargin also skips such
				// views.
				if (!(view.LayoutParameters is ViewGroup.MarginLayoutParams lp)) return;

				Top = lp.TopMargin;
				Bottom = lp.BottomMargin;
			}
		}

		public enum OffsetType
		{
			/// <summary>
			/// None leaves that edge at its captured padding and margin.
			/// </summary>
			None,
			Margin,
			Padding
		}
	}
}
