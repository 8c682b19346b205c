/*
 * Turns a tutorial DTO into a domain model. Header fields are copied one to one, TutorialId
 * landing in ExternalId, and each page goes through the page mapper's Map extension.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using System.Linq;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial.Mappers
{
    public static class UserTutorialDomainModelMapper
    {
        /// <summary>
        /// Returns null for a null DTO; otherwise Pages is always a new list, empty when the DTO
        /// has none, so this path never yields a null Pages.
        /// </summary>
        public static UserTutorialDomainModel Map(this UserTutorialModel tutorialDto)
        {
            if (tutorialDto == null)
            {
                return null;
            }

            var viewModel = new UserTutorialDomainModel();

            viewModel.ContentHashKey = tutorialDto.ContentHashKey;
            viewModel.ExternalId = tutorialDto.TutorialId;
            viewModel.Header = tutorialDto.Header;
            viewModel.LanguageId = tutorialDto.LanguageID;
            viewModel.PortionOfJourneyDisplayCondition = tutorialDto.PortionOfJourneyDisplayCondition;
            viewModel.TutorialType = tutorialDto.TutorialType;
            viewModel.Pages = new System.Collections.Generic.List<UserTutorialPageDomainModel>();

            // A null page in the DTO becomes a null entry in the list, since the page Map returns
            // null for it.
            if (tutorialDto.Pages != null && tutorialDto.Pages.Any())
            {
                viewModel.Pages.AddRange(
                    tutorialDto.Pages.Select(p =>
                    {
                        return p.Map();
                    }));
            }

            return viewModel;
        }
    }
}
