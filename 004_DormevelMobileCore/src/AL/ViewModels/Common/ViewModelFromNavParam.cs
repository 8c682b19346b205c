/*
 * Base view model that receives a navigation parameter of type T. It receives either an object or
 * a JSON string, stores the result in NavigationParameter and then calls the overridable
 * OnNavigationParameterHandled hook.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Common
{
    public abstract class ViewModelFromNavParam<T> : BaseViewModel, INavigationParameterHandler 
        where T : class
    {
        public T NavigationParameter;

        public ViewModelFromNavParam() : base()
        {
        }

        public ViewModelFromNavParam(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Uses an "as" cast, so a parameter of another type leaves NavigationParameter null, and
        /// the hook still runs.
        /// </summary>
        public void HandleParameter(object paramter)
        {
            NavigationParameter = paramter as T;

            OnNavigationParameterHandled();
        }

        /// <summary>
        /// Deserializes the JSON into T with Newtonsoft before running the same hook.
        /// </summary>
        public void HandleSerializedParameter(string paramter)
        {
            NavigationParameter = JsonConvert.DeserializeObject<T>(paramter);

            OnNavigationParameterHandled();
        }

        /// <summary>
        /// Called after every assignment of NavigationParameter, including a null one.
        /// </summary>
        protected virtual void OnNavigationParameterHandled()
        {
        }
    }
}
