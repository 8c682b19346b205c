using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.Resources;
using Google.Android.Material.Snackbar;
using System;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Utilities that provides method for easy Toasts, Snacks and Alerts on Android.
    /// </summary>
    public static class AlertUtils
    {
        /// <summary>
        /// Show toast.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="message">The text.</param>
        /// <param name="gravity">
        /// Gravity position on the screen.
        /// Default value is <see cref="GravityFlags.Center"/>.
        /// </param>
        /// <param name="length">
        /// The length of the toast.
        /// Default value is <see cref="ToastLength.Long"/>.
        /// </param>
        /// <returns>Andriod toast object.</returns>
        public static Toast ShowToast(Context context, string message, GravityFlags gravity = GravityFlags.Center, ToastLength length = ToastLength.Long)
        {
            if (context == null)
            {
                return null;
            }

            var toast = Toast.MakeText(context, message, length);
            // The x and y offsets are 0, so the toast sits exactly at the requested gravity.
            toast.SetGravity(gravity, 0, 0);
            toast.Show();

            return toast;
        }

        /// <summary>
        /// Show snackbar with message.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="message">The message.</param>
        /// <param name="duration">The duration in miliseconds. Default valus is 5000 (5s).</param>
        public static void ShowSnack(View view, string message, int duration = 5000)
        {
            if (view is null)
                return;

            // Snackbar treats a positive duration as milliseconds. The platform LENGTH_* constants
            // are negative or zero, so they can also be passed here.
            Snackbar.Make(view, message, duration).Show();
        }

        /// <summary>
        /// Show snackbar with message and action button.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="message">The message.</param>
        /// <param name="actionTitle">The action button title.</param>
        /// <param name="action">The action event handler.</param>
        /// <param name="duration">The duration in miliseconds. Default valus is 5000 (5s).</param>
        public static void ShowSnackAction(View view, string message, string actionTitle, Action<View> action, int duration = 5000)
        {
            if (view is null)
                return;

            // The snackbar is dismissed after the action runs, and the action runs only if the
            // user taps it before the duration ends.
            Snackbar.Make(view, message, duration).SetAction(actionTitle, action).Show();
        }

        /// <summary>
        /// Show alert.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="title">The title.</param>
        /// <param name="message">The text.</param>
        public static void ShowOkAlert(Context context, string title, string message)
        {
            // A null context is passed straight to the builder without a check, unlike ShowToast.
            var builder = new AlertDialog.Builder(context);

            builder.SetTitle(title)
                   .SetMessage(message)
                   .SetCancelable(false)
                   .SetPositiveButton(AppStrings.Message_Ok, (s, e) => { });

            AlertDialog alert = builder.Create();
            alert.Show();
        }
    }
}
