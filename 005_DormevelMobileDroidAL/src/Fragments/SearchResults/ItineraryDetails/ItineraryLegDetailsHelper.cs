/*
 * Draws attention to one itinerary leg in a RecyclerView. When the view model asks for it,
 * SetLegHighlighted is called and, 400 ms later on the main looper, the list scrolls toward the
 * leg; once scrolling goes idle, each of the leg's rows fades to a lemon tint. A self-removing
 * scroll listener ties the end of the scroll to the colour animation.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public static class ItineraryLegDetailsHelper
    {
        public static void HighlightLegIfNeeded(ILegHighlighter viewModel, RecyclerView recyclerView, Context context, int shift = 0)
        {
            if (viewModel == null)
                return;

            if (!viewModel.ShouldHighlightLeg)
                return;

            // Recorded at scheduling time, before any scrolling or animation happens.
            viewModel.SetLegHighlighted();

            using (var h = new Handler(Looper.MainLooper))
            {
                // Posted to the main looper because the work touches views.
                h.PostDelayed(() => HighlightLeg(viewModel, recyclerView, context, shift), 400);
            }
        }

        private static void HighlightLeg(ILegHighlighter viewModel, RecyclerView recyclerView, Context context, int shift = 0)
        {
            try
            {
                var layoutManager = recyclerView.GetLayoutManager();

                // At scroll offset 0 with the leg starting at index 1, rows are tinted at once
                // without scrolling.
                if (recyclerView.ScrollY == 0 && viewModel.LegToHighlight.StartIndex == 1)
                {
                    HighlightLegLocation();
                    return;
                }

                // Targets the row just before the leg, StartIndex − 1.
                var smoothScroller = new SmoothScroller(context, -1)
                {
                    TargetPosition = viewModel.LegToHighlight.StartIndex - 1
                };

                layoutManager.StartSmoothScroll(smoothScroller);

                void HighlightLegLocation()
                {
                    for (var t = 0; t < viewModel.LegToHighlight.Length; t++)
                    {
                        // shift skips extra adapter rows: StartIndex 3, Length 2 and shift 1 tint
                        // positions 4 and 5. Rows not currently laid out return null and are
                        // skipped.
                        var view = layoutManager.FindViewByPosition(viewModel.LegToHighlight.StartIndex + t + shift);

                        var viewToAnimate = view?.FindViewById(Resource.Id.backgroundContainer);
                        if (viewToAnimate == null)
                            continue;

                        // The animation starts from the current fill, or from the app cell
                        // background when the background is not a plain colour drawable.
                        var color = (viewToAnimate.Background as Android.Graphics.Drawables.ColorDrawable)?.Color ??
                                    ColorUtils.GetColorFromResources(context, Resource.Color.cell_app_background_color);

                        viewToAnimate.AnimateBackgroundColor(150, color,
                            ColorUtils.GetColorFromResources(context, Resource.Color.tint_lemon), 400);
                    }
                }

                // Added after the scroll starts; the listener fires once, on the first idle state.
                var listener = new HighlightedLegScrollListener(HighlightLegLocation);
                recyclerView.AddOnScrollListener(listener);
            }
            catch (Exception e)
            {
                // Failures are logged rather than thrown, because this runs from a posted
                // callback.
                App.IoCContainer.Resolve<ILogger>().Error(nameof(ItineraryLegDetailsHelper), e.Message, e);
            }
        }

        private class HighlightedLegScrollListener : RecyclerView.OnScrollListener
        {
            private readonly Action _onHighlitedLegReached;

            public HighlightedLegScrollListener(Action onHighlitedLegReached)
            {
                _onHighlitedLegReached = onHighlitedLegReached;
            }

            public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
                switch (newState)
                {
                    case RecyclerView.ScrollStateIdle:
                        // Removes itself first, so later scrolls never trigger the highlight
                        // again.
                        recyclerView.RemoveOnScrollListener(this);
                        _onHighlitedLegReached?.Invoke();
                        break;
                }
            }
        }
    }
}
