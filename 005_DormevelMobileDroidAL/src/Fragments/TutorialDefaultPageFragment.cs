/*
 * One page of a tutorial pager, created with a page index stored in its arguments. After view
 * creation it reads that index and takes the page's view model from the hosting TutorialActivity.
 * It then shows the page HTML in a WebView, an optional coloured badge, and a bitmap decoded from
 * the model's image bytes. Any failure while binding is logged, reported in a toast, and answered
 * by going back. On destroy it recycles the bitmap and disposes the page's view model.
 */
using System;
using Android.Graphics;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Screens;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class TutorialDefaultPageFragment : BaseFragment
    {
        #region Fields

        /// <summary>
        /// Bundle key under which NewInstance stores the page index and InitData reads it back.
        /// </summary>
        private const string PagePositionExtras = "ExtrasPagePosition";
        private const string Caller = nameof(TutorialDefaultPageFragment);

        private TutorialPageScreenViewModel _viewModel;

        private ImageView _imgImage;
        private Android.Webkit.WebView _webPageContent;
        private TextView _txtGoodExample;
        private Bitmap _bitmap;

        #endregion

        #region Overrides

        /// <summary>
        /// The index lives in Arguments so it is still available if the system recreates the
        /// fragment.
        /// </summary>
        public static TutorialDefaultPageFragment NewInstance(int pageIndex)
        {
            TutorialDefaultPageFragment tutorialFragment = new TutorialDefaultPageFragment();
            Android.OS.Bundle arguments = new Android.OS.Bundle();
            arguments.PutInt(PagePositionExtras, pageIndex);
            tutorialFragment.Arguments = arguments;
            return tutorialFragment;
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.UserTutorialItemScreen, container, false);
        }

        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitData();
            InitView();
        }

        public override void OnDestroy()
        {
            // Bitmap cleanup happens before the base call, while the image view is still
            // referenced.
            CleanUpBitmaps();
            _viewModel?.Dispose();
            base.OnDestroy();
        }

        #endregion

        #region Private Methods

        private void InitData()
        {
            // A missing key yields -1, which is rejected below along with any other negative
            // index.
            int pageIndex = Arguments.GetInt(PagePositionExtras, -1);

            if (pageIndex < 0)
            {
                throw new DormevelException("");
            }

            // An `as` cast: a host that is not a TutorialActivity gives null, and the GetPageModel
            // call then throws.
            _viewModel = (Activity as TutorialActivity).GetPageModel(pageIndex);

        }

        private void InitView()
        {
            RegisterElements();
            TranslateView();
            BindDataToView();
        }

        private void RegisterElements()
        {
            _imgImage = View.FindViewById<ImageView>(Resource.Id.img_image);
            _webPageContent = View.FindViewById<Android.Webkit.WebView>(Resource.Id.web_page_content);
            _txtGoodExample = View.FindViewById<TextView>(Resource.Id.txt_good_example);
        }

        private void TranslateView()
        {
            _txtGoodExample.Text = AppStrings.UserTutorialScreen_TxtGoodExample_Label;
        }

        private void BindDataToView()
        {
            try
            {
                // No base URL or history URL is given; the page is rendered straight from the HTML
                // string.
                _webPageContent.LoadDataWithBaseURL(null, _viewModel.PageContentHtml, "text/html", "UTF-8", null);

                if (!string.IsNullOrEmpty(_viewModel.PhotoBadgeText))
                {
                    _txtGoodExample.Visibility = Android.Views.ViewStates.Visible;
                    _txtGoodExample.Text = _viewModel.PhotoBadgeText;
                    // Color.ParseColor throws on an unparsable colour string, which the catch
                    // below handles.
                    _txtGoodExample.SetBackgroundColor(Color.ParseColor(_viewModel.PhotoBadgeColor));
                }
                else
                {
                    _txtGoodExample.Visibility = Android.Views.ViewStates.Gone;
                }

                _bitmap = BitmapUtils.FromByteArray(_viewModel.ImageData, 2);
                _imgImage.SetImageBitmap(_bitmap);
            }
            catch (Exception exception)
            {
                Logger.Error($"{Caller}.BindDataToView()", exception.Message, exception);

                AlertUtils.ShowToast(Activity, AppStrings.Error_SomethingWentWrong_Message, Android.Views.GravityFlags.Center, ToastLength.Long);

                // After any binding error, the fragment is backed out of instead of leaving a
                // partly filled page.
                Activity.OnBackPressed();
            }
        }

        private void CleanUpBitmaps()
        {
            // Runs only for a bitmap that exists and is not yet recycled. The image view is
            // cleared first so it no longer draws the recycled bitmap. Nulling the field makes a
            // second call a no-op.
            if( _bitmap?.IsRecycled == false )
            {
                _imgImage?.SetImageBitmap(null);
                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }

        #endregion
    }
}
