/*
 * Holds one tutorial page: header, content, photo badge, cabin type and image references.
 * ImageCmsKey is nullable, so a page may lack one.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Tutorial
{
    public sealed class UserTutorialPageDomainModel
    {
        public string Header { get; set; }

        public string Content { get; set; }

        public string PhotoBadgeText { get; set; }

        public string PhotoBadgeColor { get; set; }

        public AircraftCabinEnum FlightCabinType { get; set; }

        public long? ImageCmsKey { get; set; }

        /// <summary>
        /// Not filled by the page mapper.
        /// </summary>
        public string ImageName { get; set; }

        public string ImageLocalName { get; set; }

        public UserTutorialPageDomainModel() : base()
        {
        }
    }
}
