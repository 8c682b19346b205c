/*
 * Copies a tutorial page DTO into a page domain model, renaming CabinType to FlightCabinType and
 * ImageKey to ImageCmsKey. ImageName and ImageLocalName are not set here.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial.Mappers
{
    public static class UserTutorialPageDomainModelMapper
    {
        public static UserTutorialPageDomainModel Map(this UserTutorialPageModel tutorialPageDto)
        {
            // A null page yields null, which the tutorial mapper adds to its page list as is.
            if (tutorialPageDto == null)
            {
                return null;
            }

            var viewModel = new UserTutorialPageDomainModel();

            viewModel.Content = tutorialPageDto.Content;
            viewModel.FlightCabinType = tutorialPageDto.CabinType;
            viewModel.Header = tutorialPageDto.Header;
            viewModel.ImageCmsKey = tutorialPageDto.ImageKey;
            viewModel.PhotoBadgeColor = tutorialPageDto.PhotoBadgeColor;
            viewModel.PhotoBadgeText = tutorialPageDto.PhotoBadgeText;

            viewModel.PhotoBadgeText = tutorialPageDto.PhotoBadgeText;
            viewModel.PhotoBadgeColor = tutorialPageDto.PhotoBadgeColor;

            return viewModel;
        }
    }
}
