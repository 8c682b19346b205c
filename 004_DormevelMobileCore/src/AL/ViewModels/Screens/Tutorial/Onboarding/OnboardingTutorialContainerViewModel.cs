/*
 * Backs the image-based onboarding tutorial. It holds a fixed, ordered list of five image resource
 * names and turns them into page view models. BuildPages maps each name to an
 * ImageTutorialViewModel in the same order and marks only the last one as the final page.
 * TrackFinishEvent sends one FinishTutorial analytics event with the finish method and, when one
 * is given, the page.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding.Pages;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class OnboardingTutorialContainerViewModel : BaseScreenViewModel
    {
        private const string Caller = "TutorialContainerScreenViewModel";

        private string[] _pageResNames;
        private IAnalyticsTracker _analyticsTracker;

        public OnboardingTutorialContainerViewModel(IAnalyticsTracker analyticsTracker,
                                                    ILogger logger) : base(logger)
        {
            this._analyticsTracker = analyticsTracker;
            // Array order is page order, and the last entry becomes the finish page.
            _pageResNames = new[] { "onboarding_flight_search",
                                    "onboarding_my_feed",
                                    "onboarding_my_searches",
                                    "onboarding_my_trips",
                                    "onboarding_finish"};
        }

        public IEnumerable<ImageTutorialViewModel> BuildPages()
        {
            return BuildPagesForImages(_pageResNames);
        }

        public void TrackFinishEvent(GlobalConstants.AnalyticsEvents.finish_method method, int page = 0)
        {
            var parameters = new Dictionary<string, string>()
            {
                {
                    GlobalConstants.AnalyticsEvents.FinishTutorialMethod,
                    method.ToString()
                }
            };
            // With the default of 0, or any negative value, the page parameter is left out.
            if (page > 0)
            {
                parameters.Add(
                    GlobalConstants.AnalyticsEvents.FinishTutorialPage,
                    page.ToString());
            }
            _analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FinishTutorial, parameters);
        }

        IEnumerable<ImageTutorialViewModel> BuildPagesForImages(string[] imageFilenames)
        {
            var pageModels = new List<ImageTutorialViewModel>();
            int numberOfPages = imageFilenames.Length;
            for (int i = 0; i < numberOfPages; i++)
            {
                // With five names, indices 0 to 3 get LastPage false and the Next text, and index
                // 4 gets LastPage true and the Finish text. An empty array yields an empty list.
                var page = new ImageTutorialViewModel()
                {
                    ImageFilename = imageFilenames[i],
                    LastPage = (numberOfPages - 1 == i),
                    NextButtonTitle = (numberOfPages - 1 == i) ? AppStrings.FinishButton_Text : AppStrings.NextButton_Text
                };
                pageModels.Add(page);
            }
            return pageModels;
        }
    }
}
