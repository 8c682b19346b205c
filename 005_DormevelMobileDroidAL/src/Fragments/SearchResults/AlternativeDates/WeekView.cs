/*
 * Draws one week of alternative dates: a header with a title and a month, then a row of
 * `AlternativeDayView` cells in a flexbox. The first `Bind` creates cells sized from the screen
 * width; later binds update the existing cells in place. Taps from any cell are forwarded through
 * `OnDateSelected`.
 */
using System;
using Android.Content;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.AlternativeDates
{
   public class WeekView : ConstraintLayout
   {
      /// <summary>
      /// Given in dp and converted to pixels only when it is compared.
      /// </summary>
      private readonly int _minCalendarDayWidth;

      /// <summary>
      /// Used in pixels: the 32 dp margin is converted to px before it is subtracted from this
      /// value.
      /// </summary>
      private readonly int _screenWidth;

      [ViewOutlet(Resource.Id.txtTitle)]
      private TextView TxtTitle { get; set; }

      [ViewOutlet(Resource.Id.txtMonth)]
      private TextView TxtMonth { get; set; }

      [ViewOutlet(Resource.Id.flexWeekContainer)]
      private Google.Android.Flexbox.FlexboxLayout FlexWeekContainer { get; set; }

      public Action<AlternativeDateViewModel> OnDateSelected { get; set; }

      public WeekView(Context context, int minCalendarDayWidth, int screenWidth) : base(context)
      {
         _minCalendarDayWidth = minCalendarDayWidth;
         _screenWidth = screenWidth;

         Inflate(context, Resource.Layout.custom_week_title_days, this);
         // Runs after `Inflate`, so the outlet views exist when they are looked up.
         ViewOutletResolver.Resolve(this);
      }

      public void Bind(AlternativeDatesWeekRowViewModel model)
      {
         DatesTitleViewModel title = model.Header;
         TxtTitle.Text  = title.Title;
         TxtMonth.Text = title.Description;

         UpdateCalendarDaysView(model.Days);
      }

      /// <summary>
      /// The child count tells a first bind from a rebind.
      /// </summary>
      private void UpdateCalendarDaysView(System.Collections.Generic.List<AlternativeDateViewModel> dates)
      {
         if (FlexWeekContainer.ChildCount == 0)
            CreateCalendarDaysView(dates);
         else
            RefreshExistingCalendarDaysView(dates);
      }

      private void CreateCalendarDaysView(System.Collections.Generic.List<AlternativeDateViewModel> dates)
      {
         // Example: a 1080 px screen at density 3 leaves 1080 - 96 = 984 px, and 984 / 7 = 140 px.
         // With a 50 dp (150 px) minimum that is too narrow, so 5 columns of 196 px are used. The
         // division is integer division.
         var availableWidth = _screenWidth - Context.ConvertDpToPx(32);
         int numberOfDays = 7;
         var calculatedItemWidth = availableWidth / numberOfDays;
         if (calculatedItemWidth < Context.ConvertDpToPx(_minCalendarDayWidth))
         {
            numberOfDays = 5;
            calculatedItemWidth = availableWidth / numberOfDays;
         }

         // Cell positions passed to `SetData` start at 1.
         int idx = 0;
         foreach (AlternativeDateViewModel model in dates)
         {
            AlternativeDayView view = new AlternativeDayView(Context)
            {
               CustomWidth = calculatedItemWidth
            };
            view.SetData(model, numberOfDays, ++idx, OnDateSelectedCallback);
            FlexWeekContainer.AddView(view);
         }
      }

      /// <summary>
      /// Updates cells by index. Dates beyond the existing cell count get no cell, and cells beyond
      /// the date count keep their old state; for example, 7 cells with 5 dates leave the last two
      /// untouched.
      /// </summary>
      private void RefreshExistingCalendarDaysView(System.Collections.Generic.List<AlternativeDateViewModel> dates)
      {
         for (int i = 0; i < FlexWeekContainer.ChildCount; i++)
         {
            // Children that are not day cells are skipped, but they still use up an index.
            if (!(FlexWeekContainer.GetChildAt(i) is AlternativeDayView existingView))
               continue;

            if (i < dates.Count)
               existingView.UpdateViewState(dates[i]);
         }
      }

      private void OnDateSelectedCallback(AlternativeDateViewModel model)
      {
         OnDateSelected?.Invoke(model);
      }
   }
}
