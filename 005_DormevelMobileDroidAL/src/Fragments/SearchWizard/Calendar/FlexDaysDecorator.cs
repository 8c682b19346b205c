/*
 * Colours the text of days in a flexible window around either end of the selected range. The
 * window is up to _flexDaysAmount days before or after _dayFrom or _dayTo, clipped to the bounds
 * given to SetAvailableRange. SetAvailableRange has to be called before days are checked, because
 * the window test reads both of those bounds. The end days of the range themselves are never
 * tinted.
 */
using System;
using Android.Content;
using Android.Text.Style;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.Utils.Calendar;
using MaterialCalendarLibrary;
using Java.Util;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar
{
    class FlexDaysDecorator : RangeCalendarDecorator
    {
        private Date _dateMin;
        private Date _dateMax;

        private int _flexDaysAmount;
        private int _textColor;

        public FlexDaysDecorator(Context context, int flexDaysAmout, int textColor)
            : base(context)
        {

            if (flexDaysAmout <= 0)
                throw new ArgumentException("Amount of flex days must be greater than zero!");

            _context = context ?? throw new ArgumentException("You should pass context!");
            _flexDaysAmount = flexDaysAmout;
            _textColor = textColor;
        }

        public void SetAvailableRange(Date dateMin, Date dateMax)
        {
            _dateMin = dateMin;
            _dateMax = dateMax;
        }

        public override bool ShouldDecorate(CalendarDay day)
        {
            if (!base.ShouldDecorate(day))
                return false;
            else if (IsDateInFlexRange(day?.Date, _dayFrom?.Date) && !(_dayTo != null && day.Date.Equals(_dayTo.Date)))
                return true;
            else if (IsDateInFlexRange(day?.Date, _dayTo?.Date) && !(_dayFrom != null && day.Date.Equals(_dayFrom.Date)))
                return true;
            else
                return false;
        }

        public override void Decorate(DayViewFacade view)
        {
            view.AddSpan(new ForegroundColorSpan(ColorUtils.GetColorFromResources(_context, _textColor)));
        }

        private bool IsDateInFlexRange(Date dayForCheck, Date aroundWhich)
        {
            if (dayForCheck == null || aroundWhich == null)
                return false;

            // Example with 2 flex days around the 10th: leftDay is the 8th and rightDay the 12th.
            // The 8th, 9th, 11th and 12th match, but the 10th does not.
            var leftDay = aroundWhich.AddDays(_flexDaysAmount * -1);
            var rightDay = aroundWhich.AddDays(_flexDaysAmount);

            // The left side also requires the day to be after the day before _dateMin, which lets
            // _dateMin itself through. The right side requires it to be before the day after
            // _dateMax, which lets _dateMax through.
            return (dayForCheck != null && (dayForCheck.After(leftDay) || dayForCheck.Equals(leftDay)) && dayForCheck.Before(aroundWhich)
                                        && dayForCheck.After(_dateMin.AddDays(-1)))
                || (dayForCheck.After(aroundWhich) && (dayForCheck.Before(rightDay) || dayForCheck.Equals(rightDay))
                                                   && dayForCheck.Before(_dateMax.AddDays(1)));
        }
    }
}
