/*
 * Screen for viewing and editing one review photo: its comment, category and rotation, plus
 * deleting it. OnCreate runs InitData, which reads the base extras, then the photo entity id, then
 * initialises the view model. It then runs InitView to bind widgets, events and data; any
 * exception there shows a toast and backs out. Comment and category edits go to the view model
 * immediately, while rotation stays a local tap count until Done folds it into PhotoRotateAngle
 * and saves. Every exit goes through Finish, which reopens the photo list unless this screen was
 * started from it.
 */
using System;
using System.Linq;

using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Runtime;

using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;

using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Utils;

using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;
using NotSupportedException = System.NotSupportedException;
using InputFilterLengthFilter = Android.Text.InputFilterLengthFilter;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    /// <summary>
    /// Locked to portrait, with the soft keyboard hidden when the screen opens.
    /// </summary>
    [Activity(Theme = "@style/DormevelTheme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AirlineReviewEditPhotoActivity : AirlineReviewBaseActivity
    {
        /// <summary>
        /// Exposes this screen's view model to the base class, which uses it for tutorial marks and
        /// disposal.
        /// </summary>
        protected override AirlineReviewBaseScreenViewModel BaseViewModel => _viewModel;

        /// <summary>
        /// Assigned in ResolveDependencies. InitData, OnCreateOptionsMenu and the handlers all
        /// dereference it.
        /// </summary>
        private AirlineReviewEditPhotoScreenViewModel _viewModel;

        #region Widgets

        private Toolbar _toolbar;

        private LinearLayout _boxRoot;
        private ImageView _imgPhotoPreview;

        private EditText _editComment;
        private AppCompatSpinner _spinnerCategory;

        private Button _btnDone;
        private TextView _txtCancelButton;
        private LinearLayout _boxButtons;

        #endregion


        /// <summary>
        /// Preview decoded from the view model's image bytes. It is owned here and recycled in
        /// CleanUpBitmaps.
        /// </summary>
        private Bitmap _bitmap;


        /// <summary>
        /// Number of 90-degree taps since the screen opened. It is applied to the view model only
        /// on Done.
        /// </summary>
        private int _rotateCount = 0;
        private const int RotateAngle = 90;

        private string _caller = "AirlineReviewEditPhotoActivity";


        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_edit_airline_review_photo);

            // InitData throws when the photo entity id extra is missing. This catch turns that,
            // and any view-binding failure, into a toast and a back navigation.
            try
            {
                InitData();
                InitView();
            }
            catch (Exception exception)
            {
                Logger.Error("AirlineReviewIntroActivity.OnCreate()", exception.Message, exception);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                OnBackPressed();
            }
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // FindItem returns null when the menu was not inflated (a read-only review), hence the
            // null-conditional SetIcon.
            var item = menu.FindItem(Resource.Id.action_rotate);
            Android.Graphics.Drawables.Drawable drawable = ContextCompat.GetDrawable(this, Resource.Drawable.ic_rotate_black);
            drawable.SetColorFilterCompatIn(Color.ParseColor(Core.GlobalConstants.Color.TintBlue));
            item?.SetIcon(drawable);

            var itemTwo = menu.FindItem(Resource.Id.action_rotate);
            Android.Graphics.Drawables.Drawable drawableTwo = ContextCompat.GetDrawable(this, Resource.Drawable.ic_rotate_black);
            drawableTwo.SetColorFilterCompatIn(Color.ParseColor(Core.GlobalConstants.Color.TintBlue));
            itemTwo?.SetIcon(drawable);

            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Delete and rotate actions appear only when the review is editable.
            if (_viewModel.IsReviewEditable)
                MenuInflater.Inflate(Resource.Menu.menu_edit_airline_review_photo, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_delete:
                    OnDeleteMenuItemClicked();
                    return true;
                case Resource.Id.action_rotate:
                    OnRotateMenuItemClicked();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Handlers are removed before the bitmap is recycled.
        /// </summary>
        protected override void OnDestroy()
        {
            UnRegisterEvents();
            CleanUpBitmaps();
            base.OnDestroy();
        }

        protected override void InitData()
        {
            base.InitData();

            if (!Intent.Extras.ContainsKey(AppConstants.ExtrasId.AirlineReviewPhotoEntityId))
            {
                Logger.Error("AirlineReviewIntroActivity.InitData()", "Some of required extras are missed(AirlineReviewPhotoEntityId)");
                throw new Exception("AirlineReviewEditPhotoActivity.InitData() Extras does not contain AirlineReviewPhotoEntityId");
            }

            var photoEntityId = Intent.Extras.GetInt(AppConstants.ExtrasId.AirlineReviewPhotoEntityId);

            try
            {
                // The listed exception types are reported through ShowErrorAndClose. Any other
                // exception propagates to OnCreate's catch.
                _viewModel.Init(OrderIdIntentValue, SectorIdIntentValue, IsPostFlightIntentValue, photoEntityId);
            }
            catch (DormevelNotFoundException e)
            {
                ShowErrorAndClose(e.Message);
            }
            catch (DormevelException e)
            {
                ShowErrorAndClose(e.Message);
            }
            catch (NotSupportedException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
            catch (ArgumentNullException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }

            // Appends an empty-key placeholder after Init has filled the options. If an empty key
            // is already present, Add throws and OnCreate's catch handles it.
            _viewModel.CategoryOptions.Add(string.Empty, AppStrings.AirlineReviewPhotoDetailsScreen_CategoriesDropDown_Placeholder);
        }

        public override void Finish()
        {
            // When opened from the photo list, finishing simply returns to it. Otherwise the photo
            // list is opened first.
            var isFromPhotoList = Intent.GetBooleanExtra(AppConstants.ExtrasId.AirlineReviewIsFromPhotoList, false);

            if (!isFromPhotoList)
            {
                GoToPhotoList();
            }

            base.Finish();
        }

        public override void OnBackPressed()
        {
            // Back, the toolbar arrow, Cancel and Done all converge on Finish.
            Finish();
        }

        #region Init View

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();

            TranslateView();
            BindDataToView();
        }

        private void RegisterElements()
        {
            _boxRoot = FindViewById<LinearLayout>(Resource.Id.boxItemsRoot);
            _imgPhotoPreview = FindViewById<ImageView>(Resource.Id.imgPhotoPreview);

            _editComment = FindViewById<EditText>(Resource.Id.editComment);
            _spinnerCategory = FindViewById<AppCompatSpinner>(Resource.Id.spinnerCategory);

            _btnDone = FindViewById<Button>(Resource.Id.btnDone);
            _txtCancelButton = FindViewById<TextView>(Resource.Id.txtCancelButton);
            _boxButtons = FindViewById<LinearLayout>(Resource.Id.boxButtons);

            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_container);
            // The toolbar becomes the action bar with an up arrow. Its navigation click is routed
            // to Finish.
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarOnNavigationClick;

            _txtCancelButton.Click += TxtCancelButtonOnClick;
            _btnDone.Click += BtnDoneOnClick;
            _editComment.TextChanged += EditCommentOnTextChanged;
            _spinnerCategory.ItemSelected += SpinnerCategoryOnItemSelected;
        }



        private void UnRegisterEvents()
        {
            // If InitData threw before RegisterElements, no widgets were found and no handlers
            // were attached, so there is nothing to remove.
            if (_toolbar == null)
                return;

            _toolbar.NavigationClick -= ToolbarOnNavigationClick;

            _txtCancelButton.Click -= TxtCancelButtonOnClick;
            _btnDone.Click -= BtnDoneOnClick;
            _editComment.TextChanged -= EditCommentOnTextChanged;
            _spinnerCategory.ItemSelected -= SpinnerCategoryOnItemSelected;
        }

        public void TranslateView()
        {
            _txtCancelButton.Text = AppStrings.Message_Cancel;
            _btnDone.Text = AppStrings.AirlineReviewPhotoDetailsScreen_BtnDone_Caption;

            _editComment.Hint = AppStrings.AirlineReviewPhotoDetailsScreen_CommentField_Placeholder;
        }

        private void BindDataToView()
        {
            SupportActionBar.Title = _viewModel.ScreenTitle;

            _editComment.Text = _viewModel.Comment;
            // The length filter stops input at CommentMaxLenght characters.
            _editComment.SetFilters(new Android.Text.IInputFilter[]{
                new InputFilterLengthFilter(_viewModel.CommentMaxLenght)
            });

            var isCategoryEmpty = string.IsNullOrEmpty(_viewModel.SelectedCategoryId);
            _spinnerCategory.Adapter = new CategorySpinnerAdapter(this, _viewModel.CategoryOptions);
            // Example: with keys {"a","b",""} and no category, index 2 (the placeholder) is
            // selected. With "b" selected, index 1 is chosen.
            _spinnerCategory.SetSelection(isCategoryEmpty ? (_viewModel.CategoryOptions.Count - 1) : _viewModel.CategoryOptions.Keys.ToList().IndexOf(_viewModel.SelectedCategoryId));
            _spinnerCategory.SetMinimumHeight((int)Resources.GetDimension(Resource.Dimension.fixed_min_height));

            // A read-only review still shows its data, but category and comment cannot be changed.
            if (!_viewModel.IsReviewEditable)
            {
                // Disable Category Spinner widget
                _spinnerCategory.Enabled = false;
                _editComment.Enabled = false;
            }

            // Set image
            try
            {
                _bitmap = BitmapUtils.FromByteArray(_viewModel.ImageData);
                _imgPhotoPreview.SetImageBitmap(_bitmap);

                // The stored angle is applied to the ImageView's rotation only. The bitmap pixels
                // are not rotated.
                if (_viewModel.PhotoRotateAngle != 0)
                {
                    _imgPhotoPreview.Rotation = _viewModel.PhotoRotateAngle;
                }
            }
            catch (Exception e)
            {
                Logger.Error(_caller + ".BindDataToView()", "Unable to load bitmap image to view", e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                Finish();
            }
        }

        #endregion



        #region Events Handlers

        private void ToolbarOnNavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs navigationClickEventArgs)
        {
            Finish();
        }

        private void OnDeleteMenuItemClicked()
        {
            try
            {
                DialogUtils.ShowYesNoDialog(
                    _viewModel.DeleteConfirmationTitle,
                    _viewModel.DeleteConfirmationMessage,
                    AppStrings.Message_Yes,
                    AppStrings.Message_No,
                    (sender, args) =>
                    {
                        // Runs inside the dialog callback, so the surrounding try does not catch
                        // exceptions thrown by Delete; they are handled here.
                        try
                        {
                            // After Delete, whether it succeeded or failed, the screen closes.
                            _viewModel.Delete();
                        }
                        catch (Exception e)
                        {
                            Logger.Error(_caller + ".OnDeleteMenuItemClicked()", "Unable to delete photo", e);
                            AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                        }
                        Finish();
                    }
                );
            }
            catch (Exception e)
            {
                Logger.Error(_caller + ".OnDeleteMenuItemClicked()", "Unable to delete photo", e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                Finish();
            }
        }

        private void OnRotateMenuItemClicked()
        {
            // Rotates only the preview view. For example, three taps show a 270-degree turn and
            // leave the count at 3.
            ++_rotateCount;
            _imgPhotoPreview.Rotation += RotateAngle;
        }

        private void SpinnerCategoryOnItemSelected(object sender, AdapterView.ItemSelectedEventArgs itemSelectedEventArgs)
        {
            var position = itemSelectedEventArgs.Position;

            // Maps the position to a key in the same Keys order used for the initial selection.
            // Picking the placeholder stores an empty id.
            _viewModel.SelectedCategoryId = _viewModel.CategoryOptions.Keys.ElementAt(position);
        }

        private void EditCommentOnTextChanged(object sender, Android.Text.TextChangedEventArgs textChangedEventArgs)
        {
            // Copies the full text on every change, so the view model always holds the current
            // comment.
            _viewModel.Comment = _editComment.Text;
        }

        private void BtnDoneOnClick(object sender, EventArgs eventArgs)
        {
            // For a read-only review, Done only closes the screen.
            if (!_viewModel.IsReviewEditable)
            {
                Finish();
                return;
            }

            try
            {
                // Whole turns cancel out. Five taps give 5 % 4 = 1, adding 90; a stored 270 then
                // becomes 360 % 360 = 0. Four taps change nothing.
                int rotate = _rotateCount % 4;
                if (rotate > 0)
                {
                    _viewModel.PhotoRotateAngle += rotate * RotateAngle;
                    _viewModel.PhotoRotateAngle = _viewModel.PhotoRotateAngle % 360;
                }

                _viewModel.SaveChanges();
                Finish();
            }
            catch (Exception)
            {
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
            }
        }

        private void TxtCancelButtonOnClick(object sender, EventArgs eventArgs)
        {
            Finish();
        }

        #endregion

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();

            // Resolves this screen's view model from the IoC container after the base
            // dependencies.
            _viewModel = App.IoCContainer.Resolve<AirlineReviewEditPhotoScreenViewModel>();
        }

        private void CleanUpBitmaps()
        {
            // False when _bitmap is null or already recycled. The ImageView is cleared before
            // Recycle so it never draws a recycled bitmap.
            if (_bitmap?.IsRecycled == false)
            {
                _imgPhotoPreview?.SetImageBitmap(null);
                _imgPhotoPreview?.Dispose();
                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }
    }
}
