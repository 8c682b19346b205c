/*
 * Fixed-style alert shown before changing a trip whose ticket carries a penalty rule. The
 * constructor fills the header title and body text from the order, putting a formatted penalty
 * amount into both BodyDescriptionBoldPart and the body, then adds Cancel and Continue options.
 * Each option publishes TripChangePenaltyOptionSelected through EventHub, with index 0 for Cancel
 * and 1 for Continue, so subscribers tell the choices apart by index.
 */
using System.Linq;
using System.Collections.Generic;

using BRIRIBEX.Web.Models.Flights;

using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs
{
    public sealed class TripChangePenaltyAlertViewModel : RegularTextAlertViewModel,
                                                          Contracts.IColouredHeader,
                                                          Contracts.IHeaderIcon,
                                                          Contracts.IBodyBoldPart
    {
        #region Contracts.IColouredHeader
        public string HeaderBackgroundColor
        {
            get
            {
                return GlobalConstants.Color.White;
            }
        }

        public string HeaderForegroundColor
        {
            get
            {
                return "#FA6C7D";
            }
        }
        #endregion


        public ErrorIconType Icon
        {
            get
            {
                return ErrorIconType.Attention;
            }
        }

        public string IconColor
        {
            get
            {
                return "#FA6C7D";
            }
        }

        /// <summary>
        /// Set once in InitAlertText; it holds the same text that is inserted into BodyDescription.
        /// </summary>
        public string BodyDescriptionBoldPart { get; private set; }

        public TripChangePenaltyAlertViewModel(OrderViewModel orderViewModel)
        {
            InitAlertText(orderViewModel);
            InitOptions();
        }

        private void InitAlertText(OrderViewModel orderViewModel)
        {
            HeaderTitle = AppStrings.Exchange_WarningPenaltyAlertHeader;
            BodyDescriptionBoldPart = GetBoldPartWithPenalty(orderViewModel);
            // The bold part is computed first because the body format string embeds it. When no
            // penalty is found it is empty, and the body is formatted with an empty string.
            BodyDescription = string.Format(AppStrings.Exchange_WarningPenaltyAlertBody, BodyDescriptionBoldPart);
        }

        private void InitOptions()
        {
            // Builds a new list in Negative then Positive order.
            Options = new List<DialogOption>();
            Options.Add(
                new DialogOption()
                {
                    Kind = DialogOptionKind.Negative,
                    OptionAction = () => EventHub.Publish(new TripChangePenaltyOptionSelected() { OptionIndex = 0 }),
                    Title = AppStrings.Cancel
                });

            Options.Add(
                new DialogOption()
                {
                    Kind = DialogOptionKind.Positive,
                    OptionAction = () => EventHub.Publish(new TripChangePenaltyOptionSelected() { OptionIndex = 1 }),
                    Title = AppStrings.Message_Continue
                });
        }

        /// <summary>
        /// Method to full message text to display when trying to exchange the ticket that has penalty rule.
        /// Commission price + ChangeFees + Currency or nothing if some rule was not set.
        /// For example: 45USD, 55EUR.
        /// </summary>
        /// <returns>Replacement text </returns>
        private string GetBoldPartWithPenalty(OrderViewModel orderViewModel)
        {
            // Uses only the first passenger's penalty. A null order, air part, itinerary or
            // passenger list, an empty list, or a missing penalty all give an empty string.
            PenaltyModel penaltyRule = orderViewModel?.Air?.AirItinerary?.Passengers?.FirstOrDefault()?.Penalty;
            if(penaltyRule == null)
                return string.Empty;
            // The per-person change amount and the change fees are combined into one money string,
            // which is then wrapped by the bold-part resource format.
            var money = PenaltyExtension.GetPenaltyMoneyString(penaltyRule.ChangeAmountPerPerson, penaltyRule.ChangeFees);
            return string.Format(AppStrings.Exchange_WarningPenaltyAlertBoldPart, money);
        }
    }
}
