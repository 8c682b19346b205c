/*
 * Base screen for a search filter: it inflates the shared filters layout, finds its toolbar,
 * title, reset and done buttons and content containers, and routes button taps and the toolbar's
 * up arrow to the view model. OnViewCreated runs setup in a fixed order: views are looked up, the
 * toolbar installed, click handlers attached, texts bound, and only then does the subclass fill
 * the content through InitContent. OnDestroyView detaches the same handlers.
 */
using Android.Views;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Android.Widget;
using AndroidX.AppCompat.App;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters
{
    public abstract class BaseFiltersFragment<TViewModel, TItem, TFilterModel, TNavParam> : BaseFragment<TViewModel>
        where TViewModel : BaseFiltersScreenViewModel<TItem, TFilterModel, TNavParam>
        where TItem : class
        where TFilterModel : class
        where TNavParam : class
    {
        AndroidX.AppCompat.Widget.Toolbar _toolbar;
        protected TextView _txtTitle;
        protected Button _resetButton;
        protected Button _doneButton;
        protected LinearLayout _contentView;
        protected LinearLayout _headerContentView;

        protected BaseFiltersFragment() { }

        /// <summary>
        /// Called last in setup, so subclasses can rely on _contentView and _headerContentView
        /// being found and the view model texts bound.
        /// </summary>
        protected abstract void InitContent();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_filters, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Removes the handlers added in RegisterEvents; each view creation adds them once, so
            // the pair stays balanced.
            UnregisterEvents();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The Home id is the toolbar's up arrow, enabled in SetupAppBar.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.NavigateBack();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected virtual void BindStaticDataFromViewModel()
        {
            _txtTitle.Text = ViewModel.HeaderTitle;
            _doneButton.Text = ViewModel.DoneButtonTitle;
            _resetButton.Text = ViewModel.ResetButtonTitle;
        }

        void InitView()
        {
            // Order matters: the fields found here are used by every later step and would be null
            // before it.
            RegisterElements();
            SetupAppBar();
            RegisterEvents();
            BindStaticDataFromViewModel();
            InitContent();
        }

        void RegisterEvents()
        {
            _resetButton.Click += ResetButton_Clicked;
            _doneButton.Click += DoneButton_Clicked;
        }

        void UnregisterEvents()
        {
            _resetButton.Click -= ResetButton_Clicked;
            _doneButton.Click -= DoneButton_Clicked;
        }

        void RegisterElements()
        {
            // Lookups go through the fragment's View, so this only works after OnCreateView has
            // returned the layout.
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _txtTitle = View.FindViewById<TextView>(Resource.Id.txt_title);
            _resetButton = View.FindViewById<Button>(Resource.Id.btn_reset);
            _doneButton = View.FindViewById<Button>(Resource.Id.btn_done);
            _contentView = View.FindViewById<LinearLayout>(Resource.Id.content_view);
            _headerContentView = View.FindViewById<LinearLayout>(Resource.Id.header_content_view);
        }

        void SetupAppBar()
        {
            // Lets the fragment receive OnOptionsItemSelected for the up arrow.
            HasOptionsMenu = true;

            // Outside an AppCompatActivity the toolbar is not installed as the action bar and no
            // up arrow is shown.
            if (Activity is AppCompatActivity compatActivity)
            {
                compatActivity.SetSupportActionBar(_toolbar);
                compatActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                compatActivity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                // The title is shown through _txtTitle instead of the action bar title.
                compatActivity.SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }

        void DoneButton_Clicked(object sender, EventArgs e)
        {
            ViewModel.OnDoneClick();
        }

        void ResetButton_Clicked(object sender, EventArgs e)
        {
            ViewModel.OnResetClick();
        }
    }
}
