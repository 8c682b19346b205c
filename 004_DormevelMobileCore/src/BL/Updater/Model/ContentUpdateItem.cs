/*
 * Update request for the Content type, carrying no data beyond the base fields.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class ContentUpdateItem : BaseUpdateItem
    {
        public ContentUpdateItem() : base(UpdateType.Content)
        {

        }
    }
}
