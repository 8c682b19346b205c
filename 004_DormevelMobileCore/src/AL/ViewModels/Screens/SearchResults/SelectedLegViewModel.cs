/*
 * One chosen leg in the summary panel, holding route and date text; a click reports the leg's step
 * index to the callback, but only while Enabled.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
	public sealed class SelectedLegViewModel
	{
		private readonly int _stepIndex;
		private readonly Action<int> _onClickCallback;

		public SelectedLegViewModel( int stepIndex, Action<int> onClickCallback) : this()
		{
			_stepIndex = stepIndex;
			_onClickCallback = onClickCallback;
		}

		/// <summary>
		/// Also run by the other constructor, so Enabled starts true; this form leaves the callback
		/// null and a click then does nothing.
		/// </summary>
		public SelectedLegViewModel()
		{
			Enabled = true;
		}

		public string RouteTitle { get; internal set; }

		public string Date { get; internal set; }

		public bool Enabled { get; internal set; }

		public void OnClick()
		{
			if (Enabled)
			{
				_onClickCallback?.Invoke(_stepIndex);
			}
		}
	}
}
