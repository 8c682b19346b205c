/*
 * Shared base for schedule-change screens where the user picks one variant from a list and
 * continues. For each view model variant it adds a VariantView and maps the view to that variant.
 * It then lets the subclass add extra views and binds the title, description and continue button.
 * Selection is kept single by clearing every other view whenever one reports a change, and the
 * result goes to ViewModel.Selected. After a pause, OnResume reapplies the checked states from
 * ViewModel.Selected. A continue tap first lets the subclass push its extra input into the view
 * model.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;

using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;

using Dormevel.Mobile.Core.AL.ViewModels.Screens;

using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.ScheduleChangeRebooking
{
	public abstract class BaseScheduleRebookingFragment<TViewModel, TValueType> : BaseFragment<
		TViewModel>
        where TViewModel : BaseScheduleChangeRebooking<TValueType>
	{
		/// <summary>
		/// Maps each variant view to the variant it shows. The map is rebuilt on each view
		/// creation, so it holds only the current views.
		/// </summary>
		private Dictionary<VariantView, RadioButton<TValueType>> _map;
		/// <summary>
		/// Set in OnPause and cleared once OnResume has reapplied the checked states.
		/// </summary>
		private bool _needToRestoreCheckedStates;

		[ViewOutlet(Resource.Id.tvTitle)] 
		public TextView TxtTitle { get; set; }
		[ViewOutlet(Resource.Id.tvDescription)] 
		public TextView TxtDescription { get; set; }
		[ViewOutlet(Resource.Id.clRoot)] 
		public ConstraintLayout RootContainer { get; set; }
		[ViewOutlet(Resource.Id.variantsContainer)] 
		public LinearLayout VariantsContainer { get; set; }
		[ViewOutlet(Resource.Id.btnContinue)] 
		public Button ContinueButton { get; set; }
		[ViewOutlet(Resource.Id.backIcon)] 
		public ImageView BackIcon { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.fragment_schedule_change, container, false);
		} 

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			InitView();
		}

		public override void OnResume()
		{
			base.OnResume();
			RegisterEvents();
			RestoreCheckedStatesIfNeeded();
		}

		public override void OnPause()
		{
			base.OnPause();
			UnregisterEvents();
			_needToRestoreCheckedStates = true;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Removing a C# handler that is not attached does nothing, so repeating the removal
			// after OnPause is harmless.
			UnregisterEvents();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);
			switch (propertyName)
			{
				// Only this property name triggers a rebind here; the base class receives every
				// change first.
				case "ContinueButtonEnabled": BindContinueButton(); break;
			}
		}

		protected abstract void AddAditionalViews();
		protected abstract void AditionalViewsProcessing();

		private void InitView()
		{
			_map = new Dictionary<VariantView, RadioButton<TValueType>>();
			// Variants are added first, so any views the subclass puts in the same container
			// appear below them.
			FillVariants();
			AddAditionalViews();
			InitContent();
		}

		private void InitContent()
		{
			BindStaticDataFromViewModel();
			BindContinueButton();
		}

		private void BindContinueButton()
		{
			if (ContinueButton == null)
				return;
			
			// One flag drives the drawable, Enabled and Clickable together, so the button looks
			// and behaves the same way.
			var backgroundResource = ViewModel.ContinueButtonEnabled ? Resource.Drawable.button_main : Resource.Drawable.button_main_disabled;
			ContinueButton.SetBackgroundResource(backgroundResource);
			ContinueButton.Enabled = ViewModel.ContinueButtonEnabled;
			ContinueButton.Clickable = ViewModel.ContinueButtonEnabled;
			ContinueButton.Text = ViewModel.ContinueButtonTitle;
		}

		private void BindStaticDataFromViewModel()
		{
			TxtTitle.Text = ViewModel.Title;
			TxtDescription.Text = ViewModel.Description;
		}

		protected virtual void RegisterEvents()
		{
			ContinueButton.Click += OnContinueButton_Click;
			BackIcon.Click += OnBackPressed;
			var keys = _map.Keys;
			foreach(var key in keys)
			{
				key.OnSelected += OnVariantSelected;
			}
		}

		protected virtual void UnregisterEvents()
		{
			ContinueButton.Click -= OnContinueButton_Click;
			BackIcon.Click -= OnBackPressed;
			var keys = _map.Keys;
			foreach (var key in keys)
			{
				key.OnSelected -= OnVariantSelected;
			}
		}

		private void FillVariants()
		{
			var variants = ViewModel.Variants;
			foreach(var el in variants)
			{
				var view = new VariantView(Context);
				view.Bind(el.Title);
				VariantsContainer.AddView(view);
				_map.Add(view, el);
			}
		}

		private void OnVariantSelected(object sender, bool active)
		{
			var sendedView = sender as VariantView;

			foreach (var key in _map.Keys)
			{
				if (key == sendedView)
				{
					continue;
				}

				key.SetSelected(false);
			}

			// Turning off the selected variant sends active as false, which clears Selected to
			// null. Turning on another variant clears the rest and stores that variant.
			if (active && _map.TryGetValue(sendedView, out var variant))
				ViewModel.Selected = variant;
			else ViewModel.Selected = null;
		}

		private void RestoreCheckedStatesIfNeeded()
		{
			if (_needToRestoreCheckedStates)
			{
				foreach (var pair in _map)
				{
					// Variants are compared with ==, so only the view mapped to the view model's
					// selected instance is checked.
					if(pair.Value == ViewModel.Selected)
					{
						pair.Key.SetSelected(true);
						continue;
					}

					pair.Key.SetSelected(false);
				}

				_needToRestoreCheckedStates = false;
			}
		}

		private void OnContinueButton_Click(object sender, EventArgs e)
		{
			// Subclass input is copied into the view model before the view model handles Continue.
			AditionalViewsProcessing();
			ViewModel.OnContinueButtonClick();
		}

		private void OnBackPressed(object sender, EventArgs e)
		{
			ViewModel.NavigateBack();
		}
	}
}
