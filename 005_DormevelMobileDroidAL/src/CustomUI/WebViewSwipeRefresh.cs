/*
 * A SwipeRefreshLayout whose pull-to-refresh check looks inside its first ViewGroup child, which
 * must hold exactly two views. It asks whichever of those views is showing whether it can still
 * scroll up.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using AView = Android.Views.View;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class WebViewSwipeRefresh : SwipeRefreshLayout
    {
        /// <summary>
        /// The first ViewGroup child, found on first use and then cached.
        /// </summary>
        private ViewGroup container;

        public WebViewSwipeRefresh(Context context) : base(context)
        {
        }

        public WebViewSwipeRefresh(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Pull-to-refresh is allowed only when the visible child is at its top.
        /// </summary>
        public override bool CanChildScrollUp()
        {
            ViewGroup container = GetContainer();
            if (container == null)
            {
                return false;
            }
            // Any other child count throws rather than guessing which view to check.
            if (container.ChildCount != 2)
            {
                throw new Exception("Container must have an empty view and content view");
            }
            // The first child is used while visible; otherwise the second is checked.
            AView child = container.GetChildAt(0);
            if (child.Visibility != ViewStates.Visible)
            {
                child = container.GetChildAt(1);
            }
            // -1 asks about scrolling toward the top. True means the child is not at its top, so
            // the refresh gesture is blocked.
            bool canScrollUp = child.CanScrollVertically(-1);
            return canScrollUp;
        }

        /// <summary>
        /// Returns the cached container or finds it. It throws when no child is a ViewGroup, so it
        /// never returns null.
        /// </summary>
        private ViewGroup GetContainer()
        {
            if (container != null)
            {
                return container;
            }
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is ViewGroup)
                {
                    container = (ViewGroup)GetChildAt(i);
                    break;
                }
            }
            if (container == null)
            {
                throw new Exception("Container view not found");
            }
            return container;
        }
    }
}
