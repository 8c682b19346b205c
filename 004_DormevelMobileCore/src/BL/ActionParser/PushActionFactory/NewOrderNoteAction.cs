/*
 * Handles a new order note push by showing a dialog that names the order. No dialog appears when
 * the push belongs to another user or the payload has no non-empty orderId. If a web view is open,
 * the dialog offers only OK; otherwise it offers Cancel and View, and View opens the order notes
 * list for that order. All work is synchronous, so a completed task is returned on every path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
	public sealed class NewOrderNoteAction : BasePushAction
	{
		private ICoreNavigationService _navService;
		/// <summary>
		/// The navigation service is resolved from the container on first use and then cached.
		/// </summary>
		private ICoreNavigationService NavService => _navService ?? (_navService = App.IoCContainer.Resolve<ICoreNavigationService>());

		protected override bool ShouldCheckConnection => true;

		public NewOrderNoteAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
		{
		}

		protected override Task Action()
		{
			// A push meant for a different user is dropped silently.
			if (!this.IsCorrectUserId())
			{
				return Task.CompletedTask;
			}

			var payload = this._pushPayloadModel.Payload;
			if (!payload.TryGetValue("orderId", out var orderId) || string.IsNullOrEmpty(orderId))
			{
				return Task.CompletedTask;
			}

			var message = string.Format(AppStrings.Push_NewOrderNote_Message, orderId);

			var options = new List<DialogOption>();
			// With a web view open, the dialog only acknowledges the note and offers no
			// navigation.
			if (NavService.IsWebviewOpened())
			{
				options.Add(new DialogOption()
				{
					Kind = DialogOptionKind.Positive,
					Title = AppStrings.Message_Ok
				});
			}
			else
			{
				options.Add(new DialogOption()
				{
					Kind = DialogOptionKind.Negative,
					OptionAction = null,
					Title = AppStrings.Cancel
				});
				options.Add(new DialogOption()
				{
					Kind = DialogOptionKind.Positive,
					OptionAction = () => this.Navigate(orderId),
					Title = AppStrings.Message_View
				});
			}

			AlertHelper.ShowOptionsDialog(content: message, title: AppStrings.Push_NewOrderNote_Header, options: options);

			return Task.CompletedTask;
		}

		private void Navigate(string orderId)
		{
			NavService.NavigateTo(new SingleScreen(typeof(OrderNoteListViewModel),
												   new OrderNotesNavigationParameters(orderId, true)));
		}
	}
}
