using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    /// <summary>
    /// Status result that also carries the share-trip response data.
    /// </summary>
    public class ShareTripResponseResult :ResponseResult
    {
        public ShareTripResponse ResponseData { get; set; }
    }
}
