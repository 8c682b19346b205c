/*
 * Exposes a view holder's header TextView through a shared contract.
 */
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Contracts
{
	public interface IOtherTripsHeader
	{
		TextView OtherTripsHeader { get; }
	}
}
