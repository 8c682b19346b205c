/*
 * Contracts that fragments and hosts implement for refreshing, back handling, forwarding new
 * intents, unique back stack tags, transition animations, a shared view model, and page start and
 * stop.
 */
using System;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Droid.AL.Fragments.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.Contracts
{
	public interface IRefreshable
	{
		void RefreshWidget();
	}

	public interface IOnBackPressedHandler
	{
		bool OnBackPressed();
	}

	public interface IActivityNewIntentRetranslator
	{
		void SetActivityNewIntentHandler(IActivityNewIntentHandler handler);
	}

	public interface IUniqueBackstackTagOwner
	{
		string BackStackTag { get; }
	}

	public interface IFragmentTransactionAnimationModifier
	{
		/// <summary>
		/// The default animation arrives as a callback, so an implementer may apply it, replace it
		/// or add to it.
		/// </summary>
		void ModifyToNextScreenTransition(
			FragmentTransaction transaction,
			string nextFragmentTag,
			Action<FragmentTransaction> defaultAnimation
		);
	}

	public interface ISharedViewModelContainer<TViewModel> where TViewModel : BaseViewModel
	{
		TViewModel SharedViewModel { get; }
	}

	public interface IPageFragmentLiFecycle
	{
		void OnStopPageFragment();
		void OnStartPageFragment();
	}
}
