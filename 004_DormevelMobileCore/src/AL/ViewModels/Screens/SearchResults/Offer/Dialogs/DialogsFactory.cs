using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
    /// <summary>
    /// Базовая фабрика моделей диалогов. Предоставляет EventHub для подписки.
    /// </summary>
    /// <typeparam name="TCreationParams">Тип параметров для создания диалога.</typeparam>
    public abstract class DialogsFactory<TCreationParams> where TCreationParams : DialogCreationParams
    {
        /// <summary>
        /// The event hub is resolved on first use and cached, so creating the factory does not
        /// touch the container.
        /// </summary>
        protected IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());
        private IEventAggregator _eventHub;
        public abstract BaseDialogViewModel GetDialogViewModel(TCreationParams creationParams);
    }

    public abstract class DialogCreationParams
    {
    }
}
