// Stand-in of the Java side of MaterialCalendarView (the calendar library that 003 binds), for running without a device:
// the days it holds selected, a finger's tap on a day by the selection mode, selectRange, and the app's listeners
// (setOnDateChangedListener, setOnRangeSelectedListener) called as Java calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Android.Runtime
{
	public static class CalendarLibrary
	{
		const string Package = "com/prolificinteractive/materialcalendarview/", View = Package + "MaterialCalendarView", Day = "L" + Package + "CalendarDay;";
		const int SelectionModeRange = 3;

		/// <summary>The Java methods of the calendar that do more than store a value, by "class.name(signature)".</summary>
		internal static Dictionary<string, Func<JNIEnv.JavaObject, object [], object>> Methods () => new Dictionary<string, Func<JNIEnv.JavaObject, object [], object>> {
			[View + ".setDateSelected(" + Day + "Z)V"] = (c, a) => { Select (c, a [0] as JNIEnv.JavaObject, (bool) a [1]); return null; },
			[View + ".clearSelection()V"] = (c, a) => { Selected (c).Clear (); return null; },
			[View + ".selectRange(" + Day + Day + ")V"] = (c, a) => { SelectRange (c, a [0] as JNIEnv.JavaObject, a [1] as JNIEnv.JavaObject); return null; },
			[View + ".onDateClicked(" + Day + "Z)V"] = (c, a) => { Clicked (c, a [0] as JNIEnv.JavaObject, (bool) a [1]); return null; },
			[View + ".setSelectionMode(I)V"] = (c, a) => {
				lock (JNIEnv.Sync) c.Values ["SelectionMode"] = a [0];
				var s = Selected (c);
				if ((int) a [0] == SelectionModeRange) s.Clear ();
				else if (s.Count > 1) s.RemoveRange (0, s.Count - 1);
				return null;
			},
		};

		/// <summary>Whether the view is the library's calendar.</summary>
		public static bool IsCalendar (View v) => JNIEnv.Get (v.Handle)?.Class == View;

		/// <summary>A finger's tap on a day of the calendar (on the UI thread): the day view toggles and the calendar acts by its selection mode.</summary>
		public static void TapDay (View calendar, DateTime day)
		{
			var c = JNIEnv.Get (calendar.Handle);
			Clicked (c, NewDay (day), !Selected (c).Any (d => DateOf (d) == day.Date));
		}

		/// <summary>The selection mode and the days selected, for the screen.</summary>
		public static string Describe (View calendar)
		{
			var c = JNIEnv.Get (calendar.Handle);
			var days = Selected (c).Select (DateOf).Where (d => d != null).Select (d => d.Value).OrderBy (d => d).ToList ();
			var mode = Mode (c) == SelectionModeRange ? "range" : "single";
			return days.Count == 0 ? mode + ", no day selected" : mode + ", selected " + days [0].ToString ("yyyy-MM-dd") + (days.Count > 1 ? " to " + days [^1].ToString ("yyyy-MM-dd") : "");
		}

		static int Mode (JNIEnv.JavaObject c) { lock (JNIEnv.Sync) return c.Values.TryGetValue ("SelectionMode", out var m) && m is int i ? i : 1; }

		// the selection is a java.util.List kept under the name getSelectedDates() reads
		static List<object> Selected (JNIEnv.JavaObject c)
		{
			lock (JNIEnv.Sync) {
				if (!(c.Values.TryGetValue ("SelectedDates", out var l) && l is JNIEnv.JavaObject list))
					c.Values ["SelectedDates"] = list = new JNIEnv.JavaObject { Class = "java/util/ArrayList", Value = new List<object> () };
				return (List<object>) list.Value;
			}
		}

		static DateTime? DateOf (object day)
		{
			var v = (day as JNIEnv.JavaObject)?.Values;
			if (v == null) return null;
			lock (JNIEnv.Sync)
				return v.TryGetValue ("Date", out var d) && (d as JNIEnv.JavaObject)?.Peer is Java.Util.Date date ? DateTimeOffset.FromUnixTimeMilliseconds (date.Time).LocalDateTime.Date : null;
		}

		static JNIEnv.JavaObject NewDay (DateTime day)
		{
			var o = new JNIEnv.JavaObject { Class = Package + "CalendarDay" };
			o.Values ["Date"] = JNIEnv.Get (new Java.Util.Date (new DateTimeOffset (day.Date).ToUnixTimeMilliseconds ()).Handle);
			return o;
		}

		static void Select (JNIEnv.JavaObject c, JNIEnv.JavaObject day, bool selected)
		{
			var s = Selected (c);
			s.RemoveAll (d => DateOf (d) == DateOf (day));
			if (selected && day != null) s.Add (day);
		}

		static void Clicked (JNIEnv.JavaObject c, JNIEnv.JavaObject day, bool selected)
		{
			var s = Selected (c);
			if (Mode (c) != SelectionModeRange) {
				s.Clear ();
				Select (c, day, true);
				DateSelected (c, day, true);
				return;
			}
			Select (c, day, selected);
			if (s.Count > 2) {
				s.Clear ();
				Select (c, day, selected);
				DateSelected (c, day, selected);
			} else if (s.Count == 2) {
				var first = (JNIEnv.JavaObject) s [0];
				var second = (JNIEnv.JavaObject) s [1];
				if (DateOf (first) > DateOf (second)) RangeSelected (c, second, first);
				else RangeSelected (c, first, second);
			} else
				DateSelected (c, day, selected);
		}

		static void SelectRange (JNIEnv.JavaObject c, JNIEnv.JavaObject first, JNIEnv.JavaObject last)
		{
			Selected (c).Clear ();
			if (first == null || last == null) return;
			if (DateOf (first) > DateOf (last)) RangeSelected (c, last, first);
			else RangeSelected (c, first, last);
		}

		static void DateSelected (JNIEnv.JavaObject c, JNIEnv.JavaObject day, bool selected)
			=> JNIEnv.CallPeer (Listener (c, "OnDateChangedListener"), "onDateSelected", "(L" + View + ";" + Day + "Z)V", c, day, selected);

		// every day from the first to the last is selected and handed to the range listener
		static void RangeSelected (JNIEnv.JavaObject c, JNIEnv.JavaObject first, JNIEnv.JavaObject last)
		{
			var days = new List<object> ();
			for (var d = DateOf (first); d != null && d <= DateOf (last); d = d.Value.AddDays (1)) {
				var day = d == DateOf (first) ? first : d == DateOf (last) ? last : NewDay (d.Value);
				Select (c, day, true);
				days.Add (day);
			}
			JNIEnv.CallPeer (Listener (c, "OnRangeSelectedListener"), "onRangeSelected", "(L" + View + ";Ljava/util/List;)V", c,
				new JNIEnv.JavaObject { Class = "java/util/ArrayList", Value = days });
		}

		static JNIEnv.JavaObject Listener (JNIEnv.JavaObject c, string name) { lock (JNIEnv.Sync) return c.Values.TryGetValue (name, out var l) ? l as JNIEnv.JavaObject : null; }
	}
}
