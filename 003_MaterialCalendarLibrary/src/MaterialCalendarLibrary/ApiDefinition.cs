/*
 * Defines the event argument types for the calendar view's date-selected, month-changed and
 * range-selected events, each of which captures the listener callback's arguments at construction.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary {
  public class DateSelectedEventArgs : EventArgs {
    /// <summary>
    /// Stores the view, the day and the selected flag as given, with no null checks.
    /// </summary>
    public DateSelectedEventArgs(MaterialCalendarView widget, CalendarDay date, bool selected) {
      this.widget = widget;
      this.date = date;
      this.selected = selected;
    }
    MaterialCalendarView widget;
    CalendarDay date;
    bool selected;
  }

  public class MonthChangedEventArgs : EventArgs {
    public MonthChangedEventArgs(MaterialCalendarView widget, CalendarDay date) {
      this.widget = widget;
      this.date = date;
    }
    MaterialCalendarView widget;
    CalendarDay date;
  }

  public class RangeSelectedEventArgs : EventArgs {
    /// <summary>
    /// Keeps the list reference passed in.
    /// </summary>
    public RangeSelectedEventArgs(MaterialCalendarView widget, IList<CalendarDay> dates) {
      this.widget = widget;
      this.dates = dates;
    }
    MaterialCalendarView widget;
    IList<CalendarDay> dates;
  }
}
