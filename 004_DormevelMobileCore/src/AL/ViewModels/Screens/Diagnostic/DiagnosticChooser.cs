/*
 * Shows its variants as a menu of neutral dialog options when clicked, then passes the chosen
 * variant's Value to OnValueSelected if it is set. The constructor swaps the base click action for
 * the menu handler. The options are rebuilt on every click, so variants added after construction
 * still appear.
 */
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	public sealed class DiagnosticChooser : DiagnosticButton
	{
		private readonly IList<Variant> _variants;

		public Action<object> OnValueSelected { get; set; }

		private IAlertHelper _alertHelper;
		/// <summary>
		/// Resolved from the app container on first use and cached for later clicks.
		/// </summary>
		private IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());

		public DiagnosticChooser() : base(null)
		{
			_variants = new List<Variant>();
			OnClick = OnClickHandler;
		}

		public void Add(Variant variant)
		{
			_variants.Add(variant);
		}

		private void OnClickHandler()
		{
			AlertHelper.ShowMenuOptionsDialog(null, null, GetDialogOptions());
		}

		private List<DialogOption> GetDialogOptions()
		{
			List<DialogOption> dialogOptions = new List<DialogOption>();
			foreach (var variant in _variants)
			{
				DialogOption option = new DialogOption
				{
					Kind = DialogOptionKind.Neutral,
					Title = variant.Name,
					OptionAction = () => OnAlertOptionClick(variant)
				};
				dialogOptions.Add(option);
			}

			return dialogOptions;
		}

		private void OnAlertOptionClick(Variant variant)
		{
			OnValueSelected?.Invoke(variant.Value);
		}

		public class Variant
		{
			public string Name { get; }
			public object Value { get; }

			/// <summary>
			/// The value's ToString result becomes the displayed name.
			/// </summary>
			public Variant(object value) : this(value.ToString(), value)
			{
			}

			public Variant(string name, object value)
			{
				Name = name;
				Value = value;
			}
		}
	}
}
