/*
 * Handles a purchase reminder push. It first sends analytics and logs the push. Then, unless a web
 * view is open, it parses the payload and shows a dialog with trip details. OK returns navigation
 * to the root and opens the reservation itinerary details for the order. Parsing stops at the
 * first missing or invalid key, which is logged, and then no dialog is shown. Action stores the
 * order id in a field, and the OK callback reads it later.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
	public class PurchaseReminderAction : BasePushAction
	{
		protected override string Caller { get; } = nameof(PurchaseReminderAction);

		private ICoreNavigationService _navigationService;
		private ICoreNavigationService NavService => _navigationService ?? (_navigationService = App.IoCContainer.Resolve<ICoreNavigationService>());

		protected override bool ShouldCheckConnection => true;

		public PurchaseReminderAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
		{
		}

		protected override Task Action()
		{
			this.SendAnalyticsIfOpenedFromNotification();
			// The logging task is not awaited, so the dialog logic goes on while it runs and its
			// failures are not observed here.
			this.LogPush().ConfigureAwait(false);

			// An open web view suppresses the dialog, but analytics and logging have already run.
			if (this.NavService.IsWebviewOpened())
			{
				return Task.CompletedTask;
			}

			var payload = this._pushPayloadModel.Payload;
			var (result, failedKey) = PurchaseReminderPayload.FromPayload(payload);

			if (result == null)
			{
				// Only the first key that failed is reported, following the order in which
				// FromPayload checks them.
				this._logger.Error(Caller, $"{failedKey} couldn't be parsed from payload");
				return Task.CompletedTask;
			}

			// Kept for ProcessPushAction, which runs only when the user picks OK.
			this._orderId = result.OrderId;

			// Multi-passenger trips use a different body string; both receive origin, destination,
			// dates and price as {0} to {3}.
			var dialogMessage = string.Format(result.IsMultiPax ? AppStrings.PurchaseReminder_Body_MultiPax : AppStrings.PurchaseReminder_Body,
											  result.Origin,
											  result.Destination,
											  result.TripDates,
											  result.PricePerPerson);
			AlertHelper.ShowOptionsDialog(content: dialogMessage,
										  title: AppStrings.PurchaseReminder_Title,
										  options: new List<DialogOption>
												   {
													   new DialogOption()
													   {
														   // Cancel has no action attached and only closes the
														   // dialog.
														   Kind = DialogOptionKind.Negative,
														   OptionAction = null,
														   Title = AppStrings.Cancel
													   },
													   new DialogOption()
													   {
														   Kind = DialogOptionKind.Positive,
														   OptionAction = ProcessPushAction,
														   Title = AppStrings.Message_Ok
													   }
												   });

			return Task.CompletedTask;
		}

		/// <summary>
		/// Runs as async void from the dialog callback, so exceptions cannot reach a caller.
		/// BackToRoot is awaited first so the details screen opens on top of the root.
		/// </summary>
		private async void ProcessPushAction()
		{
			await this.NavService.BackToRoot();
			await this.NavService.NavigateTo(new SingleScreen(typeof(ReservationItineraryDetailsViewModel),
															  new ReservationItineraryDetailsNavigationParameter()
															  {
																  ReservationCode = this._orderId,
																  Payload = new Dictionary<string, string>(this._pushPayloadModel.Payload)
															  }));
		}

		/// <summary>
		/// Stays empty until Action parses a valid payload.
		/// </summary>
		private string _orderId = string.Empty;
	}

	/// <summary>
	/// Typed view of a purchase reminder payload. The private constructor means FromPayload is the
	/// only way to create one, and the properties cannot change after creation.
	/// </summary>
	internal class PurchaseReminderPayload
	{
		const string _orderIdKey = "orderID";
		const string _tripDatesKey = "tripDates";
		const string _depKey = "dep";
		const string _arrKey = "arr";
		const string _pricePerPersonKey = "pricePerPerson";
		const string _multiPaxKey = "isMultiPax";

		public string OrderId { get; private set; }
		public string TripDates { get; private set; }
		public string Origin { get; private set; }
		public string Destination { get; private set; }
		public string PricePerPerson { get; private set; }
		public bool IsMultiPax { get; private set; }

		private PurchaseReminderPayload()
		{
		}

		/// <summary>
		/// Checks keys in a fixed order and returns (null, key) for the first failure, or (result,
		/// null) on success. For example, a payload missing both tripDates and dep returns (null,
		/// "tripDates").
		/// </summary>
		public static (PurchaseReminderPayload result, string errorKey) FromPayload(IDictionary<string, string> payload)
		{
			if (!payload.TryGetValue(_orderIdKey, out var orderId) || string.IsNullOrEmpty(orderId)) return (null, _orderIdKey);
			if (!payload.TryGetValue(_tripDatesKey, out var tripDates) || string.IsNullOrEmpty(tripDates)) return (null, _tripDatesKey);
			if (!payload.TryGetValue(_depKey, out var departure) || string.IsNullOrEmpty(departure)) return (null, _depKey);
			if (!payload.TryGetValue(_arrKey, out var destination) || string.IsNullOrEmpty(destination)) return (null, _arrKey);
			if (!payload.TryGetValue(_pricePerPersonKey, out var price) || string.IsNullOrEmpty(price)) return (null, _pricePerPersonKey);
			var isMultipax = false;
			// isMultiPax must be present and parse as a boolean; a value such as "1" fails
			// bool.TryParse and rejects the whole payload.
			if (!payload.TryGetValue(_multiPaxKey, out var isMultiPaxValue) || string.IsNullOrEmpty(isMultiPaxValue) || !bool.TryParse(isMultiPaxValue, out isMultipax)) return (null, _multiPaxKey);

			var result = new PurchaseReminderPayload()
			{
				OrderId = orderId,
				TripDates = tripDates,
				Origin = departure,
				Destination = destination,
				PricePerPerson = price,
				IsMultiPax = isMultipax
			};

			return (result, null);
		}
	}
}
