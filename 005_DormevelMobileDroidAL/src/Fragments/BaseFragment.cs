/*
 * Base for the app's fragments. It lazily resolves shared services from App.IoCContainer and logs
 * lifecycle events to App Center Analytics. After the view is created, it resolves view outlets
 * and wires window-inset handling for the views that subclasses list in GetViewOffsetsInfo. While
 * resumed, it subscribes UiUpdateHandler to the hosting BaseActivity's OnUiUpdateEvent, and it
 * drops that subscription on pause. It also offers helpers for screen transition animations, the
 * loading spinner and a one-shot "fake navigation" flag carried in argument bundles, which
 * PutFakeNavigationKeyValue sets and IsFakeNavigation consumes.
 */
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Utils;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using Dormevel.Mobile.Droid.AL.Screens;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class BaseFragment : Fragment, ISnackBarContainer
    {
        private ILoaderUtils _loader;
        private ILogger _logger;
        private IAuthenticationManager _authManager;
        private IWebViewLauncher _webViewLauncher;

        /// <summary>
        /// Each service property resolves from the container on first access and caches the result
        /// in its backing field, so later reads return that same instance.
        /// </summary>
        protected ILoaderUtils Loader => _loader ?? (_loader = App.IoCContainer.Resolve<ILoaderUtils>());
        protected ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
        protected IAuthenticationManager AuthManager => _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());
        protected IWebViewLauncher WebViewLauncher => _webViewLauncher ?? (_webViewLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());

        /* Snackbar fields */
        public View SnackBarContainer => View;

        /// <summary>
        /// Subclasses that bind their views by hand can override this to false, which skips
        /// ViewOutletResolver.Resolve in OnViewCreated.
        /// </summary>
        protected virtual bool UseViewOutletResolver => true;

        public BaseFragment()
        {
            // Keeps this fragment instance across configuration changes such as rotation, so
            // fields set on it survive when the activity is recreated.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{GetType().Name}.OnViewCreated()");

            if (UseViewOutletResolver)
                ViewOutletResolver.Resolve(this);

            // Inset listeners are installed before RequestApplyInsets so that the request below
            // reaches them; in the reverse order the listed views would get no offsets until the
            // next insets dispatch.
            SetupOffsets();

            View.RequestApplyInsets();

            // A clickable root consumes touch events, so taps on empty parts of this fragment do
            // not reach views behind it.
            View.Clickable = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{GetType().Name}.OnDestroy()");
        }

        public override void OnResume()
        {
            base.OnResume();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{GetType().Name}.OnResume()");

            if (Activity is BaseActivity baseActivity)
            {
                // The handler is subscribed only while resumed and removed in OnPause; the two
                // must stay paired, or a pause and resume would add it twice. Hosts other than
                // BaseActivity get no subscription.
                baseActivity.OnUiUpdateEvent += UiUpdateHandler;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent($"{GetType().Name}.OnPause()");

            if (Activity is BaseActivity baseActivity)
            {
                baseActivity.OnUiUpdateEvent -= UiUpdateHandler;
            }
        }

        /// <summary>
        /// The default empty array makes SetupOffsets return at once; subclasses return one entry
        /// per view that needs top or bottom inset offsets.
        /// </summary>
        protected virtual ViewOffsetInfo[] GetViewOffsetsInfo() => new ViewOffsetInfo[0];

        /// <summary>
        /// OverridePendingTransition applies to the activity transition just started or finished,
        /// so this must be called right after StartActivity.
        /// </summary>
        protected void EnableAnimationToNextScreen()
        {
            Activity.OverridePendingTransition(Resource.Animation.anim_from_left_to_right, Resource.Animation.anim_from_right_to_left_short);
        }

        protected void EnableAnimationToPrevScreen()
        {
            Activity.OverridePendingTransition(Resource.Animation.anim_from_right_to_left, Resource.Animation.anim_from_left_to_right_short);
        }

        protected virtual void UiUpdateHandler()
        {
        }

        /// <summary>
        /// Consumes the flag: when it is true it is removed from the bundle, so a first call
        /// returns true and a second call on the same bundle returns false. A null bundle or an
        /// absent key gives false.
        /// </summary>
        protected bool IsFakeNavigation(Bundle arguments)
        {
            if (arguments == null) return false;

            var isFakeNavigation = arguments.GetBoolean(AppConstants.ExtrasId.BackToScreenRootCantTouchThis, false);
            if (isFakeNavigation)
            {
                arguments.Remove(AppConstants.ExtrasId.BackToScreenRootCantTouchThis);
                return true;
            }

            return false;
        }

        protected void SetLoadingSpinnerVisible(bool loading, string loadingText = null)
        {
            // A null loadingText is shown as an empty string.
            if (loading)
                Loader.Show(loadingText ?? string.Empty);
            else
                Loader.Hide();
        }

        /// <summary>
        /// Adds the flag to the given bundle in place, or to a new bundle when arguments is null,
        /// and returns that bundle for use as fragment arguments.
        /// </summary>
        public static Bundle PutFakeNavigationKeyValue(Bundle arguments)
        {
            var args = arguments ?? new Bundle();
            args.PutBoolean(AppConstants.ExtrasId.BackToScreenRootCantTouchThis, true);
            return args;
        }

        public override Android.Views.Animations.Animation OnCreateAnimation(int transit, bool enter, int nextAnim)
        {
            var animation = base.OnCreateAnimation(transit, enter, nextAnim);
            // Only exit animations are cut, and only while FragmentBackAnimationDisabled is set.
            // An existing animation gets zero duration, and when the base returns none, a
            // zero-length NoAnimation is returned instead of null. Enter animations pass through
            // unchanged.
            if (!enter && FragmentAnimationUtils.FragmentBackAnimationDisabled)
            {
                if (animation != null)
                    animation.Duration = 0;
                else
                    return new FragmentAnimationUtils.NoAnimation { Duration = 0 };
            }

            return animation;
        }

        private void SetupOffsets()
        {
            var offsetsInfo = GetViewOffsetsInfo();
            if (offsetsInfo == null || !offsetsInfo.Any()) return;
            foreach (var offsetInfo in offsetsInfo)
            {
                // Ids not found in this fragment's view are skipped rather than failing.
                var view = View?.FindViewById(offsetInfo.ViewId);
                if (view == null)
                {
                    continue;
                }

                var insetApplier = new InsetApplier(view, offsetInfo.TopOffsetType, offsetInfo.BottomOffsetType);
                // Android keeps one insets listener per view, so this replaces any listener
                // already set on it.
                view.SetOnApplyWindowInsetsListener(insetApplier);
            }
        }

        /// <summary>
        /// Immutable pairing of a view id with the offset types to apply at its top and bottom
        /// edges.
        /// </summary>
        protected class ViewOffsetInfo
        {
            public int ViewId { get; }

            public InsetApplier.OffsetType TopOffsetType { get; }
            public InsetApplier.OffsetType BottomOffsetType { get; }

            public ViewOffsetInfo(int viewId, InsetApplier.OffsetType topOffsetType, InsetApplier.OffsetType bottomOffsetType)
            {
                ViewId = viewId;
                TopOffsetType = topOffsetType;
                BottomOffsetType = bottomOffsetType;
            }
        }
    }
}
