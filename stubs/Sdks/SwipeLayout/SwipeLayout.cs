// Stand-in for AndroidSwipeLayout (AndroidSwipeLayout, AndroidSwipeLayout.Adapters): a layout whose surface can be swiped open to show views under it, and a RecyclerView adapter base that keeps track of its rows' swipe layouts.
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace AndroidSwipeLayout
{
	[Register("com.daimajia.swipe.SwipeLayout")]
	public class SwipeLayout : FrameLayout
	{
		readonly Dictionary<DragEdge, View> dragViews = new Dictionary<DragEdge, View>();

		public SwipeLayout(Context context) : base(context)
		{
		}

		public SwipeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public enum ShowMode
		{
			LayDown,
			PullOut
		}

		public enum DragEdge
		{
			Left,
			Top,
			Right,
			Bottom
		}

		public ShowMode CurrentShowMode { get; private set; } = ShowMode.PullOut;

		/// <summary>True while the surface is swiped aside and the view under it shows.</summary>
		public bool IsOpen { get; private set; }

		public View GetDragView(DragEdge edge) => dragViews.TryGetValue(edge, out var view) ? view : null;

		public void SetShowMode(ShowMode mode)
		{
			CurrentShowMode = mode;
		}

		public void AddDrag(DragEdge edge, View child)
		{
			dragViews[edge] = child;
		}

		public void Open()
		{
			IsOpen = true;
		}

		public void Close()
		{
			IsOpen = false;
		}
	}
}

namespace AndroidSwipeLayout.Adapters
{
	/// <summary>Base of an adapter whose rows hold a swipe layout (id from GetSwipeLayoutResourceId).</summary>
	public abstract class RecyclerSwipeAdapter : RecyclerView.Adapter
	{
		protected RecyclerSwipeAdapter()
		{
			MItemManager = new SwipeItemManager(this);
		}

		protected SwipeItemManager MItemManager;

		public abstract int GetSwipeLayoutResourceId(int position);

		public void CloseAllItems() => MItemManager.CloseAllItems();
	}

	public class SwipeItemManager
	{
		readonly RecyclerSwipeAdapter adapter;
		readonly Dictionary<SwipeLayout, int> boundLayouts = new Dictionary<SwipeLayout, int>();

		public SwipeItemManager(RecyclerSwipeAdapter adapter)
		{
			this.adapter = adapter;
		}

		/// <summary>Ties the row's swipe layout to the position it now shows.</summary>
		public void Bind(View view, int position)
		{
			var swipeLayout = view.FindViewById<SwipeLayout>(adapter.GetSwipeLayoutResourceId(position));
			if (swipeLayout != null)
				boundLayouts[swipeLayout] = position;
		}

		public void RemoveShownLayouts(SwipeLayout layout)
		{
			layout.Close();
			boundLayouts.Remove(layout);
		}

		public void CloseAllItems()
		{
			foreach (var layout in boundLayouts.Keys)
				layout.Close();
		}
	}
}
