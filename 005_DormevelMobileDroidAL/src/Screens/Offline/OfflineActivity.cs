/*
 * Shows an offline notice whose title and description come from OfflineViewModel. That view model
 * is resolved and driven through BaseActivity<OfflineViewModel>. NoHistory keeps the screen out of
 * the back stack once the user leaves it. The text is bound once, during creation.
 */
using Android.App;
using Android.Widget;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Offline;
using Dormevel.Mobile.Droid.AL.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Screens.Offline
{
    [Activity(Theme = "@style/DormevelTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class OfflineActivity : BaseActivity<OfflineViewModel>
    {
        private TextView _txtTitle;
        private TextView _txtDescription;
        
        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Activity_Offline);
            
            RegisterElements();
            // ViewModel was already resolved in base.OnCreate, so BindText reads the same instance
            // that received ViewCreated.
            BindText();
        }
        
        private void RegisterElements()
        {
            _txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
            _txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
        }
        
        private void BindText()
        {
            _txtTitle.Text = ViewModel.TitleText;
            _txtDescription.Text = ViewModel.DescriptionText;
        }
    }
}
