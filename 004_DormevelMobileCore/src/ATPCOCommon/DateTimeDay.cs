using System;
using System.Collections;
using System.Text;
using System.Xml;
using Dormevel.Mobile.Core.ATPCOCommon.Enums;
using Dormevel.Mobile.Core.Utils.Serialization;

namespace Dormevel.Mobile.Core.ATPCOCommon
{

	// Validates an event in time against various time/date properties
	public class DateTimeDay : IXORSerialize
	{
		public string ExternalID = null;

		// Slightly adjusts a [daysOfWeek] to be able to compare it with [dayOfWeek]
		// Enums.DaysOfWeek is XORish, while the System.DayOfWeek is a plain number
		// We just do the switch() from one to another and compare the mask
		public static bool Contains(DaysOfWeek daysOfWeek, DayOfWeek dayOfWeek)
		{
			DaysOfWeek dow = DaysOfWeek.UNDEFINED;

			switch (dayOfWeek)
			{
			case System.DayOfWeek.Monday: dow = DaysOfWeek.Monday; break;
			case System.DayOfWeek.Tuesday: dow = DaysOfWeek.Tuesday; break;
			case System.DayOfWeek.Wednesday: dow = DaysOfWeek.Wednesday; break;
			case System.DayOfWeek.Thursday: dow = DaysOfWeek.Thursday; break;
			case System.DayOfWeek.Friday: dow = DaysOfWeek.Friday; break;
			case System.DayOfWeek.Saturday: dow = DaysOfWeek.Saturday; break;
			case System.DayOfWeek.Sunday: dow = DaysOfWeek.Sunday; break;
			}
			int mask = (int)daysOfWeek;
			int sample = (int)dow;
			return (mask & sample) == sample;
		}

		// Date/time ranges as they appear in ATPCO tables
		public DateTime DateStart = DateTime.MinValue, DateEnd = DateTime.MinValue;
		public int MonthDayStart = int.MinValue, MonthDayEnd = int.MinValue;
		public int HourMinuteStart = int.MinValue, HourMinuteEnd = int.MinValue;
		public int DayOfWeekHourMinuteStart = int.MinValue, DayOfWeekHourMinuteEnd = int.MinValue;
	
		public DaysOfWeek DayOfWeek
		{
			get { return (DaysOfWeek)DayOfWeekMask; }
		}
		public int DayOfWeekMask = int.MinValue;

		// Constructors
		public DateTimeDay()
		{
		}
		public DateTimeDay(DateTime dtStart, DateTime dtEnd)
		{
			this.DateStart = dtStart.Date;
			this.DateEnd = dtEnd.Date;
		}
		public DateTimeDay(int monthdayStart, int monthdayEnd)
		{
			this.MonthDayStart = monthdayStart;
			this.MonthDayEnd = monthdayEnd;
		}
		public DateTimeDay(XmlNode ndRoot)
		{
			this.Serialize(ndRoot, false);
		}

		public void SetDayOfWeekRange(int mask, int hrminStart, int hrminEnd, bool isRange)
		{
			this.DayOfWeekMask = (mask & 0x7F);
			if (!isRange)
			{
				this.HourMinuteStart = hrminStart;
				this.HourMinuteEnd = hrminEnd;
			}
			else
			{
				// Mask 0 (no day) or 127 (every day) gives no single span to turn into a
				// start/end, so the week range fields stay unset.
				if (this.DayOfWeekMask == 0 || this.DayOfWeekMask == 127)
				{
					return;
				}
				int i;
				int i2;
				// Bits 0 and 6 (Mon and Sun) both set means the run of days wraps over the week
				// end; the start is the first set bit after the gap and the end is the last set
				// bit before it.
				if ((mask & 65) == 65)
				{
					i = 1;
					while ((this.DayOfWeekMask & 1 << i) != 0)
					{
						i++;
					}
					// Values are day*10000 + hhmm with Monday = 0; e.g. mask Sat+Sun+Mon ending
					// 18:00 gives 0*10000+1800 = 1800.
					this.DayOfWeekHourMinuteEnd = (i - 1) * 10000 + hrminEnd;
					i++;
					while ((this.DayOfWeekMask & 1 << i) == 0)
					{
						i++;
					}
					this.DayOfWeekHourMinuteStart = i * 10000 + hrminStart;
				}
				else
				{
					// Without wrap the start is the lowest set bit and the end the highest, e.g.
					// Tue..Thu from 09:00 to 17:00 gives 10900 and 31700.
					i2 = 0;
					while ((this.DayOfWeekMask & 1 << i2) == 0)
					{
						i2++;
					}
					this.DayOfWeekHourMinuteStart = i2 * 10000 + hrminStart;
					i2 = 6;
					while ((this.DayOfWeekMask & 1 << i2) == 0)
					{
						i2--;
					}
					this.DayOfWeekHourMinuteEnd = i2 * 10000 + hrminEnd;
				}
			}
		}

