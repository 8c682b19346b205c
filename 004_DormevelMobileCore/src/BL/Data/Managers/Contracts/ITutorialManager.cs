/*
 * Looks up tutorials per TutorialType, with a separate default variant. Updates from one or many
 * UserTutorialModel items run asynchronously. Last-update dates can be reset, or a failed update
 * recorded, per type and language id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ITutorialManager
    {
        UserTutorialDomainModel GetDefaultTutorial(TutorialType type);

        UserTutorialDomainModel GetTutorial(TutorialType type);

        Task<bool> UpdateTutorial(IEnumerable<UserTutorialModel> tutorialDtos);

        Task<bool> UpdateTutorial(UserTutorialModel tutorialDto);

        bool ResetTutorialLastUpdateDates(TutorialType type, string languageId);

        void ProcessAsFailedUpdate(TutorialType type, string languageId);
    }
}
