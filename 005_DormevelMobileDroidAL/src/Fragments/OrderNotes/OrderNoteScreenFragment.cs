/*
 * Shows one order note: header text, the note body rendered as HTML in a web view, and its
 * attachments split into left and right columns. Tapping an attachment stores its id on the view
 * model and opens an options menu for it. The fragment gives the view model a weak reference to
 * itself as IOrderNoteScreenHelper. StartSaveAsDialog opens a system create-document picker, and
 * the result callback fetches the attachment bytes again, writes them to the chosen location and
 * opens the file. The selected attachment id survives recreation through the saved instance state
 * bundle.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Activity.Result;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Common;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using System;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;

using Dormevel.Mobile.Core.AL.ViewModels.Screens;

using Dormevel.Mobile.Droid.AL.Fragments.Common;

using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

using Dormevel.Mobile.Droid.AL.Utils;

using Android.Content;

using Java.IO;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.OrderNotes
{
	public sealed class OrderNoteScreenFragment : BaseFragment<
		OrderNoteScreenViewModel>, IOrderNoteScreenHelper
	{
		/// <summary>
		/// Bundle key for the selected attachment id; OnSaveInstanceState writes it and
		/// OnViewCreated reads it back.
		/// </summary>
		private const string SelectedAttachmentIdKey = "SelectedAttachmentIdKey";
		private const string _caller = "OrderNoteScreenFragment";

		private readonly ActivityResultLauncher _saveAsLauncher;

		public OrderNoteScreenFragment()
		{
			// AndroidX requires a result launcher to be registered before the fragment is created,
			// so registration happens in the constructor rather than in a lifecycle callback.
			_saveAsLauncher = RegisterForActivityResult(new AndroidX.Activity.Result.Contract.ActivityResultContracts.StartActivityForResult(), new ActivityResultCallback<ActivityResult>(OnSaveAsResult));
		}

		[ViewOutlet(Resource.Id.tvTitle)] 
		public TextView Title { get; set; }
		[ViewOutlet(Resource.Id.tvSubtitle)] 
		public TextView SubTitle { get; set; }
		[ViewOutlet(Resource.Id.tvSenderName)] 
		public TextView SenderName { get; set; }
		[ViewOutlet(Resource.Id.tvDate)] 
		public TextView Date { get; set; }
		
		[ViewOutlet(Resource.Id.backIcon)] 
		public ImageButton BackIcon { get; set; }
		[ViewOutlet(Resource.Id.btnBottom)] 
		public Button BottomButton { get; set; }
		[ViewOutlet(Resource.Id.attachmentsContainerLeft)] 
		public LinearLayout AttachmentsContainerLeft { get; set; }
		[ViewOutlet(Resource.Id.attachmentsContainerRight)] 
		public LinearLayout AttachmentsContainerRight { get; set; }
		[ViewOutlet(Resource.Id.txtNote)] 
		public TextView TxtNote { get; set; }
		
		[ViewOutlet(Resource.Id.messageWebView)]
		public Android.Webkit.WebView MessageWebView { get; set; }

		public static OrderNoteScreenFragment NewInstance()
		{
			return new OrderNoteScreenFragment();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.fragment_order_note_screen, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// The id is restored before InitView so it is already on the view model when the
			// screen is bound.
			if (savedInstanceState != null && savedInstanceState.ContainsKey(SelectedAttachmentIdKey))
			{
				ViewModel.SelectedAttachmentId = savedInstanceState.GetLong(SelectedAttachmentIdKey);
			}

			InitView();
		}

		public override void OnResume()
		{
			base.OnResume();
			// Handlers are added here and removed in OnPause, so repeated resumes never attach a
			// second copy. Attachments are rebound on each resume so the columns match the view
			// model's current arrays.
			RegisterEvents();
			BindAttachments();
		}

		public override void OnPause()
		{
			base.OnPause();
			UnregisterEvents();
		}

		public async void StartSaveAsDialog(NoteAttachmentViewModel model)
		{
			byte[] fileBytes;
			try
			{
				// The bytes are fetched only to check that there is something to save. A failure,
				// null or empty result ends the method quietly and no picker is shown.
				fileBytes = await ViewModel.GetAttachmentBytes();
			}
			catch (Exception)
			{
				return;
			}

			if (fileBytes == null || fileBytes.Length == 0)
				return;

			try
			{
				var intent = new Intent(Intent.ActionCreateDocument);
				intent.AddCategory(Intent.CategoryOpenable);
				// Any MIME type is accepted. The attachment's file name is the suggested document
				// title, and its id rides along as an extra.
				intent.SetType("*/*");
				intent.PutExtra(Intent.ExtraTitle, model.FileName);
				intent.PutExtra(AppConstants.ExtrasId.AttacmentId, model.Id);
				_saveAsLauncher.Launch(intent);
			}
			catch (Exception ex)
			{
				Logger.Error(_caller, ex.Message, ex);
				ViewModel.AlertHelper.ShowOkDialog(
				   AppStrings.Error_SomethingWentWrong_Message,
				   AppStrings.Error_SomethingWentWrong,
				   AppStrings.Message_Ok);
			}
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutLong(SelectedAttachmentIdKey, ViewModel.SelectedAttachmentId);
		}

		private async void OnSaveAsResult(ActivityResult result)
		{
			// -1 is the Android RESULT_OK code; a cancelled picker returns 0 and nothing happens.
			if (result.ResultCode == -1)
			{
				byte[] fileBytes;
				try
				{
					fileBytes = await ViewModel.GetAttachmentBytes();
				}
				catch (Exception)
				{
					return;
				}

				if (fileBytes == null || fileBytes.Length == 0)
					return;

				try
				{
					// result.Data.Data is the URI the user chose in the picker. On a reported
					// write failure, a file at that URI's path is deleted if one exists; on
					// success the system opens the saved file.
					var savedSuccessfully = await FileUtils.SaveFileToUri(result.Data.Data, fileBytes);
					if (savedSuccessfully)
					{
						FileUtils.OpenFileBySystemIntent(Activity, result.Data.Data);
					}
					else
					{
						using var tempFile = new Java.IO.File(result.Data.Data.Path);
						if (tempFile.Exists())
							tempFile.Delete();
					}
				}
				catch (Exception ex)
				{
					Logger.Error(_caller, ex.Message, ex);
					ViewModel.AlertHelper.ShowOkDialog(
						AppStrings.Error_SomethingWentWrong_Message,
						AppStrings.Error_SomethingWentWrong,
						AppStrings.Message_Ok);
				}
			}
		}

		private void InitView()
		{
			// The view model holds the fragment only weakly, so this link does not keep the
			// fragment alive.
			ViewModel.WeakOrderNoteScreenHelper = new WeakReference<IOrderNoteScreenHelper>(this);
			BindStaticData();
		}

		private void BindAttachments()
		{
			var attachments = ViewModel.NoteAttachments;
			// With no attachments, every child in both columns is hidden rather than removed, so
			// later binds can reuse the views.
			if(attachments == null || attachments.Length == 0)
			{
			    OrderNoteStackHelper.HideAllSubviews(AttachmentsContainerLeft);
			    OrderNoteStackHelper.HideAllSubviews(AttachmentsContainerRight);
			}
			else
			{
				OrderNoteStackHelper.PutAttachments(AttachmentsContainerLeft, ViewModel.LeftColumnAttachments, OnAttachmentClick: OnAttachment_Click);
				OrderNoteStackHelper.PutAttachments(AttachmentsContainerRight, ViewModel.RightColumnAttachments, OnAttachmentClick: OnAttachment_Click);
			}
		}

		private void BindStaticData()
		{
			SetupMessageContent();
			BottomButton.Text = ViewModel.BottomButtonTitle;
			Title.Text = ViewModel.ScreenTitle;
			SubTitle.Text = ViewModel.ScreenSubtitle;
			SenderName.Text = ViewModel.SenderName;
			Date.Text = ViewModel.Date;
		}

		private void SetupMessageContent()
		{
			// The plain text view stays hidden. The note text is always loaded into the web view
			// as HTML, with no base URL and the default encoding.
			MessageWebView.Visibility = ViewStates.Gone;
			TxtNote.Visibility = ViewStates.Gone;

			MessageWebView.Reload();
			MessageWebView.Visibility = ViewStates.Visible;
			MessageWebView.LoadDataWithBaseURL(null, ViewModel.NoteText, "text/html", null, null);
		}

		private void RegisterEvents()
		{
			BackIcon.Click += BackIcon_Click;
			BottomButton.Click += BottomButton_Click;
		}

		private void UnregisterEvents()
		{
			BackIcon.Click -= BackIcon_Click;
			BottomButton.Click -= BottomButton_Click;
		}

		void BottomButton_Click(object sender, EventArgs e)
		{
			ViewModel.BottomButtonClick();
		}

		private void BackIcon_Click(object sender, EventArgs e)
		{
			ViewModel.NavigateBack();
		}

		private void OnAttachment_Click(object sender, NoteAttachmentViewModel model)
		{
			var menuViewProvider = sender as IMenuViewProvider;
			// The id is stored before the menu check, so it is recorded even when the sender gives
			// no menu anchor, and it is saved on recreation.
			ViewModel.SelectedAttachmentId = model.Id;
			if (menuViewProvider == null)
				return;

			DialogUtils.ShowOptionsMenu(menuViewProvider, Activity, ViewModel.GetAttachmentDialogOptions(model));
		}
	}

	/// <summary>
	/// Fills a vertical LinearLayout with AttachmentView children, reusing the existing children
	/// and hiding the spare ones.
	/// </summary>
	public static class OrderNoteStackHelper
	{
		public static void PutAttachments(LinearLayout container, NoteAttachmentViewModel[] noteAttachments, 
			EventHandler<NoteAttachmentViewModel> OnAttachmentClick = null,
			EventHandler<NoteAttachmentViewModel> OnRemoveClick = null)
		{

			// Children are only ever added, never removed. For example, a container with 1 child
			// and 3 attachments gains 2 new views, each wired to the given click and remove
			// handlers.
			while (container.ChildCount < noteAttachments.Length)
			{
				var view = new AttachmentView(container.Context);
				view.OnRemoveClicked = OnRemoveClick;
				view.OnClicked = OnAttachmentClick;
				container.AddView(view);
			}

			var subviews = container.ChildCount;
			for (int i = 0; i < subviews; i++)
			{
				// Past the end of the array, ElementAtOrDefault yields null and the child is
				// hidden. With 3 children and 1 attachment, child 0 is bound and shown, and
				// children 1 and 2 are set to Gone.
				var coupon = noteAttachments.ElementAtOrDefault(i);
				var subview = container.GetChildAt(i);
				if (coupon == null)
				{
					subview.Visibility = ViewStates.Gone;
					continue;
				}

				// A child that is not an AttachmentView keeps its current visibility.
				var attachmentView = subview as AttachmentView;
				if (attachmentView != null)
				{
					attachmentView.Bind(coupon);
					subview.Visibility = ViewStates.Visible;
				}
			}
		}

		public static void HideAllSubviews(LinearLayout container)
		{
			var subviews = container.ChildCount;
			for (int i = 0; i < subviews; i++)
			{
				var subview = container.GetChildAt(i);
				subview.Visibility = ViewStates.Gone;
			}
		}
	}
}
