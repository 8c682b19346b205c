/*
 * Keeps the passenger counts being edited for a favorite itinerary and moves them to and from the
 * shared FavoriteItineraryPassengersCache singleton. Retrieve loads the cached counts into the
 * three properties, and callers then edit them. Apply checks the edited counts with
 * SearchModelValidator on a temporary SearchModel. Only if they pass does Apply write them back to
 * the cache; otherwise it shows one alert and returns false.
 */
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Validation;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using System.Linq;
using static Dormevel.Mobile.Core.BL.SearchFlights.Validation.SearchModelValidationResultExtension;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    internal class FavoriteItineraryPassengersHelper : IHelper, IRetriever, IApplier, IPassengersContainer
    {
        private IAlertHelper _alertHelper;
        private ITicketingDateProvider _ticketingDateProvider;

        /// <summary>
        /// Resolved from the IoC container on first use and then reused; the ticketing date
        /// provider below follows the same pattern.
        /// </summary>
        private IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());

        private ITicketingDateProvider TicketingDateProvider => _ticketingDateProvider ?? (_ticketingDateProvider = App.IoCContainer.Resolve<ITicketingDateProvider>());

        public int AdultsAmount { get; set; }

        public int ChildrenAmount { get; set; }

        public int InfantsAmount { get; set; }

        public bool Apply()
        {
            var cache = FavoriteItineraryPassengersCache.Instance;
            // The model exists only to run passenger validation; it is built with an empty string
            // and discarded after Apply.
            var model = new SearchModel(string.Empty, this.TicketingDateProvider);
            model.SetPassengers((byte) this.AdultsAmount, (byte) this.ChildrenAmount, (byte) this.InfantsAmount);

            SearchModelValidator validator = new SearchModelValidator(TicketingDateProvider);

            // Only the passenger rules are checked here, not the rest of the search model.
            var validationResult = validator.ValidatePassengers(model);
            // The cache is written only on success, so a rejected set of counts leaves the earlier
            // cached values in place.
            if (validationResult == SearchModelValidationResult.Success)
            {
                cache.AdultsAmount = this.AdultsAmount;
                cache.ChildrenAmount = this.ChildrenAmount;
                cache.InfantsAmount = this.InfantsAmount;
                return true;
            }
            else
            {
                this.ShowValidationMessage(validationResult);
                return false;
            }
        }

        public void Retrieve()
        {
            var cache = FavoriteItineraryPassengersCache.Instance;
            this.AdultsAmount = cache.AdultsAmount;
            this.ChildrenAmount = cache.ChildrenAmount;
            this.InfantsAmount = cache.InfantsAmount;
        }
        
        private void ShowValidationMessage(SearchModelValidationResult validationResult)
        {
            // The result is read as flags, and each non-Success value whose bits are set in it is
            // collected.
            var allFlagles = EnumExtensions.GetValues<SearchModelValidationResult>().Where(x => x != SearchModelValidationResult.Success && validationResult.HasFlag(x));
            var messages = allFlagles.Select(x => x.ValidationMessage());
            // Only the first collected message is shown; if no flag matches, no dialog appears.
            if (messages.Any())
                this.AlertHelper.ShowOkDialog(messages.First(), AppStrings.SearchWizard_ValidationAlertTitle, AppStrings.Message_Ok, null);
        }
    }
}
