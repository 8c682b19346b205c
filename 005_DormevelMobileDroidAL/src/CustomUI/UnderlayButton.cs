/*
 * Contracts for row actions: one fills a list with a row's underlay buttons and checks whether a
 * position may show them, and the other reports a click with its position.
 */
using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
	// Interface for instantiating underlay buttons.
	public interface IRowActionsInstantiator
	{
		void InstantiateUnderlayButton(
			RecyclerView.ViewHolder viewHolder,
			List<UnderlayButton> underlayButtons);

		bool CanShowUnderlayButton(int position);
	}

	public interface UnderlayButtonClickListener
	{
		void OnClick(int pos);
	}
}
