/*
 * Reports exchange-info screen actions to the analytics tracker as named events. Most events carry
 * a parameter dictionary built fresh on each call from the eligibility result. The warning and
 * option methods then add their own keys to it. The screen-open event carries no parameters and is
 * sent at most once per instance. Enum values become analytics strings through ToString, either
 * directly or through switch mappings that yield an empty string for unmapped cases.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Utils;
using System.Collections.Generic;
using System.Linq;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsCommonValues;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents.ExchangeInfo;
using EligibilityWarningNameType = Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName;
using SyncRequirementName = Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementOutcomeName;
using WarningState = Dormevel.Mobile.Core.BL.Data.Managers.PrecheckExchangeWarningState;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Exchanges
{
	public class ExchangeInfoAnalytics : IExchangeInfoAnalytics
	{
		private readonly IAnalyticsTracker _analyticsTracker;
		/// <summary>
		/// Set by the first OnOpenExchangeInfoScreen call and never reset, so repeated calls on the
		/// same instance are ignored.
		/// </summary>
		private bool _openTracked;

		public ExchangeInfoAnalytics(IAnalyticsTracker analyticsTracker)
		{
			_analyticsTracker = analyticsTracker;
		}

		/// <summary>
		/// This and the other simple event methods send the shared eligibility parameters
		/// unchanged. A null result gives an empty dictionary, so the event still fires, just
		/// without parameters.
		/// </summary>
		public void OnContinueSelected(IExchangeEligibilityResult eligibilityResult)
		{
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.ContinueExchangeInfo,
				GetParamsFromEligibilityResult(eligibilityResult));
		}

		public void OnOpenExchangeFAQ(IExchangeEligibilityResult eligibilityResult)
		{
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.ExchangeFaqOpened,
				GetParamsFromEligibilityResult(eligibilityResult));
		}

		public void OnOpenFareRules(IExchangeEligibilityResult eligibilityResult)
		{
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.FareRulesOpened,
				GetParamsFromEligibilityResult(eligibilityResult));
		}

		public void OnOpenExchangeInfoScreen()
		{
			if (!_openTracked)
			{
				_openTracked = true;
				// Sent with null parameters, unlike the other events, which pass a dictionary even
				// when it is empty.
				_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.OpenExchangeInfoScreen, null);
			}			
		}

		public void OnOpenAddOrderNote(IExchangeEligibilityResult eligibilityResult)
		{
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.OpenAddOrderNote,
				GetParamsFromEligibilityResult(eligibilityResult));
		}

		public void OnOpenWaiverInfo(GlobalConstants.AnalyticsEvents.ExchangeInfo.WaiverInfoSource source, IExchangeEligibilityResult eligibilityResult)
		{
			var parameters = GetParamsFromEligibilityResult(eligibilityResult);
			// Added after the eligibility keys, and Dictionary.Add throws on a duplicate key, so
			// SourceParamKey must differ from them. With a null result the event carries only the
			// source.
			parameters.Add(GlobalConstants.AnalyticsCommonValues.SourceParamKey, source.ToString());
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.WaiverInfoOpened, parameters);
		}

		public void OnOpenContactUs(IExchangeEligibilityResult eligibilityResult)
		{
			_analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ExchangeInfo.OpenContactUs,
				GetParamsFromEligibilityResult(eligibilityResult));
		}

		/// <summary>
		/// Adds the warning type to the eligibility parameters. An unmapped warning state is still
		/// sent, with an empty string as its value.
		/// </summary>
		public void OnOpenEligibilityWarning(
			WarningState warningType,
			BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome synchronizationRequirement,
			IExchangeEligibilityResult eligibilityResult)
		{
			var parameters = GetParamsFromEligibilityResult(eligibilityResult);
			parameters.Add(
				GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningTypeKey,
				GetEligibilityWarningName(warningType));
			// The synchronization key is left out entirely when the outcome is UNDEFINED, rather than
			// sent as an empty value.
			if (synchronizationRequirement != BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome.UNDEFINED)
			{
				parameters.Add(
					GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementKey,
					GetSynchronizationRequirementOutcomeName(synchronizationRequirement));
			}

			_analyticsTracker.TrackEvent(
				GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningShown,
				parameters);
		}

		public void OnWarningOptionClick(
			WarningState warningType,
			BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome synchronizationRequirement,
			int optionIndex,
			IExchangeEligibilityResult eligibilityResult)
		{
			var parameters = GetParamsFromEligibilityResult(eligibilityResult);
			parameters.Add(
				GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningTypeKey,
				GetEligibilityWarningName(warningType));
			// Same omission rule as in OnOpenEligibilityWarning. Outcomes other than UNDEFINED
			// that the mapping lacks are sent as empty strings.
			if (synchronizationRequirement != BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome.UNDEFINED)
			{
				parameters.Add(
					GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementKey,
					GetSynchronizationRequirementOutcomeName(synchronizationRequirement));
			}

			// Only the first option counts as the stop option: index 0 sends yes, and every other
			// value, for example 1 or -1, sends no.
			parameters.Add(
				GlobalConstants.AnalyticsEvents.ExchangeInfo.IsStopOptionKey,
				optionIndex == 0
					? YesNo.yes.ToString()
					: YesNo.no.ToString());

			_analyticsTracker.TrackEvent(
				GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningOptionSelected,
				parameters);
		}

		/// <summary>
		/// Maps each listed warning state to the analytics name of the same name. Any other state
		/// falls to the discard arm and yields string.Empty instead of throwing.
		/// </summary>
		private string GetEligibilityWarningName(WarningState warningType) =>
			warningType switch
			{
				WarningState.AirlineSupportRequired => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.AirlineSupportRequired.ToString(),
				WarningState.NonBlockingAgentSupportRequired => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.NonBlockingAgentSupportRequired.ToString(),
				WarningState.NoShow => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.NoShow.ToString(),
				WarningState.PurgedPNR => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.PurgedPNR.ToString(),
				WarningState.ReservationAlreadyRefunded => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.ReservationAlreadyRefunded.ToString(),
				WarningState.SynchronizationRequirement => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.SynchronizationRequirement.ToString(),
				WarningState.TicketFareDecreaseIncreaseUpdateAccounting => GlobalConstants.AnalyticsEvents.ExchangeInfo.EligibilityWarningName.TicketFareDecreaseIncreaseUpdateAccounting.ToString(),
				WarningState.BlockingAgentSupportRequired => EligibilityWarningNameType.BlockingAgentSupportRequired.ToString(),
				_ => string.Empty,
			};

		/// <summary>
		/// Only three outcomes have names. The callers here never pass UNDEFINED, and any other
		/// outcome becomes an empty string.
		/// </summary>
		private string GetSynchronizationRequirementOutcomeName(BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome syncType) =>
			syncType switch
			{
				BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome.GeometryMismatch => GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementOutcomeName.GeometryMismatch.ToString(),
				BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome.NewTicketsWereIssued => GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementOutcomeName.NewTicketsWereIssued.ToString(),
				BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome.PassengerCountMismatch => GlobalConstants.AnalyticsEvents.ExchangeInfo.SynchronizationRequirementOutcomeName.PassengerCountMismatch.ToString(),
				_ => string.Empty,
			};

		/// <summary>
		/// Builds a new dictionary on each call, so callers can add event-specific keys without
		/// affecting other events. A non-null result always yields the same seven keys, with None
		/// sent wherever the underlying data is absent.
		/// </summary>
		private Dictionary<string, string> GetParamsFromEligibilityResult(IExchangeEligibilityResult eligibilityResult)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			// A null result returns an empty dictionary rather than null, so callers can still Add
			// to it.
			if (eligibilityResult == null) return parameters;

			string yes = YesNo.yes.ToString();
			string no = YesNo.no.ToString();

			parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.WarningShownKey,
				eligibilityResult.HasWarning ? yes : no);

			parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.HasWaiverKey,
				eligibilityResult.HasWaiver ? yes : no);

			// IsZeroPenalty is read only when HasExchangePenalty is true; otherwise the key is
			// sent as None. As a result, no is sent only when a penalty exists.
			if (eligibilityResult.HasExchangePenalty)
			{
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.IsZeroPenaltyKey,
					eligibilityResult.IsZeroPenalty ? yes : no);
			}
			else
			{
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.IsZeroPenaltyKey,
					GlobalConstants.AnalyticsCommonValues.None);
			}

			// Both seasonality keys come from one object, so they are either both yes/no or both
			// None.
			var seasonalityDates = eligibilityResult.GetSeasonalityDates();
			if (seasonalityDates != null)
			{
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.IsWaiverActiveKey,
					seasonalityDates.IsWaiverActive ? yes : no);
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.SeasonalityInBookingRangeKey,
					seasonalityDates.DatesWithinBookingRange ? yes : no);
			}
			else
			{
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.IsWaiverActiveKey,
					GlobalConstants.AnalyticsCommonValues.None);
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.SeasonalityInBookingRangeKey,
					GlobalConstants.AnalyticsCommonValues.None);
			}

			var modifyRsvNativeApiModels = eligibilityResult.GetExchangePnrEligibility();
			// A null array and an empty array are treated alike and send None for both keys. A
			// non-empty array sends counts, so it can send 0 rather than None.
			if (modifyRsvNativeApiModels != null && modifyRsvNativeApiModels.Length > 0)
			{
				// Example: entries {Eligible, RoutingFromEligible}, {Eligible},
				// {RoutingToEligible} send dates "2" and locations "2".
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.DatesEditableKey,
					modifyRsvNativeApiModels.Count(e => e.Eligible).ToString());
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.LocationsEditableKey,
					modifyRsvNativeApiModels.Count(e => e.RoutingFromEligible || e.RoutingToEligible).ToString());
			}
			else
			{
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.DatesEditableKey,
					GlobalConstants.AnalyticsCommonValues.None);
				parameters.Add(GlobalConstants.AnalyticsEvents.ExchangeInfo.LocationsEditableKey,
					GlobalConstants.AnalyticsCommonValues.None);
			}

			return parameters;
		}
	}
}
