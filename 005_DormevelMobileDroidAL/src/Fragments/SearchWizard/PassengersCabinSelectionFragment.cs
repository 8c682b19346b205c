/*
 * A wizard step in which the user sets adult, child and infant counts and picks one cabin class,
 * with the view model holding the values and the screen redrawn from it. Views are looked up,
 * static texts set and click handlers attached once the view exists, and the handlers are detached
 * when it is destroyed. A plus or minus click changes a count on the view model and then redraws,
 * so whatever value the view model keeps is what appears. A cabin click unchecks the other
 * buttons, copies the screen state into the view model and redraws. The search and back clicks
 * hand control to the view model.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard
{
    public class PassengersCabinSelectionFragment : BaseFragment<PassengersCabinSelectionViewModel>
    {
        private TextView _adultsTitle;
        private TextView _adultsDescription;
        private TextView _childrenTitle;
        private TextView _childrenDescription;
        private TextView _infantsTitle;
        private TextView _infantsDescription;
        private TextView _economyCabinTitle;
        private TextView _premiumEconomyCabinTitle;
        private TextView _businessCabinTitle;
        private TextView _firstCabinTitle;
        private ImageView _backIcon;
        private TextView _adultsAmount;
        private TextView _childrenAmount;
        private TextView _infantsAmount;
        private Button _addAdultButton;
        private Button _removeAdultButton;
        private Button _addChildButton;
        private Button _removeChildButton;
        private Button _addInfantButton;
        private Button _removeInfantButton;
        private Button _searchFlightsButton;
        private RadioGroup _cabinTypeLayout;
        /// <summary>
        /// Maps each of the four cabin values to its radio button; RegisterElements fills it, so it
        /// must exist before that call runs.
        /// </summary>
        private Dictionary<AircraftCabinEnum, RadioButton> _checkBoxes;

        /// <summary>
        /// Takes no arguments, because counts and cabin come from the view model rather than from
        /// fragment arguments.
        /// </summary>
        public static PassengersCabinSelectionFragment NewInstance()
        {
            var frag = new PassengersCabinSelectionFragment();
            return frag;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false leaves attaching the inflated view to the container.
            var v = inflater.Inflate(Resource.Layout.fragment_select_cabin_and_passenger, container, false);
            return v;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Setup runs here rather than in OnCreateView because RegisterElements looks views up
            // through the View property, which is only set after OnCreateView has returned.
            InitView();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Redraws on every resume, so the screen shows the view model's current values after
            // returning from another screen.
            BindFromViewModelToView();
        }

        private void InitView()
        {
            // A new dictionary is made for each new view, because Add throws on a key that is
            // already present and the new view brings new button instances.
            _checkBoxes = new Dictionary<AircraftCabinEnum, RadioButton>();
            RegisterElements();
            BindStaticText();
            RegisterEvents();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Handlers are detached from the same view instances they were attached to, which the
            // fields still reference at this point.
            UnregisterEvents();
        }

        private void RegisterElements()
        {
            _adultsTitle = View.FindViewById<TextView>(Resource.Id.textView_passenger_adults_title);
            _adultsDescription = View.FindViewById<TextView>(Resource.Id.textView_passenger_adults_description);
            _childrenTitle = View.FindViewById<TextView>(Resource.Id.textView_passenger_children_title);
            _childrenDescription = View.FindViewById<TextView>(Resource.Id.textView_passenger_children_description);
            _infantsTitle = View.FindViewById<TextView>(Resource.Id.textView_passenger_infant_title);
            _infantsDescription = View.FindViewById<TextView>(Resource.Id.textView_passenger_infants_description);

            _economyCabinTitle = View.FindViewById<TextView>(Resource.Id.textView_cabin_economy_title);
            _premiumEconomyCabinTitle = View.FindViewById<TextView>(Resource.Id.textView_cabin_premium_economy_title);
            _businessCabinTitle = View.FindViewById<TextView>(Resource.Id.textView_cabin_business_title);
            _firstCabinTitle = View.FindViewById<TextView>(Resource.Id.textView_cabin_first_title);

            _backIcon = View.FindViewById<ImageView>(Resource.Id.imageView_back);

            _adultsAmount = View.FindViewById<TextView>(Resource.Id.textView_passenger_adults_amount);
            _childrenAmount = View.FindViewById<TextView>(Resource.Id.textView_passenger_children_amount);
            _infantsAmount = View.FindViewById<TextView>(Resource.Id.textView_passenger_infant_amount);

            _addAdultButton = View.FindViewById<Button>(Resource.Id.button_add_adult);
            _removeAdultButton = View.FindViewById<Button>(Resource.Id.button_remove_adult);

            _addChildButton = View.FindViewById<Button>(Resource.Id.button_add_child);
            _removeChildButton = View.FindViewById<Button>(Resource.Id.button_remove_child);

            _addInfantButton = View.FindViewById<Button>(Resource.Id.button_add_infant);
            _removeInfantButton = View.FindViewById<Button>(Resource.Id.button_remove_infant);

            _searchFlightsButton = View.FindViewById<Button>(Resource.Id.button_search_flights);
            _cabinTypeLayout = View.FindViewById<RadioGroup>(Resource.Id.cabinTypeLayout);

            _checkBoxes.Add(AircraftCabinEnum.FirstClass, View.FindViewById<RadioButton>(Resource.Id.checkbox_first));
            _checkBoxes.Add(AircraftCabinEnum.BusinessClass, View.FindViewById<RadioButton>(Resource.Id.checkbox_business));
            _checkBoxes.Add(AircraftCabinEnum.PremimumEconomyClass, View.FindViewById<RadioButton>(Resource.Id.checkbox_premium_economy));
            _checkBoxes.Add(AircraftCabinEnum.EconomyClass, View.FindViewById<RadioButton>(Resource.Id.checkbox_economy));

            // Each button's Tag holds its cabin value as an int, and CheckBoxClick reads it back
            // with an int cast, so both sides must keep using int. For example, the business
            // button carries (int)BusinessClass.
            foreach (var cabinCheckBox in _checkBoxes) cabinCheckBox.Value.Tag = (int) cabinCheckBox.Key;
        }


        private void BindStaticText()
        {
            // These texts are set once per view creation and are not refreshed by
            // BindFromViewModelToView.
            _adultsTitle.Text = ViewModel.AdultsText;
            _adultsDescription.Text = ViewModel.AdultsDescriptionText;

            _childrenTitle.Text = ViewModel.ChildrenText;
            _childrenDescription.Text = ViewModel.ChildrenDescriptionText;

            _infantsTitle.Text = ViewModel.InfantsText;
            _infantsDescription.Text = ViewModel.InfantsDescriptionText;


            _economyCabinTitle.Text = ViewModel.GetCabinTypeTitle(AircraftCabinEnum.EconomyClass);
            _premiumEconomyCabinTitle.Text = ViewModel.GetCabinTypeTitle(AircraftCabinEnum.PremimumEconomyClass);
            _businessCabinTitle.Text = ViewModel.GetCabinTypeTitle(AircraftCabinEnum.BusinessClass);
            _firstCabinTitle.Text = ViewModel.GetCabinTypeTitle(AircraftCabinEnum.FirstClass);

        }

        private void RegisterEvents()
        {
            _addAdultButton.Click += AddAdultButton_Clicked;
            _removeAdultButton.Click += RemoveAdultButton_Clicked;

            _addChildButton.Click += AddChildButton_Clicked;
            _removeChildButton.Click += RemoveChildButton_Clicked;

            _addInfantButton.Click += AddInfantButton_Clicked;
            _removeInfantButton.Click += RemoveInfantButton_Clicked;

            _searchFlightsButton.Click += SearchFlightsButton_Clicked;

            _backIcon.Click += BackIcon_Clicked;

            foreach (var cabinCheckBox in _checkBoxes)
                cabinCheckBox.Value.Click += CheckBoxClick;
        }

        private void UnregisterEvents()
        {
            _addAdultButton.Click -= AddAdultButton_Clicked;
            _removeAdultButton.Click -= RemoveAdultButton_Clicked;

            _addChildButton.Click -= AddChildButton_Clicked;
            _removeChildButton.Click -= RemoveChildButton_Clicked;

            _addInfantButton.Click -= AddInfantButton_Clicked;
            _removeInfantButton.Click -= RemoveInfantButton_Clicked;

            _searchFlightsButton.Click -= SearchFlightsButton_Clicked;

            _backIcon.Click -= BackIcon_Clicked;

            foreach (var cabinCheckBox in _checkBoxes)
                cabinCheckBox.Value.Click -= CheckBoxClick;
        }

        /// <summary>
        /// Turns the clicked button's int Tag back into its cabin value; for example, a tag of
        /// (int)EconomyClass yields EconomyClass.
        /// </summary>
        private void CheckBoxClick(object sender, System.EventArgs e)
            => RadioOptionOnClick((AircraftCabinEnum) (int) (sender as RadioButton).Tag);

        private void AddAdultButton_Clicked(object sender, System.EventArgs e)
        {
            // Each count handler changes the view model first and then redraws, so any limit the
            // view model applies shows up in the displayed number.
            ViewModel.AdultsAmount++;
            BindFromViewModelToView();
        }


        private void RemoveAdultButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.AdultsAmount--;
            BindFromViewModelToView();
        }

        private void AddChildButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.ChildrenAmount++;
            BindFromViewModelToView();
        }

        private void RemoveChildButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.ChildrenAmount--;
            BindFromViewModelToView();
        }

        private void AddInfantButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.InfantsAmount++;
            BindFromViewModelToView();
        }

        private void RemoveInfantButton_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.InfantsAmount--;
            BindFromViewModelToView();
        }

        /// <summary>
        /// Clicking a radio button checks it, and this loop unchecks every other button so only the
        /// clicked one stays checked. The later view-to-model copy then finds that single checked
        /// button and sets CabinType from it.
        /// </summary>
        private void RadioOptionOnClick(AircraftCabinEnum cabinType)
        {
            foreach (var cabinCheckBox in _checkBoxes)
                if (cabinCheckBox.Key != cabinType) cabinCheckBox.Value.Checked = false;
            
            // Copying before redrawing is required, because the redraw resets the checks from
            // CabinType and would otherwise undo the new choice.
            BindFromViewToViewModel();
            BindFromViewModelToView();
        }

        /// <summary>
        /// Completing the selection is left to the view model; this fragment does not read the
        /// values itself here.
        /// </summary>
        private void SearchFlightsButton_Clicked(object sender, System.EventArgs e)
            => ViewModel.SelectionFinished();

        private void BackIcon_Clicked(object sender, System.EventArgs e) => ViewModel.NavigateBack();


        private void BindFromViewToViewModel()
        {
            // The count texts were written by the last redraw, so they normally parse back to the
            // view model's values. Text that fails to parse leaves that count unchanged instead of
            // throwing.
            if (int.TryParse(_adultsAmount.Text, out var adultAmount))
                ViewModel.AdultsAmount = adultAmount;
            if (int.TryParse(_childrenAmount.Text, out var childrenAmount))
                ViewModel.ChildrenAmount = childrenAmount;
            if (int.TryParse(_infantsAmount.Text, out var infantsAmount))
                ViewModel.InfantsAmount = infantsAmount;

            // When no button is checked, CabinType keeps its previous value.
            foreach (var cabinCheckBox in _checkBoxes)
                if (cabinCheckBox.Value.Checked)
                    ViewModel.CabinType = cabinCheckBox.Key;
        }

        private void BindFromViewModelToView()
        {
            // The button text is re-read on every redraw, so it follows any change the view model
            // makes to it as counts change.
            _searchFlightsButton.Text = ViewModel.BottomButtonText;

            _adultsAmount.Text = ViewModel.AdultsAmount.ToString();
            _childrenAmount.Text = ViewModel.ChildrenAmount.ToString();
            _infantsAmount.Text = ViewModel.InfantsAmount.ToString();

            // When the cabin block is hidden, the method returns before the checks are touched,
            // and the radio states stay as they were.
            _cabinTypeLayout.Visibility = ViewModel.ShowCabinBlock.GetVisibility();
            if (!ViewModel.ShowCabinBlock)
                return;

            // Checks exactly the button whose key equals CabinType and unchecks the rest. If
            // CabinType matches none of the four keys, every button ends up unchecked.
            foreach (var cabinCheckBox in _checkBoxes)
                if (cabinCheckBox.Key != ViewModel.CabinType)
                    cabinCheckBox.Value.Checked = false;
                else
                    cabinCheckBox.Value.Checked = true;
        }
    }
}
