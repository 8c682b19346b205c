/*
 * Builds and shows AlertDialogs and popup menus. When no context is passed, most methods fall back
 * to the App's CurrentActivity, and they return silently if none exists. ShowYesNoDialogAsync
 * turns button taps and cancellation into a Task<bool>. ShowCustomDialog adds only the buttons
 * that are supplied. ShowOptionsMenu gives menu items ids derived from list indexes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.Utils.Dialogs;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class DialogUtils
    {
        public static void ShowOkDialog(string messageTitle, string messageBody, string buttonTitle, EventHandler<DialogClickEventArgs> okAction, Context context = null, bool cancelOnTouchOutside = true)
        {
            // Casting Application.Context to App assumes the application object is that type.
            var cntx = context ?? ((App)Application.Context).CurrentActivity;
            if (cntx == null) return;
            var alert = new AlertDialog.Builder(cntx);
            alert.SetTitle(messageTitle);
            // SetCancelable(false) on the builder blocks dismissal by back press, so the button or
            // a touch outside closes it.
            alert.SetMessage(messageBody)
                .SetCancelable(false)
                .SetPositiveButton(buttonTitle, okAction);
            var dialog = alert.Create();
            dialog.SetCanceledOnTouchOutside(cancelOnTouchOutside);
            dialog.Show();
        }

        public static void ShowYesNoDialog(string messageTitle, string messageBody, string buttonYesTitle, string buttonNoTitle, EventHandler<DialogClickEventArgs> yesAction, EventHandler<DialogClickEventArgs> noAction = null, Context context = null, bool cancelOnTouchOutside = true)
        {
            var cntx = context ?? ((App)Application.Context).CurrentActivity;
            if (cntx == null) return;

            // Posting to the main looper lets callers use this from any thread, but the dialog
            // appears after the method has returned.
            using (var handler = new Handler(Looper.MainLooper))
            {
                handler.Post(() =>
                {
                    var alert = new AlertDialog.Builder(cntx);
                    alert.SetTitle(messageTitle);
                    alert.SetMessage(messageBody)
                        .SetPositiveButton(buttonYesTitle, yesAction)
                        .SetNegativeButton(buttonNoTitle, noAction);
                    var dialog = alert.Create();
                    dialog.SetCanceledOnTouchOutside(cancelOnTouchOutside);
                    dialog.Show();
                });
            }

       }

        /// <summary>
        /// The task completes when a button is pressed; dismissing the dialog by back press
        /// completes it with false. Must be called on the UI thread.
        /// </summary>
        public static Task<bool> ShowYesNoDialogAsync(string messageTitle, string messageBody, string buttonYesTitle,
            string buttonNoTitle, Context context)
        {
            // TrySetResult is used because a button tap and a cancel can both fire; only the first
            // result counts.
            var tsc = new TaskCompletionSource<bool>();
            var alert = new AlertDialog.Builder(context);
            alert.SetTitle(messageTitle);
            alert.SetMessage(messageBody)
                .SetPositiveButton(buttonYesTitle, (o, e) => tsc.TrySetResult(true))
                .SetNegativeButton(buttonNoTitle, (o, e) => tsc.TrySetResult(false));
            var dialog = alert.Create();
            dialog.SetCanceledOnTouchOutside(false);
            // CancelEvent covers the back press, since touch-outside cancelling is turned off just
            // above.
            dialog.CancelEvent += (o, e) => tsc.TrySetResult(false);
            dialog.Show();
            return tsc.Task;
        }

        public static void ShowYesNoDialog(string messageTitle, string messageBody, string buttonYesTitle, string buttonNoTitle, EventHandler<DialogClickEventArgs> yesAction, EventHandler<DialogClickEventArgs> noAction, View view, Context context = null, bool cancelOnTouchOutside = true)
        {
            var cntx = context ?? ((App)Application.Context).CurrentActivity;
            if (cntx == null) return;
            var alert = new AlertDialog.Builder(cntx);
            alert.SetTitle(messageTitle);
            if(!string.IsNullOrEmpty(messageBody))
                alert.SetMessage(messageBody);
            AlertDialog dialog;
            // A view that still has a parent cannot be set as dialog content, so it is detached
            // first. This allows the same view to be reused across dialogs.
            if (view?.Parent is ViewGroup group)
                group.RemoveView(view);
            alert.SetPositiveButton(buttonYesTitle, yesAction).SetNegativeButton(buttonNoTitle, noAction);
            if (view != null)
            {
                alert.SetView(view);
            }

            dialog = alert.Create();
            dialog.SetCanceledOnTouchOutside(cancelOnTouchOutside);
            dialog.Show();
        }

        public static AlertDialog ShowCustomDialog(string messageTitle, string messageBody, Button yesButton, Button noButton, Button neutralButon, View view, Context context, bool cancelOnTouchOutside = true)
        {
            var alert = new AlertDialog.Builder(context);
            alert.SetTitle(messageTitle);
            if (!string.IsNullOrEmpty(messageBody))
                alert.SetMessage(messageBody);
            AlertDialog dialog;
            if (view?.Parent is ViewGroup group)
                group.RemoveView(view);
            // Each null button is skipped, so any subset of positive, neutral and negative buttons
            // can appear.
            if (yesButton != null)
            {
                alert.SetPositiveButton(yesButton.Title, yesButton.Handler);
            }

            if (neutralButon != null)
            {
                alert.SetNeutralButton(neutralButon.Title, neutralButon.Handler);
            }

            if (noButton != null)
            {
                alert.SetNegativeButton(noButton.Title, noButton.Handler);
            }

            if (view != null)
            {
                alert.SetView(view);
            }

            dialog = alert.Create();
            dialog.SetCanceledOnTouchOutside(cancelOnTouchOutside);
            dialog.Show();
            return dialog;
        }

        public static AlertDialog ShowCustomDialog(View view, Context context)
        {
            // Shows only the view, with no title, message or buttons, and touch-outside cancelling
            // left at true.
            return ShowCustomDialog(null, null, null, null, null, view, context);
        }

        public static void ShowOptionsMenu(this IMenuViewProvider menuViewProvider, Context context, List<DialogOption> options, Action onDismiss = null)
        {
            // Nothing is shown when the provider or its anchor view is null.
            if (menuViewProvider?.ViewToPoint == null) return;

            var popup = new PopupMenu(context, menuViewProvider.ViewToPoint);
            for (int i = 0; i < options.Count; i++)
            {
                var option = options[i];
                // Ids start at 1, so the option at index i gets id i+1 and order i.
                // MenuClickListener receives the same list.
                popup.Menu.Add(0, i + 1, i, option.Title);
            }

            popup.SetOnMenuItemClickListener(new MenuClickListener(options));
            // Also closed after a tap on an item, which runs first.
            popup.DismissEvent += (s, e) => onDismiss?.Invoke();
            popup.Show();
        }

        /// <summary>
        /// A title and click handler pair, used by ShowCustomDialog for each of its three button
        /// slots.
        /// </summary>
        public class Button
        {
            public string Title { get; }
            public EventHandler<DialogClickEventArgs> Handler { get; }
            public Button(string title, EventHandler<DialogClickEventArgs> handler)
            {
                Title = title;
                Handler = handler;
            }
        }
    }
}
