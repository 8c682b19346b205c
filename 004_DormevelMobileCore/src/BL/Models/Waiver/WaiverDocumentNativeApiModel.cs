/*
 * Base for waiver documents, giving each one a code and a description.
 */
namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public abstract class WaiverDocumentNativeApiModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
