/*
 * Wraps the warning content that the warning factories turn into a dialog; the hub rejects a null
 * warning.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public class WarningCreationParams : DialogCreationParams
	{
		public WarningDialogContent Warning { get; }

		public WarningCreationParams(WarningDialogContent warning)
		{
			Warning = warning;
		}
	}
}
