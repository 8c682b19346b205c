/*
 * Base for push actions that ask the user before doing anything. Action reports analytics, starts
 * push logging, then shows a dialog whose texts come from the two abstract getters. The dialog's
 * buttons depend on whether a webview is open. Only the positive button of the two-button form
 * runs ProcessPushAction, so subclasses put their real work there, and it runs only after the user
 * confirms.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common
{
	public abstract class AlertUpdaterAction : UpdaterAction
	{
		/// <summary>
		/// The presenter and navigator are resolved from the container on first use and cached in
		/// these fields.
		/// </summary>
		private IPresenter _presenter;
		private ICoreNavigationService _navService;

		private IPresenter Presenter => _presenter ?? (_presenter = App.IoCContainer.Resolve<IPresenter>());
		protected ICoreNavigationService Navigator => _navService ?? (_navService = App.IoCContainer.Resolve<ICoreNavigationService>());

		protected override bool ShouldCheckConnection => true;

		protected abstract string GetNotificationTitleText();
		protected abstract string GetNotificationBodyText();

		protected abstract void ProcessPushAction();

		protected AlertUpdaterAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
		{
		}

		protected override Task Action()
		{
			SendAnalyticsIfOpenedFromNotification();
			LogPush();

			var alertOptions = GetAlertOptions();

			// The body text is passed before the title, the same argument order the retry dialog
			// in BasePushAction uses.
			AlertHelper.ShowOptionsDialog(GetNotificationBodyText(), GetNotificationTitleText(), alertOptions);
            return Task.CompletedTask;
		}

		private List<DialogOption> GetAlertOptions()
		{
			var options = new List<DialogOption>();

			// With a webview open the dialog has a single neutral OK with no action, so the push
			// is only announced and ProcessPushAction never runs. Otherwise Cancel does nothing
			// and OK runs ProcessPushAction.
			if (Presenter.IsWebviewOpened())
			{
				options.Add(new DialogOption()
				{
					OptionAction = null,
					Kind = DialogOptionKind.Neutral,
					Title = AppStrings.Message_Ok
				});
			}
			else
			{
				options.Add(new DialogOption
				{
					Kind = DialogOptionKind.Negative,
					OptionAction = null,
					Title = AppStrings.Cancel
				});
				options.Add(new DialogOption
				{
					Kind = DialogOptionKind.Positive,
					OptionAction = ProcessPushAction,
					Title = AppStrings.Message_Ok
				});
			}

			return options;
		}
	}
}
