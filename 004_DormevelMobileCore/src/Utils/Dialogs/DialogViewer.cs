/*
 * Shows one dialog per flag set in an enum value, one after another. ShowDialogs splits the value
 * into flags that carry DialogBehaviourAttribute and queues either the first blocking flag alone
 * or every such flag in ascending order, then shows the head of the queue. Showing a dialog
 * subscribes this instance to TSelected events. HandleEvent then unsubscribes, reports the
 * selection to OptionSelectedNonConditional, and either shows the next dialog or, when the queue
 * is empty or the answer cancels the rest, calls the constructor's handler and clears the queue.
 * ShowDialogs must run before HandleEvent because it creates the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils.CommonAttributes;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	public class DialogViewer<TEnum, TSelected> : ISubscriber<TSelected>, IDialogViewer<TEnum, TSelected>
		where TEnum : Enum
		where TSelected : DialogOptionSelected
	{
		private IEventAggregator _eventHub;
		private ICoreNavigationService _navigator;
		private readonly Action<TSelected> _optionsHandler;
		/// <summary>
		/// Null until the first ShowDialogs call; each call replaces it with a new queue.
		/// </summary>
		private Queue<KeyValuePair<TEnum, BaseDialogViewModel>> _dialogsQueue;

		private IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());

		private ICoreNavigationService Navigator => _navigator ??
													(_navigator = App.IoCContainer.Resolve<ICoreNavigationService>());

		public Action<TEnum> OnDialogOpened { get; set; }

		public Action<TSelected> OptionSelectedNonConditional { get; set; }

		public DialogViewer(Action<TSelected> optionsHandler)
		{
			_optionsHandler = optionsHandler;
		}

		public void ShowDialogs(TEnum enumValue, Func<TEnum, BaseDialogViewModel> getDialogFunc)
		{
			ArrangeDialogs(enumValue, getDialogFunc);
			ShowNextDialog();
		}

		/// <summary>
		/// Unsubscribing first means the subscription made in ShowNextDialog is the only active one
		/// while the next dialog is open.
		/// </summary>
		public void HandleEvent(TSelected message)
		{
			EventHub.Unsubscribe<TSelected>(this);
			OptionSelectedNonConditional?.Invoke(message);

			// show next dialog in queue
			if (ShouldShowNextDialog(message))
			{
				ShowNextDialog();
				return;
			}

			// run handler after all dialogs were shown
			_optionsHandler?.Invoke(message);
			_dialogsQueue.Clear();
		}

		private void ShowNextDialog()
		{
			// ShowDialogs needs at least one flag with the attribute, since Dequeue throws
			// InvalidOperationException on an empty queue.
			KeyValuePair<TEnum, BaseDialogViewModel> keyAndDialogVm = _dialogsQueue.Dequeue();
			var dialogVm = keyAndDialogVm.Value;
			// A null view model means no subscription and no navigation, so no answer arrives and
			// the remaining queued dialogs are not shown.
			if (dialogVm == null)
			{
				return;
			}

			// user response will be processed in HandleEvent method
			EventHub.Subscribe<TSelected>(this);

			// go to next dialog
			Navigator.NavigateTo(new DialogNavigationPoint(dialogVm));
			OnDialogOpened?.Invoke(keyAndDialogVm.Key);
		}

		private void ArrangeDialogs(TEnum enumValues, Func<TEnum, BaseDialogViewModel> getDialogFunc)
		{
			var separatedFlags = GetSeparatedEnumFlags(enumValues);

			// if error was found, we show only error dialog, other warnings are ignored
			var dialogsToShow = new List<KeyValuePair<TEnum, BaseDialogViewModel>>();
			// The blocking flag is the first one in the order GetValues returns, not necessarily
			// the lowest value.
			if (TryGetBlockingType(separatedFlags, out TEnum blockingType))
			{
				var dialog = getDialogFunc(blockingType);
				dialogsToShow.Add(new KeyValuePair<TEnum, BaseDialogViewModel>(blockingType, dialog));
			}
			else
			{
				// OrderBy sorts by the underlying value: flags A=1 and B=4 passed as 5 are shown A
				// first, then B.
				dialogsToShow.AddRange(
					separatedFlags.OrderBy(x => x).Select(
						flag => new KeyValuePair<TEnum, BaseDialogViewModel>(flag, getDialogFunc(flag)))
				);
			}

			_dialogsQueue = new Queue<KeyValuePair<TEnum, BaseDialogViewModel>>(dialogsToShow);
		}

		private bool TryGetBlockingType(List<TEnum> separatedFlags, out TEnum blockingType)
		{
			foreach (var flag in separatedFlags)
			{
				var dialogBehaviour = EnumAttributeCacher.Instance.Get<TEnum, DialogBehaviourAttribute>(flag);
				if (dialogBehaviour != null && dialogBehaviour.DialogType == DialogBehaviour.Blocking)
				{
					blockingType = flag;
					return true;
				}
			}

			blockingType = default(TEnum);
			return false;
		}

		private List<TEnum> GetSeparatedEnumFlags(TEnum enumValues)
		{
			var allEnumFlags = EnumExtensions.GetValues<TEnum>();
			var separatedEnumFlags = new List<TEnum>();

			foreach (var eFlag in allEnumFlags)
			{
				// HasFlag is always true for a zero-valued member, so an attributed zero member
				// joins every dialog set.
				if (!enumValues.HasFlag(eFlag)
					|| EnumAttributeCacher.Instance.Get<TEnum, DialogBehaviourAttribute>(eFlag) == null)
				{
					continue;
				}

				separatedEnumFlags.Add(eFlag);
			}

			return separatedEnumFlags;
		}

		private bool ShouldShowNextDialog(TSelected message)
		{
			// The null-conditional makes a missing queue compare as null > 0, which is false, so
			// the handler runs instead.
			return !message.CancelNextWarnings && _dialogsQueue?.Count > 0;
		}
	}
}
