/*
 * Backs the screen that shows a single order note. On creation it loads the note by note and order
 * id and copies its text, sender, date, type and attachments into bindable properties. Attachments
 * are listed non-images first and split into two columns by position. Tapping an attachment gives
 * dialog options: open an image by downloading it to a path and passing that to the image viewer,
 * or hand the attachment to a platform helper for saving. Downloads share one cancellation source
 * that each new request replaces, and the bottom button replies to agent notes or otherwise closes
 * the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes.Contracts;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
    public sealed class OrderNoteScreenViewModel : BaseOrderNoteScreenViewModel<OrderNoteNavigationParameter>
    {
        private const string _caller = nameof(OrderNoteScreenViewModel);

        private readonly IOrderNoteManager _orderNoteManager;

        private IImageViewer _imageViewer;
        private IImageViewer ImageViewer => _imageViewer ?? (_imageViewer = App.IoCContainer.Resolve<IImageViewer>());

        private OrderNoteViewModel _noteViewModel;

        private CancellationTokenSource _cts;

        /// <summary>
        /// Held weakly, so the view model does not keep the platform helper alive; when it is unset
        /// or collected, saving does nothing.
        /// </summary>
        public WeakReference<IOrderNoteScreenHelper> WeakOrderNoteScreenHelper { get; set; }

        public NoteAttachmentViewModel[] NoteAttachments { get; private set; }
        /// <summary>
        /// Even positions go left and odd ones right: five attachments put indices 0, 2 and 4 on
        /// the left and 1 and 3 on the right.
        /// </summary>
        public NoteAttachmentViewModel[] LeftColumnAttachments =>
            NoteAttachments.Where((x, index) => index % 2 == 0).ToArray();
        public NoteAttachmentViewModel[] RightColumnAttachments =>
            NoteAttachments.Where((x, index) => index % 2 != 0).ToArray();

        public string NoteText { get; private set; }
        public string BottomButtonTitle { get; private set; }

        public string SenderName { get; private set; }
        public string Date { get; private set; }

        /// <summary>
        /// Must be set before GetAttachmentBytes or GetAttachmentPath, which look the attachment up
        /// by this id.
        /// </summary>
        public long SelectedAttachmentId { get; set; }

        public OrderNoteType NoteType { get; private set; }

        public OrderNoteScreenViewModel(IOrderNoteManager orderNoteManager)
        {
            _orderNoteManager = orderNoteManager;
            // Starts empty, so the column properties can be read before ViewCreated runs Init.
            NoteAttachments = Array.Empty<NoteAttachmentViewModel>();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Init();
        }

        private void Init()
        {
            _noteViewModel = _orderNoteManager.GetNote(NavigationParameter.NoteId, NavigationParameter.OrderId);

            NoteText = _noteViewModel.Text;
            // OrderBy on a bool puts false before true, so non-image attachments come first and
            // keep their relative order.
            NoteAttachments = _noteViewModel.Attachments
                .OrderBy(a => a.IsImage)
                .ToArray();
            SenderName = _noteViewModel.Title;
            Date = _noteViewModel.Date;
            NoteType = _noteViewModel.NoteType;

            // Agent notes offer a reply and any other type only closes; the chosen text is
            // upper-cased for display.
            BottomButtonTitle = (_noteViewModel.NoteType == OrderNoteType.Agent
                    ? AppStrings.OrderNote_ReplyButtonTitle
                    : AppStrings.Close)
                .ToUpper();
        }

        public List<DialogOption> GetAttachmentDialogOptions(NoteAttachmentViewModel model)
        {
            var options = new List<DialogOption>();

            // Only images get an Open option; every attachment gets Download.
            if (model.IsImage)
            {
                options.Add(new DialogOption
                {
                    Kind = DialogOptionKind.Neutral,
                    Title = AppStrings.Message_Open,
                    OptionAction = async () => await ViewImageAttachment(model)
                });
            }

            options.Add(new DialogOption
            {
                Kind = DialogOptionKind.Neutral,
                Title = AppStrings.Message_Download,
                OptionAction = () => SaveAttachmentToUserDirectory(model)
            });

            return options;
        }

        public void SaveAttachmentToUserDirectory(NoteAttachmentViewModel model)
        {
            if (WeakOrderNoteScreenHelper != null && WeakOrderNoteScreenHelper.TryGetTarget(out var helper))
            {
                helper.StartSaveAsDialog(model);
            }
        }

        public async Task<byte[]> GetAttachmentBytes()
        {
            // Cancels any download still running from an earlier request before this one starts.
            InitTokenSource();

            try
            {
                // SingleOrDefault gives null when no id matches and throws if more than one does;
                // that throw lands in the general catch below.
                var attachment = _noteViewModel.Attachments
                    .SingleOrDefault(a => a.Id == SelectedAttachmentId);

                // A missing attachment, or one without an extension, is reported by a snackbar and
                // returns null instead of throwing.
                if (string.IsNullOrEmpty(attachment?.Ext))
                {
                    AlertHelper.ShowSnackBar(AppStrings.Message_UnknownFileType);
                    return null;
                }

                // The loader's Cancel button cancels the token passed to the download, which
                // surfaces here as OperationCanceledException.
                AlertHelper.Loader.Show(AppStrings.LoaderMessage_LoadingAttachment, AppStrings.Cancel, _cts.Cancel);

                return await _orderNoteManager.GetAttachmentContent(NavigationParameter.OrderId, attachment, _cts.Token);
            }
            catch (OperationCanceledException)
            {
                // Each catch logs and, except for cancellation, shows a dialog, then rethrows, so
                // callers must handle the exception. The finally always hides the loader.
                Logger.Warning(_caller, "Attachment downloading has been stopped by user");
                throw;
            }
            catch (NetworkException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.ShowOkDialog(e.Message, AppStrings.Error_Network_Issue_Title);
                throw;
            }
            catch (OrderNoteAttachmentEmptyException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.ShowOkDialog(e.Message, AppStrings.Message_Error);
                throw;
            }
            catch (DormevelException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.Loader.Hide();
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.Error_SomethingWentWrong);
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.Loader.Hide();
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.Error_SomethingWentWrong);
                throw;
            }
            finally
            {
                AlertHelper.Loader.Hide();
            }
        }

        public async Task<string> GetAttachmentPath()
        {
            // Same flow as GetAttachmentBytes, except that the manager returns a file path, an
            // unknown file type gives an empty string, and the cancel callback also hides the
            // loader itself.
            InitTokenSource();

            try
            {
                var attachment = _noteViewModel.Attachments
                    .SingleOrDefault(a => a.Id == SelectedAttachmentId);

                if (string.IsNullOrEmpty(attachment?.Ext))
                {
                    AlertHelper.ShowSnackBar(AppStrings.Message_UnknownFileType);
                    return string.Empty;
                }

                AlertHelper.Loader.Show(
                    AppStrings.LoaderMessage_LoadingAttachment,
                    AppStrings.Cancel,
                    () =>
                    {
                        _cts.Cancel();
                        AlertHelper.Loader.Hide();
                    });

                return await _orderNoteManager.GetAttachment(NavigationParameter.OrderId, attachment, _cts.Token);
            }
            catch (OperationCanceledException)
            {
                Logger.Warning(_caller, "Attachment downloading has been stopped by user");
                throw;
            }
            catch (NetworkException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.Loader.Hide();
                AlertHelper.ShowOkDialog(e.Message, AppStrings.Error_Network_Issue_Title);
                throw;
            }
            catch (OrderNoteAttachmentEmptyException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.ShowOkDialog(e.Message, AppStrings.Message_Error);
                throw;
            }
            catch (DormevelException e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.Loader.Hide();
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.Error_SomethingWentWrong);
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.Loader.Hide();
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.Error_SomethingWentWrong);
                throw;
            }
            finally
            {
                AlertHelper.Loader.Hide();
            }
        }

        public void BottomButtonClick()
        {
            // Agent notes lead to the add-note screen, passing 0 with the current order id; other
            // note types just go back.
            if (_noteViewModel.NoteType == OrderNoteType.Agent)
            {
                Navigator.NavigateTo(new SingleScreen(
                    typeof(AddOrderNoteViewModel),
                    new OrderNoteNavigationParameter(0, NavigationParameter.OrderId)));
            }
            else
            {
                NavigateBack();
            }
        }

        #region Private methods

        private async Task ViewImageAttachment(NoteAttachmentViewModel model)
        {
            // The tapped attachment must be selected first, because GetAttachmentPath looks it up
            // by SelectedAttachmentId.
            SelectedAttachmentId = model.Id;

            string path;

            try
            {
                path = await GetAttachmentPath();
            }
            catch (Exception)
            {
                // GetAttachmentPath has already logged every failure and, apart from cancellation,
                // shown it to the user, so the exception is swallowed here and nothing is opened.
                return;
            }

            OpenImage(path);
        }

        private void OpenImage(string attachmentPath)
        {
            // An empty path, which GetAttachmentPath returns for an unknown file type, opens
            // nothing.
            if (string.IsNullOrEmpty(attachmentPath))
            {
                return;
            }

            try
            {
                ImageViewer.OpenImage(attachmentPath);
            }
            catch (Exception e)
            {
                Logger.Error(_caller, e.Message, e);
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.Error_SomethingWentWrong);
            }
        }

        private void InitTokenSource()
        {
            // The previous source is cancelled if still live and then replaced, so each download
            // gets a fresh, uncancelled token.
            if (_cts != null && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
            }
            _cts = new CancellationTokenSource();
        }

        #endregion
    }
}
