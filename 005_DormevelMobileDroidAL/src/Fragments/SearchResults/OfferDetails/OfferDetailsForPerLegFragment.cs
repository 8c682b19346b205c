/*
 * Per-leg offer-details screen that, after the base binds its data, can flash-highlight a run of
 * rows for one leg. When the view model asks for a highlight, it marks the highlight as done,
 * waits 400 ms, then either animates the rows directly or smooth-scrolls to them first. In the
 * scroll case, a one-shot listener starts the animation when scrolling goes idle.
 */
using System;
using System.Threading.Tasks;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;
using Android.Provider;
using System.Diagnostics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Google.Android.Flexbox;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
	public class OfferDetailsForPerLegFragment : OfferDetailsFragment<OfferDetailsForPerLegViewModel,
		OfferDetailsForPerLegNavigationParamter>
	{
		public static OfferDetailsForPerLegFragment NewInstance() => new OfferDetailsForPerLegFragment();

		protected override void BindDataFromViewModel()
		{
			base.BindDataFromViewModel();
			// Fire-and-forget: the OnlyOnFaulted continuation observes any exception so it does
			// not surface as unobserved.
			HighlightLegIfNeeded().ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
		}

		private async Task HighlightLegIfNeeded()
		{
			if (!ViewModel.ShouldHighlightLeg) return;

			// Marked before the delay, so a rebind during the wait does not start a second
			// highlight.
			ViewModel.SetLegHighlighted();
			await Task.Delay(400);

			// The animation runs at once only when the list is at its top and the leg starts at
			// row 0; any other case scrolls first.
			if (RecyclerView.ScrollY == 0 &&
				ViewModel.LegToHighlight.StartIndex == 0)
				HighlightLeg();

			else
			{
				var scroller = new SmoothScroller(Activity, -1);
				scroller.TargetPosition = ViewModel.LegToHighlight.StartIndex;
				_layoutManager.StartSmoothScroll(scroller);

				// The listener is added after the scroll starts and fires on the next idle state.
				RecyclerView.AddOnScrollListener(
					new HighlightedLegScrollListener(onHighlitedLegReached: () => HighlightLeg()));
			}
		}

		private void HighlightLeg()
		{
			var activity = Activity;
			// After the delay or scroll, the fragment may be detached; then nothing is animated.
			if (activity == null) return;
			
			// Rows StartIndex to StartIndex+Length-1 are animated; for example, StartIndex 3 and
			// Length 2 give rows 3 and 4. Rows not currently laid out return null and are skipped.
			for (int i = 0; i < ViewModel.LegToHighlight.Length; i++)
			{
				var legViewHolderView = _layoutManager.FindViewByPosition(ViewModel.LegToHighlight.StartIndex + i);
				var cellContainer = legViewHolderView?.FindViewById(Resource.Id.cell_container);
				if (cellContainer == null) continue;

				// Animates from the cell's current ColorDrawable color, or white when the
				// background is not a ColorDrawable, to subscribe_banner_bg, with the arguments
				// 150 and 400.
				BackgroundColorAnimator.AnimateBackgroundColor(cellContainer, 150,
					(cellContainer.Background as ColorDrawable)?.Color ??
						ColorUtils.GetColorFromResources(activity, Resource.Color.white),
					ColorUtils.GetColorFromResources(activity, Resource.Color.subscribe_banner_bg), 400);
			}
		}

		/// <summary>
		/// One-shot listener: it removes itself on the first idle scroll state, then invokes the
		/// callback, so the callback runs once.
		/// </summary>
		class HighlightedLegScrollListener : RecyclerView.OnScrollListener
		{
			private Action _onHighlitedLegReached;

			public HighlightedLegScrollListener(Action onHighlitedLegReached)
			{
				_onHighlitedLegReached = onHighlitedLegReached;
			}

			public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
			{
				switch (newState)
				{
					case (int)ScrollState.Idle:
						recyclerView.RemoveOnScrollListener(this);
						_onHighlitedLegReached?.Invoke();
						break;
				}
			}
		}
	}
}
