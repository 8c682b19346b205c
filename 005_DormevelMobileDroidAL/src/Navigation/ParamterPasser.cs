/*
 * Carries one navigation parameter between screens inside a Bundle: the sender serializes any
 * object to JSON under a fixed extras key, and the receiver hands that string to a view model that
 * implements INavigationParameterHandler. Failures on either side are logged and not rethrown, so
 * a bad parameter never stops navigation.
 */
using Android.OS;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Newtonsoft.Json;
using System;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    public static class ParamterPasser
    {
        public static void AppendNavigationParameter(this Bundle bundle, object navigationParamter)
        {
            try
            {
                bundle.PutString(AppConstants.ExtrasId.NavigationParameter,
                                 JsonConvert.SerializeObject(navigationParamter));
            }
            catch (System.Exception e)
            {
                // If serialization fails, the bundle is left without the key, and the receiving
                // side then returns early.
                App.IoCContainer.Resolve<ILogger>()?.Error("ParamterPasser.AppendNavigationParameter()", e.Message ?? "");
            }
        }

        public static void TryPassNavigationParamterToViewModel(BaseViewModel viewModel, Bundle bundle)
        {
            // Returns silently when there is no bundle, no stored string, or a view model that
            // cannot handle parameters; deserializing is left to the view model.
            if (bundle == null)
                return;

            var serializedParamter = bundle.GetString(AppConstants.ExtrasId.NavigationParameter);

            if (string.IsNullOrEmpty(serializedParamter))
                return;

            var paramterHandler = viewModel as INavigationParameterHandler;

            if (paramterHandler == null)
                return;

            try
            {
                paramterHandler.HandleSerializedParameter(serializedParamter);
            }
            catch (Exception e)
            {
                App.IoCContainer.Resolve<ILogger>()?.Error("ParamterPasser.TryPassNavigationParamterToViewModel()", $"{viewModel.GetType().Name} {e.Message}");
            }
        }
    }
}
