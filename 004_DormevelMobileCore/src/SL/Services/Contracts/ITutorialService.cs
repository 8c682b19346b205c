/*
 * Contract for loading user tutorials: a list filtered by type and language, and a single tutorial
 * addressed by type, language and hash.
 */
namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

    using Dormevel.Mobile.Core.Utils.WebClient;

    public interface ITutorialService
    {
        /// <summary>
        /// With the defaults, the type is sent as UNDEFINED and no language filter is sent.
        /// </summary>
        Task<IEnumerable<UserTutorialModel>> GetUserTutorials(
            RequestPriority priority,
            TutorialType tutorialType = TutorialType.UNDEFINED,
            string languageId = null);

        /// <summary>
        /// All three values become path segments in TutorialService.
        /// </summary>
        Task<UserTutorialModel> GetUpdatedUserTutorial(
            RequestPriority priority,
            TutorialType tutorialType,
            string languageId,
            int hash);
    }
}
