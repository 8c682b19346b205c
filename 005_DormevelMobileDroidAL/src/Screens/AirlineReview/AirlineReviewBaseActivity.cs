/*
 * Shared base for the airline-review screens. It reads the order, sector and post-flight flag from
 * the launching intent, opens camera and gallery pickers, and routes the images that come back. A
 * camera or gallery result goes straight to AddImageFromUri when the current screen is the photo
 * list. On any other screen it is wrapped inside a new intent that opens the photo list. A camera
 * capture is written to a temp file whose path is kept in CameraOutput, so it can be rebuilt into
 * a result when the camera app returns no usable data. Subclasses supply BaseViewModel and call
 * InitData before reading the intent values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;

using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

using Java.IO;

using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

using File = Java.IO.File;

using InputFilterLengthFilter = Android.Text.InputFilterLengthFilter;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    /// <summary>
    /// Holds the picker and navigation logic. A concrete screen only supplies its view model and,
    /// if it consumes images itself, overrides AddImageFromUri.
    /// </summary>
    public abstract class AirlineReviewBaseActivity : BaseActivity
    {
        private const string Caller = "AirlineReviewBaseActivity";

        /// <summary>
        /// Request code GoToPhotoList uses when it starts the photo list for a result.
        /// </summary>
        public const int PhotosListScreenRequestCode = 100;

        /// <summary>
        /// Dialog opened by ShowChooseImageDialog, kept so the item-click handler can dismiss it
        /// after launching a picker.
        /// </summary>
        private AlertDialog _openedDialog;

        /// <summary>
        /// Each screen returns its own view model. The base uses it for tutorial bookkeeping and
        /// disposes it in OnDestroy.
        /// </summary>
        protected abstract AirlineReviewBaseScreenViewModel BaseViewModel { get; }

        /// <summary>
        /// These three values are set only by InitData. If the required extras are missing, they
        /// keep their defaults (null and false).
        /// </summary>
        protected string OrderIdIntentValue { get; private set; }
        protected string SectorIdIntentValue { get; private set; }
        protected bool IsPostFlightIntentValue { get; private set; }

        /// <summary>
        /// In-memory path of the most recent temp image created for the camera. OnActivityResult
        /// and RemoveCameraOutPut read it.
        /// </summary>
        private string CameraOutput { get; set; }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.SetWindowToFullScreen();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == AppConstants.RequestCodes.CameraNative)
            {
                if (resultCode == Result.Ok)
                {
                    // The result is rebuilt from the temp file when data is null, has neither
                    // extras nor ClipData, or has extras without a "data" thumbnail. If data has
                    // only ClipData, or has the "data" extra, it is kept unchanged.
                    if (data == null || (data.Extras == null && data.ClipData == null) || (data.Extras != null && !data.Extras.ContainsKey("data")))
                    {
                        if (FileUtils.IsFileExist(CameraOutput))
                        {
                            Android.Net.Uri uri = Android.Net.Uri.FromFile(new Java.IO.File(CameraOutput));

                            Intent newDataIntent = new Intent();
                            // Wraps the file URI as a single ClipData item with an empty MIME
                            // list, so consumers can read the photo from ClipData.
                            newDataIntent.ClipData = new ClipData("photo", new string[] { }, new ClipData.Item(uri));

                            data = newDataIntent;
                        }
                        else
                        {
                            // If the file is missing, data is not replaced. A non-null original
                            // intent is therefore still passed on below.
                            AlertUtils.ShowToast(this, AppStrings.ArilineReview_AddPhotoWithCamera_ErrorMessage, GravityFlags.Center);
                            Logger.Error("AirlineReviewBaseActivity.OnActivityResult()", "Error while getting image from camera. Unable to find output result.");
                        }
                    }

                    if (data != null)
                    {
                        // The photo list handles images itself. Other screens forward the result
                        // with its request code, so the list can tell the camera from the gallery.
                        if (this is AirlineReviewPhotosListActivity)
                        {
                            AddImageFromUri(requestCode, data);
                        }
                        else
                        {
                            data.PutExtra(AppConstants.ExtrasId.PhotoRequestCode, requestCode);
                            GoToPhotoList(data);
                        }
                    }
                }
            }

            if (requestCode == AppConstants.RequestCodes.GalleryNative)
            {
                // Unlike the camera branch, a gallery result with null data is ignored.
                if (data != null && resultCode == Result.Ok)
                {
                    if (this is AirlineReviewPhotosListActivity)
                    {
                        AddImageFromUri(requestCode, data);
                    }
                    else
                    {
                        data.PutExtra(AppConstants.ExtrasId.PhotoRequestCode, requestCode);
                        GoToPhotoList(data);
                    }
                }
            }

            if (requestCode == AppConstants.RequestCodes.TutorialActivity)
            {
                // Ok marks the tutorial completed. Any other result only marks it as shown.
                if (resultCode == Result.Ok)
                {
                    BaseViewModel.MarkPhotosTutorialAsCompleted();

                    // A missing data intent, or a missing manual-launch extra, counts as an
                    // automatic showing for analytics.
                    if (data != null && data.GetBooleanExtra(AppConstants.ExtrasId.IsTutorialLaunchedManually, false))
                    {
                        App.AnalyticsManager.PushEvent(BaseViewModel.AnalyticsEventTutorialOpenedManuallyAndCompleted);
                    }
                    else
                    {
                        App.AnalyticsManager.PushEvent(Core.GlobalConstants.AnalyticsEvents.TutorialAirlineReviewPhotosShownAutomatically);
                    }
                }
                else
                {
                    BaseViewModel.MarkPhotosTutorialAsShown();
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Null-conditional, because a subclass may not have set its view model yet.
            BaseViewModel?.Dispose();
        }

        protected virtual void InitData()
        {
            // All three extras are required. If any is absent, the screen shows a toast, backs out
            // and returns without setting the properties.
            if (Intent.Extras == null || !Intent.Extras.ContainsKey(AppConstants.ExtrasId.OrderId) ||
                !Intent.Extras.ContainsKey(AppConstants.ExtrasId.SectorId) || !Intent.Extras.ContainsKey(AppConstants.ExtrasId.IsPostFlightReview))
            {
                Logger.Warning("AirlineReviewIntroActivity.InitData()", "Some of required extras are missed");
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                OnBackPressed();
                return;
            }

            OrderIdIntentValue = Intent.Extras.GetString(AppConstants.ExtrasId.OrderId);
            SectorIdIntentValue = Intent.Extras.GetString(AppConstants.ExtrasId.SectorId);
            IsPostFlightIntentValue = Intent.Extras.GetBoolean(AppConstants.ExtrasId.IsPostFlightReview);
        }

        /// <summary>
        /// Default does nothing. A screen that consumes picked images overrides it.
        /// </summary>
        protected virtual void AddImageFromUri(int requestCode, Intent intent)
        {
        }

        protected virtual void RemoveCameraOutPut()
        {
            // Deletes the pending camera temp file, if one exists.
            if (FileUtils.IsFileExist(CameraOutput))
            {
                FileUtils.DeleteFile(CameraOutput);
            }
        }

        internal void StartGalleryChooser()
        {
            var galleryIntent = new Intent();
            galleryIntent.SetType("image/*");
            // The allow-multiple extra lets the user select several images. ACTION_OPEN_DOCUMENT
            // with CATEGORY_OPENABLE restricts the picker to documents that can be opened as
            // streams.
            galleryIntent.PutExtra("android.intent.extra.ALLOW_MULTIPLE", true);
            galleryIntent.SetAction(Intent.ActionOpenDocument);
            galleryIntent.AddCategory(Intent.CategoryOpenable);

            var chooser = Intent.CreateChooser(galleryIntent, AppStrings.AillineReview_BtnAddPhoto_Title);

            StartActivityForResult(chooser, AppConstants.RequestCodes.GalleryNative);
        }

        private File CreateImageFile(string imageFileName)
        {
            // The first entry of the external files dirs is the app-specific Pictures folder on
            // primary storage.
            File storageDir = ContextCompat.GetExternalFilesDirs(this, Android.OS.Environment.DirectoryPictures)[0];
            // CreateTempFile inserts a unique suffix between the prefix and ".jpg", so repeated
            // calls do not collide.
            File image = File.CreateTempFile(imageFileName, ".jpg", storageDir);
            // Each call overwrites CameraOutput, so only the last file created is the one read
            // back.
            CameraOutput = image.AbsolutePath;
            return image;
        }

        internal void StartCameraChooser()
        {
            List<Intent> cameraIntens = new List<Intent>();

            var baseCameraIntent = new Intent(MediaStore.ActionImageCapture);

            // Lists every activity that handles ACTION_IMAGE_CAPTURE. One copy of the capture
            // intent is built per match.
            var listCameraApps = PackageManager.QueryIntentActivities(baseCameraIntent, 0);
            Android.Net.Uri cameraOutputUri = null;
            foreach (var camera in listCameraApps)
            {
                var packageName = camera.ActivityInfo.PackageName;

                Intent intent = new Intent(baseCameraIntent);
                // Lets the receiving camera app read the FileProvider output URI.
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                // All camera apps share one temp file, the path remembered in CameraOutput.
                // The authority string must match the FileProvider declared in the manifest.
                cameraOutputUri = cameraOutputUri ?? FileProvider.GetUriForFile(this, "com.dormevel.android.fileprovider", CreateImageFile("dormevel_tmp"));
                intent.PutExtra(MediaStore.ExtraOutput, cameraOutputUri);

                cameraIntens.Add(intent);
            }

            // With no camera app found, the screen shows an error and leaves.
            if (cameraIntens.Count == 0)
            {
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                OnBackPressed();
            }
            else
            {
                Logger.Debug("AirlineReviewBaseActivity.OnActivityResult()", "Found camera applications: " + string.Join(",", listCameraApps.Select(s => s?.ActivityInfo?.PackageName)));
                // A single camera app is launched directly. With several, for example three, an
                // empty chooser is shown and the three intents go in ExtraInitialIntents as its
                // options.
                if (cameraIntens.Count == 1)
                {
                    StartActivityForResult(cameraIntens[0], AppConstants.RequestCodes.CameraNative);
                }
                else
                {
                    Intent intent = new Intent();
                    Intent chooser = Intent.CreateChooser(intent, AppStrings.AillineReview_BtnAddPhoto_Title);
                    chooser.PutExtra(Intent.ExtraInitialIntents, cameraIntens.ToArray());
                    StartActivityForResult(chooser, AppConstants.RequestCodes.CameraNative);
                }
            }
        }

        protected void GoToPhotoList(Intent dataIntent = null)
        {
            var intent = new Intent(this, typeof(AirlineReviewPhotosListActivity));
            if (dataIntent != null)
            {
                // The original picker result is nested under PhotoIntent for the photo list to
                // unpack.
                intent.PutExtra(AppConstants.ExtrasId.PhotoIntent, dataIntent);
            }

            // Copies this screen's extras (order, sector, post-flight flag) so the next screen's
            // InitData finds them.
            intent.PutExtras(Intent.Extras);

            StartActivityForResult(intent, PhotosListScreenRequestCode);
        }

        protected void GoToEditPhoto(int photoEntityId, bool isFromPhotoList = false)
        {
            var intent = new Intent(this, typeof(AirlineReviewEditPhotoActivity));

            intent.PutExtras(Intent.Extras);
            intent.PutExtra(AppConstants.ExtrasId.AirlineReviewPhotoEntityId, photoEntityId);
            intent.PutExtra(AppConstants.ExtrasId.AirlineReviewIsFromPhotoList, isFromPhotoList);

            // Started for a result with request code 0, which OnActivityResult does not handle.
            StartActivityForResult(intent, 0);
        }

        protected void GoToExperience(string caller = null)
        {
            var intent = new Intent(this, typeof(AirlineReviewExperienceActivity));
            intent.PutExtras(Intent.Extras);

            if (caller != null)
            {
                // CallingActivity is added only when a caller name is given.
                intent.PutExtra(AppConstants.ExtrasId.CallingActivity, caller);
            }

            StartActivity(intent);
        }

        protected void ShowChooseImageDialog()
        {
            var view = LayoutInflater.Inflate(Resource.Layout.view_dialog_choose_image, null);

            ListView lst = (ListView)view;
            // List positions matter: 0 is camera and 1 is gallery, matching
            // ListAddPhotoOptionsOnItemClick.
            lst.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, new List<string>
            {
                AppStrings.AirlineReview_AddPhotoDialog_TakeWithCamera_Option,
                AppStrings.AirlieReview_AddPhotoDialog_TakeFromGallery_Option
            });

            lst.Divider = null;
            lst.ItemClick += ListAddPhotoOptionsOnItemClick;

            _openedDialog = DialogUtils.ShowCustomDialog(view, this);
        }

        private void ListAddPhotoOptionsOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            // Any other position launches nothing and only dismisses the dialog.
            switch (itemClickEventArgs.Position)
            {
                case 0:
                    StartCameraChooser();
                    break;
                case 1:
                    StartGalleryChooser();
                    break;
            }

            // Dismisses the dialog after the picker is launched, then clears the reference so it
            // is not dismissed twice.
            if (_openedDialog == null || !_openedDialog.IsShowing)
                return;

            _openedDialog.Dismiss();
            _openedDialog = null;
        }

        protected void StartPhtotosTutorial(AircraftCabinEnum cabinType, bool manuallyFlag = false)
        {
            // The tutorial's result comes back through the TutorialActivity request code in
            // OnActivityResult.
            TutorialActivity.ShowTutorial(this, TutorialType.FlightPhotosTutorial, cabinType, manuallyFlag);
        }
    }
}
