/*
 * Plain data for one image tutorial page: the image name, the button title and a last-page flag.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding.Pages
{
    public class ImageTutorialViewModel
    {
        public string ImageFilename { get; set; }
        public string NextButtonTitle { get; set; }
        public bool LastPage { get; set; }
    }
}
