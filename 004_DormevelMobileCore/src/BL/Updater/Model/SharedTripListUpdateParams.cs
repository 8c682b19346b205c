/*
 * Update request for the SharedTripList type with a model-loading flag that is false unless
 * passed; ToString prints type and flag, e.g. "Type: SharedTripList, IsLoadModels: False".
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class SharedTripListUpdateParams : BaseUpdateItem
    {
        public bool IsLoadModels { get; set; }
        
        public SharedTripListUpdateParams(bool isLoadModels = false) : base(UpdateType.SharedTripList)
        {
            this.IsLoadModels = isLoadModels;
        }
        
        public override string ToString()
        {
            return $"Type: {this.UpdateType}, IsLoadModels: {this.IsLoadModels}";
        }
    }
}
