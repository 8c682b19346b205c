/*
 * Holds the display data for one tutorial page, filled by Init from a page model: header, HTML
 * content, image bytes, and badge text and colour. The default-tutorial flag selects the image
 * name passed to the file manager and whether the content is wrapped in an HTML template. A
 * downloaded page uses ImageLocalName and its raw content.
 */
using System;

using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial
{
    public class TutorialPageScreenViewModel : BaseScreenViewModel
    {
        #region Constants

        private const string Caller = "TutorialPageScreenViewModel";

        #endregion Constants

        #region Public Members

        public string Header { get; private set; }
        public byte[] ImageData { get; private set; }
        public string PageContentHtml { get; private set; }
        public string PhotoBadgeColor { get; set; }
        public string PhotoBadgeText { get; set; }

        #endregion Pubic Members

        #region Public Methods

        public void Init(UserTutorialPageDomainModel pageModel, bool isDefaultTutorial, IFileSystemManager fileManager)
        {
            // A null page model is logged and rejected before any of its fields is read.
            if (pageModel == null)
            {
                Logger.Error($"{Caller}.{nameof(Init)}(null)", "pageModel is null throwing ArgumentNullException");
                throw new ArgumentNullException();
            }

            // Image read failures are logged at Info level and replaced by an empty array, so Init
            // still completes and the page shows without an image.
            if (ImageData == null)
                try
                {
                    // The same default flag is also passed to Get as its second argument.
                    ImageData = fileManager.Get(isDefaultTutorial
                        ? pageModel.ImageName
                        : pageModel.ImageLocalName, isDefaultTutorial);
                }
                catch (Exception e)
                {
                    Logger.Info($"{Caller}.{nameof(Init)}()", e.ToString());
                    ImageData = new byte[0];
                }

            // Replace swaps every literal "{0}" in the template for the page content; unlike
            // string.Format, it cannot throw on other braces in the template or content.
            PageContentHtml = isDefaultTutorial
                ? Resources.AppStrings.Tutorial_DefaultTutorial_PageContent_HtmlTemplate.Replace(
                    @"{0}",
                    pageModel.Content)
                : pageModel.Content;
            Header = pageModel.Header;

            PhotoBadgeText = pageModel.PhotoBadgeText.NotEmpty(Resources.AppStrings.UserTutorialScreen_TxtGoodExample_Label);

            // Only values that start with '#' are kept; e.g. "#FF8800" is used as is, while an
            // empty value or "red" becomes GlobalConstants.Color.Green.
            if (string.IsNullOrEmpty(pageModel.PhotoBadgeColor) ||
                 !pageModel.PhotoBadgeColor.StartsWith("#", StringComparison.OrdinalIgnoreCase))
                PhotoBadgeColor = GlobalConstants.Color.Green;
            else
                PhotoBadgeColor = pageModel.PhotoBadgeColor;
        }

        #endregion Public Methods
    }
}
