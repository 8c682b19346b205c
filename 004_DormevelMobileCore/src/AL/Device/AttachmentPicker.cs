/*
 * Lets the user choose an attachment source from the registered picker methods and sends the
 * outcome to a listener. The allowed-extension list is pushed to every method on registration and
 * whenever it changes. PickAttachment shows a menu of the methods that can deliver now and waits
 * for a choice. It then fetches the attachment from that method and passes the result, or an empty
 * result plus any caught exception, to TrySetResult. The listener is held only weakly, so delivery
 * retries briefly and hides the loader if nobody receives it.
 */
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Device
{
    public class AttachmentPicker : IAttachmentPicker, IAttachmentFilter
    {
        /// <summary>
        /// Weak, so the picker does not keep a listener such as a page alive; the target may be
        /// gone when a result arrives.
        /// </summary>
        private WeakReference<IAttachmentPickerResultListener> _listener;

        /// <summary>
        /// Kept so that methods registered later get the same filter as earlier ones.
        /// </summary>
        private string[] _fileExtensions;

        protected IAlertHelper AlertHelper { get; }

        /// <summary>
        /// Set when a pick starts and cleared only in TrySetResult, on every outcome.
        /// </summary>
        protected bool IsBusy { get; private set; }

        private readonly IList<IAttachmentPickerMethod> _pickerMethods;

        public AttachmentPicker(IAlertHelper alertHelper)
        {
            AlertHelper = alertHelper;
            _fileExtensions = System.Array.Empty<string>();
            _pickerMethods = new List<IAttachmentPickerMethod>();
        }

        public async Task PickAttachment()
        {
            IsBusy = true;
            try
            {
                // Completed when the user taps a menu option, or with None when the menu closes
                // without a choice.
                var source = new TaskCompletionSource<AttachmentSource>();
                var options = new List<DialogOption>(_pickerMethods.Count);

                // Only methods that report they can deliver now appear as options, in registration
                // order.
                foreach (var method in _pickerMethods)
                {
                    if (method.CanGetAttachment)
                    {
                        options.Add(new DialogOption
                        {
                            Kind = DialogOptionKind.Neutral,
                            Title = method.Source.GetSourceName(),
                            OptionAction = () => source.SetResult(method.Source)
                        });
                    }
                }

                // The dismiss callback uses TrySetResult, so it does nothing if an option already
                // completed the task.
                AlertHelper.ShowMenuOptionsDialog(null, null, options, () => source.TrySetResult(AttachmentSource.None));
                var attachmentSource = await source.Task;

                // A dismissed menu still reports an empty result, so the listener always hears
                // back.
                if (attachmentSource == AttachmentSource.None)
                {
                    TrySetResult(new AttachmentPickerResult());
                    return;
                }

                // If the source has no registered method, GetMethodOrThrow throws and the catch
                // below reports it.
                var result = await GetAttachment(attachmentSource);

                TrySetResult(result);
            }
            catch (Exception e)
            {
                // Any failure, whether in the menu, the lookup or the method itself, reaches the
                // listener as an empty result with the exception attached.
                TrySetResult(new AttachmentPickerResult(), e);
            }
        }

        public void RegisterAttachmentMethod(IAttachmentPickerMethod pickerMethod)
        {
            // None marks a dismissed menu, so a method with that source could never be chosen.
            if (pickerMethod.Source == AttachmentSource.None)
            {
                throw new UnsupportedAttachmentSource("Can't register unknown source");
            }

            // One method per source: a later registration for a source that is already present is
            // ignored, and the first one stays.
            if (_pickerMethods.Any(x => x.Source == pickerMethod.Source))
            {
                return;
            }

            // A new method gets the current filter, so setting extensions before or after
            // registration gives the same result.
            pickerMethod.SetAllowedFileExtension(_fileExtensions);
            _pickerMethods.Add(pickerMethod);
        }

        public void SetAllowedFileExtension(string[] extensions)
        {
            // Null becomes an empty array, so methods never receive null from here.
            _fileExtensions = extensions ?? System.Array.Empty<string>();
            foreach (var pickerMethod in _pickerMethods)
            {
                pickerMethod.SetAllowedFileExtension(_fileExtensions);
            }
        }


        public virtual void RegisterListener(IAttachmentPickerResultListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException(nameof(listener));
            }

            // Replaces any earlier listener; only one is held at a time.
            _listener = new WeakReference<IAttachmentPickerResultListener>(listener);
        }

        public void RemoveListener()
        {
            _listener = null;
        }

        private Task<IAttachmentPickerResult> GetAttachment(AttachmentSource source)
        {
            var method = GetMethodOrThrow(source);

            return method.GetAttachment();
        }

        private IAttachmentPickerMethod GetMethodOrThrow(AttachmentSource source)
        {
            var method = _pickerMethods.FirstOrDefault(x => x.Source == source);

            if (method == null)
            {
                throw new UnsupportedAttachmentSource("No picker registered for such source");
            }

            return method;
        }

        /// <summary>
        /// Async void, so callers do not wait for delivery and the retries run in the background.
        /// The listener gets up to three tries, with waits of 150, 300 and 450 ms after each miss.
        /// A listener that registers within about 900 ms still gets the result.
        /// </summary>
        private async void TrySetResult(IAttachmentPickerResult result, Exception error = null)
        {
            var handled = false;

            for (var i = 0; i < 3; i++)
            {
                if (_listener != null && _listener.TryGetTarget(out var target))
                {
                    // Cleared before the handler runs, so the listener sees the picker as idle and
                    // may start another pick.
                    IsBusy = false;
                    target.HandlePickerResult(result, error);
                    handled = true;
                    break;
                }

                await Task.Delay((i + 1) * 150);
            }

            IsBusy = false;

            // With no listener to take the result, the loader is hidden here so it is not left
            // showing.
            if (!handled)
            {
                AlertHelper.Loader.Hide();
            }
        }
    }

    public sealed class AttachmentPickerResult : IAttachmentPickerResult
    {
        public string FileName { get; set; }

        public System.IO.Stream Stream { get; set; }

        public string Extension { get; set; }

        public bool Success { get; set; }
    }

    public class UnsupportedFilenameException : Exception
    {
        public UnsupportedFilenameException()
        {
        }

        public UnsupportedFilenameException(string message) : base(message)
        {
        }

        public UnsupportedFilenameException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class UnsupportedAttachmentSource : Exception
    {
        public UnsupportedAttachmentSource()
        {
        }

        public UnsupportedAttachmentSource(string message) : base(message)
        {
        }

        public UnsupportedAttachmentSource(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
