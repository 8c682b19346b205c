/*
 * Android screen that lists the photos attached to an airline review and lets the user add them
 * from the camera or gallery, select and delete them, or open one for editing. OnCreate runs
 * InitData, which loads the view model from the intent values, then InitView, which builds the
 * adapter from that view model and wires events, then InitPhotosList, which fills the list and
 * handles any photo passed in with the launching intent. The view model's PhotoManager raises
 * added, deleted and updated events that are pushed into the adapter on the UI thread, and
 * OnDestroy detaches all of these handlers. The options menu only exists when the review is
 * editable, and the select, delete and tutorial items change with the selection mode and the photo
 * count.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Utils;
using Environment = System.Environment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    [Activity(Theme = "@style/DormevelTheme", ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask)]
    public class AirlineReviewPhotosListActivity : AirlineReviewBaseActivity
    {
        #region Members

        private AirlineReviewPhotosListScreenViewModel _viewModel;

        private Toolbar _toolbar;
        private RecyclerView _listPhotoItems;
        private Button _btnTakePhoto;
        private Button _btnUploadPhoto;
        private LinearLayout _btnContainer;
        private TextView _txtLine;
        private ProgressBar _progressBar;

        private ImagesListAdapter _adapterPhotos;

        private IMenu _menu;
        private IMenuItem _deleteMenuItem;
        private IMenuItem _tutorialMenuItem;

        /// <summary>
        /// Photos picked but not yet saved; they are subtracted from the free slots so a new pick
        /// cannot exceed the limit while a load is still running.
        /// </summary>
        private int _amountToLoad;

        /// <summary>
        /// Holds a single camera or gallery photo between resizing and saving; CleanUpBitmaps
        /// recycles it when the screen is destroyed.
        /// </summary>
        private Bitmap _bitmap;
        /// <summary>
        /// This activity's name, used as a log tag prefix and passed to GoToExperience when the
        /// screen finishes.
        /// </summary>
        private string _caller = nameof(AirlineReviewPhotosListActivity);

        #endregion

        #region Photos implementation

        /// <summary>
        /// Gives the base activity access to this screen's view model through its base type.
        /// </summary>
        protected override AirlineReviewBaseScreenViewModel BaseViewModel => _viewModel;

        #endregion

        #region Activity methods and callbacks

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AirlineReview_Photos_List);

            InitData();
            InitView();
            InitPhotosList();
        }

        protected override void OnDestroy()
        {
            UnRegisterEvents();
            CleanUpBitmaps();

            base.OnDestroy();
        }

        /// <summary>
        /// The menu is inflated and _menu stored only for an editable review, so the menu-driven
        /// helpers below depend on that case having run.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (!_viewModel.IsReviewEditable)
            {
                return base.OnCreateOptionsMenu(menu);
            }

            MenuInflater.Inflate(Resource.Menu.airline_review_photos, menu);
            _menu = menu;

            var photoSelectTitle = new SpannableString(AppStrings.AirlineReviewPhotosList_SelectMenuItem_Title);
            photoSelectTitle.SetSpan(new ForegroundColorSpan(Color.ParseColor(GlobalConstants.Color.TintBlue)), 0,
                photoSelectTitle.Length(), 0);
            _menu.FindItem(Resource.Id.menu_select_photo).SetTitle(photoSelectTitle);

            var deletePhotoDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.ic_delete_24px);
            DrawableUtils.SetColorFilterCompatIn(deletePhotoDrawable, Color.ParseColor(GlobalConstants.Color.TintBlue));

            var tutorialDrawable = ContextCompat.GetDrawable(this, Resource.Drawable.ic_question_circle_solid);
            DrawableUtils.SetColorFilterCompatIn(tutorialDrawable, Color.ParseColor(GlobalConstants.Color.TintBlue));

            _deleteMenuItem = _menu.FindItem(Resource.Id.menu_delete_photo);
            _tutorialMenuItem = _menu.FindItem(Resource.Id.menu_tutorial);

            _deleteMenuItem.SetIcon(deletePhotoDrawable);
            _tutorialMenuItem.SetIcon(tutorialDrawable);

            // Starts outside select mode, so the select item shows only when photos exist and the
            // tutorial item only when there are none.
            SetSelectButton(false);

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Outside select mode null is passed; inside it, the local ids already checked are
            // handed back to the adapter.
            int[] selected = null;
            if (_adapterPhotos.SelectMode)
            {
                selected = _adapterPhotos.GetSelected().Select(p => p.LocalId).ToArray();
            }

            _adapterPhotos.SetSelected(selected);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Closes all open list items before any menu action is handled.
            AdapterPhotosOnOutsideItemsClick();
            switch (item.ItemId)
            {
                case Resource.Id.menu_delete_photo:
                    OnDeleteMenuItemClicked();
                    return true;

                case Resource.Id.menu_select_photo:
                    OnSelectMenuItemClicked();
                    return true;
                case Resource.Id.menu_tutorial:
                    StartPhtotosTutorial(_viewModel.CabinType, true);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void Finish()
        {
            // After the activity finishes, control goes to GoToExperience with this screen as the
            // caller.
            base.Finish();
            GoToExperience(_caller);
        }

        public override void OnBackPressed()
        {
            // Back reports Ok and then takes the same Finish path as the toolbar.
            SetResult(Result.Ok);
            Finish();
        }

        #endregion

        #region Data

        protected override void InitData()
        {
            base.InitData();

            // Only these three exception types show an error and close the screen; any other
            // exception from Init propagates.
            try
            {
                _viewModel.Init(OrderIdIntentValue, SectorIdIntentValue, IsPostFlightIntentValue);
            }
            catch (DormevelNotFoundException ex)
            {
                ShowErrorAndClose(ex.Message);
            }
            catch (NotSupportedException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
            catch (ArgumentNullException)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
        }

        #endregion

        #region View

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        private void OnImageDeleted(int photoId)
        {
            RunOnUiThread(() => { _adapterPhotos.RemovePhoto(photoId); });
        }

        private void OnImageAdded(SurveyPhotoViewModel photo)
        {
            RunOnUiThread(() =>
            {
                _adapterPhotos.AddPhoto(photo);
                SetSelectButton(false);
            });
        }

        private void OnImageUpdated(SurveyPhotoViewModel photo)
        {
            RunOnUiThread(() => { _adapterPhotos.UpdatePhoto(photo); });
        }

        private void RegisterElements()
        {
            _listPhotoItems = FindViewById<RecyclerView>(Resource.Id.rv_photos);
            _btnTakePhoto = FindViewById<Button>(Resource.Id.btn_take_photo);
            _btnUploadPhoto = FindViewById<Button>(Resource.Id.btn_upload_from_gallery);
            _btnContainer = FindViewById<LinearLayout>(Resource.Id.ll_mask);
            // The adapter is built from the view model, so this must run after InitData has
            // initialised it.
            _adapterPhotos = new ImagesListAdapter(_viewModel.NotEmptyPhotos, _viewModel.Categories,
                _viewModel.IsReviewEditable);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            // Kept hidden until AddImageFromUri starts a load.
            _progressBar.Visibility = ViewStates.Invisible;
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            _txtLine = FindViewById<TextView>(Resource.Id.txt_line);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarOnNavigationClick;

            _btnTakePhoto.Click += BtnTakePhotoOnClick;
            _btnUploadPhoto.Click += BtnUploadPhotoOnClick;

            _adapterPhotos.ItemClick += AdapterPhotosOnItemClick;
            _adapterPhotos.ItemCheckedChanged += AdapterPhotosOnItemCheckedChanged;
            _adapterPhotos.DeleteItem += AdapterPhotosOnItemDelete;

            // Tapping the toolbar or the button area closes any open list items.
            _toolbar.Click += AdapterPhotosOnOutsideItemsClick;
            _btnContainer.Click += AdapterPhotosOnOutsideItemsClick;

            _viewModel.PhotoManager.OnImageAdded += OnImageAdded;
            _viewModel.PhotoManager.OnImageDeleted += OnImageDeleted;
            _viewModel.PhotoManager.OnImageUpdated += OnImageUpdated;
        }

        private void UnRegisterEvents()
        {
            _toolbar.NavigationClick -= ToolbarOnNavigationClick;

            _btnTakePhoto.Click -= BtnTakePhotoOnClick;
            _btnUploadPhoto.Click -= BtnUploadPhotoOnClick;

            _adapterPhotos.ItemClick -= AdapterPhotosOnItemClick;
            _adapterPhotos.ItemCheckedChanged -= AdapterPhotosOnItemCheckedChanged;
            _adapterPhotos.DeleteItem -= AdapterPhotosOnItemDelete;

            _toolbar.Click -= AdapterPhotosOnOutsideItemsClick;
            _btnContainer.Click -= AdapterPhotosOnOutsideItemsClick;

            _viewModel.PhotoManager.OnImageAdded -= OnImageAdded;
            _viewModel.PhotoManager.OnImageDeleted -= OnImageDeleted;
            _viewModel.PhotoManager.OnImageUpdated -= OnImageUpdated;

            // Besides detaching the handlers, the view model is told to drop its own
            // subscriptions.
            _viewModel.Unsubscribe();
        }

        public void TranslateView()
        {
            _btnTakePhoto.Text = AppStrings.AirlineReviewPhotosList_BtnTakePhoto_Caption;
            _btnUploadPhoto.Text = AppStrings.AirlineReviewPhotosList_BtnUploadFromGallery_Caption;
        }

        private void BindDataToView()
        {
            SupportActionBar.Title = _viewModel.ScreenTitle;

            // A read-only review hides the add-photo buttons and the text line above them.
            if (!_viewModel.IsReviewEditable)
            {
                _btnContainer.Visibility = ViewStates.Gone;
                _txtLine.Visibility = ViewStates.Gone;
            }

            _listPhotoItems.SetLayoutManager(new LinearLayoutManager(this));
            _listPhotoItems.SetAdapter(_adapterPhotos);
        }

        /// <summary>
        /// Sets the menu and adapter for select mode on or off. Example: with 3 photos and
        /// isSelecting false, select is visible and tutorial hidden; with isSelecting true both are
        /// hidden. Delete is hidden in either case until an item is checked. NotifyDataSetChanged
        /// rebinds every row in the new mode.
        /// </summary>
        private void SetSelectButton(bool isSelecting)
        {
            _menu.FindItem(Resource.Id.menu_delete_photo).SetVisible(false);
            _menu.FindItem(Resource.Id.menu_select_photo).SetVisible(!isSelecting && _viewModel.PhotosAmount > 0);
            _tutorialMenuItem.SetVisible(!isSelecting && _viewModel.PhotosAmount == 0);
            _adapterPhotos.SelectMode = isSelecting;
            _adapterPhotos.NotifyDataSetChanged();
        }

        private void InitPhotosList()
        {
            if (_adapterPhotos == null || _viewModel == null) return;

            // Reassigns the items from the view model before the first bind, then handles a photo
            // attached to the launching intent.
            _adapterPhotos.Items = _viewModel.NotEmptyPhotos;
            _adapterPhotos.NotifyDataSetChanged();

            AdapterPhotosOnOutsideItemsClick();

            CheckIsPhotosAttached();
        }

        #endregion

        #region Callbacks

        private void OnDeleteMenuItemClicked()
        {
            try
            {
                // The selected ids are read when Yes is pressed, not when the dialog opens. The
                // try covers only showing the dialog; the Yes callback runs later, outside it.
                DialogUtils.ShowYesNoDialog(_viewModel.DeleteConfirmationTitle, _viewModel.DeleteConfirmationMessage,
                    AppStrings.Message_Yes, AppStrings.Message_No,
                    (sender, args) =>
                    {
                        var selected = _adapterPhotos.GetSelected().Select(p => p.LocalId).ToArray();
                        _viewModel.DeleteByIds(selected);
                        SetSelectButton(false);
                    });
            }
            catch (Exception e)
            {
                Logger.Error($"{_caller}.OnDeleteMenuItemClicked()", "Unable to delete photos", e);

                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center,
                    ToastLength.Long);
                SetSelectButton(false);
            }
        }

        private void OnSelectMenuItemClicked()
        {
            SetSelectButton(true);
        }

        private void BtnUploadPhotoOnClick(object sender, EventArgs eventArgs)
        {
            // Both add buttons first check the photo limit and leave select mode before starting
            // the chooser.
            if (!CheckMaxPhotosCount()) return;

            SetSelectButton(false);
            StartGalleryChooser();
        }

        private void BtnTakePhotoOnClick(object sender, EventArgs eventArgs)
        {
            if (!CheckMaxPhotosCount()) return;

            SetSelectButton(false);
            StartCameraChooser();
        }

        private void ToolbarOnNavigationClick(object sender, Toolbar.NavigationClickEventArgs navigationClickEventArgs)
        {
            // In select mode the up arrow only leaves select mode; a second press finishes the
            // screen.
            if (_adapterPhotos.SelectMode)
            {
                SetSelectButton(false);
            }
            else
            {
                Finish();
            }
        }

        private void AdapterPhotosOnItemClick(object sender, int id)
        {
            GoToEditPhoto(id, true);
        }

        private void AdapterPhotosOnOutsideItemsClick(object obj = null, EventArgs args = null)
        {
            _adapterPhotos.CloseAllItems();
        }

        /// <summary>
        /// Once any check changes, select is hidden and delete is shown only while at least one
        /// photo is checked.
        /// </summary>
        private void AdapterPhotosOnItemCheckedChanged(object sender, int i)
        {
            _menu.FindItem(Resource.Id.menu_select_photo).SetVisible(false);
            _deleteMenuItem?.SetVisible(_adapterPhotos.GetSelected().Length != 0);
        }

        private void AdapterPhotosOnItemDelete(object sender, int i)
        {
            try
            {
                // Deletes a single photo; when none remain, the select item gives way to the
                // tutorial item.
                _viewModel.DeleteById(i);
                if (_viewModel.PhotosAmount == 0)
                {
                    _menu.FindItem(Resource.Id.menu_select_photo).SetVisible(false);
                    _tutorialMenuItem.SetVisible(true);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"{_caller}.OnDeleteMenuItemClicked()", "Unable to delete photos", e);

                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center,
                    ToastLength.Long);
                SetSelectButton(false);
            }
        }

        #endregion

        #region Helpers

        private SurveyPhotoViewModel SavePhoto(Bitmap photo)
        {
            // The bitmap is stored as bytes, and the view model's returned photo carries the
            // LocalId used to open the editor.
            var surveyPhotoViewModel = new SurveyPhotoViewModel {Photo = photo.GetBytesFromBitmap()};
            return _viewModel.AddPhoto(surveyPhotoViewModel);
        }

        /// <summary>
        /// Returns false and shows an OK dialog when no more photos may be added or every free slot
        /// is taken by loads in progress. Example: 5 free slots with 5 photos still loading gives
        /// 0, so the dialog appears.
        /// </summary>
        private bool CheckMaxPhotosCount()
        {
            if (!_viewModel.CanAddMorePhotos || _viewModel.AmountThatCouldBeAdded - _amountToLoad == 0)
            {
                DialogUtils.ShowOkDialog(_viewModel.ScreenTitle,
                    _viewModel.MaxPhotoAddedMessage,
                    AppStrings.Message_Ok, (sender, args) => { });
                return false;
            }
            else return true;
        }

        private void CheckIsPhotosAttached()
        {
            // The photo result can arrive nested in the launching intent; the extra is removed
            // before processing so it is not handled again. A missing request code reads as 0.
            if (Intent.GetParcelableExtra(AppConstants.ExtrasId.PhotoIntent) is Intent intent)
            {
                Intent.RemoveExtra(AppConstants.ExtrasId.PhotoIntent);
                int requestCode = intent.GetIntExtra(AppConstants.ExtrasId.PhotoRequestCode, default);

                AddImageFromUri(requestCode, intent);
            }
        }

        private void CleanUpBitmaps()
        {
            // Recycles only a bitmap that exists and is not already recycled, then clears the
            // reference.
            if (_bitmap?.IsRecycled == false)
            {
                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }

        /// <summary>
        /// Handles only camera and gallery results. The progress bar is shown on the UI thread,
        /// decoding and saving run on a background task, and UI changes are posted back with
        /// RunOnUiThread.
        /// </summary>
        protected override void AddImageFromUri(int requestCode, Intent intent)
        {
            if (requestCode != AppConstants.RequestCodes.CameraNative &&
                requestCode != AppConstants.RequestCodes.GalleryNative) return;

            _progressBar.Visibility = ViewStates.Visible;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Free slots left after subtracting photos still loading.
                    var diff = _viewModel.AmountThatCouldBeAdded - _amountToLoad;
                    bool isMoreThan10Loaded = false;

                    _bitmap = null;
                    //From Camera
                    if (intent.Data == null)
                    {
                        //From Gallery multiple
                        if (intent.ClipData != null && intent.ClipData.ItemCount > 0)
                        {
                            // When more items are picked than there are free slots, only the first
                            // diff are loaded and the limit dialog is shown afterwards. Example: 4
                            // free slots and 6 picked gives diff 4 and the flag set; 2 picked
                            // gives diff 2 and the flag clear.
                            isMoreThan10Loaded = diff < intent.ClipData.ItemCount;
                            diff = isMoreThan10Loaded ? diff : intent.ClipData.ItemCount;
                            // The whole batch is counted as loading at once, and each saved photo
                            // takes one off.
                            _amountToLoad += diff;

                            for (var i = 0; i < diff; i++)
                            {
                                var uri = intent.ClipData.GetItemAt(i).Uri;
                                // Multi-picked photos are resized, saved and disposed one by one
                                // and are not opened in the editor.
                                var photo = BitmapUtils.ResizeBitmapFromUri(uri, 3264);
                                SavePhoto(photo);
                                photo.Dispose();

                                _amountToLoad--;
                            }
                        }
                        else
                        {
                            _amountToLoad++;
                            //From Camera IntentData is always null
                            var bitmap = intent.Extras.Get("data") as Bitmap;
                            _bitmap = BitmapUtils.ResizeBitmap(bitmap, 3264);
                            bitmap.Dispose();
                        }
                    }
                    else
                    {
                        // A single gallery pick arrives as a URI in Data and is decoded and
                        // resized like the multi-pick items.
                        _amountToLoad++;
                        //From Gallery single
                        var uri = intent.Data;
                        _bitmap = BitmapUtils.ResizeBitmapFromUri(uri, 3264);
                    }

                    // Only a single camera or gallery photo reaches this branch; it is saved, the
                    // temporary camera output removed, and the new photo opened in the editor by
                    // its LocalId.
                    if (_bitmap != null)
                    {
                        var surveyPhoto = SavePhoto(_bitmap);
                        _amountToLoad--;

                        // Delete temporary image
                        RemoveCameraOutPut();

                        GoToEditPhoto(surveyPhoto.LocalId, true);
                    }

                    // One analytics event is pushed per call, however many photos were loaded.
                    App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.AirlineReviewPhotoAdded);

                    RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Invisible;
                        if (isMoreThan10Loaded)
                        {
                            // Shows the limit dialog when the multi-pick was cut short.
                            CheckMaxPhotosCount();
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Any failure is logged, the progress bar hidden and a generic error toast
                    // shown on the UI thread.
                    Logger.Error($"DroidPhotoManager.{nameof(AddImageFromUri)}()", ex.Message, ex);

                    RunOnUiThread(() =>
                    {
                        _progressBar.Visibility = ViewStates.Invisible;
                        AlertUtils.ShowToast(this, AppStrings.Error_Unexpected, GravityFlags.Center,
                            ToastLength.Long);
                    });
                }
            });
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            // The screen view model comes from the IoC container, after the base dependencies are
            // resolved.
            _viewModel = App.IoCContainer.Resolve<AirlineReviewPhotosListScreenViewModel>();
        }

        #endregion
    }
}
