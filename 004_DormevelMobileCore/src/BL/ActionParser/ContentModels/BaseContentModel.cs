/*
 * Base for parsed content models; only subclasses can set its ContentType.
 */
namespace Dormevel.Mobile.Core.BL.ActionParser.ContentModels
{
    public class BaseContentModel {
        
        public ContentType Type { get; protected set; }
    }
}
