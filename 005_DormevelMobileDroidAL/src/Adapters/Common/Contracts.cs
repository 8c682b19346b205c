/*
 * Callbacks for adapters: one returns a Fragment by index, the other reports a clicked view and
 * its position.
 */
using AndroidX.Fragment.App;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Adapters.Common
{
	public interface IAdapterFragmentRetriever
	{
		Fragment GetFragment(int index);
	}

	public interface RecyclerViewClickListener
	{
		void OnClick(View view, int position);
	}
}
