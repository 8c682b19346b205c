// Stand-in for ViewPagerIndicator's CirclePageIndicator (DK.Ostebaronen.Droid.ViewPagerIndicator): follows the pages of the ViewPager it is attached to and reports each page selected.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace DK.Ostebaronen.Droid.ViewPagerIndicator
{
	public class CirclePageIndicator : View
	{
		ViewPager viewPager;

		public CirclePageIndicator(Context context) : base(context)
		{
		}

		public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<PageSelectedEventArgs> PageSelected;

		public Color PageColor { get; set; }
		public Color StrokeColor { get; set; }

		/// <summary>The page the indicator marks.</summary>
		public int CurrentItem { get; private set; }

		/// <summary>Takes over the pager's page-change reports.</summary>
		public void SetViewPager(ViewPager view)
		{
			if (viewPager != null)
				viewPager.PageSelected -= OnPageSelected;
			viewPager = view;
			viewPager.PageSelected += OnPageSelected;
			CurrentItem = view.CurrentItem;
		}

		void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
		{
			CurrentItem = e.Position;
			PageSelected?.Invoke(this, new PageSelectedEventArgs(e.Position));
		}
	}

	public class PageSelectedEventArgs : EventArgs
	{
		public PageSelectedEventArgs(int position)
		{
			Position = position;
		}

		public int Position { get; }
	}
}
