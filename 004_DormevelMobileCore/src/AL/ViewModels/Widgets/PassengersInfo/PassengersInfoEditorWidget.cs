/*
 * Inline editor for passenger counts on the search results screen. The constructor snapshots the
 * adult, child and infant amounts. Each press of the edit button toggles Expanded. If the editor
 * is expanded and the counts differ from the snapshot, the press first validates them, reruns the
 * search on the results view model and takes a new snapshot. A failed validation or a Cancel
 * writes the snapshot back into the search model, and Cancel also restores the displayed amounts.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.PassengersInfo
{
    public sealed class PassengersInfoEditorWidget : PassengersCabinSelectionViewModel
    {
        private int _adults;
        private int _children;
        private int _infants;

        /// <summary>
        /// Compares the current amounts with the snapshot last taken by SaveWidgetInitialValues.
        /// </summary>
        private bool ValuesWereChanged => _adults != AdultsAmount || _children != ChildrenAmount || _infants != InfantsAmount;

        //Внутренние состояния
        public bool Edited { get; private set; }
        public bool Expanded { get; private set; }
        public bool EditButtonEnabled { get; private set; }

        //Динамические строковые ресурсы
        public string ContainerButtonText => AppStrings.PassengersControl_SaveAndRunSearch;
        public string EditButtonText => AppStrings.PassengersControl_EditText;
        public string CancelButtonText => AppStrings.Cancel;
        public string PassengerBlockEditButtonTextColor => EditButtonEnabled ? GlobalConstants.Color.TintBlue : GlobalConstants.Color.GrayText;

        private readonly SearchResultsLoadingViewModel _serchResultViewModel;

        public PassengersInfoEditorWidget(SearchResultsLoadingViewModel serchResultViewModel)
        {
            _serchResultViewModel = serchResultViewModel;
            HelperType = PassengersCabinHelperType.SearchWizard;
            Init();
            SaveWidgetInitialValues();
        }

        public void OnChangeButtonClick()
        {
            // Edited reports whether this click ran a new search; it is cleared first so that a
            // plain toggle reports false.
            Edited = false;
            if (Expanded && ValuesWereChanged)
            {
                if (SetAndValidate())
                {
                    Edited = true;
                    _serchResultViewModel?.RunSearch();
                    SaveWidgetInitialValues();
                }
                else
                {
                    // On invalid input the early return skips the toggle, so the editor stays
                    // expanded.
                    ResetPassengersCount();
                    return;
                }
            }
            Expanded = !Expanded;
        }

        public void OnCancel()
        {
            ResetPassengersCount();
            AdultsAmount = _adults;
            ChildrenAmount = _children;
            InfantsAmount = _infants;
            Expanded = false;
        }

        private void SaveWidgetInitialValues()
        {
            _adults = AdultsAmount;
            _children = ChildrenAmount;
            _infants = InfantsAmount;
            // Editing is disabled for exchange searches. Unlike the null-conditional RunSearch
            // call, this line needs a non-null results view model.
            EditButtonEnabled = !_serchResultViewModel.IsExchangeSearch;
        }

        private void ResetPassengersCount()
        {
            try
            {
                var search = SearchWizard.GetSearchModel();
                // Any exception from the search model is logged and not rethrown, so OnCancel and
                // failed saves carry on.
                search.SetPassengers((byte)_adults, (byte)_children, (byte)_infants);
            }
            catch (System.Exception ex)
            {
                Logger.Error(this.GetType().Name, ex.Message, ex);
            }
        }
    }
}
