/*
 * Represents one on-board amenity with visibility and active flags. InitProperties maps IsActive
 * to a text color: TintBlue when active, GrayText otherwise.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public class LegAmenityViewModel
    {
        [JsonIgnore]
        public string ForegroundColor { get; internal set; }

        public bool Visible { get; set; }

        public bool IsActive { get; set; }

        internal virtual void InitProperties()
        {
            ForegroundColor = IsActive ? GlobalConstants.Color.TintBlue : GlobalConstants.Color.GrayText;
        }
    }
}
