/*
 * Edits one order note. When the view is created, a background task loads the stored draft, or a
 * new note, from the manager and copies its text, attachments and flags into bindable properties;
 * MapNoteData copies them back before each save or send. While the view is visible, a timer
 * autosaves the draft, and leaving the view stops the timer and saves unless the note was sent.
 * Sending checks that the API is reachable, settles the assistance flag and then sends with a
 * fresh cancellation token. Attachments come back through HandlePickerResult on this registered
 * listener, and the draft is then reloaded to refresh the list.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using static Dormevel.Mobile.Core.Resources.AppStrings;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
	public sealed class AddOrderNoteViewModel : BaseOrderNoteScreenViewModel<OrderNoteNavigationParameter>, IAttachmentPickerResultListener
	{
		/// <summary>
		/// Tag passed to every Logger call in this class.
		/// </summary>
		private const string _caller = "AddOrderNoteViewModel";

		private const string _greyColor = "#AAAAAA";

		/// <summary>
		/// Set only after a successful send; ViewDisappeared checks it so a sent note is not saved
		/// again as a draft.
		/// </summary>
		private bool _noteSent = false;

		private readonly IOrderNoteManager _orderNoteManager;
		private readonly ITimerService _timerService;
		private readonly IAttachmentPicker _attachmentPicker;
		/// <summary>
		/// Read once in the constructor; it supplies the file count limit and the allowed
		/// extensions for the picker.
		/// </summary>
		private readonly OrderNoteConfig _attachmentsConfig;

		/// <summary>
		/// The note being edited. It stays null until the first InitFromDraft task assigns it, and
		/// each later reload replaces it.
		/// </summary>
		private OrderNoteViewModel _noteViewModel;

		/// <summary>
		/// A new source is made for each send by InitTokenSource, and its token is handed to
		/// SendNote.
		/// </summary>
		private CancellationTokenSource _cts;

		public override string ScreenTitle => OrderNotes_Add_ScreenTitle;

		public string Placeholder => OrderNotes_Add_TextPlaceholder;

		public string Text { get; set; }

		public string SendButtonTitle => OrderNotes_Add_SendButtonTitle;

		/// <summary>
		/// Orange once Text is non-empty, otherwise the grey constant.
		/// </summary>
		public string SendButtonBackgroundColor =>
			!string.IsNullOrEmpty(Text) ? GlobalConstants.Color.DormevelOrange : _greyColor;

		/// <summary>
		/// True as soon as at least one attachment is loaded.
		/// </summary>
		public bool PaymentDocsBlockVisible => NoteAttachments.Any();

		public string PaymentDocsTitleText => OrderNotes_Add_PaymentDocsTitle;

		public bool PaymentDocsChecked { get; set; }

		public string FurtherAssistanceTitleText => OrderNotes_Add_FurtherAssistanceTitle;

		/// <summary>
		/// The getter returns true whatever is assigned and the setter discards the value, so
		/// MapNoteData always writes RequiresFurtherAssistance as true.
		/// </summary>
		public bool FurtherAssistanceChecked
		{
			get => true;
			set { }
		}

		public NoteAttachmentViewModel[] NoteAttachments { get; private set; }
		/// <summary>
		/// Splits the attachments into two columns by position: indexes 0, 2, 4 go left and 1, 3, 5
		/// go right, so five attachments give three on the left and two on the right.
		/// </summary>
		public NoteAttachmentViewModel[] LeftColumnAttachments => NoteAttachments
			.Where((x, index) => index % 2 == 0)
			.ToArray();
		public NoteAttachmentViewModel[] RightColumnAttachments => NoteAttachments
			.Where((x, index) => index % 2 != 0)
			.ToArray();

		public string LoaderText => Loader_Processing;

		public AddOrderNoteViewModel(
			IOrderNoteManager orderNoteManager,
			ITimerService timerService,
			IAttachmentPicker attachmentPicker)
		{
			_orderNoteManager = orderNoteManager;
			_timerService = timerService;
			_attachmentPicker = attachmentPicker;
			_attachmentsConfig = _orderNoteManager.GetConfig();

			NoteAttachments = Array.Empty<NoteAttachmentViewModel>();
		}

		public override void ViewCreated()
		{
			base.ViewCreated();

			// Loading here fills Text and the attachments before the view appears.
			InitFromDraft();
		}
		public override void ViewAppeared()
		{
			base.ViewAppeared();

			// Registering makes this instance receive HandlePickerResult while it is visible;
			// ViewDisappeared removes the listener.
			_attachmentPicker.RegisterListener(this);

			// Starts the periodic autosave through TimerService_ScheduledEvent.
			InitTimer();
		}

		public override void ViewDisappeared()
		{
			base.ViewDisappeared();

			// The timer is stopped before the final save so no tick fires after the view is gone.
			StopTimer();

			if (!_noteSent)
				SaveDraft();

			_attachmentPicker.RemoveListener();
		}

		public async void OnSendClick()
		{
			if (string.IsNullOrEmpty(Text))
			{
				AlertHelper.ShowSnackBar(OrderNotes_Add_TextEmptyAlert);
				return;
			}

			// The helper is called with a loader option that both starts and stops the loader; on
			// false the send ends here.
			var isApiAvailable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.StartAndStop);

			if (!isApiAvailable)
				return;

			FurtherAssistanceChecked = await GetAssistanceConfirmation().ConfigureAwait(false);

			// Autosave pauses during the send. Only cancellation and network errors restart it,
			// and a successful send leaves it stopped.
			StopTimer();

			try
			{
				// Cancels a previous token that is still active, then creates a new one.
				InitTokenSource();

				AlertHelper.Loader.Show(OrderNotes_Add_Sending);

				// Copies the current text and flags into _noteViewModel so the sent note matches
				// the screen.
				MapNoteData();

				await _orderNoteManager.SendNote(_noteViewModel, _cts.Token).ConfigureAwait(false);

				AlertHelper.Loader.Hide();

				_noteSent = true;

				// When assistance is requested, navigation back waits for the dialog's OK button;
				// otherwise a snackbar is shown and navigation happens at once.
				if (FurtherAssistanceChecked)
					AlertHelper.ShowOkDialog(OrderNotes_Add_FurtherAssistanceAlertMessage_Checked,
						Message_Confirmation, Message_Ok, NavigateBack);
				else
				{
					AlertHelper.ShowSnackBar(OrderNotes_Add_Sent);
					NavigateBack();
				}
			}
			catch (OperationCanceledException)
			{
				// Cancellation leaves the note unsent, so the autosave timer is restarted to keep
				// the draft current.
				Logger.Warning(_caller, "Order note sending has been stopped by user");
				AlertHelper.Loader.Hide();

				InitTimer();
			}
			catch (NetworkException ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				AlertHelper.Loader.Hide();
				// InitTimer is the dialog's callback, so autosave resumes when the network error
				// dialog is dismissed; the generic catch below does not restart it.
				AlertHelper.ShowOkDialog(ex.Message, Error_Network_Issue_Title, Message_Ok, InitTimer);
			}
			catch (Exception ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				AlertHelper.Loader.Hide();
				AlertHelper.ShowOkDialog(Error_SomethingWentWrong_Message, Error_SomethingWentWrong, Message_Ok);
			}
		}

		/// <summary>
		/// Picking is refused when the count equals MaxFilesCount: with a limit of 5 and five
		/// attachments, a snackbar shows the limit and the picker does not open.
		/// </summary>
		public void OnAddAttachmentClick()
		{
			var currentPaymentDocsFiles = NoteAttachments;

			if (currentPaymentDocsFiles.Length == _attachmentsConfig.MaxFilesCount)
			{
				AlertHelper.ShowSnackBar(string.Format(OrderNotes_Add_AttachmentsLimitationReached,
						_attachmentsConfig.MaxFilesCount));
				return;
			}

			// Saves the typed text before the picker takes over; SaveDraft does nothing when Text
			// is empty.
			SaveDraft();

			_attachmentPicker.SetAllowedFileExtension(_attachmentsConfig.AllowedFileExtensions);
			// The task is not awaited; the outcome arrives later through HandlePickerResult.
			_attachmentPicker.PickAttachment().ConfigureAwait(false);
		}

		/// <summary>
		/// An error goes to HandleAttachmnetPickerError. An unsuccessful result saves nothing but
		/// still runs the finally block. A successful result copies the current fields and stores
		/// the stream under its file name for this note.
		/// </summary>
		public void HandlePickerResult(IAttachmentPickerResult result, Exception error = null)
		{
			if (error != null)
			{
				HandleAttachmnetPickerError(error);
				return;
			}

			try
			{
				if (!result.Success)
					return;

				MapNoteData();

				_orderNoteManager.SaveAttachment(result.Stream, result.FileName, _noteViewModel);
			}
			catch (DormevelException ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				AlertHelper.Loader.Hide();
				AlertHelper.ShowSnackBar(ex.Message);
			}
			catch (Exception ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				AlertHelper.Loader.Hide();
				ShowSomethingWentWrong(null, ex);
			}
			finally
			{
				AlertHelper.Loader.Hide();
				// Reloading after every outcome refreshes NoteAttachments from the manager,
				// including an attachment that was just saved.
				InitFromDraft();
			}
		}

		private void HandleAttachmnetPickerError(Exception error)
		{
			if (error == null)
				return;

			// Unsupported files get their own message and any other error gets the generic one;
			// the draft is reloaded in both cases.
			if (error is UnsupportedFilenameException)
				AlertHelper.ShowSnackBar(OrderNotes_Add_UnsupportedFile);
			else
				ShowSomethingWentWrong(null, error);

			InitFromDraft();
			AlertHelper.Loader.Hide();
		}

		/// <summary>
		/// A null model is ignored. The draft is reloaded after the removal, even one that fails,
		/// so the list shows the stored state.
		/// </summary>
		public void OnRemoveAttachmentClick(NoteAttachmentViewModel model)
		{
			if (model == null)
				return;

			try
			{
				_orderNoteManager.RemoveAttachment(model);
			}
			catch (Exception ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				ShowSomethingWentWrong(null, ex);
			}
			finally
			{
				InitFromDraft();
			}
		}

		/// <summary>
		/// Throws ArgumentException at once when the navigation parameter has no order id.
		/// Otherwise it returns immediately and loads on a thread-pool task, so the new state
		/// arrives later; a failure shows an error and navigates back.
		/// </summary>
		private void InitFromDraft()
		{
			if (string.IsNullOrEmpty(NavigationParameter.OrderId))
				throw new ArgumentException(nameof(NavigationParameter.OrderId));

			Task.Run(() =>
			{
				try
				{
					_noteViewModel = _orderNoteManager.GetDraftOrNew(NavigationParameter.OrderId);

					UnwrapNote(_noteViewModel);
				}
				catch (Exception ex)
				{
					Logger.Error(_caller, ex.Message, ex);

					ShowSomethingWentWrong(NavigateBack, ex);
				}
			});
		}

		private void SaveDraft()
		{
			// When Text is empty, nothing is saved. Otherwise the save runs on a background task,
			// and its errors are only logged.
			if (string.IsNullOrEmpty(Text))
				return;

			Task.Run(() =>
			{
				try
				{
					MapNoteData();

					_orderNoteManager.SaveNote(_noteViewModel);

					// When the note's Id is still 0 after SaveNote, InitFromDraft replaces
					// _noteViewModel with what GetDraftOrNew returns.
					if (_noteViewModel.Id == 0)
						InitFromDraft();
				}
				catch (Exception ex)
				{
					Logger.Error(_caller, ex.Message, ex);
				}
			});
		}

		private void MapNoteData()
		{
			_noteViewModel.Text = Text;
			_noteViewModel.ContainsPaymentDocuments = PaymentDocsChecked;
			_noteViewModel.RequiresFurtherAssistance = FurtherAssistanceChecked;
		}

		private void UnwrapNote(OrderNoteViewModel note)
		{
			Text = note.Text;
			NoteAttachments = note.Attachments;
			PaymentDocsChecked = note.ContainsPaymentDocuments;
			FurtherAssistanceChecked = note.RequiresFurtherAssistance;

			// Notifications are raised for Text and NoteAttachments only. The flags, the column
			// arrays and PaymentDocsBlockVisible get none here.
			RaisePropertyChanged(() => Text);
			RaisePropertyChanged(() => NoteAttachments);
		}

		/// <summary>
		/// When FurtherAssistanceChecked is false, shows a two-option dialog and returns a task
		/// that completes when an option is chosen: OK gives false and the need option gives true.
		/// Otherwise it completes at once with true.
		/// </summary>
		private Task<bool> GetAssistanceConfirmation()
		{
			if (!FurtherAssistanceChecked)
			{
				var tcs = new TaskCompletionSource<bool>();

				AlertHelper.ShowOptionsDialog(OrderNotes_Add_FurtherAssistanceAlertMessage_Unchecked, Message_Confirmation, new List<DialogOption>()
					{
						new DialogOption()
						{
							Kind = DialogOptionKind.Neutral,
							Title = Message_Ok,
							OptionAction = () => { tcs.SetResult(false); }
						},
						new DialogOption()
						{
							Kind = DialogOptionKind.Positive,
							Title = OrderNotes_Add_FurtherAssistanceAlert_Need,
							OptionAction = () => { tcs.SetResult(true); }
						}
					}
				);

				return tcs.Task;
			}

			return Task.FromResult(true);
		}

		private void TimerService_ScheduledEvent(object sender, EventArgs e)
		{
			// Each timer tick autosaves the draft.
			SaveDraft();
		}

		private void InitTokenSource()
		{
			if (_cts != null && !_cts.IsCancellationRequested)
				_cts.Cancel();

			_cts = new CancellationTokenSource();
		}

		/// <summary>
		/// Each call adds one more handler, so every InitTimer must be paired with StopTimer, which
		/// stops the timer and then removes the handler, or ticks would save more than once.
		/// </summary>
		private void InitTimer()
		{
			_timerService.ScheduledEvent += TimerService_ScheduledEvent;
			_timerService.StartDefaultTimer();
		}

		private void StopTimer()
		{
			_timerService.StopTimer();
			_timerService.ScheduledEvent -= TimerService_ScheduledEvent;
		}
	}
}
