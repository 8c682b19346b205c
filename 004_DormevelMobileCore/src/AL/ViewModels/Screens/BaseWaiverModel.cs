/*
 * Shared text and visibility fields for waiver banners. ToString serializes the runtime object,
 * subclass properties included, to JSON.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public abstract class BaseWaiverModel
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public string DescriptionBoldPart { get; set; }

		public bool Visible { get; set; }

		public override string ToString() => JsonConvert.SerializeObject(this);
	}
}
