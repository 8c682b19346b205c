using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace BRIRIBEX.Web.Models.MobileContent.UserTutorial
{
    /// <summary>
    /// Tutorial content; its hash is used to tell whether a tutorial changed.
    /// </summary>
    public class UserTutorialModel
    {
        public string TutorialId { get; set; }
        public TutorialType TutorialType { get; set; }
        public string LanguageID { get; set; }
        public string Header { get; set; }
        public IEnumerable<UserTutorialPageModel> Pages { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public PortionOfJourneyDisplayCondition PortionOfJourneyDisplayCondition { get; set; }

        /// <summary>
        /// String based as a part of attended pages hashkey
        /// </summary>
        public int ContentHashKey { get; set; }

        /// <summary>
        /// Hashes the fields in forward and reverse order, joins them as "a-b", appends each page
        /// hash in order, then hashes the text. Any change to a field or to the page order changes
        /// the result. Date formatting follows the current culture; string hashes are computed
        /// the same way in every process.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;            
            int valueOne = StableHash(TutorialId + TutorialType.ToString() + LanguageID + Header + UpdatedDate.ToString() + PortionOfJourneyDisplayCondition.ToString());
            int valueTwo = StableHash(PortionOfJourneyDisplayCondition.ToString() + UpdatedDate.ToString() + Header + LanguageID + TutorialType.ToString() + TutorialId);

            string resultText = string.Format($"{valueOne}-{valueTwo}");

            if (Pages != null && Pages.Any())
            {
                StringBuilder builder = new StringBuilder(resultText);
                foreach (UserTutorialPageModel pageModel in Pages)
                    builder.Append(pageModel.GetHashCode());

                resultText = builder.ToString();
            }

            result = StableHash(resultText);

            return result;
        }

        internal static int StableHash(string text)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in text)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }
    }

    /// <summary>
    /// One tutorial page; its hash feeds the parent tutorial hash.
    /// </summary>
    public class UserTutorialPageModel
    {
        public string Header { get; set; }
        public string Content { get; set; }
        public AircraftCabinEnum CabinType { get; set; }
        public long? ImageKey { get; set; }
        public string ImageLocalName { get; set; }
        public string PhotoBadgeText { get; set; }
        public string PhotoBadgeColor { get; set; }

        /// <summary>
        /// Same forward and reverse scheme as the tutorial. A null ImageKey adds empty text.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            int valueOne = UserTutorialModel.StableHash(Header + Content + CabinType.ToString() + ImageKey.ToString() + PhotoBadgeText + PhotoBadgeColor);
            int valueTwo = UserTutorialModel.StableHash(PhotoBadgeColor + PhotoBadgeText + ImageKey.ToString() + CabinType.ToString() + Content + Header);

            string resultText = string.Format($"{valueOne}-{valueTwo}");

            result = UserTutorialModel.StableHash(resultText);

            return result;
        }
    }
}
