/*
 * Holds the passenger counts and cabin type edited by a picker and moves them to and from the
 * search wizard resolved from the app container. Retrieve copies the wizard's current search model
 * into the properties, or sets defaults when there is none. Apply packs the properties into a
 * PassengersCabinModel and returns whether the wizard accepted it.
 */
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public class SearchWizardHelper : IHelper, IPassengersContainer, ICabinTypeContainer
    {
        private ISearchWizard _searchWizard;

        /// <summary>
        /// Resolved lazily on first use and then reused, so the container must already have an
        /// ISearchWizard registered before Retrieve or Apply is called.
        /// </summary>
        private ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());

        public int AdultsAmount { get; set; }
        public int ChildrenAmount { get; set; }
        public int InfantsAmount { get; set; }
        public AircraftCabinEnum CabinType { get; set; }

        public bool Apply()
        {
            return SearchWizard.TrySetPassengersAndCabinType(GetPassengersCabinModel());
        }

        public void Retrieve()
        {
            var searchModel = SearchWizard.GetSearchModel();
            if (searchModel != null)
            {
                AdultsAmount = searchModel.Adults;
                ChildrenAmount = searchModel.Children;
                InfantsAmount = searchModel.Infants;

                // When the model has no flight data, the cabin type keeps whatever value it held
                // before this call.
                if (searchModel.Flights != null)
                {
                    // UNKNOWN or any value carrying the ALL flag falls back to economy, so the picker
                    // always shows one concrete cabin.
                    this.CabinType = searchModel.Flights.CabinType == AircraftCabinEnum.UNKNOWN
                                     || searchModel.Flights.CabinType.HasFlag(AircraftCabinEnum.ALL)
                        ? AircraftCabinEnum.EconomyClass
                        : searchModel.Flights.CabinType;
                }
            }
            else
            {
                this.AdultsAmount = 1;
                this.ChildrenAmount = 0;
                this.InfantsAmount = 0;

                this.CabinType = AircraftCabinEnum.EconomyClass;
            }
        }

        private PassengersCabinModel GetPassengersCabinModel()
        {
            // Counts are cast to byte, so each must stay within 0 to 255; in an unchecked context,
            // for example, 256 would become 0.
            return new PassengersCabinModel
            {
                AdultsAmount = (byte)this.AdultsAmount,
                ChildrenAmount = (byte)this.ChildrenAmount,
                InfantsAmount = (byte)this.InfantsAmount,
                CabinType = this.CabinType
            };
        }
    }
}
