/*
 * Shows Android dialogs, option menus and snackbars for the shared dialog contract, on the
 * activity that the App object reports as current. Each method reads that activity and returns
 * quietly when there is none usable. Dialogs are built with the AppAlertDialog theme. The show
 * step is posted to the main looper through a Handler, so callers on any thread can use these
 * methods. The activity can finish between the post and its run, so every posted step checks
 * IsFinishing and IsDestroyed again before showing. Menu options go instead to the top fragment
 * from the fragment stack manager.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.Utils.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;
using AlertDialog = Android.App.AlertDialog;

namespace Dormevel.Mobile.Droid.Utils.Dialogs
{
    /// <summary>
    /// Alert dialogs
    /// </summary>
    public class AlertHelper : IAlertHelper
    {
        private ILoaderUtils _loader;
        /// <summary>
        /// Resolved from the IoC container on first read and cached in _loader, so the container
        /// lookup happens once per instance.
        /// </summary>
        public ILoaderUtils Loader => _loader ?? (_loader = App.IoCContainer.Resolve<ILoaderUtils>());

        /// <summary>
        /// Показать меню с кнопками и действиями
        /// </summary>
        /// <param name="message">тест</param>
        /// <param name="title">заловок</param>
        /// <param name="options"></param>
        public void ShowMenuOptionsDialog(string message, string title, List<DialogOption> options, Action onDismiss = null)
        {
            Android.App.Activity act = (Application.Context as App).CurrentActivity;

            // Returns when there is no activity, or when it is finishing or destroyed; a null
            // activity short-circuits the test, so IsDestroyed is never read on null.
            if (!(act != null && !act.IsFinishing) || act.IsDestroyed)
                return;

            // The menu is anchored on the fragment at the top of the stack; if that fragment does
            // not implement IMenuViewProvider, nothing is shown and onDismiss is not called.
            AndroidX.Fragment.App.Fragment currTopFragment = App.IoCContainer.Resolve<IFragmentsStackManager>().GetCurrentTopFragment();
            if (currTopFragment is IMenuViewProvider fr)
            {
                DialogUtils.ShowOptionsMenu(fr, act, options, onDismiss);
            }
        }

        /// <summary>
        /// Показать диалог с кнопкой
        /// </summary>
        /// <param name="message">тест</param>
        /// <param name="title">заловок</param>
        /// <param name="okBtnText">текст кнопкт</param>
        /// <param name="okAction">действие на кнопку</param>
        public void ShowOkDialog(string message, string title, string okBtnText, Action okAction)
        {
            Android.App.Activity act = (Application.Context as App).CurrentActivity;
            if (act == null)
                return;

            // The theme wrapper applies the AppAlertDialog style to a dialog built on the current
            // activity.
            AlertDialog.Builder alert = new AlertDialog.Builder(new ContextThemeWrapper(act, Resource.Style.AppAlertDialog));
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton(okBtnText, (sender, args) => {
                okAction?.Invoke();
            });
            // Not cancelable, so back or an outside tap cannot close it; only the button does, and
            // it runs okAction when that is not null.
            alert.SetCancelable(false);

            // The builder is filled on the calling thread, while creating and showing the dialog
            // happen on the main looper.
            Handler h = new Handler(Looper.MainLooper);
            h.Post(() =>
            {
                // Checked again inside the post because the activity may have finished after the
                // null check above.
                if (act.IsFinishing || act.IsDestroyed)
                    return;
                alert.Create().Show();
            });
        }

        /// <summary>
        /// Показать диалог
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="title">title</param>
        /// <param name="options"></param>
        public void ShowOptionsDialog(string message, string title, List<DialogOption> options)
        {
            // Nothing is shown for a null or empty list.
            if (options == null || options.Count == 0)
                return;

            Android.App.Activity act = (Application.Context as App).CurrentActivity;
            if (act == null)
                return;

            AlertDialog.Builder alert = new AlertDialog.Builder(new ContextThemeWrapper(act, Resource.Style.AppAlertDialog));
            alert.SetTitle(title);
            alert.SetMessage(message);

            // If any Kind occurs more than once and there are at least three options, buttons are
            // assigned by position, not by Kind: options[0] positive, options[1] negative,
            // options[2] neutral, and options past the third get no button. For example, Positive,
            // Positive, Negative puts those three titles on the positive, negative and neutral
            // buttons in that order.
            if (options.GroupBy(o => o.Kind).Where(optionsGroup => optionsGroup.Count() > 1).Any() && options.Count >= 3)
            {
                alert.SetPositiveButton(options[0].Title, (sender, args) => {
                    options[0].OptionAction?.Invoke();
                });

                alert.SetNegativeButton(options[1].Title, (sender, args) => {
                    options[1].OptionAction?.Invoke();
                });

                alert.SetNeutralButton(options[2].Title, (sender, args) => {
                    options[2].OptionAction?.Invoke();
                });
            }
            else
            {
                // Otherwise each option takes the button of its Kind. With fewer than three
                // options, two of the same Kind can still reach here, and the later one replaces
                // the title and action of the earlier button.
                foreach (var item in options)
                {
                    switch (item.Kind)
                    {
                        case DialogOptionKind.Neutral:
                            alert.SetNeutralButton(item.Title, (sender, args) => {
                                item.OptionAction?.Invoke();
                            });
                            break;
                        case DialogOptionKind.Positive:
                            alert.SetPositiveButton(item.Title, (sender, args) => {
                                item.OptionAction?.Invoke();
                            });
                            break;
                        case DialogOptionKind.Negative:
                            alert.SetNegativeButton(item.Title, (sender, args) => {
                                item.OptionAction?.Invoke();
                            });
                            break;

                        // Any Kind other than the three named ones is shown as the neutral button.
                        default:
                            alert.SetNeutralButton(item.Title, (sender, args) => {
                                item.OptionAction?.Invoke();
                            });
                            break;
                    }
                }
            }

            // Not cancelable, so the dialog closes only through one of its buttons.
            alert.SetCancelable(false);

            Handler h = new Handler(Looper.MainLooper);
            h.Post(() =>
            {
                if (act.IsFinishing || act.IsDestroyed)
                    return;
                alert.Create().Show();
            });
        }

        /// <summary>
        /// Shows a single-choice list of option titles and preselects the first option with Checked
        /// true; FindIndex returns -1 when none is checked, which leaves no row selected.
        /// </summary>
        public void ShowCheckMenuOptionsDialog(string title, List<CheckBoxDialogOption> options)
        {
            if (options == null || options.Count == 0)
                return;

            Android.App.Activity act = (Application.Context as App).CurrentActivity;
            if (act == null)
                return;

            AlertDialog.Builder builder = new AlertDialog.Builder(new ContextThemeWrapper(act, Resource.Style.AppAlertDialog));
            builder.SetTitle(title);

            builder.SetSingleChoiceItems(options.Select(x => x.Title).ToArray(), options.FindIndex(x => x.Checked == true), (sender, args) =>
            {
                (sender as AlertDialog)?.Dismiss();
                // Tapping a row dismisses the dialog, then runs that row's action.
                // ElementAtOrDefault gives null for an index outside the list, and then nothing
                // runs.
                options.ElementAtOrDefault(args.Which)?.OptionAction?.Invoke();
            });

            Handler h = new Handler(Looper.MainLooper);
            h.Post(() =>
            {
                if (act.IsFinishing || act.IsDestroyed)
                    return;
                // Show creates and shows the dialog in one step; cancelable is left at the builder
                // default.
                builder.Show();
            });
        }

        /// <summary>
        /// Показать сообщение в сноубаре
        /// </summary>
        /// <param name="text">текст</param>
        /// <param name="msec">время показа в мс</param>
        public void ShowSnackBar(string text, int msec = 1350)
        {
            Android.App.Activity act = (Application.Context as App).CurrentActivity;

            ISnackBarContainer viewForSnack = act as ISnackBarContainer;
            // The current activity must implement ISnackBarContainer and expose a container; a
            // null activity fails the same test, so nothing is shown.
            if (viewForSnack?.SnackBarContainer == null)
                return;

            if (act != null)
                KeyboardUtils.HideKeyboard(act);

            Handler h = new Handler(Looper.MainLooper);
            h.Post(() =>
            {
                if (act.IsFinishing || act.IsDestroyed)
                    return;
                // msec is passed on as the display time in milliseconds and defaults to 1350.
                AlertUtils.ShowSnack(viewForSnack?.SnackBarContainer, text, msec);
            });
        }

        /// <summary>
        /// Maps the index that Android passes as which to an action in the list; an index at or
        /// past the end is ignored, and null entries are skipped.
        /// </summary>
        class DialogClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            List<Action> _dialogActions;
            public DialogClickListener(List<Action> dialogActions)
            {
                _dialogActions = dialogActions;
            }

            public void OnClick(IDialogInterface dialog, int which)
            {

                if (_dialogActions.Count <= which)
                    return;

                _dialogActions[which]?.Invoke();
            }
        }

        public void InputAlert(string title, string message, string placeholder, Action<string> okButtonAction)
        {
            Android.App.Activity act = (Application.Context as App).CurrentActivity;

            if (act == null)
                return;

            AlertDialog.Builder alert = new AlertDialog.Builder(new ContextThemeWrapper(act, Resource.Style.AppAlertDialog));

            // The EditText is created on the activity and set as the dialog content, with
            // placeholder as its hint.
            Android.Widget.EditText input = new Android.Widget.EditText(act);
            input.Hint = placeholder;
            alert.SetView(input);

            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton(AppStrings.Message_Ok, (sender, args) => {
                // OK passes the text typed into the field to okButtonAction.
                okButtonAction?.Invoke(input?.Text);
            });
            // Cancel has an empty handler, and because the dialog is cancelable, back or an
            // outside tap also closes it without calling okButtonAction.
            alert.SetNegativeButton(AppStrings.Message_Cancel, (sender, args) => {  });
            alert.SetCancelable(true);

            Handler h = new Handler(Looper.MainLooper);
            // As with the other dialogs, the activity state is checked before showing.
            h.Post(() =>
            {
                if (act.IsFinishing || act.IsDestroyed)
                    return;
                alert.Create().Show();
            });
        }
    }
}
