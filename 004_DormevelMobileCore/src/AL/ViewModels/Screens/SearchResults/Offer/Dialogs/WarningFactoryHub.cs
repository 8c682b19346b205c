/*
 * Maps a warning's group to the factory that builds its dialog, creating a new factory on each
 * call.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public class WarningFactoryHub
	{
		public BaseDialogViewModel GetDialogViewModel(WarningCreationParams creationParams)
		{
			// Null params or a null warning are caller errors and throw ArgumentException.
			if (creationParams == null || creationParams.Warning == null)
				throw new ArgumentException();

			DialogsFactory<WarningCreationParams> factory = null;
			switch (creationParams.Warning.Group)
			{
				// Low-quality itineraries get no dialog from this hub; null is returned straight
				// away.
				case WarningGroup.LowQualityItinerary:
					return null;

				case WarningGroup.AlternativeDates:
					factory = new AlternativeDatesWarningFactory();
					break;

				case WarningGroup.ShortStay:
					factory = new ShortStayWarningFactory();
					break;

				case WarningGroup.BusTransportation:
					factory = new BusWarningFactory();
					break;

				case WarningGroup.TrainTransportation:
					factory = new TrainWarningFactory();
					break;

				case WarningGroup.MismatchCabins:
					factory = new MismatchCabinsWarningFactory();
					break;

				case WarningGroup.NonHomogenousCheckedBaggage:
					factory = new NonHomogenousCheckedBaggageWarningFactory();
					break;
			}

			// Groups without a case also yield null, so callers must handle a missing dialog.
			if (factory == null)
				return null;

			return factory.GetDialogViewModel(creationParams);
		}
	}
}
