/*
 * Builds a developer diagnostic screen as a list of labels, buttons and one chooser, where each
 * button runs a handler that flips a static override flag, schedules a test local notification,
 * edits or deletes stored data, signs an account up for push topics, or runs raw SQL. The static
 * properties are the shared state: they have private setters, so only this view model changes
 * them, and they outlast the screen. Services are resolved from App.IoCContainer each time a
 * handler runs. A separate simulator stores the signature of a chosen favorite itinerary, posts a
 * test push through PushSimulationSender, and then alters matching responses passed to its
 * DoItIfNeeded overloads until two have been altered.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using SQLite;
	using BRIRIBEX.Web.ApiMessaging;
	using BRIRIBEX.Web.Models.Flights;
	using BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary;
	using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
	using Dormevel.Mobile.Core.AL.Device.Contracts;
	using Dormevel.Mobile.Core.AL.Notifications;
	using Dormevel.Mobile.Core.AL.Notifications.Contracts;
	using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
	using Dormevel.Mobile.Core.AL.ViewModels.Screens;
	using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
	using Dormevel.Mobile.Core.BL.Auth.Contracts;
	using Dormevel.Mobile.Core.BL.Auth.Models;
	using Dormevel.Mobile.Core.BL.Data.Enums;
	using Dormevel.Mobile.Core.BL.Data.Extension;
	using Dormevel.Mobile.Core.BL.Data.Extensions;
	using Dormevel.Mobile.Core.BL.Data.Managers;
	using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
	using Dormevel.Mobile.Core.BL.Data.Models;
	using Dormevel.Mobile.Core.BL.Data.Models.Search;
	using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
	using Dormevel.Mobile.Core.BL.Notifications;
	using Dormevel.Mobile.Core.Resources;
	using Dormevel.Mobile.Core.Utils.ClearTool;
	using Dormevel.Mobile.Core.Utils.Clipboard.Contracts;
	using Dormevel.Mobile.Core.Utils.Dialogs;
	using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
	using Dormevel.Mobile.Core.Utils.Logger.Contracts;
	using Dormevel.Mobile.Core.Utils.WebClient;
	using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
	
	public class DiagnosticViewModel : BaseScreenViewModel
	{
		private const string DiagnosticAlertTitle = "Diagnostic";
		/// <summary>
		/// Holds the most recent simulator; each press of the favorite price change button replaces
		/// it, so any signature and counter held by the previous instance are dropped.
		/// </summary>
		internal static FavoriteMultipaxItnyPriceChangeSimualtor FavMPaxItnyPriceChangeSimualtor;

		/// <summary>
		/// Each flag starts at its type's default (false, null or the enum's zero value) and keeps
		/// its value for the life of the process, not just while this screen is open.
		/// </summary>
		public static bool WebViewPassengerChangeOptionSwitcher { get; private set; }
		public static bool AnalyticsIsOn { get; private set; }
		public static bool GCCollectEachSecondStarted { get; private set; }
		public static bool OfferErrorsSimulationOn { get; private set; }
		/// <summary>
		/// Filled once by the constructor; the order of the Add calls in AddElements is the order
		/// of the elements in this list.
		/// </summary>
		public IList<DiagnosticElement> DiagnosticElements { get; }

		public static string SeatsSimulationFlightNumber { get; private set; }
		public static bool IsBackgroundTimeoutActivated { get; private set; }
		/// <summary>
		/// Set to true by both the warning-state dialog and the chooser and never reset here; its
		/// setter is public, unlike the other flags.
		/// </summary>
		public static bool ExchangePNRStateOverriden { get; set; }
		public static PrecheckExchangeWarningState PrecheckExchangeWarningState { get; private set; }
		public static SynchronizationRequirementOutcome PrecheckExchangeSynchronizationRequirement { get; private set; }
		public static bool IsExchangeOrderMutable { get; private set; }

		public DiagnosticViewModel()
		{
			DiagnosticElements = new List<DiagnosticElement>();

			AddElements();
		}

		/// <summary>
		/// Titles are fixed when the list is built, so the GC button title reflects the state at
		/// construction and does not change after a toggle until the view model is created again.
		/// </summary>
		private void AddElements()
		{
			var appVersion = "App version: " + App.IoCContainer.Resolve<IDeviceInfoService>().GetAppVersion();
			DiagnosticElements.Add(new DiagnosticLabel { Text = appVersion });
			DiagnosticElements.Add(new DiagnosticLabel { Text = GetEnvironment() });
			DiagnosticElements.Add(new DiagnosticButton(UnsubscribePushes) { Title = "Clear PUSHES subscriptions" });
			DiagnosticElements.Add(new DiagnosticButton(RemoveAccountsAndCookies) { Title = "Remove sbscr+weak+usr accnts + cookies" });
			DiagnosticElements.Add(new DiagnosticButton(AddTestLocalNotification) { Title = "Notify in 10 sec" });
			DiagnosticElements.Add(new DiagnosticButton(FetchRemoteConfigAndNotify) { Title = "Force to fetch Remote Config" });
			DiagnosticElements.Add(new DiagnosticButton(CopyFirebaseInstanceIdToken) { Title = "Copy Firebase Instance Id Token" });
			DiagnosticElements.Add(new DiagnosticButton(BreakOrder) { Title = "Break order by Id" });
			DiagnosticElements.Add(new DiagnosticButton(ToggleWebviewChangePassengerOption) { Title = "Toggle webview passenger changes" });
			DiagnosticElements.Add(new DiagnosticButton(SignUserForPushes) { Title = "Sign USER for pushes" });
			DiagnosticElements.Add(new DiagnosticButton(SignSubscriberForPushes) { Title = "Sign SUBCRIBER for pushes" });
			DiagnosticElements.Add(new DiagnosticButton(ToggleGCCollectEachSecond) { Title = GetGCCollectEachSecondText() });
			DiagnosticElements.Add(new DiagnosticButton(ToggleOfferErrorSimulation) { Title = "Offer errors simulation switcher" });
			DiagnosticElements.Add(new DiagnosticButton(ToggleAnalytics) { Title = "Toggle analytics state local vs remote" });
			DiagnosticElements.Add(new DiagnosticButton(FavoritePriceChangePushPrompt) { Title = "Favorite itny price change simulation with push" });
			DiagnosticElements.Add(new DiagnosticButton(SetOrderIdForSeatsNotification) { Title = "Seats notification simulation" });
			DiagnosticElements.Add(new DiagnosticButton(Simulate48hShareTripNotification) { Title = "48h-Share-Trip-Notification" });
			DiagnosticElements.Add(new DiagnosticButton(SetBiggerTimeOut) { Title = "Set bigger timeout for STAGING" });
			DiagnosticElements.Add(new DiagnosticButton(ShowPrecheckExchangePNRStateDialog) { Title = "Select PrecheckExchangeWarningState" });

			// Selecting a variant writes the chosen SynchronizationRequirementOutcome through the
			// lambda and also marks the exchange state as overridden.
			DiagnosticElements.Add(
				GetExchangeEligibilityChooser<SynchronizationRequirementOutcome>(x => PrecheckExchangeSynchronizationRequirement = x));

			DiagnosticElements.Add(new DiagnosticButton(ToggleExchangeAvailability) { Title = "Toggle dates/locations mutability for exchanges" });
			DiagnosticElements.Add(new DiagnosticButton(ExecuteRawSqlPrompt) { Title = "Execute RAW SQL" });
		}

		private void ToggleExchangeAvailability()
		{
			IsExchangeOrderMutable = !IsExchangeOrderMutable;
			AlertHelper.ShowOkDialog($"Exchange order mutability override mode is {(IsExchangeOrderMutable ? "ON" : "OFF")}", DiagnosticAlertTitle, AppStrings.Message_Ok);
		}

		/// <summary>
		/// Offers every PrecheckExchangeWarningState except OK as a menu option; each option
		/// captures its own index into values, so picking the third option calls
		/// ApplySelectedWarnings with [2].
		/// </summary>
		private void ShowPrecheckExchangePNRStateDialog()
		{
			// OK is left out because it is the starting value that the chosen warnings are ORed
			// onto.
			var values = EnumExtensions.GetValues<PrecheckExchangeWarningState>()
				.Where(x => x != PrecheckExchangeWarningState.OK)
				.ToArray();
			var options = values
				.Select((x, i) => new DialogOption()
				{
					Title = x.ToString(),
					OptionAction = () => ApplySelectedWarnings(new[] { i })
				}).ToList();

			AlertHelper.ShowMenuOptionsDialog(null, null, options);

			void ApplySelectedWarnings(int[] selected)
			{
				// Warnings are combined with bitwise OR starting from OK; a menu pick passes its
				// one warning.
				var state = PrecheckExchangeWarningState.OK;
				foreach (var sel in selected)
				{
					// Indexes come from Select over the same array, so ElementAt stays in range;
					// for [2] the stored state becomes OK | values[2].
					var warning = values.ElementAt(sel);
					state = state | warning;
				}

				ExchangePNRStateOverriden = true;
				PrecheckExchangeWarningState = state;
				AlertHelper.ShowSnackBar(state.ToString(), 2000);
			}
		}

		/// <summary>
		/// Creates one Variant per value of TEnum; the selected value arrives as an object and is
		/// cast back to TEnum before the setter runs, and a null setter still marks the state as
		/// overridden.
		/// </summary>
		private DiagnosticChooser GetExchangeEligibilityChooser<TEnum>(Action<TEnum> propertySetter) where TEnum : Enum
		{
			var origin = new DiagnosticChooser();

			origin.Title = $"Select {typeof(TEnum).Name}";
			origin.OnValueSelected = (x) =>
				{
					ExchangePNRStateOverriden = true;
					propertySetter?.Invoke((TEnum)x);
				};

			var values = EnumExtensions.GetValues<TEnum>();
			foreach (var val in values)
			{
				origin.Add(new DiagnosticChooser.Variant(val));
			}

			return origin;
		}

		/// <summary>
		/// Clears stored accounts and the web cache, then shows the confirmation dialog.
		/// </summary>
		private void RemoveAccountsAndCookies()
		{
			DataClearService.ClearAccountStorage();
			DataClearService.ClearWebCache();

			ShowOk();
		}

		/// <summary>
		/// The confirmation is shown at once, before the fetch ends; the continuation has no
		/// options, so the "Fetched" notification is scheduled three seconds out whether Init
		/// completed, faulted or was canceled.
		/// </summary>
		private void FetchRemoteConfigAndNotify()
		{
			RemoteConfigManager.Instance.Init(force: true)
				.ContinueWith(x =>
				{
					AddLocalNotification("Fetched", 3);
				});

			ShowOk();
		}

		private void AddTestLocalNotification()
		{
			AddLocalNotification("Test", 10);
			ShowOk();
		}

		/// <summary>
		/// Every notification built here uses the fixed Id "testid" and the SearchResultsObtained
		/// type; FireDateUtc is the current UTC time plus seconds, so 10 fires ten seconds later.
		/// </summary>
		private static void AddLocalNotification(string title, int seconds)
		{
			var notificationManager = App.IoCContainer.Resolve<ILocalNotificationManager>();
			notificationManager.AddLocalNotification(new LocalNotificationModel
			{
				NotificationType = LocalNotificationTypeEnum.SearchResultsObtained,
				FireDateUtc = DateTime.UtcNow.AddSeconds(seconds),
				Title = title,
				Id = "testid"
			});
		}

		/// <summary>
		/// Awaits the token from the remote config platform, copies it to the clipboard, then
		/// confirms.
		/// </summary>
		private async void CopyFirebaseInstanceIdToken()
		{
			var token = await App.IoCContainer.Resolve<IRemoteConfigPlatform>().GetInstanceIdToken();
			App.IoCContainer.Resolve<IClipboard>().CopyString(token);

			ShowOk();
		}

		private void ToggleWebviewChangePassengerOption()
		{
			WebViewPassengerChangeOptionSwitcher = !WebViewPassengerChangeOptionSwitcher;
			AlertHelper.ShowOkDialog($"Current state is {(WebViewPassengerChangeOptionSwitcher ? "ON" : "OFF")}", DiagnosticAlertTitle, AppStrings.Message_Ok);
		}

		private void ToggleAnalytics()
		{
			AnalyticsIsOn = !AnalyticsIsOn;
			AlertHelper.ShowOkDialog($"Analytics is currently {(AnalyticsIsOn ? "ON" : "OFF")}", DiagnosticAlertTitle, AppStrings.Message_Ok);
		}

		private void BreakOrder()
		{
			AlertHelper.InputAlert("Break order", "Add order id to make a mess - sector id, fligt number and deprature/arrival dates would be changed to simulate changing fo original sectors. One random sector would removed",
				"OrderId here", GoAndBreakIt);
		}

		/// <summary>
		/// Returns silently for empty input or an unknown order id; the id is trimmed before
		/// lookup.
		/// </summary>
		private static void GoAndBreakIt(string orderId)
		{
			if (string.IsNullOrEmpty(orderId))
			{
				return;
			}

			var orderMnr = App.IoCContainer.Resolve<IOrderManager>();
			var order = orderMnr.Get(orderId.Trim());
			if (order == null)
			{
				return;
			}

			// When no diff exists, the itinerary is cloned through JSON so the changes below go
			// into AirItineraryDiff and leave AirItinerary as it was.
			if (order.Air.AirItineraryDiff == null)
			{
				order.Air.AirItineraryDiff = order.Air.AirItinerary.CloneJson<OrderAirItineraryViewModel>();
			}
			// This date is shared across all legs and advanced per altered sector: the first
			// altered sector departs at now+3h and arrives at now+8h, the next departs at now+11h
			// and arrives at now+16h.
			var date = DateTime.Now;

			// If not there are changes for now sectors and there are still first leg with actual date and sector ids
			foreach (var leg in order.Air.AirItineraryDiff.Legs)
			{
				var rnd = new Random();
				// Picks the one sector per leg that keeps its data; Next(0, Length) returns a
				// value from 0 to Length-1.
				var i = rnd.Next(0, leg.Sectors.Length);
				for (var index = 0; index < leg.Sectors.Length; index++)
				{
					if (index != i)
					{
						// The altered sectors get new ids and flight numbers so they no longer
						// match their originals.
						leg.Sectors[index].SectorId += "hehe";
						leg.Sectors[index].SectorVirtualId += "hehe";
						leg.Sectors[index].MarketingFlightNumber = leg.Sectors[index].MarketingFlightNumber + "1";
						leg.Sectors[index].OperatingFlightNumber = leg.Sectors[index].OperatingFlightNumber + "1";
						leg.Sectors[index].DepartureDate = date = date.AddHours(3);
						leg.Sectors[index].ArrivalDate = date = date.AddHours(5);
					}
				}
			}

			// Remove one random sector but not from the first leg to not erase the order
			var rndm = new Random();
			if (order.Air.AirItineraryDiff.Legs.Length > 1)
			{
				// The lower bound of 1 keeps the first leg out of the pick, and this block runs
				// only when there are at least two legs.
				var removeLegIndex = rndm.Next(1, order.Air.AirItineraryDiff.Legs.Length);
				var removeRegIndex = rndm.Next(0, order.Air.AirItineraryDiff.Legs[removeLegIndex].Sectors.Length);
				var sectors = order.Air.AirItineraryDiff.Legs[removeLegIndex].Sectors.ToList();
				sectors.RemoveAt(removeRegIndex);
				order.Air.AirItineraryDiff.Legs[removeLegIndex].Sectors = sectors.ToArray();
			}


			// Persists the order with the modified diff through the order manager.
			orderMnr.Update(order);
		}

		/// <summary>
		/// Uses Message_Ok as the message, the title and the button text.
		/// </summary>
		private void ShowOk()
		{
			AlertHelper.ShowOkDialog(AppStrings.Message_Ok, AppStrings.Message_Ok, AppStrings.Message_Ok);
		}

		private void ShowNope()
		{
			var message = "Nope";
			AlertHelper.ShowOkDialog(message, message, AppStrings.Message_Ok);
		}

		private void UnsubscribePushes()
		{
			var notificationSubscriber = App.IoCContainer.Resolve<INotificationSubscriber>();
			notificationSubscriber.UnsubscribeOldVersionPushes();

			ShowOk();
		}

		/// <summary>
		/// Reads the stored Account under AccountStorageId and subscribes its Id on a topic; a
		/// missing account or an empty Id shows "Nope" instead.
		/// </summary>
		private void SignUserForPushes()
		{
			var accountStorage = App.IoCContainer.Resolve<IAccountStorage>();
			var weakAccount = accountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId);
			if (weakAccount != null && !string.IsNullOrEmpty(weakAccount.Id))
			{
				var notificationSubscriber = App.IoCContainer.Resolve<INotificationSubscriber>();
				notificationSubscriber.SubscribeUserOnTopic(weakAccount.Id);
				ShowOk();
			}
			else
			{
				ShowNope();
			}
		}

		/// <summary>
		/// Same flow as SignUserForPushes but for the stored SubscriberModel, using its
		/// NativeSubscriberID with the same SubscribeUserOnTopic call.
		/// </summary>
		private void SignSubscriberForPushes()
		{
			var accountStorage = App.IoCContainer.Resolve<IAccountStorage>();
			var subscriber = accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);
			if (subscriber != null && !string.IsNullOrEmpty(subscriber.NativeSubscriberID))
			{
				var notificationSubscriber = App.IoCContainer.Resolve<INotificationSubscriber>();
				notificationSubscriber.SubscribeUserOnTopic(subscriber.NativeSubscriberID);
				ShowOk();
			}
			else
			{
				ShowNope();
			}
		}

		/// <summary>
		/// Stopping only clears the flag; the worker thread checks it at the top of each loop, so
		/// it exits after its current one-second sleep ends.
		/// </summary>
		private void ToggleGCCollectEachSecond()
		{
			if (GCCollectEachSecondStarted)
			{
				GCCollectEachSecondStarted = false;
				AlertHelper.ShowSnackBar("Requested GC Collect thread to stop", 1350);
				return;
			}

			// CollectGarbage is very fast so exluding Thread.Sleep with Task.Delay(1) greatly affects app performance. Therefore using Task Thread.Sleep(x) is a golden middle
			GCCollectEachSecondStarted = true;
			// A dedicated thread keeps the blocking Sleep off the UI thread; each pass forces a
			// collection and then waits one second.
			new Thread(() =>
			{
				while (GCCollectEachSecondStarted)
				{
					GC.Collect();
					Thread.Sleep(1000);
				}
			}).Start();

			AlertHelper.ShowSnackBar("GC Collect thread started", 1350);
		}

		/// <summary>
		/// Yields "Stop GC Collect thread" while the collector thread runs, otherwise "Start GC
		/// Collect thread".
		/// </summary>
		private string GetGCCollectEachSecondText()
		{
			return $"{(GCCollectEachSecondStarted ? "Stop" : "Start")} GC Collect thread";
		}

		private void ToggleOfferErrorSimulation()
		{
			OfferErrorsSimulationOn = !OfferErrorsSimulationOn;
			AlertHelper.ShowOkDialog($"Current state is {(OfferErrorsSimulationOn ? "ON" : "OFF")}", "Staging only", AppStrings.Message_Ok);
		}

		/// <summary>
		/// Stores the new simulator in the static field before prompting, so the DoItIfNeeded
		/// overloads act on the instance that sends the push.
		/// </summary>
		private void FavoritePriceChangePushPrompt()
		{
			FavMPaxItnyPriceChangeSimualtor = new FavoriteMultipaxItnyPriceChangeSimualtor(AlertHelper);
			FavMPaxItnyPriceChangeSimualtor.FavoritePriceChangePushPrompt();
		}

		/// <summary>
		/// Takes the first upcoming order and the first sector of SectorsBest, and returns silently
		/// if either is missing.
		/// </summary>
		private void Simulate48hShareTripNotification()
		{
			var ordersManager = App.IoCContainer.Resolve<IOrderManager>();
			var allOrders = ordersManager.GetAllUpcomings();
			var order = allOrders?.FirstOrDefault();
			if (order == null) { return; } // no upcoming orders, create some before you want to test that!

			var firstSector = order.Air.SectorsBest.FirstOrDefault();
			if (firstSector == null) { return; }
			firstSector.OperationalTimes = new OperationalTimesModel
			{
				EstimatedDepartureUtc = DateTime.UtcNow.AddHours(48).AddSeconds(10)
			};
			// Local departure is the estimated UTC departure plus the departure location's offset;
			// with an offset of 3 it is set three hours after the UTC value.
			firstSector.DepartureDate = firstSector.OperationalTimes.EstimatedDepartureUtc.Value.AddHours(firstSector.DepartureLocation.TimeOffsetHrs);
			firstSector.Status = string.Empty;

			ordersManager.Update(order);
			// After saving, CheckActualAirInfo is called so local notifications are scheduled
			// again from the updated departure time.
			App.IoCContainer.Resolve<ILocalNotificationManager>().CheckActualAirInfo();

			AlertHelper.ShowOkDialog($"So. First sector's departure date (of the some upcoming trip) was changed to be now +48h and +10sec. Notifications were rescheduled. Wait for it...",
				"Staging only", AppStrings.Message_Ok);
		}

		/// <summary>
		/// Returns a fixed label, shown as the second element of the list.
		/// </summary>
		private string GetEnvironment()
		{
			return "STORE PROD";
		}

		/// <summary>
		/// Whatever string the input alert returns is stored as-is, including an empty one, and is
		/// read later through the static property.
		/// </summary>
		private void SetOrderIdForSeatsNotification()
		{
			AlertHelper.InputAlert("Seats notifification", "Add flight number the seats would be randomly set for during next update (pull-to-refresh on trip/flight details). Set empty to switch off", "ex BT 405",
				(str) =>
					{
						SeatsSimulationFlightNumber = str;
					});
		}

		private void ExecuteRawSqlPrompt()
		{
			AlertHelper.InputAlert("ATTENTION RAW SQL", "Enter query", "ex DELETE FROM", ExecuteRawSql);
		}

		/// <summary>
		/// Empty input does nothing; otherwise the statement runs on the resolved SQLite connection
		/// and Execute returns the affected row count, which is shown.
		/// </summary>
		private void ExecuteRawSql(string sqlCmnd)
		{
			if (string.IsNullOrEmpty(sqlCmnd))
			{
				return;
			}

			try
			{
				var connection = App.IoCContainer.Resolve<SQLiteConnection>();
				var affectedRows = connection.Execute(sqlCmnd);
				AlertHelper.ShowOkDialog($"Rows affected: {affectedRows}", "Debug only", AppStrings.Message_Ok);
			}
			catch (Exception e)
			{
				App.IoCContainer.Resolve<ILogger>().Error("ExecuteRawSql", e.Message, e);
				AlertHelper.ShowOkDialog(e.Message, "OMG", AppStrings.Message_Ok);
			}
		}

		private void SetBiggerTimeOut()
		{
			IsBackgroundTimeoutActivated = !IsBackgroundTimeoutActivated;
			AlertHelper.ShowOkDialog($"Current state is {(IsBackgroundTimeoutActivated ? "ON" : "OFF")}", DiagnosticAlertTitle, AppStrings.Message_Ok);
		}
	}

	/// <summary>
	/// Drives the favorite itinerary price change test: the prompt picks an itinerary and sends a
	/// test push, and the two DoItIfNeeded overloads then change the matching responses until two
	/// changes have been counted.
	/// </summary>
	internal class FavoriteMultipaxItnyPriceChangeSimualtor
	{
		/// <summary>
		/// Counts the responses altered for the current signature; StopItIfNeeded resets it to 0
		/// once it reaches 2.
		/// </summary>
		int _simulationsFinishedNumber;
		/// <summary>
		/// Set when a push is sent; null or empty means no simulation is active and every response
		/// is ignored.
		/// </summary>
		internal string ItnySignature { get; private set; }
		readonly IAlertHelper _alertHelper;

		internal FavoriteMultipaxItnyPriceChangeSimualtor(IAlertHelper alertHelper)
		{
			_alertHelper = alertHelper;
		}

		internal void FavoritePriceChangePushPrompt()
		{
			_alertHelper.InputAlert("Favorite price change simulation",
				"Works on STAGING only. It will get favorite itny from the current list (sorted by last search) at position provided by you. Then will send price change push via web simulator (yes that one). After selected itinerary is being updated this function will erase CHD/INF prices",
				"Position of multi pax fav itny: e.g 1", SendFavoritePriceChangePushForItem);
		}

		/// <summary>
		/// Header overload: zeroes the TotalAllPax price amount; if the header has no such price it
		/// returns without counting toward the stop.
		/// </summary>
		internal void DoItIfNeeded(FavoriteItineraryHeaderNativeApiModel dto)
		{
			if (ItsNotMyBusiness(dto.ItinerarySignature))
			{
				return;
			}

			/* price change conditions:
			 *	get header price where Applicability == TotalAllPax
			 *	set the amount to 0 => client should understand price increase/decrease
			 */
			var totalAllPaxPrice = dto.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.TotalAllPax);
			if (totalAllPaxPrice == null) { return; }
			totalAllPaxPrice.Amount = decimal.Zero;
			StopItIfNeeded();
		}

		/// <summary>
		/// Itinerary overload: empties the accounting lines of child and infant passengers; with
		/// none present it returns without counting.
		/// </summary>
		internal void DoItIfNeeded(FavoriteAirItineraryResponseBase dto)
		{
			if (ItsNotMyBusiness(dto.ItinerarySignature))
			{
				return;
			}

			/* price change conditions that are fairly easy to achieve:
			 *	erase accounting lines of child and infant passengers
			 */
			var selectedChildrenAndInfants = dto.AirItinerary.Passengers
				.Where(p => 
					p.Person.DefaultPtc.GetPassengerType() == PassengerType.Child ||
					p.Person.DefaultPtc.GetPassengerType() == PassengerType.Infant);
			if (selectedChildrenAndInfants.Any() == false) { return; }
			foreach (var p in selectedChildrenAndInfants)
			{
				p.AccountingLines = new AccountingLineNativeApiModel[] { };
			}
			StopItIfNeeded();
		}

		/// <summary>
		/// On the second counted change the signature is cleared and the counter reset, so later
		/// responses for that itinerary pass through unchanged.
		/// </summary>
		private void StopItIfNeeded()
		{
			if(string.IsNullOrEmpty(ItnySignature))
			{
				return;
			}
			_simulationsFinishedNumber++;
			if(_simulationsFinishedNumber == 2) // 2 messages => header and selected itny messages
			{
				ItnySignature = null;
				_simulationsFinishedNumber = 0;
			}
		}

		/// <summary>
		/// True when no simulation is active or the signatures differ; string.Equals(string)
		/// compares ordinally and is case-sensitive, and a null otherSignature counts as different.
		/// </summary>
		private bool ItsNotMyBusiness(string otherSignature)
		{
			if(string.IsNullOrEmpty(ItnySignature))
			{
				return true;
			}

			return !ItnySignature.Equals(otherSignature);
		}

		/// <summary>
		/// The input is a 1-based position: "1" selects index 0 of the favorites sorted by last
		/// search; non-numbers, values below 1 and positions past the end show the same error
		/// dialog.
		/// </summary>
		private void SendFavoritePriceChangePushForItem(string itemNumber)
		{
			if (int.TryParse(itemNumber, out int index) == false || index < 1)
			{
				_alertHelper.ShowOkDialog("What are you doing maan?! Gerara here, Gerara here man shit naam saying?", AppStrings.Message_Ok, AppStrings.Message_Ok);
				return;
			}

			var authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
			var itineraryFavoritesManager = App.IoCContainer.Resolve<IItineraryFavoritesManager>();
			var favItny = itineraryFavoritesManager.GetAll(FavoritesSortingKind.LastSearch).ElementAtOrDefault(index - 1);
			if (favItny == null)
			{
				_alertHelper.ShowOkDialog("What are you doing maan?! Gerara here, Gerara here man shit naam saying?", AppStrings.Message_Ok, AppStrings.Message_Ok);
				return;
			}
			// The signature is stored before the push is sent, so matching is active even if the
			// post later fails; the returned Send task is not awaited.
			ItnySignature = favItny.ItineraryViewModel.Signature;

			// Payload for the simulator endpoint: current user, itinerary signature, price change
			// notification type and the favorite's route and dates text.
			var newPriceChangePayload = new TestPushModel
			{
				UserId = authManager.GetUserId(),
				ItinerarySignature = favItny.ItineraryViewModel.Signature,
				NotificationType = (int)NotificationType.ItineraryPriceChangeHasOccurred,
				Route = favItny.RouteText,
				Dates = favItny.DatesText
			};

			new PushSimulationSender(_alertHelper)
				.Send(newPriceChangePayload);
		}
	}

	/* setting values on the server side and then receiving those values via API*/
	public sealed class PushSimulationSender
	{
		/// <summary>
		/// Used only to report a failed post.
		/// </summary>
		readonly IAlertHelper _alertHelper;
		public PushSimulationSender(IAlertHelper alertHelper)
		{
			_alertHelper = alertHelper;
		}

		/// <summary>
		/// Posts the payload to the push simulator endpoint with user-initiated priority and no
		/// cancellation. The returned task is the continuation, which shows a dialog when the post
		/// faulted or was canceled; a canceled task has no exception, so Error_SomethingWentWrong
		/// is shown then.
		/// </summary>
		internal Task Send(TestPushModel payload)
		{
			var restClient = App.IoCContainer.Resolve<IRestClient>();
			return restClient.PostAsync<object>(TestConstants.PushSimulatorEndpoint, RequestPriority.UserInitiated, payload, CancellationToken.None)
				.ContinueWith(t =>
				{
					if (t.Status != TaskStatus.RanToCompletion)
					{
						_alertHelper.ShowOkDialog($"Push simulation failed: {t.Exception?.GetBaseException()?.Message ?? AppStrings.Error_SomethingWentWrong}",
							AppStrings.Message_Ok, AppStrings.Message_Ok);
						return;
					}
				});
		}
	}
}
