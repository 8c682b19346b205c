/*
 * Update request for the UserTutorial type holding a list, empty at first, of
 * UserTutorialUpdateItem entries. Each entry names a TutorialType with an optional language id and
 * an optional hash, both null unless passed, and its private setters fix all three at
 * construction.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public class UserTutorialUpdateParams : BaseUpdateItem
    {
        public List<UserTutorialUpdateItem> TutorialTypeList { get; }

        public UserTutorialUpdateParams() : base(UpdateType.UserTutorial)
        {
            TutorialTypeList = new List<UserTutorialUpdateItem>();
        }
    }

    public class UserTutorialUpdateItem
    {
        public TutorialType TutorialType { get; private set; }
        public int? Hash { get; private set; }

        public string LanguageId { get; private set; }

        public UserTutorialUpdateItem(TutorialType tutorialType, string languageId = null, int? hash = null)
        {
            this.TutorialType = tutorialType;
            this.LanguageId = languageId;
            this.Hash = hash;
        }
    }
}
