/*
 * Describes one amenity for display. Setting AmenityIcon also looks up the icon's resource file
 * name through a cached enum attribute, and the three color properties are derived from IconState
 * and IsAmenityDescriptionActive. A new instance starts marked as having no info, with the
 * localized no-info text as its title.
 */
using Dormevel.Mobile.Core.Utils.CommonAttributes;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public class AmenityViewModel
    {
        public bool IsNoInfo;
        public bool ShowInBrief;
        public bool IsAmenityDescriptionActive;
        public string DescriptionTitle;
        public string DescriptionExtra;
        public AmenityIconState IconState;
        AmenityIcon _amenityIcon;
        [JsonIgnore] public string IconName = string.Empty;

        static string _blueState => "#4E9DD1";

        static string _grayState => "#D8D8D8";

        static string _grayTextState => "#9B9B9B";

        static string _blackText => "#4A4A4A";
        
        /// <summary>
        /// Only Active gets the first color; every other IconState value falls to the gray one.
        /// </summary>
        [JsonIgnore] public string IconStateColor => IconState == AmenityIconState.Active ? _blueState : _grayState;
        
        [JsonIgnore] public string TextStateColor => IconState == AmenityIconState.Active ? _blackText : _grayTextState;

        [JsonIgnore] public string DescriptionTextColor => IsAmenityDescriptionActive ? _blackText : _grayTextState;

        public AmenityIcon AmenityIcon
        {
            get => _amenityIcon;
            set
            {
                _amenityIcon = value;
                // If the cache returns no attribute, the ?. makes IconName null rather than
                // leaving it empty, so readers of IconName must handle null after any assignment.
                IconName = EnumAttributeCacher.Instance.Get<AmenityIcon, ResourceFileNameAttribute>(_amenityIcon)?.Name;
            }
        }

        public AmenityViewModel()
        {
            IsNoInfo = true;
            DescriptionTitle = AppStrings.No_info_text;
        }
    }
}
