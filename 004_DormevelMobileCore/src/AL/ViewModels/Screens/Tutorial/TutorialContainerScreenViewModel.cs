/*
 * Loads a tutorial of a given type for one cabin and exposes its pages one at a time to a paged
 * tutorial screen. Init first asks the manager for the downloaded tutorial. It falls back to the
 * default tutorial when the downloaded one has no pages at all or none for the cabin. It keeps
 * only pages whose cabin list contains the cabin. Init must run before the other public methods,
 * because they read the PagesShown, PagesCount and _isDefaultTutorial state it sets. Each page
 * view model is built on demand and told whether the pages came from the default tutorial.
 */
using System;
using System.Linq;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial
{
    public class TutorialContainerScreenViewModel : BaseScreenViewModel
    {
        #region Constants

        private const string Caller = "TutorialContainerScreenViewModel";

        #endregion Constants

        #region Private Members

        private readonly ITutorialManager _tutorialManager;
        /// <summary>
        /// Set to true by GetDefaultTutorials and never set back to false in this class, so after
        /// one fallback it stays true for any later Init on the same instance.
        /// </summary>
        private bool _isDefaultTutorial;
        private UserTutorialDomainModel _tutorialModel;
        private AircraftCabinEnum _cabinType;
        private TutorialType _tutorialType;
        /// <summary>
        /// Pages of the current tutorial filtered to _cabinType; page indexes used by the other
        /// methods refer to this array, not to the tutorial's full page list.
        /// </summary>
        private UserTutorialPageDomainModel[] PagesShown;
        private readonly IFileSystemManager _fileSystemManager;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Equals PagesShown.Length after a successful Init and stays 0 before it.
        /// </summary>
        public int PagesCount { get; private set; }

        #endregion Public Members

        #region ctor

        public TutorialContainerScreenViewModel(
            ITutorialManager tutorialManger,
            ILogger logger,
            IFileSystemManager fileSystemManager) : base(logger)
        {
            _fileSystemManager = fileSystemManager;
            _tutorialManager = tutorialManger;
        }

        #endregion ctor

        #region Public Methods

        /// <summary>
        /// Must run before the other methods; throws DormevelException when neither tutorial has
        /// pages for the cabin.
        /// </summary>
        public void Init(TutorialType type, AircraftCabinEnum cabinType)
        {
            _tutorialType = type;
            _cabinType = cabinType;
            _tutorialModel = _tutorialManager.GetTutorial(type);

            // Covers both a missing tutorial and one without a page list; GetDefaultTutorials
            // either replaces _tutorialModel with a default holding at least one page or throws.
            if (_tutorialModel?.Pages == null)
            {
                Logger.Warning(Caller, "Unable to find downloaded tutorial by TutorialType, trying to get default");
                GetDefaultTutorials(type);
            }
            // A downloaded tutorial with null Pages is replaced by the default above, so Pages is
            // non-null here.
            PagesShown = _tutorialModel.Pages
              .Where(p => p.FlightCabinType.Contains(_cabinType))
              .ToArray();


            // Second fallback for a tutorial that has pages, none of them for this cabin; e.g. a
            // downloaded tutorial whose pages list only EconomyClass, with BusinessClass
            // requested, filters to an empty array and loads the default. If the default was
            // already loaded above, it is fetched and filtered again, gives the same empty result
            // and ends in the exception.
            if (!PagesShown.Any())
            {
                Logger.Debug($"{Caller}.{nameof(Init)}({type})",
                    $"No pages found for cabin type {_cabinType}, trying to get default");
                GetDefaultTutorials(type);

                PagesShown = _tutorialModel.Pages
                    .Where(p => p.FlightCabinType.Contains(_cabinType))
                    .ToArray();

                if (!PagesShown.Any())
                {
                    Logger.Error(
                        $"{Caller}.{nameof(Init)}({type})",
                        $"No default pages found for cabin type {_cabinType}");
                    throw new DormevelException();
                }
            }

            PagesCount = PagesShown.Length;
        }

        /// <summary>
        /// Builds a new page view model on every call; an index outside 0..PagesCount-1 throws
        /// IndexOutOfRangeException from the array access.
        /// </summary>
        public TutorialPageScreenViewModel GetPageViewModel(int index)
        {
            var page = new TutorialPageScreenViewModel();
            page.Init(PagesShown[index], _isDefaultTutorial, _fileSystemManager);

            return page;
        }

        public string GetBtnNextTitle(int currentPageIndex)
        {
            // With 3 pages shown, index 2 gets the GotIt title and indexes 0 and 1 get the Next
            // title.
            return IsTutorialLastPage(currentPageIndex)
                ? Resources.AppStrings.UserTutorialScreen_BtnGotIt_Title
                : Resources.AppStrings.UserTutorialScreen_BtnNext_Title;
        }

        public bool IsTutorialLastPage(int currentPageIndex)
        {
            // Before Init, PagesCount is 0, so only index -1 counts as the last page.
            return currentPageIndex == PagesCount - 1;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Swaps in the default tutorial and flags it. It throws DormevelException when there is no
        /// default or it has no pages, so on return Pages holds at least one page, though possibly
        /// none for the cabin.
        /// </summary>
        private void GetDefaultTutorials(TutorialType type)
        {
            _tutorialModel = _tutorialManager.GetDefaultTutorial(type);
            _isDefaultTutorial = true;

            if (_tutorialModel == null)
            {
                Logger.Error($"{Caller}.{nameof(Init)}({type})", " Unable to find default tutorial by TutorialType");
                throw new DormevelException();
            }

            if (_tutorialModel.Pages == null || !_tutorialModel.Pages.Any())
            {
                Logger.Error(
                    $"{Caller}.{nameof(Init)}({type})",
                    $"Unable initialize {(_isDefaultTutorial ? "default" : "downloaded")} tutorial. No pages found");
                throw new DormevelException();
            }
        }

        #endregion Private Methods
    }
}