		// MonthDay -> Number (Dec/31 -> 1231)
		protected static int GetMonthDay(DateTime dt)
		{
			return dt.Month*100 + dt.Day;
		}
		// Number -> MonthDay (1231 -> Dec/31); a day past the month's end in that year (Feb/29 of a
		// common year) becomes its last day, as AddYears does
		protected static DateTime SetMonthDay(DateTime dtBase, int monthDay)
		{
			return new DateTime(dtBase.Year, monthDay/100, Math.Min(monthDay%100, DateTime.DaysInMonth(dtBase.Year, monthDay/100)));
		}

		// Dec/31 + (Jan/2) -> "nothing ... nothing mon tue nothing ..." 
		public static int CreateDayOfWeekRangeMask(DateTime dt0, DateTime dt1)
		{
			int days = (int)(dt1.Date - dt0.Date).TotalDays + 1;
			if (days >= 7)
			{
				return 0x7f;
			}
			int mask = (1 << days) - 1;
			// Bits are Mon..Sun = 0..6, so the shift turns System.DayOfWeek (Sunday = 0) into a
			// Monday-based index; a run that passes Sunday spills into bits 7+ and the next line
			// folds it back to Monday. E.g. Sat..Mon: days=3, mask 0b111 << 5 = 0xE0, folded gives
			// 0x61.
			mask <<= ((int)dt0.DayOfWeek + 6) % 7;
			mask |= mask >> 7;
			mask &= 0x7f;
			return mask;
		}

		// Returns true if there are any common points of both [(From, To)] and [(B[i], E2[i])]
		public static bool IntersectRange(DateTime From, DateTime To, int B, int E, out DateTime[] R0, out DateTime[] R1)
		{
			R0 = R1 = null;

			// A start later than the end (e.g. 1201..0228) wraps the year, so the first window
			// starts in the year before From and one extra year is scanned.
			int Y0 = (B > E) ? -1 : 0;
			int numYears = To.Year - From.Year + 1 - Y0;
			DateTime BY = SetMonthDay(From.AddYears(Y0), B);
			DateTime EY = SetMonthDay(From       , E);
			ArrayList lt = new ArrayList();
			ArrayList le = new ArrayList();
			for (int i=0; i<numYears; i++)
			{
				DateTime BY1 = BY.AddYears(i);
				DateTime EY1 = EY.AddYears(i);
				// Only windows that touch [From, To] are kept, each clipped to it; R0[i] and R1[i]
				// form a pair.
				if (EY1 >= From && BY1 <= To)
				{
					lt.Add((BY1 > From) ? BY1 : From);
					le.Add((EY1 < To) ? EY1 : To);
				}
			}
			if (lt.Count > 0)
			{
				R0 = (DateTime[])lt.ToArray(typeof(DateTime));
			}
			if (le.Count > 0)
			{
				R1 = (DateTime[])le.ToArray(typeof(DateTime));
			}
			return lt.Count > 0 && le.Count > 0;
		}

