/*
 * Asks a logged-in user to rate the app with a dialog of three choices shown on the current
 * activity's UI thread. Each button stores its choice on the model through the rate app manager
 * and then invokes the optional callback; Rate now also opens the store listing. Cancelling the
 * dialog invokes the callback and stores nothing. Dependencies and an activity are resolved when
 * the dialog is constructed.
 */
using System;

using Android.App;
using Android.Content;
using Uri = Android.Net.Uri;

using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using static Dormevel.Mobile.Droid.AL.Utils.DialogUtils;

namespace Dormevel.Mobile.Droid.AL.RateApp
{
    public class RateAppDialog
    {
        string _caller = "RateAppDialog";
        ILogger _logger;
        IRateAppManager _rateAppManager;
        Activity _context;
        IAuthenticationManager _authManager;


        public RateAppDialog()
        {
            _logger = App.IoCContainer.Resolve<ILogger>();
            _rateAppManager = App.IoCContainer.Resolve<IRateAppManager>();
            _authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            // This activity is captured at construction and is the one OpenPlayMarket starts from,
            // while Show uses the activity that is current when it is called.
            _context = ((App)Android.App.Application.Context).CurrentActivity;
        }

        public void Show(RateAppModel rateAppModel, Action action = null)
        {
            // When no user is logged in, nothing is shown and the callback is not invoked.
            if (!_authManager.IsLoggedIn)
                return;

            // With no current activity the null-conditional call skips the dialog, and the
            // callback is not invoked either.
            var context = ((App)Application.Context).CurrentActivity;

            context?.RunOnUiThread(() =>
            {
                // The choice is saved before the callback runs, and only then is the store opened.
                Button rateNowButton = new Button(AppStrings.RateThisAppDialogue_RateNowOption_Title,
                    (a, b) => { rateAppModel.RateDialogueResult = RateDialogOptionsEnum.Rate; _rateAppManager.SaveRateDialogResult(rateAppModel); action?.Invoke(); OpenPlayMarket(); });
                Button laterButton = new Button(AppStrings.RateThisAppDialogue_LaterOption_Title, (a, b) => { rateAppModel.RateDialogueResult = RateDialogOptionsEnum.Later; _rateAppManager.SaveRateDialogResult(rateAppModel); action?.Invoke(); });
                Button neverButton = new Button(AppStrings.RateThisAppDialogue_NeverOption_Title, (a, b) => { rateAppModel.RateDialogueResult = RateDialogOptionsEnum.NeverAgain; _rateAppManager.SaveRateDialogResult(rateAppModel); action?.Invoke(); });

                // The buttons are passed in the order rate now, never, later; their layout is
                // decided by DialogUtils.
                var dialog = DialogUtils.ShowCustomDialog(AppStrings.AppName, AppStrings.RateThisAppDialogue_Text, rateNowButton, neverButton, laterButton, null, context);
                
                // Dismissing without a button press runs the callback, so the caller goes on, but
                // no result is saved.
                dialog.CancelEvent += (s, e) =>
                {
                    action?.Invoke();
                };
            });
        }

        /// <summary>
        /// Tries the store app through a market URI built from the package name; if starting it
        /// throws, the error is logged and the web store address from AppStrings is opened instead.
        /// </summary>
        private void OpenPlayMarket()
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView,
                        Uri.Parse("market://details?id=" + _context.PackageName));
                intent.SetFlags(ActivityFlags.NoHistory);
                intent.SetFlags(ActivityFlags.MultipleTask);
                intent.SetFlags(ActivityFlags.NewDocument);
                _context?.StartActivity(intent);
            }
            catch (Exception e)
            {
                _logger.Error(_caller + ".OpenPlayMarket()", e.Message, e);
                var uri = Uri.Parse(AppStrings.RateThisAppDialogue_AndroidMarketAppUrl);
                Intent intent = new Intent(Intent.ActionView, uri);
                intent.SetFlags(ActivityFlags.NoHistory);
                intent.SetFlags(ActivityFlags.MultipleTask);
                intent.SetFlags(ActivityFlags.NewDocument);
                _context?.StartActivity(intent);
            }

        }
    }
}
