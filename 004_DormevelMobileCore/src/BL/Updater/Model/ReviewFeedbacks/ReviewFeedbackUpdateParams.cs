/*
 * Holds the survey ids for a ReviewFeedbacks update, tagging itself with that type; the list
 * starts empty.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model.ReviewFeedbacks
{
	public class ReviewFeedbackUpdateParams : BaseUpdateItem
	{
		public List<string> SurveyIdList { get; }

		public ReviewFeedbackUpdateParams() : base(UpdateType.ReviewFeedbacks)
		{
			SurveyIdList = new List<string>();
		}
	}
}
