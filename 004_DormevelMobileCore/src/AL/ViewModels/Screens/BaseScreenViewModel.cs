/*
 * Base classes for screen view models that lazily resolve an alert helper and a connectivity
 * checker from the container on first use. Both are used to choose the status text shown while a
 * list loads, to show a generic error alert, to open the search form only when the device is
 * online and to go back one screen. The generic class is typed by the screen's navigation
 * parameter, and the non-generic one fixes that parameter to object.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Common;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public abstract class BaseScreenViewModel<TNavParam> : ViewModelFromNavParam<TNavParam> where TNavParam : class
	{
		private IAlertHelper _alertHelper;
		public IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = IoCContainer.Resolve<IAlertHelper>());

		private IConnectionCheckUtil _connectionHelper;
		public IConnectionCheckUtil ConnectionHelper => _connectionHelper ?? (_connectionHelper = IoCContainer.Resolve<IConnectionCheckUtil>());


		protected BaseScreenViewModel()
		{
		}

		protected BaseScreenViewModel(ILogger logger)
			: base(logger)
		{
		}


		/// <summary>
		/// Finished is checked first: it yields the empty-list text when there are no items and an
		/// empty string otherwise, so no status shows. Failed yields the failure text. Any other
		/// status, such as still loading, yields the no-connection message while the device is
		/// offline, and the loading text otherwise.
		/// </summary>
		protected string GetLoadingStatusText(LoadingStatus status, bool itemsExists, string loadingText, string emptyListText, string failedText)
		{
			if (status == LoadingStatus.Finished)
			{
				if (!itemsExists)
				{
					return emptyListText;
				}

				return string.Empty;
			}

			if (status == LoadingStatus.Failed)
			{
				return failedText;
			}

			if (!ConnectionHelper.CheckIsDeviceConnected())
			{
				return AppStrings.Error_Internet_NoConnection;
			}

			return loadingText;
		}

	    /// <summary>
	    /// A count of zero or below counts as no items, so a finished load with loadedCount 0
	    /// returns the empty-list text.
	    /// </summary>
	    protected string GetLoadingStatusText(LoadingStatus status, int loadedCount, string loadingText, string emptyListText, string failedText)
	    {
	        return GetLoadingStatusText(status, loadedCount > 0, loadingText, emptyListText, failedText);
	    }

		protected void ShowSomethingWentWrong(Action okAction, Exception exception = null)
		{
			AlertHelper.SomethingWentWrong(okAction, exception);
		}

		/// <summary>
		/// Returns without navigating when the connectivity check fails. Otherwise it opens
		/// location input with a reset wizard, tagged with this screen's analytics source.
		/// </summary>
		public void OpenSearchForm()
		{
			if (!ConnectionHelper.CheckIsDeviceConnectedWithAlarm())
			{
				return;
			}

			Navigator.NavigateTo(new SingleScreen(
				typeof(LocationsInputViewModel),
				new SearchWizardNavigationParameter
				{
					AnalyticsScreenSource = this.GetAnalyticsScreenSourceCode(),
					ResetSearchWizard = true,
					PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard,
				}));
		}

		public virtual void NavigateBack()
		{
			Navigator.Back(1);
		}
	}

	/// <summary>
	/// Used by screens that take no typed navigation parameter.
	/// </summary>
	public abstract class BaseScreenViewModel : BaseScreenViewModel<object>
	{
		protected BaseScreenViewModel()
		{
		}

		protected BaseScreenViewModel(ILogger logger)
			: base(logger)
		{
		}
	}
}