		// NOTE: validates in a 0..numberpoints-1 space !!!!!
		public static bool ValidatePointAny(int X, int X0, int X1)
		{
			// A range with X0 > X1 wraps: X matches when X >= X0 or X <= X1. E.g. hhmm 2200..0600
			// holds 2330 and 0100 but not 1200.
			return (X0 <= X && X <= X1) || (X0 > X1) && (X1 >= X || !(X < X0));
		}

		// NOTE: validates in a 0..numberpoints-1 space !!!!!
		public static bool ValidateRangeAny(int B, int E, int X0, int X1)
		{
			// NOTE: (B <= E && X0 > X1) is treated same as (B > E && X0 <= X1), which is:
			//       if one Region starts earlier than another, and wraps around, 
			//       then those regions overlap, because there can't be 2 different regions in 1 day
			if (B > E && X0 > X1)
			{
				return true;
			}
			if (B <= E && X0 <= X1)
			{
				return E >= X0 && B <= X1;
			}
			// Exactly one of the two ranges wraps here, so they overlap when the plain one reaches
			// past the other's start or before its end.
			return (X0 <= E || X1 >= B);
		}

		// Intersects a [B:E] with [X0:X1] in just 1 range interval (either 1 point in time or in space)
		public static bool IntersectRangeAnyOptimistic(int B, int E, int X0, int X1, int rangeMin, int rangeMax,  out int B0, out int B1, out int E0, out int E1)
		{
			// B0..B1 is the part at the start side of the interval and E0..E1 the part at the end
			// side; -1 marks a part that is absent.
			B0 = B1 = E0 = E1 = -1;

			// fair validation first
			if (!ValidateRangeAny(B, E, X0, X1)) return false;

			// simple case
			if (B <= E && X0 <= X1)
			{
				B0 = B > X0 ? B : X0;
				B1 = E < X1 ? E : X1;
			}

			if (B <= E && X0 > X1)
			{
				if (B <= X1)
				{
					B0 = B; B1 = X1 < E ? X1 : E;
				}
				if (E >= X0)
				{
					E0 = X0 > B ? X0 : B; E1 = E;
				}
			}

			if (B > E  && X0 <= X1)
			{
				if (B <= X1)
				{
					B0 = B > X0 ? B : X0; B1 = X1;
				}
				if (E >= X0)
				{
					E0 = X0; E1 = E < X1 ? E : X1;
				}
			}

			if (B > E  && X0 > X1)
			{
				// Both ranges wrap, so both parts run to the edge of the space (rangeMax or
				// rangeMin) before the bounds are widened where one range extends past the other.
				B0 = B > X0 ? B : X0; B1 = rangeMax;
				E0 = rangeMin; E1 = E < X1 ? E : X1;

				if (X1 > B)
				{
					B0 = B;
				}
				if (E > X0)
				{
					E1 = E;
				}
			}

			return true;
		}

		// Validates just this specific date vs ranges and reservations
		public bool ValidateDate(DateTime date)
		{
			if (date == DateTime.MinValue) return false; // sanity check
			// Converts to the Monday = 0 index used by DayOfWeekMask and the week-range values.
			int dayOfWeek = ((int)date.DayOfWeek + 6) % 7; // 0 = Monday ... 6 = Sunday
			int monthDay = GetMonthDay(date);
			int hhmm = date.Hour*100 + date.Minute;
			int dayOfWeekHourMinute = dayOfWeek*10000 + hhmm;
			// Validate the exact date
			if (this.DateStart != DateTime.MinValue && this.DateStart.Date > date.Date ||
				this.DateEnd != DateTime.MinValue && date.Date > this.DateEnd.Date)
			{
				return false;
			}
			// Validate the exact [monthDay] vs [MonthDayStart:MonthDayEnd] range wrapping a year
			if (this.MonthDayStart >= 0 && this.MonthDayEnd >= 0 && 
				!ValidatePointAny(monthDay, this.MonthDayStart, this.MonthDayEnd))
			{
				return false;
			}
			// Validate the exact [hhmm] vs [HourMinuteStart:HourMinuteEnd] range wrapping a day
			if (this.HourMinuteStart >= 0 && this.HourMinuteEnd >= 0 && 
				!ValidatePointAny(hhmm, this.HourMinuteStart, this.HourMinuteEnd))
			{
				return false;
			}
			// Validate the exact [dayOfWeekHourMinute] vs [DayOfWeekHourMinuteStart:DayOfWeekHourMinuteEnd] range wrapping a week
			if (this.DayOfWeekHourMinuteStart >= 0 && this.DayOfWeekHourMinuteEnd >= 0 && 
				!ValidatePointAny(dayOfWeekHourMinute, this.DayOfWeekHourMinuteStart, this.DayOfWeekHourMinuteEnd))
			{
				return false;
			}
			// Validate the exact [dayOfWeek] vs the set [DayOfWeekMask] (Mon..Sun corresponding bits [0..6])
			if (this.DayOfWeekMask >= 0 && 
				(DayOfWeekMask & (1 << dayOfWeek)) == 0)
			{
				return false;
			}
			// everything is fine
			return true;
		}

