/*
 * Carries a title and formatted text; the FAQ topic response reuses this shape unchanged, adding
 * no members.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Users;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class HtmlContentModel
    {
        public string FormattedText { get; set; }

        public string Title { get; set; }
    }

    public sealed class FAQTopicNativeApiResponse : HtmlContentModel
    {
    }
}
