/*
 * Builds a list of debug controls once the layout exists: OnViewCreated calls InitView, which
 * finds the container and walks the view model's DiagnosticElements. In list order it adds a
 * full-width TextView for each DiagnosticLabel and a full-width Button for each DiagnosticButton,
 * and skips any other element type. ViewToPoint then exposes the first added view, or the
 * container itself when nothing was added.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.Diagnostic
{
	/// <summary>
	/// Fragment used for showing debug settings (diagnostic menu)
	/// </summary>
	public class DiagnosticFragment : BaseFragment<DiagnosticViewModel>, IMenuViewProvider
	{
		private LinearLayout _container;
		
		/// <summary>
		/// Valid only after OnViewCreated has run, because _container is assigned in InitView.
		/// </summary>
		public View ViewToPoint => _container.ChildCount > 0 ? _container.GetChildAt(0) : _container;
		
		public static DiagnosticFragment NewInstance() => new DiagnosticFragment();

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.fragment_diagnostic, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			InitView();
		}

		protected override ViewOffsetInfo[] GetViewOffsetsInfo() =>
			new[]
			{
				new ViewOffsetInfo(Resource.Id.fragment_diagnostic_container,
					InsetApplier.OffsetType.Margin,
					InsetApplier.OffsetType.None)
			};

		private void InitView()
		{
			_container = View.FindViewById<LinearLayout>(Resource.Id.fragment_diagnostic_container);
			// With no element list the container stays empty, so ViewToPoint falls back to the
			// container.
			if (ViewModel.DiagnosticElements == null) return;
			
			foreach (var element in ViewModel.DiagnosticElements)
			{
				if (element is DiagnosticLabel)
					AddLabel(element as DiagnosticLabel);
				else if (element is DiagnosticButton)
					AddButton(element as DiagnosticButton);
			}
		}

		private void AddButton(DiagnosticButton diagnosticButton)
		{
			var btn = new Button(Context);
			btn.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			btn.Text = diagnosticButton.Title;
			// OnClick is read when the tap happens, not when the button is built, and a null
			// action makes the tap do nothing.
			btn.Click += (s, e) => { diagnosticButton?.OnClick?.Invoke(); };
			_container.AddView(btn);
		}

		private void AddLabel(DiagnosticLabel diagnosticLabel)
		{
			var lbl = new TextView(Context);
			lbl.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			lbl.Text = diagnosticLabel.Text;
			_container.AddView(lbl);
		}
	}
}
