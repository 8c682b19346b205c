/*
 * Maps the UTM campaign value from a URL's query parameters to a referral source alias, and falls
 * back to unknown whenever no alias fits.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils.Analytics
{
    public class UtmUtils
    {
        public static GlobalConstants.UtmSourceAlias GetUtmSourceAlias(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                return GlobalConstants.UtmSourceAlias.unknown;
            }

            // A null dictionary, a missing campaign key or an empty campaign value all give
            // unknown. Whether the key lookup ignores case depends on the caller's dictionary
            // comparer.
            if (!parameters.TryGetValue(GlobalConstants.UtmTags.UtmCampaignTagName, out var campaignParam) || string.IsNullOrEmpty(campaignParam))
            {
                return GlobalConstants.UtmSourceAlias.unknown;
            }

            // The campaign value is lower-cased before matching, so "DealEmail" and "dealemail"
            // both give deals_email. Any campaign not listed gives unknown.
            switch (campaignParam.ToLower())
            {
                case "webordercompleteinvite":
                    return GlobalConstants.UtmSourceAlias.orderComplete_popup;

                case "nativeappinviteemail":
                    return GlobalConstants.UtmSourceAlias.app_email_appinvite;

                case "nativeappinvitesmsaftereticket":
                    return GlobalConstants.UtmSourceAlias.app_sms_invite;

                case "sharedtripdetailspage":
                    return GlobalConstants.UtmSourceAlias.shared_trip_page;

                case "homepagewidget":
                    // Home-page widget campaigns also need the content tag, which is compared
                    // exactly, without lower-casing, against the big and small widget values. A
                    // missing, empty or other content value gives unknown.
                    if (!parameters.TryGetValue(GlobalConstants.UtmTags.UtmContentTagName, out var contentParam) || string.IsNullOrEmpty(contentParam))
                    {
                        return GlobalConstants.UtmSourceAlias.unknown;
                    }
                    if (contentParam == GlobalConstants.UtmContentValues.UtmContentBigWidgetValue)
                    {
                        return GlobalConstants.UtmSourceAlias.dormevel_web_home_big;
                    }
                    else if (contentParam == GlobalConstants.UtmContentValues.UtmContentSmallWidgetValue)
                    {
                        return GlobalConstants.UtmSourceAlias.dormevel_web_home_small;
                    }
                    return GlobalConstants.UtmSourceAlias.unknown;

                case "searchresultsprompt":
                    return GlobalConstants.UtmSourceAlias.dormevel_web_searchresults_prompt;

                case "dealemail":
                    return GlobalConstants.UtmSourceAlias.deals_email;

            }
            return GlobalConstants.UtmSourceAlias.unknown;
        }
    }
}
