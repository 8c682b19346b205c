/*
 * Precheck warning factories for exchanges, each fixing a header, a description and its options.
 * Most pair a negative Cancel or Wait with a positive Continue or Contact us; the
 * refunded-reservation warning has a single positive Close. Descriptions are plain resources, or
 * are formatted with a line break, the fare owner id or, for the synchronization warning, an
 * outcome text and a list symbol that depends on the device.
 */
using System;
using System.Collections.Generic;
using BRIRIBEX.Web.ApiMessaging;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    internal class TicketFareUpdateWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_TicketFareUpdate_Header;

        protected override string Description => AppStrings.ExchangeWarning_TicketFareUpdate_Description;

        /// <summary>
        /// Cancel is negative and Contact us positive, the same pair used by the blocking agent and
        /// synchronization warnings.
        /// </summary>
        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Option_ContactUs)
            };
            return options;
        }
    }
    
    internal class ReservationAlreadyRefundedWarningFactory: ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_ReservationAlreadyRefunded_Header;

        protected override string Description => AppStrings.ExchangeWarning_ReservationAlreadyRefunded_Description;

        /// <summary>
        /// The only option is built with the positive-option helper, so this Close takes the
        /// positive kind, unlike the negative Close of the non-changeable waiver warning.
        /// </summary>
        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreatePositiveOption(viewModel, AppStrings.Close)
            };
            return options;
        }
    }
    
    internal class PurgedPNRWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_PurgedPNR_Header;

        /// <summary>
        /// Environment.NewLine is format argument 0, so the resource text gets the platform line
        /// break wherever it places that argument.
        /// </summary>
        protected override string Description => string.Format(AppStrings.ExchangeWarning_PurgedPNR_Description, System.Environment.NewLine);

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            // Wait takes the negative slot and Continue the positive one.
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.ExchangeWarning_Option_Wait),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }
    
    internal class NoShowWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_NoShow_Header;

        /// <summary>
        /// Uses the same line-break argument as the purged-PNR text.
        /// </summary>
        protected override string Description => string.Format(AppStrings.ExchangeWarning_NoShow_Description, System.Environment.NewLine);

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }
    
    internal class AirlineSupportRequiredWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_AirlineSupportRequired_Header;

        /// <summary>
        /// The fare owner id from CreationParams is format argument 0 and is read each time the
        /// description is fetched.
        /// </summary>
        protected override string Description => string.Format(AppStrings.ExchangeWarning_AirlineSupportRequired_Description, CreationParams.PrimaryFareOwnerId);

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }
    
    /// <summary>
    /// Shares its header with the blocking variant; this one offers Continue as the positive
    /// option, the blocking one offers Contact us.
    /// </summary>
    internal class NonBlockingAgentSupportRequiredWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_AgentAssistanceRequired_Header;

        protected override string Description => AppStrings.ExchangeWarning_AgentAssistanceRequired_Description;

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }
    
    /// <summary>
    /// Blocking counterpart with its own description text and Contact us as the positive option.
    /// </summary>
    internal class BlockingAgentSupportRequiredWarningFactory : ExchangeWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_AgentAssistanceRequired_Header;

        protected override string Description => AppStrings.ExchangeWarning_BlockingAgentAssistanceRequired_Description;

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Option_ContactUs)
            };
            return options;
        }
    }

    /// <summary>
    /// Explains a synchronization requirement: the reason text comes from the outcome in the
    /// creation params, and the list symbol depends on the device type.
    /// </summary>
    internal class SynchronizationRequirementWarningFactory : ExchangeWarningFactory
    {
        private IDeviceInfoService _deviceInfoService;
        /// <summary>
        /// Resolves the service from the app container on first use and reuses it afterwards, so
        /// the lookup happens only once a description is built.
        /// </summary>
        private IDeviceInfoService DeviceInfo
        {
            get
            {
                if (_deviceInfoService == null)
                {
                    _deviceInfoService = App.IoCContainer.Resolve<IDeviceInfoService>();
                }

                return _deviceInfoService;
            }
        }

        protected override string Header => AppStrings.ExchangeWarning_SynchronizationRequirement_Header;

        /// <summary>
        /// Computed on every read, so device info and the outcome text are checked again each time.
        /// </summary>
        protected override string Description => GetDescription();

        protected override List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Option_ContactUs)
            };
            return options;
        }

        private string GetDescription()
        {
            string outcomeDescription = GetOutcomeDescription();

            // Arguments are 0 line break, 1 outcome text and 2 list symbol. If GetDeviceType
            // returns the AppleDevice constant the symbol is the interpunct; for any other value
            // it is the bullet.
            var description = string.Format(AppStrings.ExchangeWarning_SynchronizationRequirement_Description, Environment.NewLine,
                outcomeDescription, DeviceInfo.GetDeviceType() == GlobalConstants.Application.AppleDevice ? GlobalConstants.Symbol.Interpunct : GlobalConstants.Symbol.Bullet);

            return description;
        }

        private string GetOutcomeDescription()
        {
            SynchronizationRequirementOutcome outcome = CreationParams.SynchronizationRequirementOutcome;

            string outcomeDescription;
            // Each known outcome maps to its own resource text; any other value gives an empty
            // string and leaves argument 1 blank in the description.
            switch (outcome)
            {
                case SynchronizationRequirementOutcome.PassengerCountMismatch:
                    outcomeDescription = AppStrings.ExchangeWarning_SynchronizationRequirement_PassengerCountMismatch;
                    break;
                case SynchronizationRequirementOutcome.NewTicketsWereIssued:
                    outcomeDescription = AppStrings.ExchangeWarning_SynchronizationRequirement_NewTicketsWereIssued;
                    break;
                case SynchronizationRequirementOutcome.GeometryMismatch:
                    outcomeDescription = AppStrings.ExchangeWarning_SynchronizationRequirement_GeometryMismatch;
                    break;
                default:
                    outcomeDescription = string.Empty;
                    break;
            }

            return outcomeDescription;
        }
    }
}
