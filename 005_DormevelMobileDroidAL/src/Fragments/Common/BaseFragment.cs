/*
 * Ties a fragment's lifecycle to a view model resolved from the IoC container. Creation passes
 * navigation arguments and reports ViewCreated. Resume and pause report appear and disappear
 * unless a subclass opts out, and destroy disposes the model. Between OnViewCreated and
 * OnDestroyView the fragment listens on the event hub for PropertyChanged messages and forwards
 * only those from its own view model.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.BL.EventsHub;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public class BaseFragment<VMType> : BaseFragment, ISubscriber<PropertyChanged> where VMType : BaseViewModel
    {
        private IEventAggregator _eventAggregator;
        protected IEventAggregator EventHub => _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>());

        private VMType _viewModel;
        /// <summary>
        /// Resolved lazily on first access; after OnDestroy clears the field, the next access
        /// resolves the model again.
        /// </summary>
        protected VMType ViewModel => _viewModel ?? (_viewModel = App.IoCContainer.Resolve<VMType>());

        /// <summary>
        /// Subclasses return true to report appear and disappear themselves, as BasePageFragment
        /// does.
        /// </summary>
        protected virtual bool IsOnPauseResumePlaceOverriden => false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Navigation.ParamterPasser.TryPassNavigationParamterToViewModel(ViewModel, Arguments);
            ViewModel.ViewCreated();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // event subscriptions
            EventHub.Subscribe<PropertyChanged>(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (!IsOnPauseResumePlaceOverriden)
                ViewModel.ViewAppeared();
        }

        public override void OnPause()
        {
            base.OnPause();
            if (!IsOnPauseResumePlaceOverriden)
                ViewModel.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            EventHub.Unsubscribe<PropertyChanged>(this);
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Uses the field rather than the property, so a model that was never touched is not
            // resolved just to be destroyed.
            if (_viewModel != null)
            {
                _viewModel.ViewDestroy();
                _viewModel.Dispose();
                _viewModel = null;
            }
        }

        public void HandleEvent(PropertyChanged message)
        {
            // Each message carries the hash of the view model that raised it; any other hash is
            // ignored.
            if (message.ViewModelHash != ViewModel.GetHashCode())
                return;

            OnViewModelPropertyChanged(message.PropertyName);
        }

        protected virtual void OnViewModelPropertyChanged(string propertyName)
        {

        }
    }
}
