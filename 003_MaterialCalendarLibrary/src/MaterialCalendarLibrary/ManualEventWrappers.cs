/*
 * Bridges the calendar's Java listener callbacks to .NET events. Each wrapper creates a matching
 * Java object, keeps one Handler delegate and a sender, and turns every callback into an
 * event-args object passed to that delegate. The three classes follow the same pattern, so a
 * change to one usually applies to all of them.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace MaterialCalendarLibrary
{
  [global::Android.Runtime.Register("mono/com/prolificinteractive/materialcalendarview/OnDateSelectedListenerImplementor")]
  internal sealed partial class IOnDateSelectedListenerImplementor : global::Java.Lang.Object, global::MaterialCalendarLibrary.IOnDateSelectedListener
  {
    /// <summary>
    /// Multicast delegate that holds every subscriber. Null means no one is listening, which
    /// callbacks treat as nothing to do.
    /// </summary>
    public EventHandler<DateSelectedEventArgs> Handler;
    /// <summary>
    /// Object reported as the event source, fixed when the wrapper is built; it may differ from the
    /// widget in the callback.
    /// </summary>
    private object sender;

    /// <summary>
    /// The base call creates the Java peer through its no-argument constructor ("()V") and takes
    /// over the returned local reference.
    /// </summary>
    public IOnDateSelectedListenerImplementor(object sender) :
        base(
        global::Android.Runtime.JNIEnv.StartCreateInstance("mono/com/prolificinteractive/materialcalendarview/OnDateSelectedListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
      // Completes the Java construction now that the managed object exists; it has to come after
      // the base constructor has run.
      global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender = sender;
    }

    public void OnDateSelected(MaterialCalendarView widget, CalendarDay date, bool selected)
    {
      // Copies the delegate first, so a subscriber removed between the check and the call cannot
      // cause a null invocation.
      var __h = Handler;
      if (__h != null)
      {
        var args = new DateSelectedEventArgs(widget, date, selected);
        __h(sender, args);
      }
    }

    /// <summary>
    /// Returns true once every subscriber has been removed and Handler is back to null.
    /// </summary>
    internal static bool __IsEmpty(IOnDateSelectedListenerImplementor value)
    {
      return value.Handler == null;
    }
  }

  [global::Android.Runtime.Register("mono/com/prolificinteractive/materialcalendarview/OnMonthChangedListenerImplementor")]
  internal sealed partial class IOnMonthChangedListenerImplementor : global::Java.Lang.Object, global::MaterialCalendarLibrary.IOnMonthChangedListener
  {
    public EventHandler<MonthChangedEventArgs> Handler;
    private object sender;

    public IOnMonthChangedListenerImplementor(object sender) :
        base(
        global::Android.Runtime.JNIEnv.StartCreateInstance("mono/com/prolificinteractive/materialcalendarview/OnMonthChangedListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
      global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender = sender;
    }

    public void OnMonthChanged(MaterialCalendarView widget, CalendarDay date)
    {
      // Same local-copy pattern as the date callback, so an unsubscription racing with the
      // callback is handled.
      var __h = Handler;
      if (__h != null)
      {
        var args = new MonthChangedEventArgs(widget, date);
        __h(sender, args);
      }
    }

    internal static bool __IsEmpty(IOnMonthChangedListenerImplementor value)
    {
      return value.Handler == null;
    }
  }

  [global::Android.Runtime.Register("mono/com/prolificinteractive/materialcalendarview/OnRangeSelectedListenerImplementor")]
  internal sealed partial class IOnRangeSelectedListenerImplementor : global::Java.Lang.Object, global::MaterialCalendarLibrary.IOnRangeSelectedListener
  {
    public EventHandler<RangeSelectedEventArgs> Handler;
    private object sender;

    public IOnRangeSelectedListenerImplementor(object sender) :
        base(
        global::Android.Runtime.JNIEnv.StartCreateInstance("mono/com/prolificinteractive/materialcalendarview/OnRangeSelectedListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
      global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender = sender;
    }

    /// <summary>
    /// The dates list goes into the event args as received.
    /// </summary>
    public void OnRangeSelected(MaterialCalendarView widget, IList<CalendarDay> dates)
    {
      var __h = Handler;
      if (__h != null)
      {
        var args = new RangeSelectedEventArgs(widget, dates);
        __h(sender, args);
      }
    }

    /// <summary>
    /// True when no range subscribers remain.
    /// </summary>
    internal static bool __IsEmpty(IOnRangeSelectedListenerImplementor value)
    {
      return value.Handler == null;
    }
  }
}
