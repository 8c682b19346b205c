/*
 * Shows a full-area placeholder whose texts, images, buttons and background follow an
 * EmptyStateViewModel's Status. The view model and extra top views can arrive before the view
 * exists. SetViewModel stores the model, and TranslateView is retried once OnViewCreated has
 * looked up the widgets, while early top views wait in a queue until the container is found.
 * Button taps go to the view model's tap actions through single-click listeners.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System.Collections.Generic;
using static Android.Views.View;

namespace Dormevel.Mobile.Droid.AL.Fragments.EmptyState
{
    public class EmptyStateFragment : BaseFragment
    {
        private const string _caller = "EmptyStateFragment";

        private LinearLayout _linearContainer;
        private ImageView _backgroundMiddleImage;
        private ImageView _screenIcon;
        private TextView _middleText;
        private Button _middleButton;
        private TextView _bottomText;
        private Button _bottomButton;

        /// <summary>
        /// Parsed in OnViewCreated and used as the background of every visible state.
        /// </summary>
        private Color _grayBackground;

        /// <summary>
        /// Supplied from outside rather than resolved, yet this fragment disposes it in OnDestroy.
        /// </summary>
        private EmptyStateViewModel _viewModel;

        /// <summary>
        /// Holds views given to AddTopView before the container was found.
        /// </summary>
        private Queue<View> _pendingTopViews;

        public EmptyStateFragment()
        {
            _pendingTopViews = new Queue<View>();
        }

        public static EmptyStateFragment NewInstance()
        {
            return new EmptyStateFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = inflater.Inflate(Resource.Layout.FragmentEmptyState, container, false);
            return root;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _linearContainer = View.FindViewById<LinearLayout>(Resource.Id.linear_container);

            _grayBackground = Color.ParseColor(GlobalConstants.Color.EmptyStateBackgroundGray);

            // Order matters: widgets must be found before listeners are attached and before
            // TranslateView touches them.
            RegisterElements();
            RegisterEvents();
            // Applies a view model that was set before the view existed.
            TranslateView();
            // Runs after the container lookup, because AddTopView only queues while the container
            // is null.
            AddPendingTopViews();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            _viewModel?.Dispose();
        }

        public void SetViewModel(EmptyStateViewModel viewModel)
        {
            _viewModel = viewModel;

            TranslateView();
        }

        public void AddTopView(View view)
        {
            // first remove if any chance any more
            (view.Parent as ViewGroup)?.RemoveView(view);

            // Until OnViewCreated finds the container, views are queued instead of added.
            if (_linearContainer == null)
            {
                _pendingTopViews.Enqueue(view);
            }
            else
            {
                // Index 0 places the view above the container's existing children, so repeated
                // calls stack the newest on top.
                _linearContainer.AddView(view, 0);
            }
        }

        /// <summary>
        /// Picks one of three layouts from Status. Hidden returns before any text is set, and
        /// Downloading returns before the button and bottom texts are set.
        /// </summary>
        private void TranslateView()
        {
            // SetViewModel may run before the view exists, for example right after a commit;
            // OnViewCreated calls this method again later.
            if (_viewModel == null) return;
            if (View == null) return;

            // The background image is set even for Hidden, so ScreenBackgroundImage must name a
            // resource in every state.
            _backgroundMiddleImage.SetImageResource(ResourceUtils.GetResourceIdByName(Context, _viewModel.ScreenBackgroundImage, ResourceType.Mipmap));

            // An empty ScreenImage leaves the icon with whatever image it already had.
            if (!string.IsNullOrEmpty(_viewModel.ScreenImage))
                _screenIcon.SetImageResource(ResourceUtils.GetResourceIdByName(Context, _viewModel.ScreenImage, ResourceType.Mipmap));

            if (_viewModel.Status == EmptyStateStatus.Hidden)
            {
                HideEmptyState();
                return;
            }

            // Middle text is set for Downloading, LoggedIn and every other non-hidden status.
            _middleText.Text = _viewModel.MiddleText;

            if (_viewModel.Status == EmptyStateStatus.Downloading)
            {
                PrepareForDownloadingState();
                return;
            }

            _middleButton.SetText(_viewModel.MiddleButtonText, TextView.BufferType.Normal);

            _bottomText.Text = _viewModel.BottomText;
            _bottomButton.SetText(_viewModel.BottomButtonText, TextView.BufferType.Normal);

            // Any status other than Hidden, Downloading and LoggedIn uses the not-logged-in
            // layout, which also shows the bottom text and button.
            if (_viewModel.Status == EmptyStateStatus.LoggedIn)
                PrepareForEmptyStateLoggedIn();
            else
                PrepareForEmptyStateNotLoggedIn();


        }

        private void AddPendingTopViews()
        {
            if (_pendingTopViews.Count == 0) return;

            // Each queued view goes through AddTopView at index 0, so with A then B queued, B ends
            // up above A.
            foreach (var view in _pendingTopViews)
            {
                AddTopView(view);
            }
        }

        private void RegisterElements()
        {
            _backgroundMiddleImage = (ImageView)View.FindViewById(Resource.Id.iv_middle_bg);
            _screenIcon = View.FindViewById<ImageView>(Resource.Id.iv_screen);
            _middleText = View.FindViewById<TextView>(Resource.Id.tv_middle);
            _middleButton = View.FindViewById<Button>(Resource.Id.btn_middle);
            _bottomText = View.FindViewById<TextView>(Resource.Id.tv_bottom);
            _bottomButton = View.FindViewById<Button>(Resource.Id.btn_bottom);

        }

        private void RegisterEvents()
        {

            _middleButton.SetOnClickListener(new SingleClickListener(MiddleButtonClick));
            _bottomButton.SetOnClickListener(new SingleClickListener(BottomButtonClick));
        }


        private void HideEmptyState()
        {
            // Collapses the whole fragment view rather than single widgets.
            View.Visibility = ViewStates.Gone;
            View.SetBackgroundColor(Color.Transparent);
        }

        private void PrepareForDownloadingState()
        {
            View.Visibility = ViewStates.Visible;
            View.SetBackgroundColor(_grayBackground);

            _bottomButton.Visibility = ViewStates.Gone;
            _bottomText.Visibility = ViewStates.Gone;

            _middleText.Visibility = ViewStates.Visible;
            // Invisible hides the button but keeps its space in the layout.
            _middleButton.Visibility = ViewStates.Invisible;
            _backgroundMiddleImage.Visibility = ViewStates.Visible;
            _screenIcon.Visibility = ViewStates.Visible;

        }

        private void PrepareForEmptyStateLoggedIn()
        {
            View.Visibility = ViewStates.Visible;
            View.SetBackgroundColor(_grayBackground);

            _bottomButton.Visibility = ViewStates.Gone;
            _bottomText.Visibility = ViewStates.Gone;

            _middleText.Visibility = ViewStates.Visible;
            // Visibility comes from the negated AlwaysHideMiddleButton flag.
            _middleButton.Visibility = (!_viewModel.AlwaysHideMiddleButton).GetVisibility();
            _backgroundMiddleImage.Visibility = ViewStates.Visible;
            _screenIcon.Visibility = ViewStates.Visible;
        }

        private void PrepareForEmptyStateNotLoggedIn()
        {
            View.Visibility = ViewStates.Visible;
            View.SetBackgroundColor(_grayBackground);

            _bottomButton.Visibility = ViewStates.Visible;
            _bottomText.Visibility = ViewStates.Visible;

            _middleText.Visibility = ViewStates.Visible;
            _middleButton.Visibility = (!_viewModel.AlwaysHideMiddleButton).GetVisibility();
            _backgroundMiddleImage.Visibility = ViewStates.Visible;
            _screenIcon.Visibility = ViewStates.Visible;
        }

        private void MiddleButtonClick()
        {
            // With no view model or no tap action, the tap does nothing.
            _viewModel?.MiddleButtonTap?.Invoke();
        }

        private void BottomButtonClick()
        {
            _viewModel?.BottomButtonTap?.Invoke();
        }
    }
}