		// Validate a range, or at least part of it defined in this DateTimeDay object
		public bool ValidateDateRange(DateTime From, DateTime To)
		{
			// check the year limits first
			From = (this.DateStart != DateTime.MinValue) && (this.DateStart > From) ? this.DateStart.Date : From.Date;
			To   = (this.DateEnd   != DateTime.MinValue) && (this.DateEnd   < To  ) ? this.DateEnd  .Date : To.Date;
			if (From > To) return false;

			// Month/Day is more monotonic, it doesn't wrap around and change the year (DayOfWeek does not wrap around either)
			if (To.Date >= From.Date.AddYears(1))
			{
				To = From.AddYears(1).AddDays(-1);
			}

			// Validate [overlaps] range vs [MonthDayStart:MonthDayEnd] range wrapping a year
			DateTime[] overlapsStart = null, overlapsEnd = null;
			if (this.MonthDayStart >= 0 && this.MonthDayEnd >= 0 && 
				!IntersectRange(From, To, this.MonthDayStart, this.MonthDayEnd, out overlapsStart, out overlapsEnd))
			{
				return false;
			}
			// Mask 0 means no weekday is allowed and always fails; a negative mask means unset and
			// passes.
			if (this.DayOfWeekMask <= 0) return (this.DayOfWeekMask < 0);

			// - optimistic validation (validates a mask vs overlaps)
			if (overlapsStart == null || overlapsEnd == null)
			{
				overlapsStart = new DateTime[] { From };
				overlapsEnd = new DateTime[] { To };
			}

			// find those overlaps interseting [DayOfWeekMask] filter
			{
				int iCount = overlapsStart.Length;
				for (int i = 0; i < iCount; i++)
				{
					// Passes as soon as any span hits an allowed weekday; the hour limits are not
					// looked at here.
					if ((CreateDayOfWeekRangeMask(overlapsStart[i], overlapsEnd[i]) & this.DayOfWeekMask) != 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		// Makes a deep copy of this DateTimeDay
		public DateTimeDay Copy()
		{
			DateTimeDay obj = new DateTimeDay();
			obj.ExternalID = this.ExternalID;
			obj.DateStart = this.DateStart;
			obj.DateEnd = this.DateEnd;
			obj.MonthDayStart = this.MonthDayStart;
			obj.MonthDayEnd = this.MonthDayEnd;
			obj.HourMinuteStart = this.HourMinuteStart;
			obj.HourMinuteEnd = this.HourMinuteEnd;
			obj.DayOfWeekHourMinuteStart = this.DayOfWeekHourMinuteStart;
			obj.DayOfWeekHourMinuteEnd = this.DayOfWeekHourMinuteEnd;
			obj.DayOfWeekMask = this.DayOfWeekMask;
			return obj;
		}

		// De/Serialization
		public virtual void Serialize(XmlNode ndRoot, bool output)
		{
			if (output)
			{
				SerializationUtility.AppendOptionalString(ndRoot, "ExternalID", this.ExternalID);

				SerializationUtility.AppendOptionalDateTime(ndRoot, "DateStart", this.DateStart);
				SerializationUtility.AppendOptionalDateTime(ndRoot, "DateEnd", this.DateEnd);
				SerializationUtility.AppendOptionalInt(ndRoot, "MonthDayStart", this.MonthDayStart);
				SerializationUtility.AppendOptionalInt(ndRoot, "MonthDayEnd", this.MonthDayEnd);
				SerializationUtility.AppendOptionalInt(ndRoot, "HourMinuteStart", this.HourMinuteStart);
				SerializationUtility.AppendOptionalInt(ndRoot, "HourMinuteEnd", this.HourMinuteEnd);
				SerializationUtility.AppendOptionalInt(ndRoot, "DayOfWeekHourMinuteStart", this.DayOfWeekHourMinuteStart);
				SerializationUtility.AppendOptionalInt(ndRoot, "DayOfWeekHourMinuteEnd", this.DayOfWeekHourMinuteEnd);
				SerializationUtility.AppendOptionalInt(ndRoot, "DayOfWeekMask", this.DayOfWeekMask);
			}
			else
			{
				this.ExternalID = SerializationUtility.GetStringValue(ndRoot, "ExternalID");

				this.DateStart = SerializationUtility.GetDateTimeValue(ndRoot, "DateStart");
				this.DateEnd = SerializationUtility.GetDateTimeValue(ndRoot, "DateEnd");
				this.MonthDayStart = SerializationUtility.GetIntValue(ndRoot, "MonthDayStart");
				this.MonthDayEnd = SerializationUtility.GetIntValue(ndRoot, "MonthDayEnd");
				this.HourMinuteStart = SerializationUtility.GetIntValue(ndRoot, "HourMinuteStart");
				this.HourMinuteEnd = SerializationUtility.GetIntValue(ndRoot, "HourMinuteEnd");
				this.DayOfWeekHourMinuteStart = SerializationUtility.GetIntValue(ndRoot, "DayOfWeekHourMinuteStart");
				this.DayOfWeekHourMinuteEnd = SerializationUtility.GetIntValue(ndRoot, "DayOfWeekHourMinuteEnd");
				this.DayOfWeekMask = SerializationUtility.GetIntValue(ndRoot, "DayOfWeekMask");
			}
		}

		// -- text --
		public static string FormatDOWMask(int dow)
		{
			StringBuilder sb = new StringBuilder();
			if ((dow & 0x01) != 0) sb.Append("/MON");
			if ((dow & 0x02) != 0) sb.Append("/TUE");
			if ((dow & 0x04) != 0) sb.Append("/WED");
			if ((dow & 0x08) != 0) sb.Append("/THU");
			if ((dow & 0x10) != 0) sb.Append("/FRI");
			if ((dow & 0x20) != 0) sb.Append("/SAT");
			if ((dow & 0x40) != 0) sb.Append("/SUN");
			// Drops the leading "/"; an empty mask yields null rather than an empty string.
			if (sb.Length >= 2) return sb.ToString().Substring(1); // makes it "MON/TUE"
			return null;
		}
		public string Description()
		{
			StringBuilder sb = new StringBuilder();

			// Shown only when both ends are set; the trailing space in the format is removed by
			// the final Trim.
			if (this.DateStart != DateTime.MinValue && this.DateEnd != DateTime.MinValue) sb.Append(this.DateStart.ToString("MM/dd/yyyy") + "-" + this.DateEnd.ToString("MM/dd/yyyy "));
			if (this.MonthDayStart != int.MinValue && this.MonthDayEnd != int.MinValue) sb.Append((this.MonthDayStart/100).ToString("D02") + "/" + (this.MonthDayStart%100).ToString("D02") + "-" + (this.MonthDayEnd/100).ToString("D02") + "/" + (this.MonthDayEnd%100).ToString("D02") + " ");
			// Mask 0 and unset (negative) masks are both left out of the text.
			if (this.DayOfWeekMask > 0) sb.Append(DateTimeDay.FormatDOWMask(this.DayOfWeekMask) + " ");
			if (sb.Length == 0) sb.Append("...");

			return sb.ToString().Trim();
		}
	}

}
