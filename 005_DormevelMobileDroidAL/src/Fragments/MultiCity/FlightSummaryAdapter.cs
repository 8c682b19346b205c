/*
 * Shows the legs of a multi-city flight search as cards in a RecyclerView. Each card is filled
 * from one view model, and the view model's flags and colours drive visibility, clickability and
 * alpha. Binding always does the header first, then the body: origin, destination, departure date
 * and return date. Callbacks stored on the view holder are routed to the view model. A header tap
 * animates the arrow from its current state and then asks the view model to toggle that leg. The
 * adapter only redraws when SetData notifies or when the hosting screen calls one of the Notify
 * methods.
 */
namespace Dormevel.Mobile.Droid.AL.Fragments.MultiCity
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity;
	using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Droid.AL.Utils.Extentions;
	using Android.Graphics;
	using Android.Text;
	using Android.Views;
	using Android.Views.Animations;
	using Android.Widget;
	using AndroidX.RecyclerView.Widget;
	using static Android.Graphics.Color;
	using View = Android.Views.View;
	using TextView = Android.Widget.TextView;

	public class FlightSummaryAdapter : RecyclerView.Adapter
    {
		/// <summary>
		/// Replaced as a whole by SetData, never changed in place, so ItemCount and positions
		/// always match the last array supplied.
		/// </summary>
		private FlightSearchItemViewModel[] _items;
        private readonly ILogger _logger;

        public FlightSummaryAdapter(ILogger logger)
        {
	        // Starts empty rather than null, so ItemCount and ElementAtOrDefault work before the
	        // first SetData call.
	        _items = Array.Empty<FlightSearchItemViewModel>();
			_logger = logger;
        }

		public override int ItemCount => _items.Length;

		/// <summary>
		/// Binds only FlightSummaryViewHolder instances and only positions that hold a model. A
		/// position past the end yields null and the row is left as it is. Any exception while
		/// binding is logged instead of being thrown out of the RecyclerView layout pass.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
	        try
	        {
				if (holder is FlightSummaryViewHolder viewHolder)
				{
					var data = _items.ElementAtOrDefault(position);

					if (data != null)
						BindFlightViewHolder(viewHolder, data);
				}
	        }
	        catch (Exception ex)
	        {
		        _logger.Error(nameof(FlightSummaryAdapter), ex.Message, ex);
	        }
        }

        /// <summary>
        /// Copies the sequence into an array, so later changes to the source collection are not
        /// seen until the next call. Null or empty input gives an empty list. Pass notify as false
        /// when the caller sends its own finer-grained notification, such as NotifyItemRemoved, for
        /// the same change.
        /// </summary>
        public void SetData(IEnumerable<FlightSearchItemViewModel> data, bool notify = true)
        {
			if (data is not null && data.Any())
				_items = data.ToArray();
	        else
		        _items = Array.Empty<FlightSearchItemViewModel>();
			
	        if (notify)
				NotifyDataSetChanged();
        }

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// Every row uses the same card layout, so viewType is ignored.
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemFlightCard, parent, false);
			var viewHolder = new FlightSummaryViewHolder(view);

			return viewHolder;
		}

		/// <summary>
		/// Returns null for an out-of-range position instead of throwing.
		/// </summary>
		private FlightSearchItemViewModel GetModel(int position) => _items.ElementAtOrDefault(position);

		/// <summary>
		/// The header is bound before the body. Both read the same view model, and the header also
		/// sets the click handler that can toggle Expanded.
		/// </summary>
		private void BindFlightViewHolder(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
        {
	        BindHeader(viewHolder, viewModel);
	        BindItem(viewHolder, viewModel);
        }

		private void BindItem(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			// Visibility of the three leg groups and the collapsed summary follows Expanded, which
			// a header tap toggles.
			SetLegExpanded(viewHolder, viewModel.Expanded);

			viewHolder.CollapsedFlightDate.Text = viewModel.DatesTitle;
			viewHolder.CollapsedFlightTitle.Text = viewModel.DirectionTitle;

			BindDepartureContainer(viewHolder, viewModel);
			BindDestinationContainer(viewHolder, viewModel);
			BindDepartureDateContainer(viewHolder, viewModel);
			BindReturnDateContainer(viewHolder, viewModel);
		}

		/// <summary>
		/// The title, value, separator, crossed-out previous date and background all share one
		/// visibility taken from ReturnBlockVisible. The remove button has its own flag, but it is
		/// only consulted while the block is visible; otherwise the button is hidden together with
		/// the block.
		/// </summary>
		private void BindReturnDateContainer(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			var visible = viewModel.Return.ReturnBlockVisible;
			var visibility = visible.GetVisibilityOrGone();

			viewHolder.ReturnDateTitle.Visibility = visibility;
			viewHolder.ReturnDateValue.Visibility = visibility;
			viewHolder.ReturnDateSeparator.Visibility = visibility;
			viewHolder.PreviousReturnDate.Visibility = visibility;
			viewHolder.ReturnDateBackground.Visibility = visibility;
			
			if (visible)
			{
				viewHolder.ReturnDateTitle.Text = viewModel.Return.Title;
				viewHolder.ReturnDateValue.Text = viewModel.Return.TextValue;
				viewHolder.ReturnDateValue.SetTextColor(ParseColor(viewModel.Return.ValueColor));

				viewHolder.RemoveReturnDateButton.Clickable = viewModel.Return.RemoveButtonActive;
				viewHolder.RemoveReturnDateButtonClick = viewModel.OnRemoveReturnClick;
				viewHolder.ReturnDateValueClick = viewModel.OnReturnClick;
				viewHolder.ReturnDateValue.Clickable = viewModel.Return.IsEnabled;
				


				viewHolder.PreviousReturnDate.Clickable = viewModel.Return.IsEnabled;
				var color = ParseColor(viewModel.Return.RemoveButtonColor);
				// An inactive remove button stays visible but drawn at half opacity, and Clickable
				// is false for it as set above.
				viewHolder.RemoveReturnDateButton.Alpha = viewModel.Return.RemoveButtonActive ? 1.0f : 0.5f;
				viewHolder.RemoveReturnDateButton.SetColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcIn);
				viewHolder.RemoveReturnDateButton.Visibility = viewModel.Return.RemoveButtonVisible.GetVisibilityOrGone();
				// The struck-through previous value is written only when the model also implements
				// the matching old-value interface. The same pattern repeats in each container
				// method below.
				if (viewModel is IOldReturnContainer returnModel)
				{
					SetCrossedOutText(viewHolder.PreviousReturnDate, returnModel.OldReturn);
				}
			}
			else
			{
				viewHolder.RemoveReturnDateButton.Visibility = visibility;
			}
		}

		private void BindDepartureContainer(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			viewHolder.DepartureTitle.Text = viewModel.From.Title;
			viewHolder.DepartureValue.Text = viewModel.From.TextValue;
			viewHolder.DepartureValue.SetTextColor(ParseColor(viewModel.From.ValueColor));

			viewHolder.DepartureValueClick = viewModel.OnFromClick;
			viewHolder.DepartureValue.Clickable = viewModel.From.IsEnabled;
			
			if (viewModel is IOldOriginContainer originModel)
			{
				SetCrossedOutText(viewHolder.PreviousDeparture, originModel.OldFrom);
			}
		}

		private void BindDestinationContainer(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			viewHolder.DestinationTitle.Text = viewModel.To.Title;
			viewHolder.DestinationValue.Text = viewModel.To.TextValue;
			viewHolder.DestinationValue.SetTextColor(ParseColor(viewModel.To.ValueColor));
			viewHolder.DestinationValueClick = viewModel.OnToClick;
			viewHolder.DestinationValue.Clickable = viewModel.To.IsEnabled;

			if (viewModel is IOldDestinationContainer destinationModel)
			{
				SetCrossedOutText(viewHolder.PreviousDestination, destinationModel.OldTo);
			}
		}

		private void BindDepartureDateContainer(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			viewHolder.DepartureDateTitle.Text = viewModel.Departure.Title;
			viewHolder.DepartureDateValue.Text = viewModel.Departure.TextValue;
			viewHolder.DepartureDateValue.SetTextColor(ParseColor(viewModel.Departure.ValueColor));
			viewHolder.DepartureDateValueClick = viewModel.OnDepartClick;
			viewHolder.DepartureDateValue.Clickable = viewModel.Departure.IsEnabled;
			viewHolder.PreviousDepartureDate.Clickable = viewModel.Departure.IsEnabled;
			if (viewModel is IOldDepartureContainer departureModel)
			{
				SetCrossedOutText(viewHolder.PreviousDepartureDate, departureModel.OldDeprature);
			}
		}

		/// <summary>
		/// ORs the strike-through flag into the existing paint flags, so any other flags on the
		/// view are kept.
		/// </summary>
		private void SetCrossedOutText(TextView textView, OldValueModel oldValue)
		{
			textView.PaintFlags = textView.PaintFlags | PaintFlags.StrikeThruText;
			textView.Text = oldValue.TextValue;
		}
		
		/// <summary>
		/// When the header block is hidden, the remove-flight button is hidden with it and none of
		/// the header content or the click handler is bound.
		/// </summary>
		private void BindHeader(FlightSummaryViewHolder viewHolder, FlightSearchItemViewModel viewModel)
		{
			var visibleHeader = viewModel.FlightTitleBlockVisible;
			var visibility = visibleHeader.GetVisibilityOrGone();
			viewHolder.HeaderView.Visibility = visibility;
			viewHolder.Title.Visibility = visibility;
			viewHolder.ArrowImage.Visibility = visibility;
			
			if (!visibleHeader)
			{
				viewHolder.RemoveFlightButton.Visibility = visibility;
				return;
			}
			viewHolder.Title.Text = viewModel.FlightTitle;

			viewHolder.RemoveFlightButton.Visibility = viewModel.RemoveFlightButtonVisible.GetVisibilityOrGone();
			viewHolder.RemoveFlightButton.SetColorFilter(ParseColor(viewModel.RemoveFlightButtonColor), Android.Graphics.PorterDuff.Mode.SrcIn);
			viewHolder.RemoveFlightButtonClick = viewModel.OnRemoveFlightClick;
			
			viewHolder.ArrowImage.SetColorFilter(ParseColor(viewModel.ArrowTintColor), Android.Graphics.PorterDuff.Mode.SrcIn);
			// The static rotation matches the expanded state: 90 degrees when expanded and 0 when
			// collapsed. RotateArrow animates between these same two angles.
			viewHolder.ArrowImage.Rotation = viewModel.Expanded ? 90 : 0;
			viewHolder.ArrowImage.Alpha = viewModel.IsFilled ? 1 : 0.5f;
			// The header reacts to taps only when the leg is filled; otherwise the handler is
			// cleared and the arrow is dimmed to half opacity.
			viewHolder.HeaderClick = viewModel.IsFilled ? OnHeaderClick : null;
		}

		/// <summary>
		/// Reads Expanded before calling ToggleState, so the animation starts from the state that
		/// is on screen. For example, Expanded true animates 90 to 0, and then the toggle makes it
		/// false.
		/// </summary>
		private void OnHeaderClick(FlightSummaryViewHolder viewHolder, int position)
		{
			var viewModel = GetModel(position);
			
			RotateArrow(viewHolder.ArrowImage, viewModel.Expanded);
			viewModel.ToggleState();
		}
		
		private void RotateArrow(ImageView image, bool expanded)
		{
			// The Rotation property is reset first because the animation applies its own transform
			// on top of it. A card bound expanded, with Rotation 90, would otherwise spin from 180
			// to 90.
			image.Rotation = 0;
			
			var fromDegrees = expanded ? 90 : 0;
			var toDegrees = expanded ? 0 : 90;
			// Rotates about the image centre over 250 ms at a constant rate. FillAfter keeps the
			// end angle after the animation finishes.
			var arrowAnimation = new RotateAnimation(fromDegrees, toDegrees, Dimension.RelativeToSelf, 0.5f,
				Dimension.RelativeToSelf, 0.5f)
			{
				Duration = 250L,
				Interpolator = new LinearInterpolator(),
				FillAfter = true
			};
			image.StartAnimation(arrowAnimation);
		}

		/// <summary>
		/// The return-date views are not part of this switch; BindReturnDateContainer controls them
		/// separately.
		/// </summary>
		private void SetLegExpanded(FlightSummaryViewHolder viewHolder, bool expanded)
		{
			var expandedViewVisibility = expanded.GetVisibilityOrGone();
			var collapsedViewVisibility = (!expanded).GetVisibilityOrGone();

			viewHolder.DepartureGroup.Visibility = expandedViewVisibility;
			viewHolder.DestinationGroup.Visibility = expandedViewVisibility;
			viewHolder.DepartureDateGroup.Visibility = expandedViewVisibility;
			viewHolder.CollapsedFlightGroup.Visibility = collapsedViewVisibility;
		}
	}
}
