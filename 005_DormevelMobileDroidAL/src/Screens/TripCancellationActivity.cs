/*
 * Runs a trip cancellation flow as a portrait activity that swaps fragments into one container and
 * hands the cancellation itself to its view model. On creation it inflates the layout and shows
 * the first fragment; the later fragments are pushed onto the back stack so back navigation steps
 * through them. CancelOrder checks API reachability, shows a loader, chooses void-and-cancel or
 * plain cancel from the view model's eligibility flag, then turns the result or each exception
 * type into a dialog. Most dialog paths end by calling Close, which returns an OK result with a
 * trip-canceled extra.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.SL.Exceptions.Orders;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(Theme = "@style/DormevelTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class TripCancellationActivity : BaseActivity<TripCancellationScreenViewModel>, ISnackBarContainer
    {
        private FrameLayout _fragment;
        /// <summary>
        /// Looks up the fragment container on first access and caches it in the backing field, so
        /// later snackbar calls skip FindViewById.
        /// </summary>
        public View SnackBarContainer => _snackBarcontainer
            ?? (_snackBarcontainer = FindViewById(Resource.Id.nav_host_fragment));
        private View _snackBarcontainer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_tripcancellation);

            RegisterElements();

            // If the first fragment cannot be shown, the error is logged and the dialog's OK
            // button goes through Close.
            try
            {
                ShowFirstFragment();
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TripCancellationActivity), ex.Message, ex);
                DialogUtils.ShowOkDialog(AppStrings.AppName, AppStrings.Error_Unexpected,
                    "Ok", (s, e) => Close());
            }
        }

        /// <summary>
        /// Returning true lets the options menu be displayed, though no items are added here.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar Up button is routed to back navigation, so it pops a pushed fragment
            // just like the back key does; any other item is reported as unhandled.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return false;
        }

        public void ShowFirstFragment()
        {
            // Skips the replace when fragments already exist, as when the fragment manager
            // restores them after the activity is recreated, so the restored screen is kept. The
            // first fragment is not put on the back stack, so pressing back from it finishes the
            // activity.
            if (SupportFragmentManager.Fragments.Any())
                return;

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.nav_host_fragment, new TripCancellationFirstFragment())
                .Commit();
        }

        public void ShowSecondFragment()
        {
            // Adding to the back stack means back returns to the fragment that was replaced.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.nav_host_fragment, new TripCancellationSecondFragment())
                .AddToBackStack(null)
                .Commit();
        }

        public void ShowSupportFragment()
        {
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.nav_host_fragment, new SupportFragment())
                .AddToBackStack(null)
                .Commit();
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and every failure is handled
        /// inside. When the API is unreachable it returns before the loader is shown, and the
        /// reachability helper handles the alarm with its NavigateBack option.
        /// </summary>
        public async void CancelOrder(string password = "")
        {
            if (!await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm(
                LoaderOption.NavigateBack))
                return;

            try
            {
                Loader.Show(ViewModel.LoaderText);

                await RunCancelation(password);
            }
            catch (DormevelLoggedOutException)
            {
                // Catch order matters: the specific Dormevel exceptions must come before
                // DormevelException, or that broader handler would take them first.
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, AppStrings.TripCancellation_LoggedOutErrorMessage,
                    AppStrings.Message_Ok, (s, e) => { });
            }
            catch (DormevelAccountIsLockedException faile)
            {
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, faile.Message,
                    AppStrings.Message_Ok, async (s, e) => await ViewModel.OnAccountLocked());
            }
            catch (DormevelOrderAlreadyCancelledException foace)
            {
                // An already-cancelled order finishes the activity without calling Close, so no OK
                // result or trip-canceled extra is set.
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, foace.Message,
                    AppStrings.Message_Ok, (s, e) => this.Finish());
            }
            catch (DormevelException fareEx)
            {
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, fareEx.Message,
                    AppStrings.Message_Ok, (s, e) => { });
            }
            catch (NetworkException)
            {
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, AppStrings.TripCancellation_OperationTakesSoLong,
                    AppStrings.Message_Ok, (s, e) => { });
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TripDetailsActivity) + ".CancelOrder()", ex.Message, ex);
                DialogUtils.ShowOkDialog(AppStrings.Message_Error, AppStrings.Error_Unexpected,
                    AppStrings.Message_Ok, (s, e) => { });
            }
            finally
            {
                // Runs on every path, including success, so the loader is hidden after
                // ShowCancelResult has opened its dialog.
                Loader.Hide();
            }
        }

        private void RegisterElements()
        {
            _fragment = FindViewById<FrameLayout>(Resource.Id.nav_host_fragment);
        }

        private async Task RunCancelation(string password)
        {
            // The same IsVoidEligible flag picks the view model call here and the dialog in
            // ShowCancelResult. For example, when it is true and the call returns false, the void
            // error dialog is shown.
            bool cancelResult = ViewModel.IsVoidEligible
                ? await ViewModel.VoidAndCancel(password)
                : await ViewModel.CancelOrder(password);

            ShowCancelResult(cancelResult);
        }

        private void ShowCancelResult(bool cancelResult)
        {
            if (cancelResult)
            {
                if (ViewModel.IsVoidEligible)
                {
                    // A null VoidResult falls through to the general voided message instead of the
                    // ticketless one.
                    if (ViewModel.VoidResult != null && ViewModel.VoidResult.IsTicketlessCxr)
                        DialogUtils.ShowOkDialog(AppStrings.TripDetails_OrderVoidedDialog_Title,
                            AppStrings.TripDetails_TicketlessOrderVoidedDialog_Message, "Ok", (s, e) => Close(), this, false);
                    else
                        DialogUtils.ShowOkDialog(AppStrings.TripDetails_OrderVoidedDialog_Title,
                            AppStrings.TripDetails_OrderVoidedDialog_Message, "Ok", (s, e) => Close(), this, false);
                }
                else
                    DialogUtils.ShowOkDialog(AppStrings.TripDetails_OrderCancelledDialog_Title,
                        AppStrings.TripDetails_OrderCancelledDialog_Message, "Ok", (s, e) => Close(), this, false);
            }
            else
            {
                // A failed void still closes the activity through Close, while a failed plain
                // cancel leaves the user on this screen with a dialog that does nothing.
                if (ViewModel.IsVoidEligible)
                    DialogUtils.ShowOkDialog(AppStrings.Message_Error,
                        AppStrings.TripDetails_OrderVoidErrorDialog_Message, "Ok", (s, e) => Close(), this, false);
                else
                    DialogUtils.ShowOkDialog(AppStrings.Message_Error,
                        AppStrings.Error_SomethingWentWrong_Message, "Ok", (s, e) => { }, this, false);
            }
        }
        
        private void Close()
        {
            // Sets Result.Ok with the TripCanceled extra set to true, then finishes. Every path
            // through Close reports this same result, including the startup error dialog and the
            // failed void dialog.
            var returnIntent = new Intent();
            returnIntent.PutExtra(AppConstants.ExtrasId.TripCanceled, true);
            SetResult(Result.Ok, returnIntent);

            Finish();
        }
    }
}
