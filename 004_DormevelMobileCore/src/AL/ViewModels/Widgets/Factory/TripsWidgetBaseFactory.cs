/*
 * Base for trip widget factories. It resolves the order manager, shared trip manager, place cover
 * manager and two factory services from the app's IoC container on first use, and caches each one
 * in a field. InitOrderResultModel hands those services and the looked-up place cover to an order
 * result model. Derived factories call it before building widgets, because the widget view models
 * read factories and managers from that model.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory
{
    public abstract class TripsWidgetBaseFactory : IWidgetFactory
    {
        private BL.Data.Managers.Contracts.IOrderManager _orderManager;
        protected BL.Data.Managers.Contracts.IOrderManager OrderManager => _orderManager ?? (_orderManager = App.IoCContainer.Resolve<BL.Data.Managers.Contracts.IOrderManager>());

        private BL.Data.Managers.Contracts.ISharedTripManager _sharedTripManager;
        protected BL.Data.Managers.Contracts.ISharedTripManager SharedTripManager => _sharedTripManager ?? (_sharedTripManager = App.IoCContainer.Resolve<BL.Data.Managers.Contracts.ISharedTripManager>());

        private IMethodResultFactory _resultFactory;
        private IMethodResultFactory ResultFactory => _resultFactory ?? (_resultFactory = App.IoCContainer.Resolve<IMethodResultFactory>());


        private IParametersFactory _parametersFactory;
        private IParametersFactory ParametersFactory => _parametersFactory ?? (_parametersFactory = App.IoCContainer.Resolve<IParametersFactory>());

        private BL.Data.Managers.Contracts.IPlaceCoverManager _placeCoverManager;
        private BL.Data.Managers.Contracts.IPlaceCoverManager PlaceCoverManager => _placeCoverManager ?? (_placeCoverManager = App.IoCContainer.Resolve<BL.Data.Managers.Contracts.IPlaceCoverManager>());

        public abstract Common.WidgetViewModelBase Create();

        /// <summary>
        /// The cover is looked up by the model's PlacecoverMetroId and replaces any PlaceCover the
        /// model already held.
        /// </summary>
        protected void InitOrderResultModel(IOrderResultInitializator orderResultModel)
        {
            orderResultModel.SharedTripManager = SharedTripManager;
            orderResultModel.ResultFactory = ResultFactory;
            orderResultModel.ParametersFactory = ParametersFactory;
            orderResultModel.PlaceCover = PlaceCoverManager.GetCover(orderResultModel.PlacecoverMetroId);
        }
    }
}
