/*
 * Base for password-restore screens that keeps the email and pin in a shared ResetPasswordModel.
 * ViewCreated copies them from the incoming navigation parameter. GetNavParam builds a new
 * parameter from the model, so subclasses can pass the values on; it keeps the analytics source
 * and auth rationale when a parameter was received.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using BRIRIBEX.Web.Models.Users;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public abstract class RestorePasswordScreenViewModel : BaseAuthScreenViewModel<RestorePasswordNavigationParameter>
    {
        private const string Caller = "RestorePasswordScreenViewModel";
        /// <summary>
        /// Created in the constructor, so it exists before ViewCreated copies values into it.
        /// </summary>
        public ResetPasswordModel CurrentResetModel;

        protected RestorePasswordScreenViewModel(IAuthenticationManager authManager) : base(authManager)
        {
            CurrentResetModel = new ResetPasswordModel();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            ParseNavigationParam();
        }
        
        /// <summary>
        /// Email and pin come from the model as it is now, so any edits made on this screen are
        /// carried forward.
        /// </summary>
        protected RestorePasswordNavigationParameter GetNavParam()
        {
            var param = new RestorePasswordNavigationParameter();
            param.Email = CurrentResetModel.Email;
            param.Pin = CurrentResetModel.Pin;
            if (NavigationParameter != null)
            {
                param.AnalyticsScreenSourceCode = NavigationParameter.AnalyticsScreenSourceCode;
                param.AuthScreenRationale = NavigationParameter.AuthScreenRationale;
            }
            return param;
        }

        private void ParseNavigationParam()
        {
            // Without a parameter the model keeps its initial values.
            if (NavigationParameter == null)
            {
                return;
            }

            var param = NavigationParameter;
            if (param == null)
            {
                return;
            }
            CurrentResetModel.Email = param.Email;
            CurrentResetModel.Pin = param.Pin;
        }
    }
}
