/*
 * A generic activity base that resolves its view model from the IoC container on first access and
 * hands it the Intent extras as a navigation parameter. It forwards the create, resume, pause and
 * destroy lifecycle events to the view model. On destroy the view model is disposed and cleared,
 * so any later access resolves a fresh instance.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Droid.AL.Navigation;

namespace Dormevel.Mobile.Droid.AL.Screens.Common
{
    public class BaseActivity<VMType> : BaseActivity where VMType : BaseViewModel
    {
        private VMType _viewModel;
        /// <summary>
        /// Resolved lazily on first read and cached in the field until OnDestroy clears it.
        /// </summary>
        public VMType ViewModel => _viewModel ?? (_viewModel = App.IoCContainer.Resolve<VMType>());


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            ParamterPasser.TryPassNavigationParamterToViewModel(ViewModel, Intent?.Extras);
            ViewModel?.ViewCreated();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            base.OnPause();
            ViewModel?.ViewDisappeared();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The field is checked rather than the property, so destroying an activity whose view
            // model was never used does not resolve one just to dispose it.
            if (_viewModel != null)
            {
                _viewModel.ViewDestroy();
                _viewModel.Dispose();
                _viewModel = default(VMType);
            }
        }
    }
}
