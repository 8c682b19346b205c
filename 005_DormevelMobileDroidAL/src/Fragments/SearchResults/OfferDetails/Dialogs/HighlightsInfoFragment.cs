/*
 * Shows a full-screen highlights dialog with a header (colored title and optional tinted icon), a
 * vertical list of highlight blocks and one OK button. SetViewModel supplies the
 * HighlightsInfoViewModel. OnViewCreated then finds the views and binds the header, the list and
 * the button in that order. HighlightBlocksAdapter draws the list over the view model's
 * Highlights. The OK button gets its title and click handler only when at least one option exists,
 * and a click runs the first option's action and closes the dialog.
 */
using System;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Android.Graphics;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public class HighlightsInfoFragment : BaseDialogFragment<HighlightsInfoViewModel>
    {
        #region Variables

        private ImageView _imgHeaderIcon;
        private TextView _txtHeaderTitle;
        private RecyclerView _contentList;
        private HighlightBlocksAdapter _contentAdapter;
        private Button _buttonOk;

        #endregion

        #region ENTRY POINT

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Uses the full-screen style without a title bar; unlike ErrorFragment, this dialog
            // does not change Cancelable.
            SetStyle(StyleNoTitle, Resource.Style.FullScreenDialogStyle);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetCanceledOnTouchOutside(false);
            return (inflater.Inflate(Resource.Layout.fragment_dialog_highlights_info, container));
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // BindData reads ViewModel directly with no null check, so SetViewModel must have been
            // called before the view is created.
            InitView();
            BindData();
        }

        public override void OnDestroyView()
        {
            // If BindButtons never attached the handler, removing it has no effect, because
            // detaching an unattached C# event handler does nothing.
            _buttonOk.Click -= ButtonOk_Click;
            base.OnDestroyView();
        }

        #endregion

        #region Utils

        private void InitView()
        {
            _imgHeaderIcon = View.FindViewById<ImageView>(Resource.Id.imgHeaderIcon);
            _txtHeaderTitle = View.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            _contentList = View.FindViewById<RecyclerView>(Resource.Id.contentList);
            _buttonOk = View.FindViewById<Button>(Resource.Id.buttonOk);
        }

        private void BindData()
        {
            _txtHeaderTitle.SetTextColor(Color.ParseColor(ViewModel.Header.ForeColor));
            _txtHeaderTitle.Text = ViewModel.Header.Text;

            BindTitleIcon();
            BindBody();
            BindButtons();
        }

        private void BindTitleIcon()
        {
            _imgHeaderIcon.Visibility = ViewModel.Header.IconVisiblity.GetVisibilityOrGone();
            // When the icon is hidden, no drawable is looked up and IconResourceName is not read.
            if(!ViewModel.Header.IconVisiblity) return;

            // The drawable id is found by resource name at run time, and the drawable is tinted
            // with the header's ForeColor so the icon and title colors match.
            var drawable = ContextCompat.GetDrawable(Activity, Activity.GetResourceIdByName(ViewModel.Header.IconResourceName, ResourceType.Drawable));
            drawable.SetColorFilterCompatIn(Color.ParseColor(ViewModel.Header.ForeColor));
            _imgHeaderIcon.SetImageDrawable(drawable);
        }

        private void BindBody()
        {
            _contentAdapter = new HighlightBlocksAdapter(ViewModel.Highlights);
            // A LinearLayoutManager gives a vertical list; a RecyclerView lays out nothing without
            // a layout manager.
            _contentList.SetLayoutManager(new LinearLayoutManager(Context));
            _contentList.SetAdapter(_contentAdapter);
        }

        private void BindButtons()
        {
            // With no options, the button keeps its layout text and gets no handler, so tapping it
            // does nothing.
            if ((ViewModel.Options?.Count ?? 0) < 1) return;
            
            _buttonOk.Text = ViewModel.Options[0].Title;

            _buttonOk.Click += ButtonOk_Click;
        }

        #endregion

        #region EventListener

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // This handler is attached only after the option count check, so Options[0] exists
            // when it runs; its action runs before the dialog is dismissed.
            ViewModel.Options[0].OptionAction?.Invoke();
            Dismiss();
        }

        #endregion

        /// <summary>
        /// Receives the dialog's view model; any other BaseDialogViewModel subtype makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public override void SetViewModel(BaseDialogViewModel viewModel) => ViewModel = (HighlightsInfoViewModel)viewModel;
    }
}
