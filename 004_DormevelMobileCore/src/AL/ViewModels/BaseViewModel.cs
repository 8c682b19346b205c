/*
 * Base for view models. It lazily resolves a logger, a navigation service and an event aggregator
 * from the app-wide TinyIoC container and caches each one. Property changes are announced by
 * publishing PropertyChanged messages on the event hub, not through an interface event. Lifecycle
 * hooks let subclasses react to the view being created, shown, hidden and destroyed, while the
 * base tracks visibility. Dispose forwards to a virtual Dispose(bool) for subclasses to release
 * resources.
 */
using System;
using System.Linq.Expressions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using TinyIoC;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Core.AL.ViewModels
{
    public abstract class BaseViewModel : IDisposable
    {
        protected TinyIoCContainer IoCContainer
        {
            get { return App.IoCContainer; }
        }

        private ILogger _logger;

        protected ILogger Logger
        {
            // Resolved from the container on first read unless a logger was already supplied
            // through the constructor or the setter.
            get { return _logger ?? (_logger = IoCContainer.Resolve<ILogger>()); }
            set { _logger = value; }
        }

        private ICoreNavigationService _navigator;

        public ICoreNavigationService Navigator
        {
            get { return _navigator ?? (_navigator = IoCContainer.Resolve<ICoreNavigationService>()); }
        }

        private IEventAggregator _eventAggregator;

        protected IEventAggregator EventHub
        {
            get { return _eventAggregator ?? (_eventAggregator = IoCContainer.Resolve<IEventAggregator>()); }
        }

        /// <summary>
        /// Set to true by ViewAppeared and to false by ViewDisappeared, so overrides of those hooks
        /// must call the base to keep it accurate.
        /// </summary>
        protected bool IsViewActive;

        protected BaseViewModel()
        {
        }

        protected BaseViewModel(ILogger logger)
        {
            Logger = logger;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyLambda)
        {
            // Only a member-access lambda such as () => Name yields a property name; any other
            // lambda body publishes nothing. The message carries GetHashCode as ViewModelHash, so
            // a subclass that overrides GetHashCode changes this value.
            if (propertyLambda.Body is MemberExpression member)
            {
                EventHub.Publish(new PropertyChanged
                    {
                        PropertyName = member.Member.Name,
                        ViewModelHash = GetHashCode()
                    }
                );
            }
        }

        public virtual void ViewCreated()
        {
        }

        public virtual void ViewAppeared()
        {
            IsViewActive = true;
        }

        public virtual void ViewDisappeared()
        {
            IsViewActive = false;
        }

        public virtual void ViewDestroy()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
